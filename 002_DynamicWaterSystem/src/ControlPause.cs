using UnityEngine;

/// <summary>
/// The pause menu of a room (AutoFireCS.pause opens it and stops the clock): resume, or leave to the
/// missions screen.
/// </summary>
public class ControlPause : MonoBehaviour {

	void reanudar() {
		Time.timeScale = 1;
		gameObject.SetActive(false);
	}

	void salir() {
		Time.timeScale = 1;
		Application.LoadLevel("missions");
	}
}
