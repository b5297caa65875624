/*
 * Rotates the player transform from drags: left-mouse drags while no touch is present, otherwise
 * every moving touch. Pitch and yaw are tracked here, seeded from the player's rotation in Start.
 * Because of that, any rotation other code gives the player is replaced on the next drag.
 */
using UnityEngine;

public class SwipeRotationPlayer : MonoBehaviour {

	public bool isMouse = false;
	bool iniciarmouse = false;
	Vector3 initialmouseposition;
	public float rotateSpeed = 100f;
	public int invertPitch = 1;
	
	private Ray ray;
	private RaycastHit rayHitInfo = new RaycastHit();
	public Transform player;
	
	private float pitch;
	private float yaw;
	private Vector3 oRotation;

	// Use this for initialization
	void Start () {
		oRotation = player.eulerAngles;
		
		pitch = oRotation.x;
		yaw = oRotation.y;
	}
	
	// Update is called once per frame
	void Update () {
		// Mouse input is read only in frames with no touches.
		if (Input.touches.Length <= 0) {		
			if(Input.GetMouseButtonDown(0)){
				Debug.Log("press");
				iniciarmouse =true;
				initialmouseposition = Input.mousePosition;
			}
			if(Input.GetMouseButtonUp(0)){
				Debug.Log("press");
				iniciarmouse =false;
			}
			if(iniciarmouse){
				//rotar personaje
				pitch -= (Input.mousePosition.y- initialmouseposition.y) * rotateSpeed * invertPitch * Time.deltaTime * 0.5f;
				// Yaw is also multiplied by invertPitch, so flipping that sign reverses both axes.
				// Pitch turns at half the rate of yaw.
				yaw += (Input.mousePosition.x- initialmouseposition.x) * rotateSpeed * invertPitch * Time.deltaTime;

				// Pitch is kept within -80 to 80 degrees, while yaw is left unbounded.
				pitch = Mathf.Clamp(pitch, -80.0f, 80.0f);

				player.eulerAngles = new Vector3 (pitch, yaw, 0);
				// Resetting the reference point each frame means the next frame applies only the
				// new movement, not the whole distance since the press.
				initialmouseposition = Input.mousePosition;
			}

		} else {		
			// When several fingers move in the same frame, each one adds its own delta.
			for (int i = 0; i < Input.touchCount; i++) {			
				if (Input.GetTouch (i).phase == TouchPhase.Began) {
				}
				
				if (Input.GetTouch (i).phase == TouchPhase.Ended) {
				}
				if (Input.GetTouch (i).phase == TouchPhase.Moved) {
					//rotar plyaer
				pitch -= Input.GetTouch(i).deltaPosition.y * rotateSpeed * invertPitch * Time.deltaTime * 0.5f;
				yaw += Input.GetTouch(i).deltaPosition.x * rotateSpeed * invertPitch * Time.deltaTime;
 				
				pitch = Mathf.Clamp(pitch, -80.0f, 80.0f);

				player.eulerAngles = new Vector3 (pitch, yaw, 0);
				}
				
				if (Input.GetTouch (i).phase == TouchPhase.Stationary) {
				}
				
			}
		}
	}
}
