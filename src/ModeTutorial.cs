/*
 * Runs step-by-step tutorials for gameplay and menu scenes by hiding and showing UI objects,
 * pausing play and moving through numbered step methods. The ActivarTutorial* entry points return
 * early in extreme mode, look up scene objects by hierarchy path, then call the first step of the
 * chosen lesson. Later steps start from Invoke/InvokeRepeating timers that poll AutoFireCS state,
 * or from handlers hooked onto tk2dUIItem OnUp/OnDown events, and each such handler unhooks itself
 * when it runs. Steps share button_item, so each step stores the button it listens to there before
 * subscribing. Lessons 5 and 8 hook cleanup onto AutoFireCS.OnEndGame so that a game ending
 * mid-lesson cancels the pending step.
 */
using UnityEngine;

public class ModeTutorial : MonoBehaviour
{
	public GameObject btn_extras;
	public GameObject btn_extras_spankys;
	public GameObject btn_extras_hollowbullets;
	public GameObject btn_extras_dogs;
	public GameObject btn_extras_radar;
	public GameObject btn_fire;
	public GameObject btn_left;
	public GameObject btn_right;
	public GameObject btn_pause;
	public GameObject btn_slider;
	public GameObject btn_swap;
	public GameObject btn_zoom;
	public GameObject ui_panelbalas;
	public GameObject ui_zombies;
	public GameObject ui_mirilla;

	public GameObject main_screen_ui_powerups_dogs;
	public GameObject main_screen_ui_powerups_spankys;
	public GameObject main_screen_ui_powerups_hollowbulltes;
	public GameObject main_screen_ui_powerups_missiles;
	public GameObject main_screen_ui_powerups_radar;
	public GameObject main_screen_ui_loginfb;
	public GameObject main_screen_ui_starterpack;
	public GameObject main_screen_btn_siguiente;
	public GameObject main_screen_btn_mejorar;

	public GameObject missions_screen_btn_notas;

	public GameObject improve_screen_btn_potencia;
	public GameObject improve_screen_btn_estabilidad;
	public GameObject improve_screen_btn_zoom;
	public GameObject improve_screen_btn_capacidad;


	
	//------------------------------
	private AutoFireCS myautofire;
	/// <summary>
	/// Set in GetComponentes; the steps use it to freeze and unfreeze mutant animations and to
	/// start the zombies in lesson 1.
	/// </summary>
	private createmutantes mycreatemutantes;
	/// <summary>
	/// Shared by both cast pollers; the out parameter is reassigned on every cast, so the
	/// null-transform check always reflects the latest cast.
	/// </summary>
	private RaycastHit hitInfo;
	/// <summary>
	/// Mask passed to both casts, so only objects on these layers can be hit.
	/// </summary>
	public LayerMask HitLayers; 
	//------------------------------
	
	//--------STEPS TUTORIAL-------------//

	public GameObject[] steps_games;
	/// <summary>
	/// Indexes 0 and 1 are used by main-screen lesson 1 and index 2 by lesson 3.
	/// </summary>
	public GameObject[] steps_menu_main;
	/// <summary>
	/// The improve steps walk indexes 0 to 3 in order, each hiding the previous entry.
	/// </summary>
	public GameObject[] steps_menu_improve;
	public GameObject[] steps_menu_missions;
	/// <summary>
	/// Warning object that the cast pollers show while the aim rests on a human and hide otherwise.
	/// </summary>
	public GameObject ishuman;
	public GameObject remember_zoom;	//estuche de rifle en el zoom mode
	//--------STEPS TUTORIAL-------------//
	public tk2dUIItem button_item;

	private float value_to_check;
	private string actual_delegate_action;

	/// <summary>
	/// Makes freeze_zombie call freezeAllanimations at most once per component, whether the 23 s
	/// timer fires it or zombie detection does.
	/// </summary>
	private bool tuto1freeze;


	private bool raycasting;

	
	private void Start() {
		
	}
	/// <summary>
	/// Stops the human-aim poller that lessons 2, 3, 4, 5, 7 and 8 start.
	/// </summary>
	private void OnDisable(){
		CancelInvoke("raycastzombies_tutorial");
	}

