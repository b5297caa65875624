using UnityEngine;

public class LookAt : MonoBehaviour {
	
	public Transform cam;
	private Transform tr;
	
	// Use this for initialization
	void Start () {
		tr = transform;
	}
	
	
	// LateUpdate is called once per frame
	void LateUpdate () {
		// Runs in LateUpdate so the facing uses the camera's position after this frame's movement.
		tr.LookAt(cam.transform.position);
	}
}
