/*
 * Runs one settings toggle, with inspector flags choosing the setting: inverted axis, music, sound
 * effects, notifications or shadows. Start loads any saved PlayerPrefs value into the shared
 * DeadHunter settings. change_value flips the setting and saves it back, and check_btn then shows
 * either the on or the off indicator.
 */
using UnityEngine;

public class button_onoff : MonoBehaviour {
	
	
	public GameObject ui_ok;
	public GameObject ui_nook;
	
	bool estado;
	int valor=0;
	float floatvalue=0;
	
	public bool invertireje =false;
	public bool music =false;
	public bool soundfx =false;
	public bool notifications =false;
	public bool shadows =false;

	// Use this for initialization
	void Start () {
		
		if (invertireje) {
			// valor is loaded only for the axis toggle; with no saved key it starts from
			// DeadHunter.ejes.
			valor = PlayerPrefs.GetInt ("axis", DeadHunter.ejes);
		}

		if (music) {
			// The other settings are read only when their key exists, so otherwise the DeadHunter
			// values already in place stay.
			if(PlayerPrefs.HasKey("music")){
			DeadHunter.music_volumen = PlayerPrefs.GetFloat ("music", 0.15f);
			}
			
		}
		
		if (soundfx) {
			if(PlayerPrefs.HasKey("soundfx")){
				DeadHunter.effects_volumen = PlayerPrefs.GetFloat ("soundfx", 1f);
			}
			
		}

		if (notifications) {
			if(PlayerPrefs.HasKey("allow_notifications")){
				DeadHunter.ALLOW_NOTIFICATIONS = PlayerPrefs.GetInt ("allow_notifications", 1)>0?true:false;
			}
			
			
		}

		if (shadows) {
			if(PlayerPrefs.HasKey("allow_shadows")){
				DeadHunter.show_shadows = PlayerPrefs.GetInt ("allow_shadows", 0)>0?true:false;
			}
			
			
		}
		check_btn ();
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	
	void change_value(){
		
		
		if (invertireje) {
			// Negating toggles the axis, so 1 becomes -1 and back, while a 0 stays 0.
			valor = valor * (-1);
			DeadHunter.ejes = valor;
			
			
			
			PlayerPrefs.SetInt ("axis", valor);
		}
		
		if (music) {
			if (DeadHunter.music_volumen > 0) {
				DeadHunter.music_volumen = 0;
				PlayerPrefs.SetFloat ("music", 0f);
			}else{
				DeadHunter.music_volumen = 0.15f;
				PlayerPrefs.SetFloat ("music", 0.15f);
			}
			
			// Each MusicVolume in the scene is told to pick up the new volume.
			MusicVolume[] musicvolumes = FindObjectsOfType<MusicVolume>();
			
			foreach (MusicVolume musicvolume  in musicvolumes ){
				
				musicvolume.updateVolume();
			}
			
			
		}
		
		if (soundfx) {
			if (DeadHunter.effects_volumen > 0) {
			DeadHunter.effects_volumen =0;
				PlayerPrefs.SetFloat ("soundfx", 0f);
			}else{
				DeadHunter.effects_volumen =1f;
				PlayerPrefs.SetFloat ("soundfx", 1f);
			}
			
		}

		if (notifications) {
			if (DeadHunter.ALLOW_NOTIFICATIONS) {
				DeadHunter.ALLOW_NOTIFICATIONS =false;
				PlayerPrefs.SetInt ("allow_notifications", 0);
				// Turning notifications off also cancels Android notifications already scheduled
				// through EtceteraAndroid.
				EtceteraAndroid.cancelAllNotifications ();
			}else{
				DeadHunter.ALLOW_NOTIFICATIONS =true;
				PlayerPrefs.SetInt ("allow_notifications", 1);
			}
			
		}

		if (shadows) {
			if (DeadHunter.show_shadows) {
				DeadHunter.show_shadows =false;
				PlayerPrefs.SetInt ("allow_shadows", 0);
			}else{
				DeadHunter.show_shadows =true;
				PlayerPrefs.SetInt ("allow_shadows", 1);
			}
			
		}
		check_btn ();
		
		
	}
	void check_btn(){
		
		if (invertireje) {
			// Only a value of exactly 1 shows the off indicator; -1 or any other value shows on.
			if (valor == 1) {
				
				ui_ok.SetActive (false);
				
				ui_nook.SetActive (true);
				
				
				
			}else{
				ui_ok.SetActive (true);
				
				ui_nook.SetActive (false);
				
			}
		}
		
		
		if (music) {
			if (DeadHunter.music_volumen > 0) {
				
				ui_ok.SetActive (true);
				
				ui_nook.SetActive (false);
				
				
				
			}else{
				ui_ok.SetActive (false);
				
				ui_nook.SetActive (true);
				
			}
		}
		if (soundfx) {
			if (DeadHunter.effects_volumen>0) {
				ui_ok.SetActive (true);
				
				ui_nook.SetActive (false);
				
				
				
			}else{
				ui_ok.SetActive (false);
				
				ui_nook.SetActive (true);
				
			}
		}
		if (notifications) {
			if (DeadHunter.ALLOW_NOTIFICATIONS) {
				ui_ok.SetActive (true);
				
				ui_nook.SetActive (false);
				
				
				
			}else{
				ui_ok.SetActive (false);
				
				ui_nook.SetActive (true);
				
			}
		}

		// Every flag writes the same two objects, so with several flags set the last block checked
		// decides what shows.
		if (shadows) {
			if (DeadHunter.show_shadows) {
				ui_ok.SetActive (true);
				
				ui_nook.SetActive (false);
				
				
				
			}else{
				ui_ok.SetActive (false);
				
				ui_nook.SetActive (true);
				
			}
		}
		
	}
	
}
