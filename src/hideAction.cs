/*
 * Clears the shared UI-window flag and deactivates its object when hide runs.
 */
using UnityEngine;

public class hideAction : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	private void hide(){
		DeadHunter.is_ui_window_opened=false;
		gameObject.SetActive(false);
	}
}
