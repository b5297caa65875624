using UnityEngine;

/// <summary>
/// tk2dSpriteAnimator driven by tk2dUITime, so UI animations keep running while the game is paused.
/// </summary>
[AddComponentMenu("2D Toolkit/UI/Core/tk2dUISpriteAnimator")]
public class tk2dUISpriteAnimator : tk2dSpriteAnimator
{
	public override void LateUpdate()
	{
		// Uses UI time so the animation keeps advancing even when Time.timeScale is zero.
		UpdateAnimation(tk2dUITime.deltaTime);
	}
}
