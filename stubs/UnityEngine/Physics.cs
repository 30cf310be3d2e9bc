// Stand-in for the Unity engine (UnityEngine): plain physics. A collider is an axis-aligned box
// around its transform; rigidbodies move by their velocity; overlaps that begin send trigger or
// collision messages. Written from what the game's scripts rely on; not the engine's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.value = intVal; return m; }
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Intersects(Bounds b)
		{
			Vector3 amin = min, amax = max, bmin = b.min, bmax = b.max;
			// The comparisons are strict, so boxes that only touch at a face do not intersect
			// here; Unity's Intersects counts touching boxes as intersecting.
			return amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		/// <summary>Its own rigidbody or the nearest parent's.</summary>
		public Rigidbody attachedRigidbody {
			get {
				for(Transform t = transform; t != null; t = t.parent) {
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if(r != null)
						return r;
				}
				return null;
			}
		}

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Bounds b = bounds;
			Vector3 min = b.min, max = b.max;
			return new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
		}
	}

	/// <summary>A size and a centre around its transform, scaled by it.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public override Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				Vector3 abs = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
				return new Bounds(transform.position + Vector3.Scale(s, center), Vector3.Scale(abs, size));
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		/// <summary>A force on a body of mass 1 over one physics step.</summary>
		public void AddForce(Vector3 force)
		{
			if(!isKinematic)
				velocity += force * Time.fixedDeltaTime;
		}

		/// <summary>Pushes away from the point, weaker with distance, nothing beyond the radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 away = position - from;
			float distance = away.magnitude;
			if(explosionRadius > 0f && distance > explosionRadius)
				return;
			float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
			AddForce((distance > 1e-5f ? away / distance : Vector3.up) * explosionForce * falloff);
		}
	}

	public class Collision
	{
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		internal Collision(Collider other) { collider = other; }
	}

	public struct RaycastHit { }

	public static class Physics
	{
		static HashSet<long> touching = new HashSet<long>();

		internal static void Reset() { touching.Clear(); }

		static List<Collider> ActiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach(GameObject go in Engine.objects.ToArray())
				if(go.activeInHierarchy)
					foreach(Component c in go.components)
						if(c is Collider && ((Collider)c).enabled && !c.destroyed)
							list.Add((Collider)c);
			return list;
		}

		/// <summary>Moves rigidbodies, then sends OnTriggerEnter (either is a trigger) or
		/// OnCollisionEnter to both objects of each pair that began to overlap, at least one of them
		/// on a rigidbody.</summary>
		internal static void Step()
		{
			foreach(GameObject go in Engine.objects.ToArray()) {
				Rigidbody body = go.GetComponent<Rigidbody>();
				if(body != null && !body.isKinematic && go.activeInHierarchy)
					body.position += body.velocity * Time.deltaTime;
			}
			List<Collider> all = ActiveColliders();
			List<Rigidbody> bodies = all.ConvertAll(c => c.attachedRigidbody);
			List<Bounds> boxes = all.ConvertAll(c => c.bounds);
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<Collider, Collider>> begun = new List<KeyValuePair<Collider, Collider>>();
			for(int i = 0; i < all.Count; i++) {
				if(bodies[i] == null)
					continue;
				for(int j = 0; j < all.Count; j++) {
					if(i == j || (bodies[j] != null && (j < i || bodies[j] == bodies[i])) || !boxes[i].Intersects(boxes[j]))
						continue;
					long key = ((long)System.Math.Min(all[i].id, all[j].id) << 32) | (uint)System.Math.Max(all[i].id, all[j].id);
					now.Add(key);
					if(!touching.Contains(key))
						begun.Add(new KeyValuePair<Collider, Collider>(all[i], all[j]));
				}
			}
			touching = now;
			foreach(KeyValuePair<Collider, Collider> pair in begun) {
				Collider a = pair.Key, b = pair.Value;
				if(a.isTrigger || b.isTrigger) {
					Tell(a, "OnTriggerEnter", b);
					Tell(b, "OnTriggerEnter", a);
				}
				else {
					Tell(a, "OnCollisionEnter", new Collision(b));
					Tell(b, "OnCollisionEnter", new Collision(a));
				}
			}
		}

		static void Tell(Collider receiver, string message, object arg)
		{
			if(!receiver.destroyed && receiver.gameObject.activeInHierarchy)
				receiver.gameObject.SendMessage(message, arg);
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 d = direction.normalized;
			foreach(Collider c in ActiveColliders()) {
				if((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Bounds b = c.bounds;
				// tmin starts at 0, so a ray whose origin lies inside a box hits that box; Unity's
				// raycasts do not detect a collider that contains the ray's origin.
				float tmin = 0f, tmax = distance;
				bool hit = true;
				for(int axis = 0; axis < 3 && hit; axis++) {
					float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
					float v = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
					float lo = axis == 0 ? b.min.x : axis == 1 ? b.min.y : b.min.z;
					float hi = axis == 0 ? b.max.x : axis == 1 ? b.max.y : b.max.z;
					if(Mathf.Abs(v) < 1e-8f) {
						hit = o >= lo && o <= hi;
						continue;
					}
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					tmin = Mathf.Max(tmin, Mathf.Min(t1, t2));
					tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
					hit = tmin <= tmax;
				}
				if(hit) {
					// Each hit is an empty value with no point, normal, distance or collider,
					// unlike Unity's RaycastHit, which carries all of these.
					hits.Add(new RaycastHit());
				}
			}
			return hits.ToArray();
		}
	}
}
