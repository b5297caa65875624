// Stand-in for Unity 4's Component, Behaviour and Transform: components live on a GameObject;
// Transform keeps the hierarchy and the local/world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Component : Object {
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component {
		bool enabled_ = true;

		public bool enabled {
			get { return enabled_; }
			set {
				if (value == enabled_) return;
				enabled_ = value;
				if (go != null && !go.isAsset && go.activeInHierarchy) EngineHost.EnabledChanged(this, value);
			}
		}
		public bool isActiveAndEnabled { get { return enabled_ && go != null && go.activeInHierarchy; } }
	}

	public class Transform : Component, IEnumerable {
		[NonSerialized] internal Transform parent_;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPosition_;
		Quaternion localRotation_ = Quaternion.identity;
		Vector3 localScale_ = new Vector3(1, 1, 1);

		public Vector3 localPosition { get { return localPosition_; } set { localPosition_ = value; } }
		public Quaternion localRotation { get { return localRotation_; } set { localRotation_ = value; } }
		public Vector3 localScale { get { return localScale_; } set { localScale_ = value; } }
		public Vector3 localEulerAngles { get { return localRotation_.eulerAngles; } set { localRotation_ = Quaternion.Euler(value); } }

		public Vector3 lossyScale {
			get { return parent_ == null ? localScale_ : Vector3.Scale(parent_.lossyScale, localScale_); }
		}

		public Vector3 position {
			get { return parent_ == null ? localPosition_ : parent_.TransformPoint(localPosition_); }
			set { localPosition_ = parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parent_ == null ? localRotation_ : parent_.rotation * localRotation_; }
			set { localRotation_ = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		/// <summary>
		/// TransformPoint treats the whole chain as one rotation times a component-wise lossyScale.
		/// Unity multiplies matrices instead, so the two differ once a parent with non-uniform
		/// scale has a child rotated relative to it. For example, take a parent scaled (2, 1, 1)
		/// and a child turned 90 degrees about y. The child's local (1, 0, 0) maps to (0, 0, -2)
		/// here, while Unity gives (0, 0, -1). The position setter, InverseTransformPoint and the
		/// parent setter build on this.
		/// </summary>
		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

		public Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}

		public Transform parent {
			get { return parent_; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				AttachTo(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
				localScale_ = new Vector3(ps.x == 0 ? s.x : s.x / ps.x, ps.y == 0 ? s.y : s.y / ps.y, ps.z == 0 ? s.z : s.z / ps.z);
			}
		}

		internal void AttachTo(Transform newParent) {
			if (parent_ != null) parent_.children.RemoveAll(c => ReferenceEquals(c, this));
			parent_ = newParent;
			if (newParent != null) newParent.children.Add(this);
		}

		internal void CopyLocal(Transform source) {
			localPosition_ = source.localPosition_;
			localRotation_ = source.localRotation_;
			localScale_ = source.localScale_;
		}

		public Transform root { get { return parent_ == null ? this : parent_.root; } }

		public Transform Find(string name) {
			Transform current = this;
			foreach (string part in name.Split('/')) {
				current = current.children.FirstOrDefault(c => c.name == part && !c.destroyed);
				if (current == null) return null;
			}
			return current;
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition) {
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 0) rotation = Quaternion.LookRotation(direction);
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}
}
