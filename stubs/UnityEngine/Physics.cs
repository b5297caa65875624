// Stand-in for Unity 4's physics API: box, sphere and capsule colliders placed in world space by their
// transforms, raycasts and sphere casts against them (layers and masks), and OnTriggerEnter when a
// trigger comes to overlap another collider. Rigidbodies and joints keep what they are given: no
// physics simulation (forces are kept, nothing moves).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Vector3 center { get; set; }

		// The distance along the ray (unit direction) at which it meets the shape grown by radius; -1 if never.
		internal virtual float Cast(Vector3 origin, Vector3 direction, float radius) { return -1; }
		// The world box around the shape (for the trigger overlaps).
		internal virtual Bounds WorldBounds() { return new Bounds { center = transform.TransformPoint(center) }; }
		internal float Scale() {
			Vector3 s = transform.lossyScale;
			return Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
		}

		internal static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z)); }
		internal static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z)); }
	}
	public class BoxCollider : Collider {
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);

		// The slab test in the box's own space (its scale and rotation), grown by radius on each side.
		internal override float Cast(Vector3 origin, Vector3 direction, float radius) {
			Vector3 o = transform.InverseTransformPoint(origin);
			Vector3 d = transform.InverseTransformPoint(origin + direction) - o;
			float grow = radius / Scale();
			float[] po = { o.x - center.x, o.y - center.y, o.z - center.z }, pd = { d.x, d.y, d.z };
			float[] half = { size.x / 2 + grow, size.y / 2 + grow, size.z / 2 + grow };
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(pd[i]) < 1e-9f) {
					if (Math.Abs(po[i]) > half[i]) return -1;
					continue;
				}
				float t1 = (-half[i] - po[i]) / pd[i], t2 = (half[i] - po[i]) / pd[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return -1;
			}
			// d is the local image of the unit world direction, so near is the world distance too.
			return near;
		}

		internal override Bounds WorldBounds() {
			Bounds b = new Bounds();
			bool first = true;
			for (int i = 0; i < 8; i++) {
				Vector3 corner = center + Vector3.Scale(size / 2, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1));
				Vector3 p = transform.TransformPoint(corner);
				if (first) b.SetMinMax(p, p);
				else b.SetMinMax(Min(b.min, p), Max(b.max, p));
				first = false;
			}
			return b;
		}
	}
	public class SphereCollider : Collider {
		public float radius { get; set; } = 0.5f;

		internal override float Cast(Vector3 origin, Vector3 direction, float grow) {
			return Physics.CastSphere(origin, direction, transform.TransformPoint(center), radius * Scale() + grow);
		}

		internal override Bounds WorldBounds() {
			float r = radius * Scale();
			return new Bounds { center = transform.TransformPoint(center), size = new Vector3(2 * r, 2 * r, 2 * r) };
		}
	}
	public class CapsuleCollider : Collider {
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2;
		// The axis of the capsule: 0 x, 1 y, 2 z (local).
		public int direction { get; set; } = 1;

		// The capsule is the sphere of its radius swept along its axis: the cylinder, then the two end spheres.
		internal override float Cast(Vector3 origin, Vector3 dir, float grow) {
			Vector3 a, b;
			Ends(out a, out b);
			float r = radius * Scale() + grow;
			Vector3 axis = (b - a).normalized;
			float length = (b - a).magnitude;
			Vector3 oa = origin - a;
			Vector3 op = oa - axis * Physics.Dot(oa, axis), dp = dir - axis * Physics.Dot(dir, axis);
			float best = -1;
			float qa = Physics.Dot(dp, dp), qb = 2 * Physics.Dot(op, dp), qc = Physics.Dot(op, op) - r * r;
			if (qa > 1e-9f && qb * qb - 4 * qa * qc >= 0) {
				float t = (-qb - (float)Math.Sqrt(qb * qb - 4 * qa * qc)) / (2 * qa);
				float s = Physics.Dot(oa + dir * t, axis);
				if (t < 0 && qc <= 0) t = 0;
				if (t >= 0 && s >= 0 && s <= length) best = t;
			}
			foreach (Vector3 end in new[] { a, b }) {
				float t = Physics.CastSphere(origin, dir, end, r);
				if (t >= 0 && (best < 0 || t < best)) best = t;
			}
			return best;
		}

		internal override Bounds WorldBounds() {
			Vector3 a, b;
			Ends(out a, out b);
			float r = radius * Scale();
			Vector3 grow = new Vector3(r, r, r);
			Bounds bounds = new Bounds();
			bounds.SetMinMax(Min(a, b) - grow, Max(a, b) + grow);
			return bounds;
		}

		void Ends(out Vector3 a, out Vector3 b) {
			Vector3 axis = direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward;
			float half = Mathf.Max(0, height / 2 - radius);
			a = transform.TransformPoint(center - axis * half);
			b = transform.TransformPoint(center + axis * half);
		}
	}
	public class Rigidbody : Component {
		public bool isKinematic { get; set; }
		public bool isSleeping { get; private set; }
		// The impulses given so far (nothing moves them).
		public Vector3 force { get; private set; }
		public void Sleep() { isSleeping = true; }
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { this.force += force; }
	}
	public class Joint : Component {
		public Rigidbody connectedBody { get; set; }
	}
	public class CharacterJoint : Joint {
	}
	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			return SphereCast(origin, 0, direction, out hitInfo, distance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			return SphereCast(ray.origin, 0, ray.direction, out hitInfo, distance, layerMask);
		}

		// The nearest enabled, non-trigger collider of an active object on a layer of the mask.
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = -1;
			foreach (Collider c in Object.FindObjectsOfType<Collider>()) {
				if (!c.enabled || c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.Cast(origin, dir, radius);
				if (t < 0 || t > distance || (best >= 0 && t >= best)) continue;
				best = t;
				hitInfo = new RaycastHit { point = origin + dir * t, distance = t, collider = c, transform = c.transform };
			}
			return best >= 0;
		}

		internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		internal static float CastSphere(Vector3 origin, Vector3 dir, Vector3 centre, float r) {
			Vector3 oc = origin - centre;
			float b = Dot(oc, dir), c = Dot(oc, oc) - r * r;
			if (c <= 0) return 0;
			float disc = b * b - c;
			if (disc < 0 || b > 0) return -1;
			return -b - (float)Math.Sqrt(disc);
		}

		// Called by the frame loop: each trigger that has come to overlap another collider since the last
		// frame sends OnTriggerEnter to the scripts of both objects.
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Triggers() {
			Collider[] all = Object.FindObjectsOfType<Collider>();
			// Each collider's box, worked out once a frame when there is a trigger.
			Bounds[] boxes = null;
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++) {
				Collider trigger = all[i];
				if (!trigger.enabled || !trigger.isTrigger) continue;
				if (boxes == null) boxes = Array.ConvertAll(all, c => c.WorldBounds());
				for (int j = 0; j < all.Length; j++) {
					Collider other = all[j];
					if (other == trigger || !other.enabled || !Overlap(boxes[i], boxes[j])) continue;
					now.Add((trigger, other));
					if (touching.Contains((trigger, other))) continue;
					trigger.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
					if (!other.isTrigger) other.gameObject.SendMessage("OnTriggerEnter", trigger, SendMessageOptions.DontRequireReceiver);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		internal static void Reset() { touching.Clear(); }

		static bool Overlap(Bounds a, Bounds b) {
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y
				&& a.min.z <= b.max.z && b.min.z <= a.max.z;
		}
	}
	public struct RaycastHit {
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Transform transform { get; set; }
		public Collider collider { get; set; }
	}
	public struct LayerMask {
		public int value { get; set; }
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}
	public enum ForceMode { Impulse }
}