	/// <summary>
	/// Hides every game step when the game ends, then leaves OnEndGame.
	/// </summary>
	private void final_tut_game(){
		foreach(GameObject go in steps_games){
			if(go)		go.SetActive(false);
		}
		// Pairs with the += in GetComponentes; each ActivarTutorialGame call adds one
		// subscription, and each run of this method removes one.
		myautofire.OnEndGame -= final_tut_game;
	}
	/// <summary>
	/// GameObject.Find only returns active objects, so these paths must exist and be active when
	/// this runs; AutoFireCS must also exist, because its OnEndGame is subscribed at the end.
	/// </summary>
	public void GetComponentes(){

		myautofire = FindObjectOfType<AutoFireCS>();

		mycreatemutantes = FindObjectOfType<createmutantes>();

		//----BOTONES
		btn_extras = GameObject.Find("PlayerAndCamerasPrefab/CameraGUI/btn_extras");
		// The child buttons are found through the btn_extras path, so they are null if that parent
		// is inactive at lookup time.
		btn_extras_spankys = GameObject.Find("PlayerAndCamerasPrefab/CameraGUI/btn_extras/btn_slowmotion");
		btn_extras_hollowbullets = GameObject.Find("PlayerAndCamerasPrefab/CameraGUI/btn_extras/btn_bullethollow");
		btn_extras_dogs = GameObject.Find("PlayerAndCamerasPrefab/CameraGUI/btn_extras/btn_dogs");
		btn_extras_radar = GameObject.Find("PlayerAndCamerasPrefab/CameraGUI/btn_extras/btn_radar");
		btn_fire = GameObject.Find("PlayerAndCamerasPrefab/CameraGUI/btn_fire");
		btn_left = GameObject.Find("PlayerAndCamerasPrefab/CameraGUI/btn_left");
		btn_right = GameObject.Find("PlayerAndCamerasPrefab/CameraGUI/btn_right");
		btn_pause = GameObject.Find("PlayerAndCamerasPrefab/CameraGUI/btn_pause");
		btn_slider = GameObject.Find("PlayerAndCamerasPrefab/CameraGUI/btn_slider");
		btn_swap = GameObject.Find("PlayerAndCamerasPrefab/CameraGUI/btn_swap");
		btn_zoom = GameObject.Find("PlayerAndCamerasPrefab/CameraGUI/btn_zoom");

		ui_panelbalas = GameObject.Find("PlayerAndCamerasPrefab/CameraGUI/ui_panelbalas");
		ui_zombies = GameObject.Find("PlayerAndCamerasPrefab/CameraGUI/ui_rightup");
		ui_mirilla = GameObject.Find("PlayerAndCamerasPrefab/CameraGUI/gui_mirilla");
		//======================



		myautofire.OnEndGame += final_tut_game;
	}
	/// <summary>
	/// Any lookup may return null; the hide steps check for null, while steps 1_2 and 3_1 call
	/// GetComponent on the two buttons directly.
	/// </summary>
	public void GetComponentesMainScreen(){
		main_screen_ui_powerups_dogs = GameObject.Find("UI/ui_downcenter/ui_dogs");
		main_screen_ui_powerups_spankys = GameObject.Find("UI/ui_downcenter/ui_spanky");
		main_screen_ui_powerups_hollowbulltes = GameObject.Find("UI/ui_downcenter/ui_bullethollow");
		main_screen_ui_powerups_missiles = GameObject.Find("UI/ui_downcenter/ui_missiles");
		main_screen_ui_powerups_radar = GameObject.Find("UI/ui_downcenter/ui_radar");
		main_screen_ui_loginfb = GameObject.Find("UI/ui_FACEBOOK");
		main_screen_ui_starterpack = GameObject.Find("UI/ui_starterpack");
		main_screen_btn_siguiente = GameObject.Find("UI/ui_downcenter/button_fire");
		main_screen_btn_mejorar = GameObject.Find("UI/ui_downcenter/button_mejorarweapon");

	}
	public void GetComponentesImproveScreen(){
		improve_screen_btn_potencia = GameObject.Find("UI/ui_BarPotencia/button_upgrade");
		improve_screen_btn_estabilidad = GameObject.Find("UI/ui_BarEstabilidad/button_upgrade");
		improve_screen_btn_zoom = GameObject.Find("UI/ui_BarZoom/button_upgrade");
		improve_screen_btn_capacidad = GameObject.Find("UI/ui_BarCapacidad/button_upgrade");

	}
	
	public void GetComponentesMissionScreen(){
		missions_screen_btn_notas = GameObject.Find("UI/button_NOTES");

	}
	//CUANDO SE ACTIVA MODO TUTORIAL
	public void ActivarTutorialGame(int showtut){
		if(DeadHunter.MODE_EXTREME)return;

		GetComponentes();
		// The status is saved before the switch, so a number with no case (e.g. 9) is still stored
		// while no lesson starts.
		DeadHunter.tutorial_status = showtut;
		SaveLoadData.saveInt("tutorial_status",DeadHunter.tutorial_status,false);

		switch(showtut){
		case 1:
			tutorial_game_1_1(); //esperar que aparezca el zombie y pausar todo, retrasar el ataque. Explicar lo de apuntar
			break;

		case 2:
			tutorial_game_2_1(); //primero disparar en air, explicar apuntar zoom
			break;

		case 3:
			tutorial_game_3_1(); //explicar cambio de tipo de arma
			break;

		case 4:
			tutorial_game_4_1(); //disparar  en Head
			break;

		case 5:
			tutorial_game_5_1(); //powerups hollowbullets y spankys
			break;
			
		case 6:
			tutorial_game_6_1(); //powerups dogs
			break;
			
		case 7:
			tutorial_game_7_1(); //mover el personaje
			break;
		case 8:
			tutorial_game_8_1(); //RADAR
			break;

		default:
			break;
		}
	}
	
