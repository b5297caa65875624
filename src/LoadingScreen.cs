using UnityEngine;

public class LoadingScreen : MonoBehaviour {
	
	public Camera CameraUI;
	public string CameraUIString;
	private float distancefromCam;
	
	public Material loading_material;
	public Texture loading_texture_960;
	public Texture loading_texture_1024;
	public Texture loading_texture_1136;
	public Texture loading_texture_1280;
	
	
	void Start () {
		Transform thistransform = transform;
		
		//get Camera UI
		if(!CameraUI && CameraUIString!=System.String.Empty)
		{
			GameObject cameraFound = GameObject.Find(CameraUIString);
			if(cameraFound)
			{
				CameraUI = cameraFound.GetComponent<Camera>();	
			}
		}
		
		if(!CameraUI)
		{
			return;	
		}
		
		//Aspect Ratio Texture
		float aspectratio = 0.1f*Mathf.CeilToInt(10*CameraUI.aspect);
		Debug.Log("aspect ratio: "+aspectratio);
		if(aspectratio == 1.5f)//3:2
		{
			loading_material.mainTexture = loading_texture_960;
		}else if(aspectratio == 1.4f)//512/365  1024/731  iPhone Standard	1,4021389926
		{
			loading_material.mainTexture = loading_texture_1024;	
		}else if(aspectratio == 1.6f)//16:10
		{
			loading_material.mainTexture = loading_texture_1280;
		}else if(aspectratio>1.7f && aspectratio<1.9f)//16:9
		{
			loading_material.mainTexture = loading_texture_1136;	
		}
		
		///////CALCULATE SIZE PLANE
		// Depth along z from the UI camera; the viewport corners are projected at this depth so
		// the plane exactly fills the view.
		distancefromCam = thistransform.position.z - CameraUI.transform.position.z;
		Mesh mesh = GetComponent<MeshFilter>().sharedMesh;
		
		Vector3 vecBoundMin = new Vector3(0f, 0f, distancefromCam);
		Vector3 vecBoundMax = new Vector3(1f, 1f, distancefromCam);
		
		///CENTER POS
		Vector3 vecInViewport = new Vector3(0.5f, 0.5f, distancefromCam);
		// The plane is recentred before its size is taken, so it lines up with the projected
		// corners.
		thistransform.position = CameraUI.ViewportToWorldPoint(vecInViewport);
		
		Bounds newBounds = new Bounds();
		newBounds.SetMinMax(CameraUI.ViewportToWorldPoint(vecBoundMin), CameraUI.ViewportToWorldPoint(vecBoundMax));
		
		mesh.bounds = newBounds;
		// Scale is set to the world size of the viewport at that depth, which assumes the mesh is
		// one unit across.
		transform.localScale = newBounds.size;
		mesh.RecalculateBounds();
	}
	
	
	// Update is called once per frame
	void Update () {
	}
}
