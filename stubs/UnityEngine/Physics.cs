// Stand-in for the engine's physics: rigidbodies, box and sphere colliders (scaled by their
// transform) and Physics.Raycast against the enabled colliders, nearest hit first. Each fixed step
// moves the dynamic bodies in short sub-steps (so fast shots cannot pass through thin things),
// pushes them out of what they hit and sends the enter messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Each fixed step gathers the enabled colliders of active objects and moves every
	/// non-kinematic body. It separates that body from what it overlaps with a mass-weighted push
	/// and impulse. It records touching pairs by instance id, so enter messages go out only for
	/// pairs that were not touching in the previous step.
	/// </summary>
	public class Rigidbody : Component
	{
		static Rigidbody() { Engine.FixedStep += Physics.Simulate; }
		bool kinematic;
		internal Vector3 pending;
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public bool useGravity { get; set; } = true;
		/// <summary>Switching kinematic on stops the body, as the engine does.</summary>
		public bool isKinematic
		{
			get { return kinematic; }
			set
			{
				kinematic = value;
				if (value) { velocity = Vector3.zero; angularVelocity = Vector3.zero; pending = Vector3.zero; }
			}
		}
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		/// <summary>The change of velocity lands at the next fixed step; a kinematic body takes none.</summary>
		public void AddForce(Vector3 force)
		{
			if (!kinematic) pending += force * (Time.fixedDeltaTime / mass);
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}
		/// <summary>Where the ray enters this collider, within maxDistance.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (!Intersect(ray, out float distance) || distance > maxDistance) return false;
			hitInfo = new RaycastHit { point = ray.GetPoint(distance), distance = distance, collider = this };
			return true;
		}
		internal virtual bool Intersect(Ray ray, out float distance) { distance = 0f; return false; }
		/// <summary>World centre, rotation, half size; radius below 0 for a box.</summary>
		internal virtual void Shape(out Vector3 c, out Quaternion r, out Vector3 half, out float radius) { c = transform.position; r = transform.rotation; half = Vector3.zero; radius = 0f; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override bool Intersect(Ray ray, out float distance)
		{
			distance = 0f;
			Shape(out Vector3 c, out Quaternion r, out Vector3 half, out float radius);
			Quaternion inv = Quaternion.Inverse(r);
			Vector3 origin = inv * (ray.origin - c);
			Vector3 dir = inv * ray.direction;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(dir[i]) < 1e-8f)
				{
					if (origin[i] < -half[i] || origin[i] > half[i]) return false;
					continue;
				}
				float t1 = (-half[i] - origin[i]) / dir[i], t2 = (half[i] - origin[i]) / dir[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
				if (near > far || far < 0f) return false;
			}
			// A ray that starts inside the box hits at distance 0 here; Unity's raycasts do not
			// detect a collider that contains the ray's origin.
			distance = near < 0f ? 0f : near;
			return true;
		}
		internal override void Shape(out Vector3 c, out Quaternion r, out Vector3 half, out float radius)
		{
			Vector3 s = transform.lossyScale;
			c = transform.TransformPoint(center);
			r = transform.rotation;
			half = Vector3.Scale(size, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z))) * 0.5f;
			radius = -1f;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}

		internal override bool Intersect(Ray ray, out float distance)
		{
			distance = 0f;
			float r = WorldRadius;
			Vector3 m = ray.origin - transform.TransformPoint(center);
			float b = Vector3.Dot(m, ray.direction), k = Vector3.Dot(m, m) - r * r;
			if (k > 0f && b > 0f) return false;
			float disc = b * b - k;
			if (disc < 0f) return false;
			// As with the box, an origin inside the sphere gives a hit at distance 0, where Unity
			// reports no hit.
			distance = Mathf.Max(0f, -b - Mathf.Sqrt(disc));
			return true;
		}
		internal override void Shape(out Vector3 c, out Quaternion r, out Vector3 half, out float radius)
		{
			c = transform.TransformPoint(center);
			r = transform.rotation;
			half = Vector3.zero;
			radius = WorldRadius;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		internal static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Collider c in go.GetComponents<Collider>())
						if (c.enabled) yield return c;
		}

		const float Skin = 0.01f, MaxStep = 0.1f;
		static HashSet<(int, int)> touching = new HashSet<(int, int)>();

		class Shaped
		{
			public Collider col;
			public Rigidbody body;
			public Vector3 c, half;
			public Quaternion r;
			public float radius, bound;
			public void Update()
			{
				col.Shape(out c, out r, out half, out radius);
				bound = radius >= 0f ? radius : half.magnitude;
			}
		}

		/// <summary>One fixed step: velocities (forces, gravity, drag), sub-stepped moves with push-out,
		/// then OnTriggerEnter/OnCollisionEnter for the pairs that began to touch.</summary>
		internal static void Simulate()
		{
			List<Shaped> all = new List<Shaped>();
			foreach (Collider c in Colliders())
			{
				Shaped sh = new Shaped { col = c, body = c.attachedRigidbody };
				sh.Update();
				all.Add(sh);
			}
			float dt = Time.fixedDeltaTime;
			var hits = new List<(Shaped a, Shaped b, bool trigger)>();
			var now = new HashSet<(int, int)>();
			Rigidbody[] bodies = Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToArray();
			foreach (Rigidbody rb in bodies)
			{
				List<Shaped> own = all.Where(sh => sh.body == rb).ToList();
				if (rb.isKinematic) { Contacts(rb, own, all, now, hits); continue; }
				Vector3 v = rb.velocity + rb.pending + (rb.useGravity ? gravity * dt : Vector3.zero);
				rb.pending = Vector3.zero;
				rb.velocity = v * Mathf.Max(0f, 1f - rb.drag * dt);
				int steps = Mathf.Clamp(Mathf.CeilToInt(rb.velocity.magnitude * dt / MaxStep), 1, 1000);
				for (int i = 0; i < steps; i++)
				{
					// Only position is integrated; angularVelocity is never applied, so bodies do
					// not rotate here, unlike in Unity.
					rb.transform.position += rb.velocity * (dt / steps);
					foreach (Shaped sh in own) sh.Update();
					Contacts(rb, own, all, now, hits);
				}
			}
			HashSet<(int, int)> before = touching;
			touching = now;
			// Only enter messages are sent: there is no OnCollisionStay, OnCollisionExit,
			// OnTriggerStay or OnTriggerExit as in Unity.
			foreach (var (a, b, trigger) in hits)
			{
				if (before.Contains(Key(a.col, b.col))) continue;
				if (trigger)
				{
					Engine.SendToActive(a.col.gameObject, "OnTriggerEnter", b.col);
					Engine.SendToActive(b.col.gameObject, "OnTriggerEnter", a.col);
					continue;
				}
				Engine.SendToActive(a.col.gameObject, "OnCollisionEnter", new Collision { collider = b.col });
				Engine.SendToActive(b.col.gameObject, "OnCollisionEnter", new Collision { collider = a.col });
			}
		}

		static (int, int) Key(Collider a, Collider b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x, y) : (y, x);
		}

		/// <summary>The body's colliders against the rest. A collision needs a dynamic body (this one);
		/// a trigger needs a body of either kind.</summary>
		static void Contacts(Rigidbody rb, List<Shaped> own, List<Shaped> all, HashSet<(int, int)> now, List<(Shaped, Shaped, bool)> hits)
		{
			bool dynamic = !rb.isKinematic;
			foreach (Shaped a in own)
				foreach (Shaped b in all)
				{
					if (b.body == rb) continue;
					bool trigger = a.col.isTrigger || b.col.isTrigger;
					bool otherDynamic = b.body != null && !b.body.isKinematic;
					if (!dynamic && (!trigger || otherDynamic)) continue;
					if ((a.c - b.c).magnitude > a.bound + b.bound + Skin || !Touch(a, b, out Vector3 n, out float depth)) continue;
					if (now.Add(Key(a.col, b.col))) hits.Add((a, b, trigger));
					if (trigger) continue;
					depth = Mathf.Max(depth, 0f);
					Vector3 va = rb.velocity;
					if (otherDynamic)
					{
						float ia = 1f / rb.mass, ib = 1f / b.body.mass, share = ia / (ia + ib);
						rb.transform.position += n * (depth * share);
						b.body.transform.position -= n * (depth * (1f - share));
						b.Update();
						float closing = Vector3.Dot(va - b.body.velocity, n);
						if (closing < 0f)
						{
							float j = -closing / (ia + ib);
							rb.velocity = va + n * (j * ia);
							b.body.velocity -= n * (j * ib);
						}
					}
					else
					{
						rb.transform.position += n * depth;
						float closing = Vector3.Dot(va, n);
						// The velocity into the surface is removed with no friction or bounce;
						// Unity applies its default friction to colliders that have no physic
						// material.
						if (closing < 0f) rb.velocity = va - n * closing;
					}
					foreach (Shaped sh in own) sh.Update();
				}
		}

		/// <summary>Whether a touches b (within the skin), the normal that pushes a out and the depth.
		/// Two boxes are taken as their world-aligned bounds.</summary>
		static bool Touch(Shaped a, Shaped b, out Vector3 n, out float depth)
		{
			if (a.radius >= 0f && b.radius >= 0f)
			{
				Vector3 d = a.c - b.c;
				float dist = d.magnitude;
				n = dist > 1e-6f ? d / dist : Vector3.up;
				depth = a.radius + b.radius - dist;
			}
			else if (a.radius >= 0f) SphereBox(a.c, a.radius, b, out n, out depth);
			else if (b.radius >= 0f) { SphereBox(b.c, b.radius, a, out n, out depth); n = -n; }
			else
			{
				Vector3 ea = Extent(a), eb = Extent(b), d = a.c - b.c;
				depth = float.PositiveInfinity;
				n = Vector3.up;
				for (int i = 0; i < 3; i++)
				{
					float o = ea[i] + eb[i] - Mathf.Abs(d[i]);
					if (o < depth) { depth = o; n = Vector3.zero; n[i] = d[i] >= 0f ? 1f : -1f; }
				}
			}
			return depth > -Skin;
		}
		static Vector3 Extent(Shaped s)
		{
			Vector3 e = Vector3.zero;
			for (int j = 0; j < 3; j++)
			{
				Vector3 axis = Vector3.zero;
				axis[j] = s.half[j];
				axis = s.r * axis;
				e += new Vector3(Mathf.Abs(axis.x), Mathf.Abs(axis.y), Mathf.Abs(axis.z));
			}
			return e;
		}
		static void SphereBox(Vector3 c, float r, Shaped box, out Vector3 n, out float depth)
		{
			Vector3 local = Quaternion.Inverse(box.r) * (c - box.c), q = local;
			for (int i = 0; i < 3; i++) q[i] = Mathf.Clamp(local[i], -box.half[i], box.half[i]);
			Vector3 d = local - q;
			float dist = d.magnitude;
			if (dist > 1e-6f) { n = box.r * (d / dist); depth = r - dist; return; }
			int axis = 0;
			for (int i = 1; i < 3; i++)
				if (box.half[i] - Mathf.Abs(local[i]) < box.half[axis] - Mathf.Abs(local[axis])) axis = i;
			Vector3 ln = Vector3.zero;
			ln[axis] = local[axis] >= 0f ? 1f : -1f;
			n = box.r * ln;
			depth = r + box.half[axis] - Mathf.Abs(local[axis]);
		}

		/// <summary>
		/// A mask of -1 includes the Ignore Raycast layer; Unity's default mask for these overloads
		/// leaves that layer out.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, -1); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo, Mathf.Infinity, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.Raycast(ray, out RaycastHit hit, maxDistance) && (!any || hit.distance < hitInfo.distance))
				{
					hitInfo = hit;
					any = true;
				}
			}
			return any;
		}
	}
}
