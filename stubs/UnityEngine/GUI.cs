// Stand-in for Unity 4's immediate-mode GUI and the editor attributes the scripts carry.
// Nothing is rendered here: GUI.Label draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class GUI {
		public static void Label(Rect position, string text, GUIStyle style) { }
	}
	public class GUIStyle {
		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}
	public class GUIStyleState {
		public Color textColor { get; set; }
	}
	public enum TextAnchor { UpperLeft }
	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) { }
	}
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}
}

namespace UnityEngine.SocialPlatforms {
	// Unity's social-platform API: Metricas.cs names the namespace but uses none of its types.
	static class Placeholder { }
}
