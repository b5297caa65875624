// Stand-in for the 2D Toolkit plug-in (sprites, text meshes, UI items): they keep what the scripts
// set; a text mesh shows its text once committed, a UI item answers a press from the host.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour {
	public Color color { get; set; } = Color.white;
	public Vector3 scale { get; set; } = new Vector3(1, 1, 1);
	public int spriteId { get; set; }
	public int SortingOrder { get; set; }
	public tk2dSpriteCollectionData Collection { get; set; }
	public int GetSpriteIdByName(string name) { return Collection.GetSpriteIdByName(name); }
}
public class tk2dSlicedSprite : tk2dBaseSprite {
}
public class tk2dSprite : tk2dBaseSprite {
}
public class tk2dSpriteAnimator : MonoBehaviour {
	float clipTime;
	public virtual void LateUpdate() { UpdateAnimation(Time.deltaTime); }
	public void UpdateAnimation(float deltaTime) { clipTime += deltaTime; }
}
public class tk2dSpriteCollectionData : MonoBehaviour {
	public string[] spriteNames = new string[0];
	public int GetSpriteIdByName(string name) { return Array.IndexOf(spriteNames, name); }
}
public class tk2dTextMesh : MonoBehaviour {
	public string text { get; set; } = "";
	public Color color { get; set; } = Color.white;
	public Vector3 scale { get; set; } = new Vector3(1, 1, 1);
	public int textureGradient { get; set; }
	public int SortingOrder { get; set; }
	// The text the mesh shows: the one of the last Commit (the host reads it).
	public string shownText { get; private set; } = "";

	// Builds the mesh of the text: one unit per character at scale 1, which its renderer bounds.
	public void Commit() {
		shownText = text;
		Renderer r = renderer;
		if (r) r.bounds = new Bounds { center = transform.position, size = new Vector3(text.Length * scale.x, scale.y, 0) };
	}
}
public class tk2dUIItem : MonoBehaviour {
	public event Action OnDown;
	public event Action OnUp;
	public bool dont_work_if_ui_window_opened;
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";

	// Stand-in only: a touch presses and releases the item, which then sends its click message to its target.
	public void Press() {
		if (OnDown != null) OnDown();
		if (OnUp != null) OnUp();
		if (sendMessageTarget && SendMessageOnClickMethodName != "") sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this, SendMessageOptions.DontRequireReceiver);
	}
}
public class tk2dUIProgressBar : MonoBehaviour {
	public float Value { get; set; }
}
public class tk2dUIScrollableArea : MonoBehaviour {
	public float ContentLength { get; set; }
}
// The host types in a text input or picks in a toggle group by setting Text / SelectedIndex; the control
// then sends its change message to its target, as the player's touch would.
public class tk2dUITextInput : MonoBehaviour {
	string text;
	public GameObject sendMessageTarget;
	public string SendMessageOnTextChangeMethodName = "";
	public string Text {
		get { return text; }
		set {
			text = value;
			if (sendMessageTarget && SendMessageOnTextChangeMethodName != "")
				sendMessageTarget.SendMessage(SendMessageOnTextChangeMethodName, this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
public class tk2dUIToggleButtonGroup : MonoBehaviour {
	int selectedIndex;
	public GameObject sendMessageTarget;
	public string SendMessageOnChangeMethodName = "";
	public int SelectedIndex {
		get { return selectedIndex; }
		set {
			selectedIndex = value;
			if (sendMessageTarget && SendMessageOnChangeMethodName != "")
				sendMessageTarget.SendMessage(SendMessageOnChangeMethodName, this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
