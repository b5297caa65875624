// Stand-in for Unity 4's physics API (colliders, rigidbodies, joints, raycasts).
// Declarations only where a later issue brings the behaviour (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled { get; set; } = true;
	}
	public class BoxCollider : Collider {
	}
	public class CapsuleCollider : Collider {
	}
	public class SphereCollider : Collider {
		public float radius { get; set; }
	}
	public class Rigidbody : Component {
		public bool isKinematic { get; set; }
		public void Sleep() { throw new NotImplementedException("playing a mission"); }
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { throw new NotImplementedException("playing a mission"); }
	}
	public class Joint : Component {
		public Rigidbody connectedBody { get; set; }
	}
	public class CharacterJoint : Joint {
	}
	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { throw new NotImplementedException("playing a mission"); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { throw new NotImplementedException("playing a mission"); }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { throw new NotImplementedException("playing a mission"); }
	}
	public struct RaycastHit {
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Transform transform { get; set; }
	}
	public struct LayerMask {
		public int value { get; set; }
		public static implicit operator int(LayerMask mask) { throw new NotImplementedException("playing a mission"); }
	}
	public enum ForceMode { Impulse }
}
