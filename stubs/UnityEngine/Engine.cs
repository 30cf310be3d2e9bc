// Stand-in for the Unity engine (UnityEngine): the player loop that a host steps one frame at a
// time, script messages, cloning and destruction. Written from what the game's scripts rely on;
// not the engine's code. The host (example/, tests/) builds the scene and calls Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly HashSet<MethodInfo> takesArgument = new HashSet<MethodInfo>();

		class Pending { public MonoBehaviour target; public string method; public float due; public float repeat; public bool cancelled; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; public float resumeAt; public int afterFrame; public bool done; }
		class Doom { public Object target; public float due; public bool endOfFrame; }
		static readonly List<Pending> invokes = new List<Pending>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Doom> dooms = new List<Doom>();

		/// <summary>Exceptions thrown by scripts, logged as the engine's console does; the frame goes on.</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		/// <summary>Runs when the host starts a fresh scene, so plug-in stand-ins can clear their state.</summary>
		public static event Action onReset;

		/// <summary>Host: every object of the scene, active or not, in the order made.</summary>
		public static GameObject[] Objects() { return objects.ToArray(); }

		/// <summary>A fresh, empty scene with time, input and physics reset.</summary>
		public static void Reset()
		{
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			dooms.Clear();
			exceptions.Clear();
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			Resources.Reset();
			Application.Reset();
			if(onReset != null)
				onReset();
		}

		/// <summary>One frame of dt real seconds.</summary>
		public static void Step(float dt)
		{
			Time.Advance(dt);
			Input.BeginFrame();
			RunStarts();
			Physics.Step();
			// Scripts made during this frame start in the next, so one list serves the frame.
			List<Component> all = AllComponents();
			Broadcast(all, "Update");
			RunInvokes();
			RunRoutines();
			Broadcast(all, "LateUpdate");
			foreach(Component c in all)
				if(!(c is MonoBehaviour) && !c.destroyed && c.gameObject.activeInHierarchy)
					c.EngineUpdate();
			// Called once a frame here; Unity calls OnGUI at least twice a frame (a layout event,
			// then a repaint or input event), so a script that counts or changes state in OnGUI
			// sees fewer calls here than in the engine.
			Broadcast(all, "OnGUI");
			RunDestroys();
			Input.EndFrame();
		}

		/// <summary>The app goes to the background (true) or comes back (false).</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach(MonoBehaviour b in Behaviours())
				if(!b.destroyed && b.gameObject.activeInHierarchy)
					Call(b, "OnApplicationPause", paused);
		}

		/// <summary>A click as the UI camera gives it: press, release, click.</summary>
		public static void Click(GameObject go)
		{
			go.SendMessage("OnPress", true);
			go.SendMessage("OnPress", false);
			go.SendMessage("OnClick");
		}

		static List<Component> AllComponents()
		{
			List<Component> all = new List<Component>();
			foreach(GameObject go in objects.ToArray())
				all.AddRange(go.components);
			return all;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach(Component c in AllComponents())
				if(c is MonoBehaviour)
					all.Add((MonoBehaviour)c);
			return all;
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void RunStarts()
		{
			foreach(MonoBehaviour b in Behaviours())
				if(!b.started && b.awoken && Live(b)) {
					b.started = true;
					Call(b, "Start", null);
				}
		}

		static void Broadcast(List<Component> all, string message)
		{
			foreach(Component c in all) {
				MonoBehaviour b = c as MonoBehaviour;
				if(b != null && b.started && Live(b))
					Call(b, message, null);
			}
		}

		static MethodInfo Find(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo found;
			if(methods.TryGetValue(key, out found))
				return found;
			for(Type t = type; t != null && found == null; t = t.BaseType)
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if(m.Name == name && m.GetParameters().Length <= 1) {
						found = m;
						if(m.GetParameters().Length == 1)
							takesArgument.Add(m);
						break;
					}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a message by name on one script, private methods too; a thrown exception is
		/// logged and recorded.</summary>
		internal static void Call(Component target, string name, object arg)
		{
			MethodInfo m = Find(target.GetType(), name);
			if(m == null)
				return;
			try {
				m.Invoke(target, takesArgument.Contains(m) ? new object[] { arg } : null);
			}
			catch(TargetInvocationException e) {
				Exception inner = e.InnerException ?? e;
				exceptions.Add(inner);
				Console.WriteLine(inner.GetType().Name + " in " + target.GetType().Name + "." + name + ": " + inner.Message + "\n" + inner.StackTrace);
			}
		}

		/// <summary>The root is always taken: deactivating has already cleared its own flag.</summary>
		static void Subtree(GameObject go, List<GameObject> list, bool activeOnly)
		{
			if(activeOnly && !go.activeSelfFlag && list.Count > 0)
				return;
			list.Add(go);
			foreach(Transform child in go.transform.children.ToArray())
				Subtree(child.owner, list, activeOnly);
		}

		internal static void Activate(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			Subtree(root, list, true);
			foreach(GameObject go in list)
				foreach(Component c in go.components.ToArray())
					Wake(c);
		}

		static void Wake(Component c)
		{
			if(c.destroyed || !c.gameObject.activeInHierarchy)
				return;
			if(!c.awoken) {
				c.awoken = true;
				if(c is MonoBehaviour)
					Call(c, "Awake", null);
			}
			Behaviour b = c as Behaviour;
			if(b == null || b.enabled)
				Enable(c);
		}

		internal static void Enable(Component c)
		{
			if(c.destroyed || !c.gameObject.activeInHierarchy)
				return;
			Behaviour b = c as Behaviour;
			if(b != null) {
				if(b.enableSent)
					return;
				b.enableSent = true;
			}
			if(c is MonoBehaviour)
				Call(c, "OnEnable", null);
			else
				c.OnEngineEnable();
		}

		internal static void Deactivate(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			Subtree(root, list, true);
			foreach(GameObject go in list)
				foreach(Component c in go.components.ToArray())
					Disable(c, true);
		}

		internal static void Disable(Component c, bool objectGoesInactive)
		{
			Behaviour b = c as Behaviour;
			if(b != null) {
				if(!b.enableSent)
					return;
				b.enableSent = false;
			}
			if(c is MonoBehaviour) {
				if(objectGoesInactive)
					StopCoroutines((MonoBehaviour)c);
				Call(c, "OnDisable", null);
			}
			else
				c.OnEngineDisable();
		}

		internal static Component AddComponent(GameObject go, Type type, bool wake)
		{
			// An object holds one renderer; the engine refuses a second and returns null.
			if(typeof(Renderer).IsAssignableFrom(type) && go.GetComponent<Renderer>() != null)
				return null;
			foreach(RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if(go.GetComponent(req.m_Type0) == null)
					AddComponent(go, req.m_Type0, wake);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			if(wake)
				Wake(c);
			return c;
		}

		// ---------------------------------------------------------------- cloning

		/// <summary>Clones the whole hierarchy: new script instances, public and [SerializeField] fields
		/// copied, and references into the cloned hierarchy pointed at the copies.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if(original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CloneObject(source, map, pairs);
			copy.name = source.name + "(Clone)";
			Func<object, object> remap = value => Remap(value, map);
			foreach(KeyValuePair<Component, Component> pair in pairs) {
				if(pair.Key is Transform)
					continue;
				if(pair.Key is MonoBehaviour) {
					CopyFields(pair.Key, pair.Value, remap, false);
					((Behaviour)pair.Value).enabled = ((Behaviour)pair.Key).enabled;
				}
				else
					pair.Value.CopyStateFrom(pair.Key, remap);
			}
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			if(copy.activeInHierarchy)
				Activate(copy);
			return map[original];
		}

		static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfFlag = source.activeSelfFlag;
			map[source] = copy;
			Transform t = copy.transform;
			t.localPos = source.transform.localPos;
			t.localRot = source.transform.localRot;
			t.localScl = source.transform.localScl;
			map[source.transform] = t;
			foreach(Component c in source.components) {
				if(c is Transform || c.destroyed)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.owner = copy;
				copy.components.Add(cc);
				map[c] = cc;
				pairs.Add(new KeyValuePair<Component, Component>(c, cc));
			}
			foreach(Transform child in source.transform.children) {
				GameObject childCopy = CloneObject(child.owner, map, pairs);
				childCopy.transform.AttachTo(t);
			}
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if(o != null) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if(array != null) {
				Array copy = (Array)array.Clone();
				for(int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if(list != null && value.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach(object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			// Any other value is passed over by reference. A plain serialisable class instance, or
			// a Dictionary in a public field, ends up as the same object in both original and
			// clone. Unity's serialisation instead gives a serialisable class instance its own
			// copy and leaves a field it cannot serialise at its initial value.
			return value;
		}

		/// <summary>Scripts keep what the engine would serialise (public and [SerializeField] fields,
		/// no delegates); built-in components copy all their own state.</summary>
		internal static void CopyFields(Component from, Component to, Func<object, object> remap, bool all)
		{
			for(Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if(f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					if(!all && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
						continue;
					f.SetValue(to, remap(f.GetValue(from)));
				}
		}

		// ---------------------------------------------------------------- destruction

		internal static void ScheduleDestroy(Object obj, float delay, bool endOfFrame)
		{
			if(obj == null)
				return;
			Doom d = new Doom();
			d.target = obj;
			d.due = Time.time + delay;
			d.endOfFrame = endOfFrame;
			dooms.Add(d);
		}

		static void RunDestroys()
		{
			for(int round = 0; round < 10; round++) {
				List<Doom> now = dooms.FindAll(d => d.endOfFrame || d.due <= Time.time);
				if(now.Count == 0)
					return;
				foreach(Doom d in now)
					dooms.Remove(d);
				foreach(Doom d in now)
					DestroyNow(d.target);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if(obj == null)
				return;
			// Destroying a Transform here destroys its whole GameObject; Unity refuses to destroy
			// a Transform component, logs an error and leaves the object in place.
			if(obj is GameObject)
				DestroyObject((GameObject)obj);
			else if(obj is Transform)
				DestroyObject(((Transform)obj).gameObject);
			else if(obj is Component)
				DestroyComponent((Component)obj);
			else
				obj.destroyed = true;
		}

		static void DestroyObject(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			Subtree(root, list, false);
			foreach(GameObject go in list)
				foreach(Component c in go.components.ToArray())
					Disable(c, true);
			foreach(GameObject go in list)
				foreach(Component c in go.components.ToArray())
					if(c.awoken && c is MonoBehaviour)
						Call(c, "OnDestroy", null);
			if(root.transform.parent != null)
				root.transform.parent.children.Remove(root.transform);
			foreach(GameObject go in list) {
				foreach(Component c in go.components) {
					c.destroyed = true;
					Forget(c);
				}
				go.destroyed = true;
				objects.Remove(go);
			}
		}

		static void DestroyComponent(Component c)
		{
			if(c.destroyed)
				return;
			Disable(c, true);
			if(c.awoken && c is MonoBehaviour)
				Call(c, "OnDestroy", null);
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			Forget(c);
		}

		static void Forget(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if(b == null)
				return;
			CancelInvokes(b, null);
			StopCoroutines(b);
		}

		// ---------------------------------------------------------------- invokes and coroutines

		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
		{
			Pending p = new Pending();
			p.target = target;
			p.method = method;
			p.due = Time.time + delay;
			p.repeat = repeat;
			invokes.Add(p);
		}

		internal static void CancelInvokes(MonoBehaviour target, string method)
		{
			foreach(Pending p in invokes)
				if(p.target == (object)target && (method == null || p.method == method))
					p.cancelled = true;
			invokes.RemoveAll(p => p.cancelled);
		}

		static void RunInvokes()
		{
			foreach(Pending p in invokes.ToArray()) {
				if(p.cancelled || p.due > Time.time || p.target.destroyed)
					continue;
				if(p.repeat > 0f)
					p.due += p.repeat;
				else {
					p.cancelled = true;
					invokes.Remove(p);
				}
				Call(p.target, p.method, null);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine();
			r.owner = owner;
			r.body = body;
			routines.Add(r);
			Resume(r);
			// The returned Coroutine is tied to nothing, so a routine that yields it resumes after
			// one frame; Unity waits until the nested routine has finished.
			return new Coroutine();
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach(Routine r in routines)
				if(r.owner == (object)owner)
					r.done = true;
			routines.RemoveAll(r => r.done);
		}

		static void Resume(Routine r)
		{
			try {
				if(!r.body.MoveNext()) {
					r.done = true;
					routines.Remove(r);
					return;
				}
			}
			catch(Exception e) {
				exceptions.Add(e);
				Console.WriteLine(e.GetType().Name + " in coroutine of " + r.owner.GetType().Name + ": " + e.Message);
				r.done = true;
				routines.Remove(r);
				return;
			}
			// Only WaitForSeconds delays past the next frame here. Every other yielded value is
			// treated like null, unlike Unity: WaitForEndOfFrame resumes in the next frame's
			// RunRoutines rather than at the end of this frame, and a nested IEnumerator is not
			// run.
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeAt = wait != null ? Time.time + wait.seconds : Time.time;
			r.afterFrame = Time.frameCount;
		}

		static void RunRoutines()
		{
			foreach(Routine r in routines.ToArray())
				if(!r.done && r.resumeAt <= Time.time && Time.frameCount > r.afterFrame)
					Resume(r);
		}
	}
}
