// Stand-in for the Unity engine (UnityEngine): animation, sound, cameras, renderers, materials,
// textures and meshes. Nothing is drawn or heard; each keeps what is set on it and plays out its
// length in time. Written from what the game's scripts call; not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Loop = 2, PingPong = 4 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		/// <summary>Host: a named clip of a length in seconds.</summary>
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public int layer;
		public float weight = 1f;
		public WrapMode wrapMode;
		public float time;
		public bool enabled;
		internal readonly List<Transform> mixingTransforms = new List<Transform>();
		public void AddMixingTransform(Transform mix) { mixingTransforms.Add(mix); }

		internal bool Loops { get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || (wrapMode == WrapMode.Default && (clip.wrapMode == WrapMode.Loop || clip.wrapMode == WrapMode.PingPong)); } }

		internal AnimationState Copy()
		{
			AnimationState s = (AnimationState)MemberwiseClone();
			s.mixingTransforms.Clear();
			return s;
		}
	}

	/// <summary>Named clips the host adds; a clip that does not loop plays until it has run its
	/// length at its speed. Events on a clip are sent to the object as it passes them.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;

		public AnimationState this[string name] {
			get { return states.Find(s => s.name == name); }
		}

		public void AddClip(AnimationClip newClip, string newName)
		{
			AnimationState s = new AnimationState();
			s.name = newName;
			s.clip = newClip;
			s.wrapMode = WrapMode.Default;
			states.RemoveAll(old => old.name == newName);
			states.Add(s);
			if(clip == null)
				clip = newClip;
		}

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

		public bool Play() { return clip != null && Play(clip.name); }
		/// <summary>Starts the clip from its beginning and stops the others on its layer.</summary>
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if(s == null || !gameObject.activeInHierarchy)
				return false;
			foreach(AnimationState other in states)
				if(other.layer == s.layer)
					other.enabled = false;
			s.time = 0f;
			s.enabled = true;
			return true;
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		internal override void OnEngineEnable()
		{
			if(playAutomatically && clip != null)
				Play();
		}

		internal override void EngineUpdate()
		{
			if(!enabled)
				return;
			foreach(AnimationState s in states.ToArray()) {
				if(!s.enabled)
					continue;
				float before = s.time;
				s.time += Time.deltaTime * s.speed;
				foreach(AnimationEvent e in s.clip.events)
					if(before < e.time && s.time >= e.time)
						gameObject.SendMessage(e.functionName);
				if(!s.Loops && s.time >= s.clip.length)
					s.enabled = false;
			}
		}

		internal override void CopyStateFrom(Component original, Func<object, object> remap)
		{
			Animation from = (Animation)original;
			states = from.states.ConvertAll(s => s.Copy());
			clip = from.clip;
			playAutomatically = from.playAutomatically;
			enabled = from.enabled;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		/// <summary>Host: a named sound of a length in seconds.</summary>
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Plays in real time; an AudioSource on an inactive object does not play, and one
	/// with playOnAwake starts when its object becomes active.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		float time;
		bool playing;
		bool paused;

		public bool isPlaying { get { return playing && !paused && enabled && gameObject.activeInHierarchy; } }

		public void Play()
		{
			if(!gameObject.activeInHierarchy || !enabled || clip == null)
				return;
			playing = true;
			paused = false;
			time = 0f;
		}
		public void Stop() { playing = false; paused = false; time = 0f; }
		public void Pause() { if(playing) paused = true; }

		internal override void OnEngineEnable()
		{
			if(playOnAwake)
				Play();
		}
		internal override void OnEngineDisable() { Stop(); }

		internal override void EngineUpdate()
		{
			if(!isPlaying)
				return;
			time += Time.unscaledDeltaTime * pitch;
			if(time >= clip.length) {
				if(loop)
					time = 0f;
				else
					Stop();
			}
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach(GameObject go in Engine.objects)
					if(go.tag == "MainCamera" && go.activeInHierarchy) {
						Camera c = go.GetComponent<Camera>();
						if(c != null && c.enabled)
							return c;
					}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
	}

	public class Texture : Object
	{
		/// <summary>Host: a blank placeholder texture.</summary>
		public Texture(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		public Material(string name) { this.name = name; }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
		public Vector2 GetTextureScale(string propertyName) { Vector2 v; return scales.TryGetValue(propertyName, out v) ? v : new Vector2(1, 1); }
	}

	/// <summary>material gives this renderer its own copy of sharedMaterial on first use.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		Material instance;
		public Material material {
			get {
				if(instance == null && sharedMaterial != null) {
					instance = new Material(sharedMaterial);
					sharedMaterial = instance;
				}
				return instance;
			}
			set { instance = value; sharedMaterial = value; }
		}

		internal override void CopyStateFrom(Component original, Func<object, object> remap)
		{
			Renderer from = (Renderer)original;
			enabled = from.enabled;
			sharedMaterial = from.sharedMaterial;
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones;
	}

	public struct BoneWeight
	{
		public float weight0;
		public int boneIndex0;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public BoneWeight[] boneWeights = new BoneWeight[0];
		public Matrix4x4[] bindposes = new Matrix4x4[0];
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}
}
