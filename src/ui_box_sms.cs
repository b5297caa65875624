/*
 * Popup that sets DeadHunter.is_ui_window_opened when it starts. Its buttons destroy the popup or
 * load the "improveweapon" or "tienda" scene. This class does not clear the flag.
 */
using UnityEngine;

public class ui_box_sms : MonoBehaviour {
	
	public Transform refpos;
	
	private MissionControl missioncontrol;
	
	void Start()
	{

		DeadHunter.is_ui_window_opened = true;
		missioncontrol = GameObject.FindObjectOfType<MissionControl>();
	}
	
	void Update()
	{
	}
	
	void press_close()
	{
		GameObject.Destroy (gameObject);
	}
	
	void press_gotoweaponimprove()
	{
		Application.LoadLevel("improveweapon");
	}
	
	void press_gotoweaponstore()
	{
		Application.LoadLevel("tienda");
	}
}
