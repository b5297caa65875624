/*
 * Toggles the intermitentes renderer every half second once activa_alarma is called, plays the
 * attached sound when effects volume is above zero, and stops both after fifteen seconds.
 */
using UnityEngine;

public class car_control : MonoBehaviour {

	public Renderer intermitentes;
	AudioSource alarm_sound;

	// Use this for initialization
	void Start () {
		alarm_sound = GetComponent<AudioSource>();
		intermitentes.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void activa_alarma(){
		alarma();
		Invoke("desactiva_alarma", 15.0f);
		if(alarm_sound && DeadHunter.effects_volumen>0){
				alarm_sound.Play();
		}
	}

	private void alarma(){
		if( intermitentes.enabled){
			intermitentes.enabled = false;
		}else{
			intermitentes.enabled = true;
		}
		// Reschedules itself, so blinking continues until desactiva_alarma cancels it.
		Invoke("alarma",0.5f);
	}

	public void desactiva_alarma(){
		CancelInvoke("alarma");
		intermitentes.enabled = false;
		if(alarm_sound){
			alarm_sound.Stop();
		}
	}
}
