/*
 * Saves this element's position as viewport coordinates under ui_name plus "_x" and "_y", the same
 * keys UICONFIGURATOR deletes. Nothing is saved when ui_name is empty.
 */
using UnityEngine;

public class UIDragPosition : MonoBehaviour {

	public string ui_name;
	public Camera CameraUI;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void updatePos(){
		Vector3 viewportpos = CameraUI.WorldToViewportPoint(transform.position);

		Debug.Log (ui_name + "_x:" + viewportpos.x);
		Debug.Log (ui_name + "_y:" + viewportpos.y);
		if (ui_name.Length > 0) {
			SaveLoadData.saveFloat (ui_name + "_x", viewportpos.x, false);
			SaveLoadData.saveFloat (ui_name + "_y", viewportpos.y, false);
		}
	}

}