	public void ActivarTutorialMenu(int showtut){
		if(DeadHunter.MODE_EXTREME)return;
		// Only runs in the scene named "main"; in any other scene nothing is looked up or shown.
		if(Application.loadedLevelName != "main")return;
		
		GetComponentesMainScreen();
		switch(showtut){
		case 1:
			tutorial_main_screen_1_1();
			break;
		case 2:
			tutorial_main_screen_2_1();
			break;
		case 3:
			tutorial_main_screen_3_1();
			break;
		case 4:
			tutorial_main_screen_4_1();
			break;
		}
	}
	
	
	public void ActivarTutorialImprove(){
		if(DeadHunter.MODE_EXTREME)return;
		if(Application.loadedLevelName != "improveweapon")return;
		
		GetComponentesImproveScreen();
		tutorial_improve_screen_1_1();
	}
	
	
	public void ActivarTutorialMissions(int showtut){
		if(DeadHunter.MODE_EXTREME)return;
		if(Application.loadedLevelName != "missions")return;
		
		GetComponentesMissionScreen();
		switch(showtut){
		case 1:
			tutorial_missions_screen_1_1();
			break;
		case 2:
			tutorial_missions_screen_2_1();
			break;


		}
	}


	/*[if MISSION SCREEN, NOTES COLORS]*/
	private void tutorial_missions_screen_1_1(){
		// Setting the window flag blocks other UI while step 0 shows; step 1_2 clears it and moves
		// on to step 1.
		DeadHunter.is_ui_window_opened = true;

		if(missions_screen_btn_notas){
			missions_screen_btn_notas.SetActive(false);
		}

		steps_menu_missions[0].SetActive(true);
	}
	private void press_tutorial_missions_screen_1_1(){
		tutorial_missions_screen_1_2();
	}
	private void tutorial_missions_screen_1_2(){
		DeadHunter.is_ui_window_opened = false;
		steps_menu_missions[0].SetActive(false);
		steps_menu_missions[1].SetActive(true);

	}
	/// <summary>
	/// Lesson 2 only hides the notes button and shows no step.
	/// </summary>
	private void tutorial_missions_screen_2_1(){
		if(missions_screen_btn_notas){
			missions_screen_btn_notas.SetActive(false);
		}
	}

	/*IMPROVE SCREEN WORKBENCH*/
	private void tutorial_improve_screen_1_1(){
		// Steps 1_1 to 1_5 move through steps_menu_improve 0 to 3; 1_5 hides the last one and
		// clears the window flag.
		DeadHunter.is_ui_window_opened = true;
		steps_menu_improve[0].SetActive(true);
	}
	private void tutorial_improve_screen_1_2(){
		steps_menu_improve[0].SetActive(false);
		steps_menu_improve[1].SetActive(true);
	}
	private void tutorial_improve_screen_1_3(){
		steps_menu_improve[1].SetActive(false);
		steps_menu_improve[2].SetActive(true);
	}
	private void tutorial_improve_screen_1_4(){
		steps_menu_improve[2].SetActive(false);
		steps_menu_improve[3].SetActive(true);
	}
	private void tutorial_improve_screen_1_5(){
		steps_menu_improve[3].SetActive(false);
		DeadHunter.is_ui_window_opened = false;
	}
	
