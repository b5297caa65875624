using UnityEngine;

public class SmoothFollow : MonoBehaviour {

	// The target we are following
	public Transform target;
	public float height;
	public float distance = 3.0f;
	/// <summary>
	/// Lerp clamps t to 1, so at 20 damping any frame of 0.05 s or longer snaps fully.
	/// </summary>
	public float heightDamping = 20.0f;
	public float rotationDamping = 8.0f;

	public bool lookAt=true;

	void LateUpdate () {
		// Early out if we don't have a target
		if (!target) return;
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		// Only yaw and height are damped; x and z follow the target at once.
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// The camera sits distance behind the damped heading; e.g. heading 0 and distance 3 put it
		// 3 units back on -z.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		Vector3 collidepos = transform.position;
		// Height is replaced after the offset, so the target's own height reaches the camera only
		// through the damping.
		collidepos.y = currentHeight;
		transform.position = collidepos;
		
		// Always look at the target
		if(lookAt){
			transform.LookAt (target.position);
		}
	}
}
