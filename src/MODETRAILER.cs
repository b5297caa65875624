/*
 * Runs a timed trailer scene. Awake hides the final screen and mutes the ambientfx sound. Start
 * plays the music, picks the final-screen texture by screen width and polls Updating once a second
 * from 60 s. Past 85 s it sends activar_SLOW to CameraBlack and shows the final screen 3 s later.
 * After 1 s more it sends activarfromblackSLOW, and 8 s after that it clears
 * DeadHunter.MODE_TRAILER and loads main.
 */
using UnityEngine;

public class MODETRAILER : MonoBehaviour {
	
	public AudioSource mymusic;
	private GameObject camblack;
	
	public GameObject finalscreen;
	
	public  Material finalscreen_material;
	public  Texture screen_iphone;
	public  Texture screen_ipad;
	
	private bool unavez = false;
	
	// Use this for initialization
	void Awake () {
		finalscreen.SetActive(false);
		
		///Ambient Sound OFF
		GameObject ambientfxobject = GameObject.Find("ambientfx");
		if(ambientfxobject)
		{
			AudioSource ambientSound = ambientfxobject.GetComponent<AudioSource>();
			ambientSound.mute = true;
		}
	}
	
	void Start () {
		mymusic.Play();
		
		// Any other width keeps the material's current texture.
		if(Screen.width==960)
		{
			finalscreen_material.mainTexture = screen_iphone;	
		}else if(Screen.width==1024 || Screen.width==2048)
		{
			finalscreen_material.mainTexture = screen_ipad;
		}
		
		InvokeRepeating("Updating", 60.0f, 1.0f);
	}
	
	void Updating()
	{
		if(Time.timeSinceLevelLoad>85 && !unavez)
		{
			unavez = true;
			CancelInvoke("Updating");
			camblack = GameObject.Find("CameraBlack");
			// Without a CameraBlack object, final is never scheduled, so the scene stays on this
			// step.
			if(camblack)
			{
				camblack.SendMessage("activar_SLOW", SendMessageOptions.DontRequireReceiver);
				Invoke("final", 3.0f);
			}
		}
	}	
	
	void final()
	{
		finalscreen.SetActive(true);
		Invoke("final2", 1.0f);
	}
	
	void final2()
	{
		if(camblack)
		{
			camblack.SendMessage("activarfromblackSLOW", SendMessageOptions.DontRequireReceiver);
		}
		Invoke("end", 8f);
	}
	
	void end()
	{
		CancelInvoke("Updating");
		
		DeadHunter.MODE_TRAILER = false;
		
		Application.LoadLevel("main");
	}
	
}
