// Stand-in for the 2D Toolkit plug-in (sprites, text meshes, UI items).
// Declarations only where a later issue brings the behaviour (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour {
	public Color color { get; set; }
	public Vector3 scale { get; set; }
	public int spriteId { get; set; }
	public int SortingOrder { get; set; }
	public tk2dSpriteCollectionData Collection { get; set; }
	public int GetSpriteIdByName(string name) { throw new NotImplementedException("missions screen"); }
}
public class tk2dSlicedSprite : tk2dBaseSprite {
}
public class tk2dSprite : tk2dBaseSprite {
}
public class tk2dSpriteAnimator : MonoBehaviour {
	public virtual void LateUpdate() { throw new NotImplementedException("main menu"); }
	public void UpdateAnimation(float deltaTime) { throw new NotImplementedException("main menu"); }
}
public class tk2dSpriteCollectionData : MonoBehaviour {
	public int GetSpriteIdByName(string name) { throw new NotImplementedException("missions screen"); }
}
public class tk2dTextMesh : MonoBehaviour {
	public string text { get; set; }
	public Color color { get; set; }
	public Vector3 scale { get; set; }
	public int textureGradient { get; set; }
	public int SortingOrder { get; set; }
	public void Commit() { throw new NotImplementedException("main menu"); }
}
public class tk2dUIItem : MonoBehaviour {
	public event Action OnDown;
	public event Action OnUp;
	public bool dont_work_if_ui_window_opened;
}
public class tk2dUIProgressBar : MonoBehaviour {
	public float Value { get; set; }
}
public class tk2dUIScrollableArea : MonoBehaviour {
	public float ContentLength { get; set; }
}
public class tk2dUITextInput : MonoBehaviour {
	public string Text { get; set; }
}
public class tk2dUIToggleButtonGroup : MonoBehaviour {
	public int SelectedIndex { get; set; }
}
