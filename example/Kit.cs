/*
 * Builds scene objects in code with placeholder parts: Obj makes and places objects, and the other
 * helpers add components to an object and set them from their arguments. An object with no parent
 * is left inactive, so a caller fills in a whole tree under it and then activates its root, as the
 * scene builders do.
 */
using UnityEngine;

/// <summary>Small helpers for building a scene in code, with blank placeholder art.</summary>
static class Kit
{
	/// <summary>A new object under parent at a local position; inactive if asked.</summary>
	public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0, string tag = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		// A root object is always left inactive; a child is held inactive until it is parented and
		// placed, then activated below, so it only becomes active under its parent at its
		// position.
		if(!active || parent == null)
			go.SetActive(false);
		if(tag != null)
			go.tag = tag;
		if(parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		if(parent != null && active)
			go.SetActive(true);
		return go;
	}

	public static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger, float cy = 0, float cz = 0)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(sx, sy, sz);
		box.center = new Vector3(0, cy, cz);
		box.isTrigger = trigger;
		return box;
	}

	public static AudioSource Sound(GameObject go, string clip, float length, bool playOnAwake = false, bool loop = false)
	{
		// Reuses an AudioSource already on the object, so a second call replaces its clip and
		// settings instead of adding another source.
		AudioSource source = go.GetComponent<AudioSource>() ?? go.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip, length);
		source.playOnAwake = playOnAwake;
		source.loop = loop;
		return source;
	}

	/// <summary>An Animation holding clips of one length; none plays by itself.</summary>
	public static Animation Clips(GameObject go, float length, params string[] names)
	{
		Animation anim = go.AddComponent<Animation>();
		anim.playAutomatically = false;
		foreach(string n in names)
			anim.AddClip(new AnimationClip(n, length), n);
		return anim;
	}

	public static UILabel Label(GameObject go, string text = "")
	{
		UILabel label = go.AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>A blank renderer with its own placeholder material.</summary>
	public static MeshRenderer Art(GameObject go)
	{
		MeshRenderer r = go.AddComponent<MeshRenderer>();
		r.sharedMaterial = new Material(go.name);
		return r;
	}

	/// <summary>A placeholder mesh: one quad.</summary>
	public static MeshFilter Quad(GameObject go)
	{
		MeshFilter mf = go.AddComponent<MeshFilter>();
		Mesh mesh = new Mesh();
		mesh.name = go.name;
		// A unit square in the XY plane from (0,0) to (1,1), with corners in counter-clockwise
		// order; the triangles 0-1-2 and 0-2-3 split it along its diagonal.
		mesh.vertices = new Vector3[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0), new Vector3(0, 1, 0) };
		mesh.normals = new Vector3[] { Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward };
		mesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
		mesh.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
		mf.sharedMesh = mesh;
		// Every call gives the quad a new material named after its object.
		Art(go);
		return mf;
	}
}