	/*[if MAIN SCREEN]*/
	private void tutorial_main_screen_1_1(){
		// Sets the window flag, hides the power-up, login and starter-pack UI, then shows the
		// first main-screen step.
		DeadHunter.is_ui_window_opened = true;
		if(main_screen_ui_powerups_dogs){
			main_screen_ui_powerups_dogs.SetActive(false);
		}
		if(main_screen_ui_powerups_spankys){
			main_screen_ui_powerups_spankys.SetActive(false);
		}
		if(main_screen_ui_powerups_hollowbulltes){
			main_screen_ui_powerups_hollowbulltes.SetActive(false);
		}
		if(main_screen_ui_powerups_missiles){
			main_screen_ui_powerups_missiles.SetActive(false);
		}
		if(main_screen_ui_powerups_radar){
			main_screen_ui_powerups_radar.SetActive(false);
		}
		if(main_screen_ui_loginfb){
			main_screen_ui_loginfb.SetActive(false);
		}
		if(main_screen_ui_starterpack){
			main_screen_ui_starterpack.SetActive(false);
		}
		steps_menu_main[0].SetActive(true);
	}
	private void press_tutorial_main_screen_1_1(){
		tutorial_main_screen_1_2();
	}
	/// <summary>
	/// The flag is cleared, then set again only if the button has a tk2dUIItem; in that case that
	/// one button is exempted from the flag, so it is the only button that still responds. Without
	/// a tk2dUIItem the flag stays false.
	/// </summary>
	private void tutorial_main_screen_1_2(){
		DeadHunter.is_ui_window_opened = false;
		
		tk2dUIItem tk2d = main_screen_btn_siguiente.GetComponent<tk2dUIItem>();
		if(tk2d){
			DeadHunter.is_ui_window_opened = true;
			tk2d.dont_work_if_ui_window_opened = false;
		}
		steps_menu_main[0].SetActive(false);
		steps_menu_main[1].SetActive(true);

	}
	/// <summary>
	/// Lesson 2 hides the same group as lesson 1 but shows no step and leaves the window flag
	/// alone.
	/// </summary>
	private void tutorial_main_screen_2_1(){
		if(main_screen_ui_powerups_dogs){
			main_screen_ui_powerups_dogs.SetActive(false);
		}
		if(main_screen_ui_powerups_spankys){
			main_screen_ui_powerups_spankys.SetActive(false);
		}
		if(main_screen_ui_powerups_hollowbulltes){
			main_screen_ui_powerups_hollowbulltes.SetActive(false);
		}
		if(main_screen_ui_powerups_missiles){
			main_screen_ui_powerups_missiles.SetActive(false);
		}
		if(main_screen_ui_powerups_radar){
			main_screen_ui_powerups_radar.SetActive(false);
		}
		if(main_screen_ui_loginfb){
			main_screen_ui_loginfb.SetActive(false);
		}
		if(main_screen_ui_starterpack){
			main_screen_ui_starterpack.SetActive(false);
		}

	}
	private void tutorial_main_screen_3_1(){
		// Saves show_improve_tutorial as 1, then uses the same exemption pattern as step 1_2, this
		// time for the improve button.
		SaveLoadData.saveInt("show_improve_tutorial",1,false);
		steps_menu_main[2].SetActive(true);
		if(main_screen_ui_powerups_dogs){
			main_screen_ui_powerups_dogs.SetActive(false);
		}
		if(main_screen_ui_powerups_spankys){
			main_screen_ui_powerups_spankys.SetActive(false);
		}
		if(main_screen_ui_powerups_hollowbulltes){
			main_screen_ui_powerups_hollowbulltes.SetActive(false);
		}
		if(main_screen_ui_powerups_missiles){
			main_screen_ui_powerups_missiles.SetActive(false);
		}
		if(main_screen_ui_powerups_radar){
			main_screen_ui_powerups_radar.SetActive(false);
		}
		if(main_screen_ui_loginfb){
			main_screen_ui_loginfb.SetActive(false);
		}
		if(main_screen_ui_starterpack){
			main_screen_ui_starterpack.SetActive(false);
		}
		tk2dUIItem tk2d = main_screen_btn_mejorar.GetComponent<tk2dUIItem>();
		if(tk2d){
			DeadHunter.is_ui_window_opened = true;
			tk2d.dont_work_if_ui_window_opened = false;
		}
	}
	/// <summary>
	/// Lesson 4 hides only the dogs power-up and the login panel.
	/// </summary>
	private void tutorial_main_screen_4_1(){
		if(main_screen_ui_powerups_dogs){
			main_screen_ui_powerups_dogs.SetActive(false);
		}
		if(main_screen_ui_loginfb){
			main_screen_ui_loginfb.SetActive(false);
		}
	}
	
