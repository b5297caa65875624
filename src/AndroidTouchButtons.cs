/*
 * Handles the Android back key, read as Escape, in every scene from one object kept across scene
 * loads. In menu scenes, if DeadHunter.is_ui_window_opened is set, it closes whichever popups it
 * finds. Otherwise it goes back a screen or, on main, asks whether to quit. In room scenes it
 * pauses or resumes the game. A 0.25 s real-time gate turns a held key into spaced actions.
 * Answers to the quit alert come back through the EtceteraAndroidManager events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AndroidTouchButtons : MonoBehaviour {

	/// <summary>
	/// Set while the quit alert is showing and cleared by the alert callbacks, by a scene load, or
	/// by any back press.
	/// </summary>
	private bool question_kill = false; // Android Back button
	/// <summary>
	/// Gate against repeats: set when an action runs, cleared by the Pause coroutine 0.25 s later.
	/// </summary>
	private bool execute_action = false;
	
	/// <summary>
	/// Handlers are added here and removed in OnDisable, so the static events stop calling this
	/// component once it is disabled or destroyed.
	/// </summary>
	void OnEnable()
	{
		// Listen to alert events to know what button the user pressed
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
		EtceteraAndroidManager.alertCancelledEvent += alertCancelledEvent;
	}
	
	
	void OnDisable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
		EtceteraAndroidManager.alertCancelledEvent -= alertCancelledEvent;
	}
	
	// Use this for initialization
	void Start () {
		// Keeps the object alive across scene loads, so this one handler serves every scene listed
		// in Update.
		DontDestroyOnLoad(this);
	}
	
	/// <summary>
	/// Clears both flags so a gate or alert state left over from the previous scene does not block
	/// the first press in the new one.
	/// </summary>
	void OnLevelWasLoaded(int level) {
		question_kill = false;
		execute_action = false;
	}
	
	private void cancel_execute(){StartCoroutine("Pause",1);}
    
	/// <summary>
	/// Measures with realtimeSinceStartup, so the 0.25 s still passes while Time.timeScale is 0, as
	/// when a room is paused.
	/// </summary>
	IEnumerator Pause (int p) {
	    float pauseEndTime = Time.realtimeSinceStartup + .25f;
	    while (Time.realtimeSinceStartup < pauseEndTime)
	    {
		        yield return 0;
		}
		
	    Debug.Log("BOTON BACK FALSE");
		execute_action = false;
	  }             
	
	// Update is called once per frame
	void Update () {
		// Input.GetKey is true on every frame the key is held. Each such frame starts a new Pause
		// coroutine, and the first one clears the gate after 0.25 s. Holding the key therefore
		// repeats the action about every 0.25 s.
		if (Application.platform == RuntimePlatform.Android) {
			// Touch Back Button... Which is really Escape...
			if (Input.GetKey(KeyCode.Escape)){
				question_kill = false; 
				cancel_execute();
				
				if (execute_action) return;
				execute_action = true;
				Debug.Log("PRESS BACK BUTTON");
				// Scenes not listed here do nothing on a press except set the gate.
				switch(Application.loadedLevelName){
				case "main":
					// Each check below runs on its own, so a single press can close several open
					// windows at once.
					if (DeadHunter.is_ui_window_opened == true){
						/** CLOSE OPTIONS MENU **/
						MenuControl menucontrol = FindObjectOfType<MenuControl>();
						CheckUpgradeWeapons checkUpg = FindObjectOfType<CheckUpgradeWeapons>();
						dailyreward mydailyreward = FindObjectOfType<dailyreward>();
						DHStorekit ui_store = FindObjectOfType<DHStorekit>();
						HeartsControl hearts = FindObjectOfType<HeartsControl>();
						UICONFIGURATOR ui_configurator = FindObjectOfType<UICONFIGURATOR>();

						if (menucontrol && menucontrol.ui_options.activeSelf == true)
							menucontrol.open_options();
						if (checkUpg && checkUpg.uibtn.activeSelf == true){
							checkUpg.SendMessage("cerrar",SendMessageOptions.DontRequireReceiver);
						}
						if (mydailyreward){
							// Sent whenever a dailyreward component exists, without first checking
							// whether its window is showing.
							mydailyreward.SendMessage("getReward",SendMessageOptions.DontRequireReceiver);
						}
						if (ui_store){
							// When the purchase info panel is showing, only that panel closes; the
							// store itself closes on a later press.
							if (ui_store.ui_purchasing_process.activeSelf)
								ui_store.SendMessage("close_ui_purchasing_info",SendMessageOptions.DontRequireReceiver);
							else ui_store.SendMessage("close_store",SendMessageOptions.DontRequireReceiver);
						}
						if (hearts && hearts.btn_more_energy.activeSelf){
							hearts.SendMessage("hide_more_energy",SendMessageOptions.DontRequireReceiver);
						}
						if (ui_configurator && ui_configurator.gameObject.activeSelf){
							ui_configurator.SendMessage("close",SendMessageOptions.DontRequireReceiver);
						}
					
					}else if(DeadHunter.is_ui_window_opened == false && question_kill == false){
						question_kill = true;
						// The choice comes back through alertButtonClickedEvent or
						// alertCancelledEvent, not as a return value.
						EtceteraAndroid.showAlert(LoadLanguage.gettext("Z Hunter"), LoadLanguage.gettext("Would you like to exit?"),
												  LoadLanguage.gettext("YES"), LoadLanguage.gettext("NO"));	
					}
				break;
				case "missions": 
					Debug.Log("CASE MISSIONS");
					if (DeadHunter.is_ui_window_opened == true){
						/** CLOSE OPTIONS MENU **/
						DHStorekit ui_store = FindObjectOfType<DHStorekit>();
						HeartsControl hearts = FindObjectOfType<HeartsControl>();
						ui_box_aceptarmision ui_box_ace = FindObjectOfType<ui_box_aceptarmision>();
						notes notesSC = FindObjectOfType<notes>();

						if (ui_store){
							if (ui_store.ui_purchasing_process.activeSelf)
								ui_store.SendMessage("close_ui_purchasing_info",SendMessageOptions.DontRequireReceiver);
							else ui_store.SendMessage("close_store",SendMessageOptions.DontRequireReceiver);
						}
						if (hearts){
							Debug.Log("CLOSE ENERGY");
							if (hearts.btn_more_energy.activeSelf)
								hearts.SendMessage("hide_more_energy",SendMessageOptions.DontRequireReceiver);
						}	
						if (ui_box_ace){
							ui_box_ace.SendMessage("press_close",SendMessageOptions.DontRequireReceiver);
						}
						if (notesSC){
							notesSC.SendMessage("close",SendMessageOptions.DontRequireReceiver);
						}
					}else{
						// With no window open, the missions scene goes back one screen through
						// MissionControl's atras message.
						MissionControl missions = FindObjectOfType<MissionControl>();
						if (missions){
							Debug.Log("BOTON ATRAS");
							missions.SendMessage("atras",SendMessageOptions.DontRequireReceiver);
						}
					}
				break;
				case "tienda":
					// Looked up before the window check because both branches use it.
					WeaponShopControl weapon_shop = FindObjectOfType<WeaponShopControl>();
				if (DeadHunter.is_ui_window_opened == true){
					/** CLOSE OPTIONS MENU **/
						DHStorekit ui_storex = FindObjectOfType<DHStorekit>();
						HeartsControl hearts = FindObjectOfType<HeartsControl>();
						if (ui_storex){
							if (ui_storex.ui_purchasing_process.activeSelf)
								ui_storex.SendMessage("close_ui_purchasing_info",SendMessageOptions.DontRequireReceiver);
							else ui_storex.SendMessage("close_store",SendMessageOptions.DontRequireReceiver);
						}
						if (hearts && hearts.btn_more_energy.activeSelf){
							hearts.SendMessage("hide_more_energy",SendMessageOptions.DontRequireReceiver);
						}
						if (weapon_shop && weapon_shop.ui_confirmar_compra.activeSelf){
							weapon_shop.SendMessage("close_purchase_question",SendMessageOptions.DontRequireReceiver);
						}
				}else if (weapon_shop){
						weapon_shop.SendMessage("atras",SendMessageOptions.DontRequireReceiver);
				}
				break;
				case "improveweapon":
					if (DeadHunter.is_ui_window_opened == true){
						DHStorekit ui_storex = FindObjectOfType<DHStorekit>();
						HeartsControl hearts = FindObjectOfType<HeartsControl>();
						CheckUpgradeWeapons checkUpg = FindObjectOfType<CheckUpgradeWeapons>();
						if (ui_storex){
							if (ui_storex.ui_purchasing_process.activeSelf)
								ui_storex.SendMessage("close_ui_purchasing_info",SendMessageOptions.DontRequireReceiver);
							else ui_storex.SendMessage("close_store",SendMessageOptions.DontRequireReceiver);
						}
						if (hearts && hearts.btn_more_energy.activeSelf){
							hearts.SendMessage("hide_more_energy",SendMessageOptions.DontRequireReceiver);
						}
						if (checkUpg && checkUpg.uibtn.activeSelf){
							checkUpg.SendMessage("cerrar",SendMessageOptions.DontRequireReceiver);
						}
					}else{
						/** Return to main scene... BACK BUTTON... */
						MejoraArmaMenuControl mejora = FindObjectOfType<MejoraArmaMenuControl>();
						// With no window open, this returns to the main scene.
						if (mejora){
							mejora.SendMessage("load_main_scene",SendMessageOptions.DontRequireReceiver);
						}
					}
				break;
				case "room":
				case "room2":
				case "room3":
				case "room4":
					AutoFireCS autofire = FindObjectOfType<AutoFireCS>();
					// A running game (timeScale above 0) is paused, unless the power-up acceptance
					// panel is showing. A paused game is resumed, and any store, power-up,
					// Facebook or help popups are closed in the same press.
					if (Time.timeScale > 0){
						/* Open Pause */
						if(autofire && !autofire.ui_aceptar_powerup.activeSelf)
							autofire.SendMessage("pause",SendMessageOptions.DontRequireReceiver);
					}else{
						/* Close Pause */
						ControlPause pausecontrol = FindObjectOfType<ControlPause>();
						if (pausecontrol)
							pausecontrol.SendMessage("reanudar",SendMessageOptions.DontRequireReceiver);
						DHStorekit ui_storex = FindObjectOfType<DHStorekit>();
						// These branches exclude each other: while a store component exists, the
						// power-up panels are left open.
						if (autofire && ui_storex){
							if (ui_storex.ui_purchasing_process.activeSelf)
								ui_storex.SendMessage("close_ui_purchasing_info",SendMessageOptions.DontRequireReceiver);
							else ui_storex.SendMessage("close_store",SendMessageOptions.DontRequireReceiver);
						}else if (autofire && !ui_storex){
							if (autofire.ui_aceptar_powerup.activeSelf || autofire.ui_comprar_mas.activeSelf)
								autofire.SendMessage("no_activate_powerup",SendMessageOptions.DontRequireReceiver);
						}
						DHFacebookInGame fb_ingame = FindObjectOfType<DHFacebookInGame>();
						if (fb_ingame)
							fb_ingame.SendMessage("close",SendMessageOptions.DontRequireReceiver);
						boxhelp_ui boxhelpui = FindObjectOfType<boxhelp_ui>();
						if (boxhelpui)
							boxhelpui.SendMessage("close_box",SendMessageOptions.DontRequireReceiver);
						
					}
				break;
				}
			}
		}
	}
	
	// Callback to determine the button pressed with a list of alertButtonIds that you belong to your alert
	void alertButtonClickedEvent(string positiveButton)
	{
		Debug.Log("alertButtonClickedEvent: " + positiveButton);
		// Matches the button label against the same localized "YES" passed to showAlert; any other
		// label does nothing.
		if (positiveButton == LoadLanguage.gettext("YES")){
			question_kill = false; 
			Application.Quit();
		}
	}
	
	// Callback if the user dismisses the alert without pressing a button
	void alertCancelledEvent()
	{
		// Dismissing the alert counts the same as declining.
		question_kill = false;
		Debug.Log("alertCancelledEvent");
	}

}
