// Stand-in for Unity 4's Input (touches, keys, mouse): the host sets what is held down.
// Declarations only where a later issue brings the behaviour (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		public static Vector3 mousePosition { get; set; }
		public static int touchCount { get; set; }
		public static Touch GetTouch(int index) { throw new NotImplementedException("playing a mission"); }
		public static Touch[] touches { get; set; }
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		// Stand-in only: the host holds a key down (Escape is Android's back button) or releases it.
		public static void SetKey(KeyCode key, bool held) { if (held) keysHeld.Add(key); else keysHeld.Remove(key); }
		public static bool GetMouseButtonDown(int button) { throw new NotImplementedException("playing a mission"); }
		public static bool GetMouseButtonUp(int button) { throw new NotImplementedException("playing a mission"); }
	}
	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}
	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public enum KeyCode { Escape }
}
