// Stand-in for Unity 4's Input (touches, keys, mouse): the host sets what is held down, the touches of
// the frame and the mouse; a mouse button's press and release count for the frame they are set in.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static readonly HashSet<int> buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();

		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		// Stand-in only: the host holds a key down (Escape is Android's back button) or releases it.
		public static void SetKey(KeyCode key, bool held) { if (held) keysHeld.Add(key); else keysHeld.Remove(key); }
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }
		// Stand-in only: the host presses or releases a mouse button for the next frame.
		public static void SetMouseButton(int button, bool pressed) { (pressed ? buttonsDown : buttonsUp).Add(button); }

		internal static void EndFrame() { buttonsDown.Clear(); buttonsUp.Clear(); }
		internal static void Reset() { EndFrame(); keysHeld.Clear(); touches = new Touch[0]; mousePosition = Vector3.zero; }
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
