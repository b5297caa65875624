using UnityEngine;
using System.Collections.Generic;

public class TriggerBulletCam : MonoBehaviour {

	public Camera camref_whenzombiemuerde;
	public List<int> spawns_with_camera;
	public List<Camera> camref;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Cameras pair with spawns by list index; returns null when the spawn id has no camera.
	/// </summary>
	public Camera CameraFromSpawn(int id){
		if (spawns_with_camera.Contains (id)) {
			return camref[spawns_with_camera.IndexOf(id)];
		}
		return null;
	}
}
