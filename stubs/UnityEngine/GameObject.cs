// Stand-in for Unity 4's UnityEngine.GameObject: a named node of the scene holding components,
// active or not, found by name or "a/b/c" path, with Unity 4's AddComponent(string) and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool keepOnLoad;
		internal bool isAsset;
		Transform transform_;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { EngineHost.Register(this); }

		GameObject(string name, bool withTransform) {
			this.name = name;
			isAsset = EngineHost.buildingAsset;
			transform_ = new Transform();
			Attach(transform_);
		}

		internal static GameObject CreateBare(string name) { return new GameObject(name, true); }

		public Transform transform { get { return transform_; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is taken here, whereas Unity rejects a tag that is not defined in the
		/// project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy {
			get { return activeSelf_ && !destroyed && (transform_.parent == null || transform_.parent.gameObject.activeInHierarchy); }
		}
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive(bool value) {
			if (value == activeSelf_) return;
			bool wasActive = activeInHierarchy;
			activeSelf_ = value;
			if (!isAsset && wasActive != activeInHierarchy) EngineHost.ActivationChanged(this, value);
		}

		internal void Attach(Component c) {
			c.go = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (f.GetValue(c) != null) continue;
				if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
			Attach(c);
			if (!isAsset) EngineHost.Added(c);
			return c;
		}

		public Component AddComponent(string className) {
			Type type = AppDomain.CurrentDomain.GetAssemblies()
				.Select(a => a.GetType(className) ?? a.GetType("UnityEngine." + className))
				.FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
			// An unknown class name throws here, whereas Unity logs an error and returns null.
			if (type == null) throw new ArgumentException("AddComponent: class '" + className + "' not found");
			return AddComponent(type);
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().Where(c => !c.destroyed).ToArray(); }

		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

		// As Unity's: the components of the active objects of the hierarchy.
		public T[] GetComponentsInChildren<T>() where T : Component {
			var found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found) where T : Component {
			if (!go.activeInHierarchy) return;
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform.children) Collect(child.gameObject, found);
		}

		public static GameObject Find(string name) {
			if (name.Contains("/")) {
				string[] path = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in EngineHost.SceneObjects().Where(g => g.transform.parent == null && g.name == path[0])) {
					Transform t = root.transform.Find(path[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return EngineHost.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			if (activeInHierarchy) {
				foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
					received |= b.CallByName(methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
