using UnityEngine;

/// <summary>
/// The pause menu of a room (AutoFireCS.pause opens it and stops the clock): resume, or leave to the
/// missions screen (the editor, for a mission tried from it; ServerMaps, from the local editor).
/// </summary>
public class ControlPause : MonoBehaviour {

	void reanudar() {
		Time.timeScale = 1;
		gameObject.SetActive(false);
	}

	// A mission tried from the editor goes back to the editor, as the result window's exit does; the local
	// editor goes back to ServerMaps, where it was opened.
	void salir() {
		Time.timeScale = 1;
		if (DeadHunter.MODE_LEVEL_TEST) {
			DeadHunter.MODE_LEVEL_TEST = false;
			DeadHunter.MODE_LEVEL_EDITOR = true;
			Application.LoadLevel(LoadMission.scenename);
			return;
		}
		if (DeadHunter.MODE_LEVEL_LOCAL_EDITOR) {
			DeadHunter.MODE_LEVEL_LOCAL_EDITOR = false;
			Application.LoadLevel("ServerMaps");
			return;
		}
		Application.LoadLevel("missions");
	}
}
