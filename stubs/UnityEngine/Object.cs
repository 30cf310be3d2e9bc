// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and scripts as
// Unity 4 shapes them, written from what the game's scripts call. Not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is dropped here; Unity uses it to place the script under that path in the
		/// editor's Add Component menu.
		/// </summary>
		public AddComponentMenu(string menuName) { }
	}

	/// <summary>A destroyed object compares equal to null and is false as a bool.</summary>
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		string objectName = "";


		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if(aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		/// <summary>
		/// Equals here is plain reference identity, so a destroyed object is not Equals to null,
		/// whereas Unity's Equals treats a destroyed object as null, the way the == operator above
		/// does.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Gives only the name; Unity's ToString adds the object's type in brackets after the name.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { Engine.ScheduleDestroy(obj, 0f, true); }
		public static void Destroy(Object obj, float t) { Engine.ScheduleDestroy(obj, t, false); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		readonly Transform ownTransform;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy {
			get {
				if(destroyed)
					return false;
				for(Transform t = ownTransform; t != null; t = t.parent)
					if(!t.owner.activeSelfFlag)
						return false;
				return true;
			}
		}

		/// <summary>Activating marks the whole subtree first and then sends Awake and OnEnable;
		/// deactivating sends OnDisable.</summary>
		public void SetActive(bool value)
		{
			if(destroyed)
				throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
			if(activeSelfFlag == value)
				return;
			bool wasActive = activeInHierarchy;
			activeSelfFlag = value;
			if(value && activeInHierarchy)
				Engine.Activate(this);
			else if(!value && wasActive)
				Engine.Deactivate(this);
		}

		/// <summary>
		/// Any string is compared as it is, so a tag that is not defined just gives false here;
		/// Unity raises an error for a tag missing from the tag manager.
		/// </summary>
		public bool CompareTag(string tagName) { return tag == tagName; }

		public Component GetComponent(Type type)
		{
			foreach(Component c in components)
				if(!c.destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(this, type, found);
			return found.ToArray();
		}
		static void CollectInChildren(GameObject go, Type type, List<Component> found)
		{
			if(!go.activeInHierarchy)
				return;
			foreach(Component c in go.components)
				if(!c.destroyed && type.IsInstanceOfType(c))
					found.Add(c);
			foreach(Transform child in go.transform)
				CollectInChildren(child.gameObject, type, found);
		}

		public Component AddComponent(Type type) { return Engine.AddComponent(this, type, true); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			foreach(Component c in components.ToArray())
				if(c is MonoBehaviour && !c.destroyed)
					Engine.Call(c, methodName, value);
		}

		/// <summary>Active objects only.</summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach(GameObject go in Engine.objects)
				if(go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		/// <summary>Active objects only; a name with slashes is a path from a root.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach(GameObject go in Engine.objects) {
				if(!go.activeInHierarchy || go.name != path[path.Length - 1])
					continue;
				Transform t = go.transform;
				int i = path.Length - 2;
				for(; i >= 0 && t.parent != null && t.parent.name == path[i]; i--)
					t = t.parent;
				if(i < 0)
					return go;
			}
			return null;
		}
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public bool CompareTag(string tagName) { return owner.tag == tagName; }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return owner.GetComponentsInChildren(type); }
		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Animation animation { get { return owner.animation; } }

		/// <summary>Built-in components hear of their own enabling and disabling here.</summary>
		internal virtual void OnEngineEnable() { }
		internal virtual void OnEngineDisable() { }
		/// <summary>Called once a frame for a built-in component on an active object.</summary>
		internal virtual void EngineUpdate() { }
		/// <summary>A clone's built-in component takes the original's state here.</summary>
		internal virtual void CopyStateFrom(Component original, Func<object, object> remap) { Engine.CopyFields(original, this, remap, true); }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		internal bool enableSent;
		public bool enabled {
			get { return enabledFlag; }
			set {
				if(enabledFlag == value)
					return;
				enabledFlag = value;
				if(value && gameObject.activeInHierarchy)
					Engine.Enable(this);
				else if(!value)
					Engine.Disable(this, false);
			}
		}
	}

	public class Coroutine { }
	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Invoke, InvokeRepeating and coroutines run on scaled game time.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}
}