	/*[TUTORIAL DE JUEGO CommandPost]*/
	private void tutorial_game_1_1(){
		// Only runs in "room". Chain: zombie seen by raycastzombies → 1_2 → zoom OnUp → 1_3 →
		// check_changezoom → 1_4 → fire OnDown → 1_5.
		if(Application.loadedLevelName != "room")return;


		// Fallback that freezes the mutants after 23 s if no zombie has been aimed at by then.
		Invoke("freeze_zombie",23);
		btn_extras.SetActive(false);
		btn_fire.SetActive(false);
		btn_left.SetActive(false);
		btn_right.SetActive(false);
		btn_pause.SetActive(false);
		btn_slider.SetActive(false);
		btn_swap.SetActive(false);
		btn_zoom.SetActive(false);
		ui_panelbalas.SetActive(false);
		ui_zombies.SetActive(false);
		steps_games[0].SetActive(true);
		myautofire.allow_swap_weapon = false;

		// Polls the aim ten times a second after a 0.1 s delay.
		InvokeRepeating("raycastzombies",.1f,.1f);

	}
	private void raycastzombies(){
		// A 0.5-radius sphere cast from mytransform along its forward axis, up to 10000 units, so
		// near misses still count as aiming at a target.
		Physics.SphereCast(myautofire.mytransform.position, 0.5f, myautofire.mytransform.forward, out hitInfo, 10000, HitLayers.value);
		if(hitInfo.transform){
			// Only layer-8 hits count, and the PersonControl2 is read from the root of the hit
			// object.
			if(hitInfo.transform.gameObject.layer == 8){
				PersonControl2 person = hitInfo.transform.root.GetComponent<PersonControl2>();
				if(person){
					if(person.ishuman == false){
						if(ishuman.activeSelf){
							ishuman.SetActive(false);
						}
						Debug.Log ("has detectado al zombie");
						// Step 1_2 cancels this poller, so detection moves the lesson forward only
						// once; aiming at a human shows the warning instead.
						tutorial_game_1_2();

						
					}else{
						if(!ishuman.activeSelf){
							ishuman.SetActive(true);
						}
					}
				}
			}
		}else{
			// When nothing is hit the warning hides; a hit on a layer other than 8 leaves it
			// unchanged.
			if(ishuman.activeSelf){
				ishuman.SetActive(false);
			}

		}
	}


	private void freeze_zombie(){
		if(!tuto1freeze){
			tuto1freeze = true;
			mycreatemutantes.freezeAllanimations();
		}
	}
	/// <summary>
	/// Cancelling the timer and then calling freeze_zombie directly freezes at once; tuto1freeze
	/// stops a second freeze if the timer had already fired.
	/// </summary>
	private void tutorial_game_1_2(){
		CancelInvoke("freeze_zombie");
		freeze_zombie();
		CancelInvoke("raycastzombies");

		btn_zoom.SetActive(true);
		steps_games[0].SetActive(false);
		steps_games[1].SetActive(true);

		// Takes the first tk2dUIItem found in the zoom button's hierarchy.
		button_item = btn_zoom.GetComponentInChildren<tk2dUIItem>();
		button_item.OnUp += tutorial_game_1_3;

	}

	private void check_change_weapon_off(){
		btn_swap.SetActive(false);
	}

	private void tutorial_game_1_3(){


		btn_slider.SetActive(true);
		steps_games[1].SetActive(false);
		steps_games[2].SetActive(true);
		button_item.OnUp -= tutorial_game_1_3;

		// Polls every 0.02 s for the player to start zooming with the slider.
		InvokeRepeating("check_changezoom",.1f,0.02f);

	}
	private void check_changezoom(){
		// Once zooming is seen, polling stops and step 1_4 follows 1 s later; 1_4 cancels the
		// poller again as well.
		if(myautofire.is_scroll_zooming){
			CancelInvoke("check_changezoom");
			Invoke("tutorial_game_1_4",1f);
		}
	}
	
	private void tutorial_game_1_4(){
		CancelInvoke("check_changezoom");
		btn_zoom.SetActive(true);
		btn_fire.SetActive(true);
		steps_games[2].SetActive(false);
		steps_games[3].SetActive(true);
		button_item = btn_fire.GetComponentInChildren<tk2dUIItem>();
		button_item.OnDown += tutorial_game_1_5;
		// The mutants move again once the fire prompt shows; the first fire press (1_5) then
		// starts the zombies.
		mycreatemutantes.UnfreezeAllanimations();
		
		
	}
	private void tutorial_game_1_5(){
		mycreatemutantes.activarZombies();
		btn_zoom.SetActive(true);
		steps_games[3].SetActive(false);
		button_item.OnDown -= tutorial_game_1_5;
	}

