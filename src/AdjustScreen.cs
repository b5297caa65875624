using UnityEngine;

public class AdjustScreen : MonoBehaviour {
	
	public Camera CameraUI;
	public string CameraUIString;
	public string AlternativeCameraUIString;
	
	private float distancefromCam;
	
	// Use this for initialization
	void Start () {
		Transform tr = transform;
		if (CameraUI==null && CameraUIString!=string.Empty){
			GameObject guiCameraobj = GameObject.Find(CameraUIString);
			if (guiCameraobj) 
				CameraUI = guiCameraobj.GetComponent<Camera>();
			else{
				GameObject guiOtherCameraobj = GameObject.Find(AlternativeCameraUIString);
				if (guiOtherCameraobj) 
					CameraUI = guiOtherCameraobj.GetComponent<Camera>();
			}
		}
			
		if (!CameraUI)
			return;
		
		Vector3 newPos = tr.position;
		distancefromCam = tr.position.z - CameraUI.transform.position.z;

		
		#region NEW CODE FOR SCREEN ADJUSTMENT
		
		// Needs a MeshFilter on this object. The mesh bounds and the object scale are both set
		// from the camera view.
		Mesh m =  GetComponent<MeshFilter>().sharedMesh;
		Vector3 a = new Vector3(0f,0f, distancefromCam ); // <- get world space value for that depth, in viewport space 1st
        Vector3 b = new Vector3(1f,1f, distancefromCam ); 
		Vector3 c = new Vector3(0.5f,0.5f, distancefromCam ); 

		
		tr.position = newPos = CameraUI.ViewportToWorldPoint (c); // <- get world space value for that depth, again, we're using d depth , remember its in world space
	
		Bounds bound = new Bounds();
		// Viewport corners at the object's depth, so the bounds cover the whole visible area.
		bound.SetMinMax(CameraUI.ViewportToWorldPoint(a), CameraUI.ViewportToWorldPoint(b) ); // get camera distance in world space
		m.bounds = bound; 
		
		// Scaling by the view size stretches the object to fill the camera view at that depth.
		transform.localScale = bound.size;
		
	    m.RecalculateBounds();
		#endregion 

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
