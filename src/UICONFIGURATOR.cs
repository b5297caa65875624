/*
 * Runs the UI layout screen and hides the other camera while it is open. Reset deletes the saved
 * positions, saves, and reloads the main scene; close restores the other camera.
 */
using UnityEngine;

public class UICONFIGURATOR : MonoBehaviour {

	public UIDragPosition[] uis;

	public GameObject othercam;
	// Use this for initialization
	void Start () {
		othercam.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void reset_positions(){
		foreach(UIDragPosition d in uis){
			SaveLoadData.deleteKey(d.ui_name+"_x", false);
			SaveLoadData.deleteKey(d.ui_name+"_y", false);
		}
		DeadHunter.open_ui_options = true;
		SaveLoadData.save_to_file (); 
		Application.LoadLevel ("main");
	}

	void close(){
		othercam.SetActive (true);
		gameObject.SetActive (false);
	}
}