	//--------------------------
	/*[SHOOT IN AIR]*/
	private void tutorial_game_2_1(){
		button_item = btn_fire.GetComponentInChildren<tk2dUIItem>();
		button_item.OnDown += check_tutorial_game_2_1;
		btn_right.SetActive(false);
		btn_left.SetActive(false);
		btn_extras.SetActive(false);
		btn_swap.SetActive(false);
		myautofire.allow_dogs = false;
		myautofire.allow_hollows = false;
		myautofire.allow_spankys = false;
		myautofire.allow_swap_weapon = false;	
		myautofire.allow_radar = false;	

		InvokeRepeating("raycastzombies_tutorial",.1f,.1f);

	}
	/// <summary>
	/// Unhooks before checking, so only the first fire press is examined; if the scope is already
	/// enabled on that press, no reminder ever appears.
	/// </summary>
	private void check_tutorial_game_2_1(){
		button_item.OnDown -= check_tutorial_game_2_1;
		if(!myautofire.gui_zoom_mirilla.enabled){

			// Freezes the mutants and shows remember_zoom until the zoom button is pressed, which
			// undoes both.
			myautofire.isfiring = true;
			mycreatemutantes.freezeAllanimations();

			remember_zoom.SetActive(true);
			button_item = btn_zoom.GetComponentInChildren<tk2dUIItem>();
			button_item.OnDown += check_tutorial_game_2_1_B;
		}

	}
	private void check_tutorial_game_2_1_B(){
		myautofire.isfiring = false;
		mycreatemutantes.UnfreezeAllanimations();
		remember_zoom.SetActive(false);
		button_item.OnDown -= check_tutorial_game_2_1_B;
	
	}

//**************
	/*[SWAP WEAPON]*/
	private void tutorial_game_3_1(){
		btn_fire.SetActive(false);
		btn_extras.SetActive(false);
		btn_pause.SetActive(false);
		btn_zoom.SetActive(false);
		btn_swap.SetActive(false);
		btn_right.SetActive(false);
		btn_left.SetActive(false);
		myautofire.allow_dogs = false;
		myautofire.allow_hollows = false;
		myautofire.allow_spankys = false;
		myautofire.allow_swap_weapon = true;
		myautofire.allow_radar = false;
		
		// Swapping is allowed at once, but the swap button and its prompt only appear 2 s later,
		// while the mutants are frozen.
		Invoke("tutorial_game_3_2",2f);
		InvokeRepeating("raycastzombies_tutorial",.1f,.1f);
	}
	private void tutorial_game_3_2(){
		myautofire.isfiring = true;
		mycreatemutantes.freezeAllanimations();
		
		btn_swap.SetActive(true);
		steps_games[6].SetActive(true);
		button_item = btn_swap.GetComponentInChildren<tk2dUIItem>();
		button_item.OnUp += tutorial_game_3_3;
		
		
	}
	private void tutorial_game_3_3(){
		myautofire.isfiring = false;
		mycreatemutantes.UnfreezeAllanimations();
		btn_fire.SetActive(true);
		btn_pause.SetActive(true);
		btn_zoom.SetActive(true);
		steps_games[6].SetActive(false);
		button_item.OnUp -= tutorial_game_3_3;
		
	}
	//****************
	/*[SHOOT IN HEAD]*/
	private void tutorial_game_4_1(){
		// Lesson 4 hides the extras and movement buttons, turns off the powers and only starts the
		// human-aim poller; no later step follows it.
		btn_extras.SetActive(false);
		btn_right.SetActive(false);
		btn_left.SetActive(false);
		myautofire.allow_dogs = false;
		myautofire.allow_hollows = false;
		myautofire.allow_spankys = false;
		myautofire.allow_radar = false;
		
		InvokeRepeating("raycastzombies_tutorial",.1f,.1f);
	}
	private void raycastzombies_tutorial(){
		// Unlike raycastzombies, this uses a thin ray from player and only shows the warning when
		// a human is hit.
		Physics.Raycast(myautofire.player.position , myautofire.player.forward, out hitInfo, 10000, HitLayers.value);

		if(hitInfo.transform){
			if(hitInfo.transform.gameObject.layer == 8){
				PersonControl2 person = hitInfo.transform.root.GetComponent<PersonControl2>();

				if(person  && person.ishuman){
					     Debug.Log("RAYCAST:"+hitInfo.transform.name);
						Debug.Log("RAYCAST:" + person.transform.name);
						Debug.Log("RAYCAST:" + person.currentBaseState.nameHash);


						if(!ishuman.activeSelf){ishuman.SetActive(true);}

					
				}else if(ishuman.activeSelf){
					ishuman.SetActive(false);
				}
			}
		}else{
			if(ishuman.activeSelf){
				ishuman.SetActive(false);
			}
			
		}
	}

//*************
	/*[TUTORIAL RADAR]*/
	private void tutorial_game_8_1(){
		Invoke("tutorial_game_8_2",2f);
		btn_right.SetActive(false);
		btn_left.SetActive(false);
		btn_extras.SetActive(false);
		btn_pause.SetActive(false);
		btn_zoom.SetActive(false);
		btn_swap.SetActive(false);
		myautofire.allow_dogs = false;
		myautofire.allow_hollows = false;
		myautofire.allow_spankys = false;
		myautofire.allow_radar = true;
		/*comprobacion de powerups*/
		int radarcells = SaveLoadData.loadInt("radarcells",0);
		if(radarcells <= 0){
			SaveLoadData.saveInt("radarcells",1,false);
		}
		//------------------
		myautofire.update_powers_from_secretbox ();
		// Reuses the lesson-5 cleanup, which also cancels the pending tutorial_game_8_2.
		myautofire.OnEndGame += OnDisable_tut_5_1;
		myautofire.open_question_powerups = false;


		GameObject secretbox = GameObject.Find("secretbox");
		GameObject secretbox2 = GameObject.Find("secretbox2");
		if(secretbox){
			// Moves the secret boxes to fixed positions if they exist in the scene.
			secretbox.transform.position = new Vector3(23,-3,15);
		}
		if(secretbox2){
			secretbox2.transform.position = new Vector3(10,-4,14.4f);
		}
		InvokeRepeating("raycastzombies_tutorial",.1f,.1f);
	}

