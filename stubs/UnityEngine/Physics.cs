// Stand-in for the Unity engine: cameras, colliders, raycasts, trigger messages and rigidbodies.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Unlike Unity, where aspect can also be set, aspect here is read-only and always Screen.width
	/// / Screen.height.
	/// </summary>
	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public Color backgroundColor = Color.black;

		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		float HalfHeight(float z) { return orthographic ? orthographicSize : MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * z; }
		public Vector3 ViewportToWorldPoint(Vector3 v) {
			float h = HalfHeight(v.z);
			Vector3 local = new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(local.z);
			return new Vector3(local.x / (2f * h * aspect) + 0.5f, local.y / (2f * h) + 0.5f, local.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Ray ScreenPointToRay(Vector3 s) {
			Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			return new Ray(orthographic ? near : transform.position, orthographic ? transform.forward : near - transform.position);
		}
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center = Vector3.zero;
		internal HashSet<Collider> touching = new HashSet<Collider>();
		internal override Component CloneFor(GameObject owner) {
			Collider c = (Collider)base.CloneFor(owner);
			c.touching = new HashSet<Collider>();
			return c;
		}
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
				return null;
			}
		}
		internal virtual bool Raycast(Ray ray, out float distance, out Vector3 normal) { distance = 0f; normal = Vector3.zero; return false; }
		// Local-space half extents of a box (x, y, z) or the world radius of a sphere.
		internal Vector3 Half { get { return this is BoxCollider b ? b.size * 0.5f : Vector3.zero; } }
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		internal override bool Raycast(Ray ray, out float distance, out Vector3 normal) {
			// Slab test in the box's local space, distances taken back in world space.
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			Vector3 h = Half;
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			int axis = 0; float sign = 1f;
			for (int i = 0; i < 3; i++) {
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, hi = i == 0 ? h.x : i == 1 ? h.y : h.z;
				if (MathF.Abs(di) < 1e-9f) { if (oi < -hi || oi > hi) { distance = 0f; normal = Vector3.zero; return false; } continue; }
				float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
				float near = MathF.Min(t1, t2), far = MathF.Max(t1, t2);
				if (near > tMin) { tMin = near; axis = i; sign = t1 < t2 ? -1f : 1f; }
				tMax = MathF.Min(tMax, far);
			}
			distance = tMin;
			Vector3 n = axis == 0 ? new Vector3(sign, 0, 0) : axis == 1 ? new Vector3(0, sign, 0) : new Vector3(0, 0, sign);
			normal = transform.TransformDirection(n);
			return tMin <= tMax && tMin >= 0f;
		}
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
		internal float WorldRadius {
			get { Vector3 s = transform.lossyScale; return radius * MathF.Max(MathF.Abs(s.x), MathF.Max(MathF.Abs(s.y), MathF.Abs(s.z))); }
		}
		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal override bool Raycast(Ray ray, out float distance, out Vector3 normal) {
			Vector3 oc = ray.origin - WorldCenter;
			float b = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - WorldRadius * WorldRadius;
			float disc = b * b - c;
			distance = 0f; normal = Vector3.zero;
			if (disc < 0f) return false;
			float t = -b - MathF.Sqrt(disc);
			// A ray that starts inside a sphere reports a hit at distance 0 here, while Unity's
			// raycasts do not hit colliders the ray starts inside; boxes here return false in that
			// case, as Unity does.
			if (t < 0f) t = 0f;
			if (-b + MathF.Sqrt(disc) < 0f) return false;
			distance = t;
			normal = (ray.GetPoint(t) - WorldCenter).normalized;
			return true;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity = Vector3.zero;
		public Vector3 angularVelocity = Vector3.zero;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		/// <summary>
		/// useGravity starts false in this stub, unlike Unity, where a new Rigidbody has useGravity
		/// true.
		/// </summary>
		public bool useGravity;
		public bool isKinematic;

		// Forces act over this physics step: velocity changes by force / mass × deltaTime.
		public void AddForce(Vector3 force) { velocity += force * Time.deltaTime / mass; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force)); }
		/// <summary>
		/// Torque here is divided by mass, unlike Unity, which divides it by the body's inertia
		/// tensor.
		/// </summary>
		public void AddTorque(Vector3 torque) { angularVelocity += torque * Time.deltaTime / mass; }
		public void AddRelativeTorque(Vector3 torque) { AddTorque(transform.TransformDirection(torque)); }
		public void AddRelativeTorque(float x, float y, float z) { AddRelativeTorque(new Vector3(x, y, z)); }
		internal void Integrate(float dt) {
			if (isKinematic) return;
			// Gravity here is fixed at (0, -9.81, 0) rather than read from Physics.gravity, as
			// Unity does.
			if (useGravity) velocity += new Vector3(0f, -9.81f, 0f) * dt;
			velocity *= MathF.Max(0f, 1f - drag * dt);
			angularVelocity *= MathF.Max(0f, 1f - angularDrag * dt);
			transform.position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 0f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public static class Physics {
		/// <summary>
		/// These overloads pass -1, so every layer is tested; Unity's default mask,
		/// Physics.DefaultRaycastLayers, leaves out the Ignore Raycast layer.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, -1); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) {
			return Raycast(new Ray(origin, direction), out hit, distance, -1);
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) {
			hit = new RaycastHit();
			float best = distance;
			bool found = false;
			foreach (Collider c in Colliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.Raycast(ray, out float d, out Vector3 n) && d <= best) {
					best = d; found = true;
					hit = new RaycastHit { collider = c, point = ray.GetPoint(d), normal = n, distance = d };
				}
			}
			return found;
		}

		static List<Collider> Colliders() {
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is Collider col && col.enabled && !col.destroyed) list.Add(col);
			return list;
		}

		/// <summary>One physics step: FixedUpdate, rigidbodies move, trigger messages for overlapping pairs.</summary>
		internal static void Step() {
			foreach (MonoBehaviour b in Engine.Behaviours()) if (b.started && Engine.Live(b)) Engine.Invoke(b, "FixedUpdate", null);
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.activeInHierarchy && go.GetComponent<Rigidbody>() is Rigidbody r) r.Integrate(Time.deltaTime);
			// Apart from the sphere-on-box push-out below, solid colliders pass through each other
			// here and OnCollision messages are never sent, unlike Unity.
			List<Collider> cols = Colliders();
			// A moving body's solid sphere rests on solid boxes without a rigidbody (a ball on the floor).
			foreach (Collider a in cols)
				if (a is SphereCollider s && !s.isTrigger && s.attachedRigidbody is Rigidbody r && !r.isKinematic)
					foreach (Collider b in cols) {
						if (!(b is BoxCollider box) || b.isTrigger || b.attachedRigidbody != null) continue;
						Vector3 n = s.WorldCenter - Closest(box, s.WorldCenter);
						float d = n.magnitude;
						if (d >= s.WorldRadius || d < 1e-6f) continue;
						n = n / d;
						r.transform.position += n * (s.WorldRadius - d);
						r.velocity -= n * MathF.Min(0f, Vector3.Dot(r.velocity, n));
					}
			HashSet<Collider> live = new HashSet<Collider>(cols);
			foreach (Collider a in cols) {
				foreach (Collider b in new List<Collider>(a.touching))
					if (!live.Contains(b) || !Overlap(a, b)) { a.touching.Remove(b); b.touching.Remove(a); Send(a, b, "OnTriggerExit"); }
			}
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++) {
					Collider a = cols[i], b = cols[j];
					if (!(a.isTrigger || b.isTrigger) || (a.attachedRigidbody == null && b.attachedRigidbody == null)) continue;
					if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
					if (a.touching.Contains(b)) { Send(a, b, "OnTriggerStay"); continue; }
					if (!Overlap(a, b)) continue;
					a.touching.Add(b); b.touching.Add(a);
					Send(a, b, "OnTriggerEnter");
				}
			// Colliders that were disabled or deactivated leave their partners.
			foreach (GameObject go in Engine.objects.ToArray())
				foreach (Component c in go.components)
					if (c is Collider gone && !live.Contains(gone) && gone.touching.Count > 0)
						foreach (Collider b in new List<Collider>(gone.touching)) { gone.touching.Remove(b); b.touching.Remove(gone); Send(gone, b, "OnTriggerExit"); }
		}
		static void Send(Collider a, Collider b, string message) {
			Deliver(a, b, message);
			Deliver(b, a, message);
		}
		static void Deliver(Collider to, Collider other, string message) {
			if (to.destroyed) return;
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour m && Engine.Live(m)) Engine.Invoke(m, message, other);
			Rigidbody r = to.attachedRigidbody;
			if (r != null && r.gameObject != to.gameObject)
				foreach (Component c in r.gameObject.components.ToArray())
					if (c is MonoBehaviour m && Engine.Live(m)) Engine.Invoke(m, message, other);
		}

		// Overlap by separating axes: each box gives its three axes; a sphere is a box of its radius
		// tested against the axis toward the other's centre.
		static bool Overlap(Collider a, Collider b) {
			if (a is SphereCollider sa && b is SphereCollider sb)
				return (sa.WorldCenter - sb.WorldCenter).magnitude <= sa.WorldRadius + sb.WorldRadius;
			if (a is SphereCollider s1 && b is BoxCollider b1) return SphereBox(s1, b1);
			if (b is SphereCollider s2 && a is BoxCollider b2) return SphereBox(s2, b2);
			if (!(a is BoxCollider ba && b is BoxCollider bb)) return false;
			Vector3[] axes = new Vector3[15];
			Vector3[] ua = Axes(ba), ub = Axes(bb);
			for (int i = 0; i < 3; i++) { axes[i] = ua[i]; axes[i + 3] = ub[i]; }
			for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) axes[6 + i * 3 + j] = Vector3.Cross(ua[i], ub[j]);
			Vector3 d = ba.transform.TransformPoint(ba.center) - bb.transform.TransformPoint(bb.center);
			foreach (Vector3 ax in axes) {
				if (ax.sqrMagnitude < 1e-10f) continue;
				Vector3 n = ax.normalized;
				if (MathF.Abs(Vector3.Dot(d, n)) > Radius(ba, n) + Radius(bb, n)) return false;
			}
			return true;
		}
		static Vector3[] Axes(BoxCollider b) {
			Vector3 s = b.transform.lossyScale, h = b.Half;
			return new[] { b.transform.rotation * Vector3.right * (s.x * h.x), b.transform.up * (s.y * h.y), b.transform.forward * (s.z * h.z) };
		}
		static float Radius(BoxCollider b, Vector3 n) {
			float r = 0f;
			foreach (Vector3 a in Axes(b)) r += MathF.Abs(Vector3.Dot(a, n));
			return r;
		}
		static bool SphereBox(SphereCollider s, BoxCollider b) { return (s.WorldCenter - Closest(b, s.WorldCenter)).magnitude <= s.WorldRadius; }
		static Vector3 Closest(BoxCollider b, Vector3 c) {
			Vector3 bc = b.transform.TransformPoint(b.center);
			Vector3 closest = bc;
			foreach (Vector3 a in Axes(b)) {
				float len = a.magnitude;
				if (len < 1e-9f) continue;
				Vector3 u = a / len;
				closest += u * Mathf.Clamp(Vector3.Dot(c - bc, u), -len, len);
			}
			return closest;
		}
	}
}
