/*
 * Pins this object at startup to an anchor point in the UI camera's viewport, keeping its current
 * depth from that camera. A position saved under UINamePos replaces the inspector alignment with
 * Manual viewport coordinates. Offsets are added in viewport units before the point is converted
 * back to world space.
 */
using UnityEngine;

public class AdjustPos : MonoBehaviour {

	private Transform tr;
	
	public string UINamePos;
	public Camera CameraUI;
	public string CameraUIString;
	private float distancefromCam;
	
	public AlignPos align;
	public float offsetX;
	public float offsetY;
	public float manualX;
	public float manualY;
	
	// Use this for initialization
	void Start () {
		tr = transform;
		
		#region LOAD SAVED POSITIONS
			// Both the _x and _y keys must exist, so a saved value for only one axis is ignored
			// and the inspector alignment stays.
			if (SaveLoadData.exist(UINamePos+"_x") && SaveLoadData.exist(UINamePos+"_y")){
				manualX = SaveLoadData.loadFloat(UINamePos+"_x",0);
				manualY = SaveLoadData.loadFloat(UINamePos+"_y",0);
				align = AlignPos.Manual;
			} 
		#endregion
		
		if (CameraUI==null && CameraUIString!=string.Empty){
			GameObject guiCameraobj = GameObject.Find(CameraUIString);
			if (guiCameraobj) 
				CameraUI = guiCameraobj.GetComponent<Camera>();
		}
			
		if (!CameraUI)
			return;
		
		Vector3 newPos = tr.position;
		// ViewportToWorldPoint reads z as the distance from the camera, so this z gap keeps the
		// object at the depth it started at.
		distancefromCam = tr.position.z - CameraUI.transform.position.z;
		switch (align){
			
			 case AlignPos.upperCenter:
				newPos = new Vector3(0.5f,1,distancefromCam);
				break;
			case AlignPos.upperRight:
				newPos = new Vector3(1,1,distancefromCam);
				break;
			case AlignPos.upperLeft:
				newPos = new Vector3(0,1,distancefromCam);
				break;
			case AlignPos.DownLeft:
				newPos = new Vector3(0,0,distancefromCam);
				break;
			case AlignPos.DownRight:
				newPos = new Vector3(1,0,distancefromCam);
				break;
			case AlignPos.DownCenter:
				newPos = new Vector3(0.5f,0,distancefromCam);
				break;
			case AlignPos.MiddleCenter:
				newPos = new Vector3(0.5f,0.5f,distancefromCam);
				break;
			case AlignPos.MiddleLeft:
				newPos = new Vector3(0,0.5f,distancefromCam);
				break;
			case AlignPos.MiddleRight:
				newPos = new Vector3(1,0.5f,distancefromCam);
				break; 
			case AlignPos.Manual:
				newPos = new Vector3(manualX,manualY,distancefromCam);
				break; 
		}
		
		// Offsets are fractions of the viewport: with upperLeft, an offsetX of 0.1 gives (0.1, 1),
		// a tenth of the screen width in from the left edge.
		if (offsetX!=0 || offsetY!=0){
			newPos += new Vector3(offsetX,offsetY,0);
		}
		
		
		// none leaves the object where it is and ignores its offsets.
		if (align != AlignPos.none)	
			tr.position = CameraUI.ViewportToWorldPoint(newPos);
	}
	
	// Update is called once per frame
	void Update () {
		 
	}
}