	private void tutorial_game_8_2(){
		btn_extras.SetActive(true);
		btn_extras_radar.SetActive(true);
		myautofire.allow_radar = true;
		steps_games[9].SetActive(true);

		myautofire.isfiring = true;
		// Time scale 0 halts scaled time and Invoke timers until the radar button is released in
		// step 8_3, which sets it back to 1.
		Time.timeScale = 0;
		button_item = btn_extras_radar.GetComponentInChildren<tk2dUIItem>();
		button_item.OnUp += tutorial_game_8_3;
		
		
	}
	private void tutorial_game_8_3(){
		myautofire.isfiring = false;
		Time.timeScale = 1;
		steps_games[9].SetActive(false);
		button_item.OnUp -= tutorial_game_8_3;
		
	}


	/*[TUTORIAL PEROS Y SPANKYS]*/
	private void tutorial_game_5_1(){
		// Chain: 5_1 → 2 s → 5_2 (spankys, time paused) → OnUp 5_3 → 30 s → 5_4 (hollow bullets,
		// mutants frozen) → OnUp 5_5. Each step swaps the OnEndGame handler to the cleanup for its
		// own pending timer or hook.
		Invoke("tutorial_game_5_2",2f);
		btn_right.SetActive(false);
		btn_left.SetActive(false);
		btn_extras.SetActive(false);
		btn_pause.SetActive(false);
		btn_zoom.SetActive(false);
		btn_swap.SetActive(false);
		myautofire.allow_dogs = false;
		myautofire.allow_hollows = true;
		myautofire.allow_spankys = true;
		myautofire.allow_radar = false;

		/*comprobacion de powerups*/
		int bullets_hollow = SaveLoadData.loadInt("bullets_hollow",0);
		int spankys = SaveLoadData.loadInt("spankys",0);
		if(spankys <= 0){
			SaveLoadData.saveInt("spankys",1,false);
		}
		if(bullets_hollow <= 0){
			SaveLoadData.saveInt("bullets_hollow",1,false);
		}

		//------------------
		myautofire.update_powers_from_secretbox ();
		myautofire.OnEndGame += OnDisable_tut_5_1;
		myautofire.open_question_powerups = false;
		InvokeRepeating("raycastzombies_tutorial",.1f,.1f);
	}


	/// <summary>
	/// Shared by lessons 5 and 8, so it cancels the pending delayed step of either lesson.
	/// </summary>
	private void OnDisable_tut_5_1(){
		myautofire.OnEndGame -= OnDisable_tut_5_1;
		CancelInvoke("tutorial_game_5_2");
		CancelInvoke("tutorial_game_8_2");
	}

	private void tutorial_game_5_2(){
		myautofire.isfiring = true;
		// Setting timeScale to 0 also stalls the scaled-time InvokeRepeating pollers until step
		// 5_3 restores it to 1.
		Time.timeScale = 0;
		steps_games[7].SetActive(true);
		btn_extras.SetActive(true);
		btn_extras_spankys.SetActive(true);
		// Only the spankys button stays visible among the extras, so it is the only choice.
		btn_extras_dogs.SetActive(false);
		btn_extras_hollowbullets.SetActive(false);
		btn_extras_radar.SetActive(false);

		btn_pause.SetActive(false);

		button_item = btn_extras_spankys.GetComponentInChildren<tk2dUIItem>();
		button_item.OnUp += tutorial_game_5_3;

		// From here the pending item is the OnUp hook rather than the 5_2 timer, so the end-game
		// cleanup is swapped to match.
		myautofire.OnEndGame -= OnDisable_tut_5_1;
		myautofire.OnEndGame += OnDisable_tut_5_2;

	}

	private void OnDisable_tut_5_2(){
		myautofire.OnEndGame -= OnDisable_tut_5_2;
		button_item.OnUp -= tutorial_game_5_3;
	}

