/*
 * Moves this object right by offsetX once at startup, only when the UI camera's aspect ratio is
 * between 1.7 and 1.8. If no camera is assigned, it looks one up by name, trying a second name as
 * a fallback.
 */
using UnityEngine;

public class AdjustIphone5 : MonoBehaviour {
	
	private Transform tr;
	public float offsetX;
	
	public Camera CameraUI;
	public string CameraUIString;
	public string secondCameraUIString;
	
	// Use this for initialization
	void Start () {
		tr = transform;
		
		if (CameraUI==null && CameraUIString!=string.Empty){
			GameObject guiCameraobj = GameObject.Find(CameraUIString);
			if (guiCameraobj) 
				CameraUI = guiCameraobj.GetComponent<Camera>();
			else if (secondCameraUIString!=string.Empty){
				GameObject secondguiCameraobj = GameObject.Find(secondCameraUIString);
				if (secondguiCameraobj) 
					CameraUI = secondguiCameraobj.GetComponent<Camera>();
			}
		}

		if (!CameraUI)
			return;
		
		float aspect = CameraUI.aspect;
		// A 16:9 screen (about 1.78) falls inside this range, so it gets the shift; a 4:3 screen
		// (about 1.33) does not.
		if (aspect > 1.7f && aspect < 1.8f)
		{
			tr.position += new Vector3(offsetX,0,0);
		}
	}
	
	// Update is called once per frame
	void Update () {
		 
	}
}
