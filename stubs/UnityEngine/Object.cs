// Stand-in for Unity 4's UnityEngine.Object: the base of every engine object, with Unity's
// null semantics (a destroyed object compares equal to null), Instantiate, Destroy and the finders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		[NonSerialized] internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original) {
			if (original is GameObject go) return Cloner.Clone(go, null, null);
			if (original is Component c) {
				GameObject copy = Cloner.Clone(c.gameObject, null, null);
				return copy.GetComponents<Component>()[Array.IndexOf(c.gameObject.GetComponents<Component>(), c)];
			}
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			Object o = (Object)Cloner.CopyFields(Activator.CreateInstance(original.GetType(), true), original, null);
			o.name = original.name + "(Clone)";
			return o;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			if (original is GameObject go) return Cloner.Clone(go, position, rotation);
			Object o = Instantiate(original);
			if (o is Component c) { c.transform.position = position; c.transform.rotation = rotation; }
			return o;
		}

		public static void Destroy(Object obj) {
			if (IsNull(obj)) return;
			EngineHost.ScheduleDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static Object[] FindObjectsOfType(Type type) {
			var found = new List<Object>();
			foreach (GameObject go in EngineHost.SceneObjects()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			}
			// As in Unity, an array of the type asked, so that the scripts' "as T[]" finds it.
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	}

	// Instantiate's deep copy: the hierarchy, its components and their serialized fields, with every
	// reference into the original hierarchy pointed at its counterpart in the copy.
	static class Cloner {
		internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(pair.Value, c, map);
			EngineHost.Register(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = GameObject.CreateBare(source.name);
			go.activeSelf_ = source.activeSelf;
			go.layer = source.layer;
			go.tag = source.tag;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.CopyLocal(source.transform);
			if (parent != null) go.transform.AttachTo(parent);
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children.ToArray())
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		internal static object CopyFields(object target, object source, Dictionary<Object, Object> map) {
			for (Type t = source.GetType(); t != null && t != typeof(Object); t = t.BaseType) {
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Only public fields of script types are copied, so a private field marked
					// [SerializeField] keeps its default in the clone, whereas Unity's Instantiate
					// copies it.
					if (f.IsNotSerialized || (!engineType && !f.IsPublic)) continue;
					f.SetValue(target, CopyValue(f.GetValue(source), map));
				}
			}
			return target;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map) {
			if (value is Object o) return map != null && map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array) {
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			// Any other reference, such as an instance of a [Serializable] class held in a field
			// or list, is shared with the original, whereas Unity's Instantiate gives the clone
			// its own copy.
			return value;
		}
	}
}
