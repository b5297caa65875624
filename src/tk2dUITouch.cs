using UnityEngine;

/// <summary>
/// Touch implementation for Unity IOS and Android - mostly a copy of Touch.
/// There are hooks to inject mouse finger ids to make it easier to combine with mouse support
/// </summary>
public struct tk2dUITouch 
{
	/// <summary>
	/// Finger id given to mouse input so it can go through the touch code paths. It must not clash
	/// with real touch ids.
	/// </summary>
	public const int MOUSE_POINTER_FINGER_ID = 9999;
		
	/// <summary>
	/// Builds a touch from explicit values, such as mouse input tagged with
	/// MOUSE_POINTER_FINGER_ID. The call to this() lets the struct's auto-properties be assigned.
	/// </summary>
	public tk2dUITouch(TouchPhase _phase, int _fingerId, Vector2 _position, Vector2 _deltaPosition, float _deltaTime) : this()
	{
		phase = _phase;
		fingerId = _fingerId;
		position = _position;
		deltaPosition = _deltaPosition;
		deltaTime = _deltaTime;
	}
	
	/// <summary>
	/// Copies only these five fields of the Unity Touch.
	/// </summary>
	public tk2dUITouch(Touch touch) : this() {
		phase = touch.phase;
		fingerId = touch.fingerId;
		position = touch.position;
		deltaPosition = touch.deltaPosition;
		deltaTime = touch.deltaTime;
	}

	/// <summary>
	/// Describes the phase of the touch event
	/// </summary>
	public TouchPhase phase { get; private set; }

	/// The unique index for the touce (most important)
	public int fingerId { get; private set; }

	/// The x and y coordinates of the touch
 	public Vector2 position { get; private set; }	
	
	/// The movement delta of the field
	public Vector2 deltaPosition { get; private set; }
	
	/// Description of the delta time of the touch event
	public float deltaTime { get; private set; }

	/// <summary>
	/// Show the ToString data for the Touch 
	/// </summary>	
	public override string ToString() {
		return phase.ToString() + "," + fingerId + "," + position + "," + deltaPosition + "," + deltaTime;
	}
}