	private void tutorial_game_5_3(){
		btn_pause.SetActive(true);
		btn_zoom.SetActive(true);
		btn_swap.SetActive(true);
		myautofire.isfiring = false;
		Time.timeScale = 1;
		steps_games[7].SetActive(false);
		button_item.OnUp -= tutorial_game_5_3;
		
		// The hollow-bullets prompt comes 30 s of scaled time later.
		Invoke("tutorial_game_5_4",30);


		/*gestionar cuando termina el juego*/
		myautofire.OnEndGame -= OnDisable_tut_5_2;
		myautofire.OnEndGame += OnDisable_tut_5_3;
	}
	private void OnDisable_tut_5_3(){
		myautofire.OnEndGame -= OnDisable_tut_5_3;
		CancelInvoke("tutorial_game_5_4");
	}



	private void tutorial_game_5_4(){
		btn_pause.SetActive(false);
		myautofire.isfiring = true;
		// Freezes the mutants' animations instead of time, so play time keeps running while the
		// prompt shows.
		mycreatemutantes.freezeAllanimations();
		
		steps_games[8].SetActive(true);
		
		btn_extras_spankys.SetActive(false);
		btn_extras_hollowbullets.SetActive(true);
		
		button_item = btn_extras_hollowbullets.GetComponentInChildren<tk2dUIItem>();
		button_item.OnUp += tutorial_game_5_5;

		/*gestionar cuando termina el juego*/
		myautofire.OnEndGame -= OnDisable_tut_5_3;
		myautofire.OnEndGame += OnDisable_tut_5_4;
		
	}

	private void OnDisable_tut_5_4(){
		myautofire.OnEndGame -= OnDisable_tut_5_4;
		button_item.OnUp -= tutorial_game_5_5;
	}

	/// <summary>
	/// OnDisable_tut_5_4 stays subscribed; when it runs at game end, removing the handler that was
	/// already removed has no effect.
	/// </summary>
	private void tutorial_game_5_5(){
		btn_pause.SetActive(true);
		myautofire.isfiring = false;
		mycreatemutantes.UnfreezeAllanimations();
		
		btn_extras_spankys.SetActive(true);
		steps_games[8].SetActive(false);
		button_item.OnUp -= tutorial_game_5_5;
	}
	
	/*[TUTORIAL PERROS ACTIVADO]*/
	private void tutorial_game_6_1(){
		btn_extras_dogs.SetActive(false);
		myautofire.allow_dogs = false;

		btn_extras_radar.SetActive(true);
		myautofire.allow_radar = true;
	}
	
	/*[TUTORIAL MOVER EL PERSONAJE]*/
	private void tutorial_game_7_1(){
		btn_pause.SetActive(false);
		btn_extras_dogs.SetActive(false);
		myautofire.allow_dogs = false;
		btn_right.SetActive(false);
		btn_left.SetActive(false);

		// The arrow buttons are hidden first and come back 1 s later, pulsing.
		Invoke("showarrows",1f);

		InvokeRepeating("raycastzombies_tutorial",.1f,.1f);
	}
	
	private void showarrows(){
		steps_games[5].SetActive(true);
		btn_right.SetActive(true);
		btn_left.SetActive(true);
		btn_zoom.SetActive(false);

		InvokeRepeating("tuto7_posmove",.1f,.1f);


		// Pulses each arrow up to scale 1.2 and back, 0.5 s each way, until tuto7_posmove scales
		// them back to 1.
		iTween.ScaleTo(btn_right, iTween.Hash( "x", 1.2f,"y", 1.2f,"time", 0.5f, "easetype", "linear","looptype", iTween.LoopType.pingPong ));
		iTween.ScaleTo(btn_left, iTween.Hash( "x", 1.2f,"y", 1.2f,"time", 0.5f, "easetype", "linear","looptype", iTween.LoopType.pingPong ));
	}
	
	private void tuto7_posmove(){
	// The lesson ends once playerPOS.x leaves the 0–15 range: −0.3 or 15.2 ends it, while 7.5
	// keeps polling.
	if(myautofire.playerPOS.x < 0 || myautofire.playerPOS.x > 15){
			CancelInvoke("tuto7_posmove");
		tutorial_game_7_2();
		iTween.ScaleTo(btn_right, iTween.Hash( "x", 1f,"y", 1f,"time", 0.5f, "easetype", "linear")); //por volver a la normalidad
		iTween.ScaleTo(btn_left, iTween.Hash( "x", 1f,"y", 1f,"time", 0.5f, "easetype", "linear"));	//por volver a la normalidad
		}
	}
	private void tutorial_game_7_2(){
		btn_pause.SetActive(true);
		btn_zoom.SetActive(true);
		steps_games[5].SetActive(false);
	}
	private void Update(){
		
	}
}
