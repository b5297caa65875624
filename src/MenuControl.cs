/*
 * Drives the weapon-selection main menu. It loads saved data, spawns 3D models of the primary and
 * secondary weapons, and lets the player switch between them by swipe or button, refreshing the
 * stat texts for the selected one. Most state lives in static fields of Weapon and DeadHunter that
 * other scenes also use. Awake must load the save files before Start reads them. Start also spawns
 * one-off objects such as music, extreme mode, tutorial and daily reward, and several methods
 * leave for the missions, upgrade or shop scenes.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuControl : MonoBehaviour {
	
	public GameObject arma_primaria, arma_secundaria;
	public Transform arma_pos_ref,arma_pos_ref_Left,arma_pos_ref_Right;
	public iTween.EaseType default_ease;
	
	
	public tk2dTextMesh ui_weapon_name;
	public tk2dTextMesh ui_power_value;
	public tk2dTextMesh ui_maxzoom_value;
	public tk2dTextMesh ui_stability_value;
	public tk2dTextMesh ui_capacity_value;
	public tk2dTextMesh ui_infrared_value;
	
	public GameObject btn_firstweapon;//left
	public GameObject btn_secondweapon;//right

	
	public moneycontrol moneycontroller;
	
	public GameObject musicmenu_prefab;
	public GameObject ui_options;
	
	private static Dictionary<string, int> cw = null;


	public changeTextconditional texto_change;
		
		
	/// <summary>
	/// Runs before Start, so the save and statistics files are loaded here before create_weapons
	/// and the rest of Start read values from them.
	/// </summary>
	void Awake() {
		if (!SaveLoadData.fileloaded)
			SaveLoadData.load_from_file();

		if (!Metricas.estadisticas_fileloaded)
			Metricas.estadisticas_load_from_file ();

		LoadLanguage.check_language ();
    }


	
	public void create_weapons(){
		// Weapon data is reloaded from the save only when it is not loaded yet or no weapon is
		// selected (-1); otherwise the static ids from earlier scenes are kept.
		if(!Weapon.weapons_loaded || Weapon.id_arma_selected ==-1){
			Weapon.Load_armas();
			Weapon.id_arma_selected	= SaveLoadData.loadInt("id_arma_selected",0);
			Weapon.id_arma_primaria	= SaveLoadData.loadInt("id_arma_primaria",0);
			Weapon.id_arma_secundaria	= SaveLoadData.loadInt ("id_arma_secundaria",1);
			// Both equipped weapons are marked unlocked so the two defaults (ids 0 and 1) count as
			// owned on a fresh save.
			SaveLoadData.saveInt("weapon_"+Weapon.id_arma_primaria+"_unlocked", 1, false);
			SaveLoadData.saveInt("weapon_"+Weapon.id_arma_secundaria+"_unlocked", 1, false);

		}

		// Hide previously created weapon models (if any)
		if (arma_primaria)
			arma_primaria.SetActive(false);
		if (arma_secundaria)
			arma_secundaria.SetActive(false);
		

		// Menu models are loaded from Resources as "Prefabs/<prefab name>_menu", indexed by the
		// equipped weapon id, and start at the left and right slots.
		string path_model = "Prefabs/" + Weapon.arma_prefab_name [Weapon.id_arma_primaria] + "_menu";
		arma_primaria = Instantiate(Resources.Load(path_model), arma_pos_ref_Left.position, Quaternion.Euler(new Vector3(9f, 223f, 16f))) as GameObject;
		path_model = "Prefabs/" + Weapon.arma_prefab_name [Weapon.id_arma_secundaria] + "_menu";
		arma_secundaria = Instantiate (Resources.Load (path_model), arma_pos_ref_Right.position, Quaternion.Euler (new Vector3 (9f, 223f, 16f))) as GameObject;
	
		// Selection always starts on the primary weapon; if both slots hold the same id, the
		// second-weapon view is shown instead.
		Weapon.id_arma_selected = Weapon.id_arma_primaria;
		if (Weapon.id_arma_secundaria == Weapon.id_arma_selected) {
			show_secondweapon ();
		} else {
			show_firstweapon();
		}
		updateWeaponTexts ();
		DeadHunter.press_android_button = false;
	
	}
	
	void Start () {
		DeadHunter.MODE_TRAILER = false;
		DeadHunter.is_ui_window_opened =false;
		create_weapons ();

		// The music object is created only when no object named "MusicMenu" exists, and it
		// survives scene loads, so returning to the menu doesn't start a second copy.
		if (!GameObject.Find ("MusicMenu")) {
			GameObject objeto_musicmenuIG=Instantiate(musicmenu_prefab) as GameObject;
			objeto_musicmenuIG.name="MusicMenu";
			DontDestroyOnLoad(objeto_musicmenuIG);
		}

		DeadHunter.ejes=PlayerPrefs.GetInt("axis",DeadHunter.ejes);
		DeadHunter.music_volumen = PlayerPrefs.GetFloat("music",0.15f);
		DeadHunter.effects_volumen = PlayerPrefs.GetFloat ("soundfx", 1f);
		DeadHunter.ALLOW_NOTIFICATIONS = PlayerPrefs.GetInt ("allow_notifications", 1) > 0 ? true : false;
		if (DeadHunter.open_ui_options)
			open_options ();
		Metricas.flurry_start_session ();
		
		// The extreme-mode unlock popup is a one-shot flag: it is cleared before the popup is
		// spawned, so it shows once.
		if (DeadHunter.show_MODE_EXTREME) {
			DeadHunter.show_MODE_EXTREME=false;
			Instantiate (Resources.Load ("Prefabs/ui_box_unlockEXTREME"));
		}
		
		
		DeadHunter.MODE_EXTREME= SaveLoadData.loadInt("mode_extreme",0)>0?true:false;
		if (DeadHunter.MODE_EXTREME) {
			Instantiate(Resources.Load("Prefabs/modeextreme"));
			LoadMission.activar_mapa4_updates ();
		}

		// Progress is concatenated into a digit string, e.g. map 1, type 1, mission 2 gives "112",
		// which the switch maps to a tutorial step.
		string last_unblocked = "" +
			SaveLoadData.loadInt ("last_map_unblocked", 1) + "" +
			SaveLoadData.loadInt ("last_type_mission_unblocked", 1) + "" +
			SaveLoadData.loadInt ("last_mission_number_unblocked", 1);

		// check tutorial 
		int modo_tut = 0;
		switch (last_unblocked) {
			case "112":	
			modo_tut=1;
				break;
			case "113":
			case "114":
			case "115":
			case "116":
			case "117":	
				modo_tut=2;
				break;
			case "118":	
				// On "118", an untouched weapon (no capacity, power or stability upgrade) gets
				// tutorial step 3; any upgrade moves it to step 4.
				if(Weapon.selected_status_upgrade_capacity==0 &&
				   Weapon.selected_status_upgrade_power==0 &&
				   Weapon.selected_status_upgrade_stability==0){
					
					modo_tut=3;
				}
				else{
					modo_tut=4;
				}
				break;
		}
		
		if (modo_tut != 0) {
			GameObject modemenututorial=Instantiate(Resources.Load ("Prefabs/MODE_TUTORIAL")) as GameObject;
			modemenututorial.name = "MODE_TUTORIAL";
			ModeTutorial activartut=modemenututorial.GetComponent<ModeTutorial> ();
			if(activartut){

				activartut.ActivarTutorialMenu(modo_tut);

			}
		}
		
		// This computes whether a new day has begun; the daily-reward check right after uses the
		// resulting flag.
		ConvertTime.CalculateisNextDay ();
		
		if (DeadHunter.show_daily_reward) {	
			GameObject dailyreward=Instantiate(Resources.Load ("Prefabs/ui_dailyreward")) as GameObject;
			dailyreward.name="DAILY REWARD";
		}
		
		
		DeadHunter.multiplier_coins=SaveLoadData.loadInt("multiplier_coins",1);
		DeadHunter.multiplier_secretbox=SaveLoadData.loadInt("multiplier_secretbox",1);

	}
	
	void restore_press_android_button(){
		DeadHunter.press_android_button = false;
	}
	
	void OnSwipe(SwipeGesture gesture){
		
		// Swipes are ignored while a menu window such as options is open, so the weapons don't
		// move behind it.
		if (DeadHunter.is_ui_window_opened) {
			return;
		}

		if (gesture.Direction == FingerGestures.SwipeDirection.Right)
			show_firstweapon ();
		else if (gesture.Direction == FingerGestures.SwipeDirection.Left)
			show_secondweapon ();
	}
	
	
	void Update () {

	}

	
	/// <summary>
	/// The primary model slides to the left slot, the secondary to the centre, and only the centred
	/// model gets the endless 360° turn that lasts 15 seconds.
	/// </summary>
	public void show_secondweapon(){
		btn_firstweapon.SetActive (true);
		btn_secondweapon.SetActive (false);
		
		iTween.MoveTo(arma_primaria,iTween.Hash("x",arma_pos_ref_Left.position.x,"time",1,"delay",0.1f,"easetype",default_ease));
		iTween.MoveTo(arma_secundaria,iTween.Hash("x",arma_pos_ref.position.x,"time",1,"delay",0.1f,"easetype",default_ease));
		
		iTween.RotateAdd(arma_secundaria, iTween.Hash("name", "rotateweapon", "y", 360, "time",15, "easetype", "linear", "looptype", iTween.LoopType.loop));

		Weapon.id_arma_selected = Weapon.id_arma_secundaria;//secundaria
		
		updateWeaponTexts ();
	}
	
	public void show_firstweapon(){
		btn_firstweapon.SetActive(false);
		btn_secondweapon.SetActive(true);

		iTween.MoveTo(arma_primaria,iTween.Hash("x",arma_pos_ref.position.x,"time",1,"delay",0.1f,"easetype",default_ease));
		iTween.MoveTo(arma_secundaria,iTween.Hash("x",arma_pos_ref_Right.position.x,"time",1,"delay",0.1f,"easetype",default_ease));

		iTween.RotateAdd(arma_primaria, iTween.Hash("name", "rotateweapon", "y", 360, "time",15, "easetype", "linear", "looptype", iTween.LoopType.loop));

		Weapon.id_arma_selected = Weapon.id_arma_primaria;//primaria

		updateWeaponTexts ();
	}
	
	/// <summary>
	/// Weapon.update_parameters_selected must run first, because every text below reads the
	/// selected_actual_* values it sets for the current id.
	/// </summary>
	public void updateWeaponTexts(){
		Weapon.update_parameters_selected ();
		texto_change.UpdateText();
		ui_weapon_name.text = Weapon.arma_name [Weapon.id_arma_selected]+ "";
		ui_weapon_name.Commit();

		ui_power_value.text = Weapon.selected_actual_power + "";
		ui_power_value.Commit();

		// Zoom shown is half the gap between the global maximum and the weapon's zoom value, e.g.
		// 10 and 4 give "3.0x".
		float zoom_value = (DeadHunter.zoom_max_value-Weapon.selected_actual_zoom)*0.5f;
		ui_maxzoom_value.text = zoom_value.ToString("n1") + "x";
		ui_maxzoom_value.Commit ();

		// Stability is shown inverted as a percentage, e.g. a ratio of 0.3 to the maximum gives
		// ceil(30), so "70%".
		ui_stability_value.text = 100 - Mathf.CeilToInt(100f*(Weapon.selected_actual_stability/DeadHunter.stability_max_value)) + "%";
		ui_stability_value.Commit();

		ui_capacity_value.text = Weapon.selected_actual_capacity+ "";
		ui_capacity_value.Commit();

		ui_infrared_value.text = Weapon.time_infrared_max [Weapon.id_arma_selected]+ "s";
		ui_infrared_value.Commit();
	}
	
	/// <summary>
	/// The ids are saved before leaving so the missions scene, and a later reload, start from the
	/// primary weapon.
	/// </summary>
	void load_next_scene(){
		DeadHunter.press_android_button = false;
		Weapon.id_arma_selected = Weapon.id_arma_primaria;
		SaveLoadData.saveInt("id_arma_selected", Weapon.id_arma_selected,false);
		SaveLoadData.saveInt("id_arma_primaria", Weapon.id_arma_primaria,false);
		SaveLoadData.saveInt("id_arma_secundaria", Weapon.id_arma_secundaria,false);

		Application.LoadLevel("missions");
	}
	
	void load_mejora_scene(){
		DeadHunter.press_android_button = false;

		Application.LoadLevel("improveweapon");
	}
	
	void load_shop_scene(){
		DeadHunter.press_android_button = false;
		Application.LoadLevel ("tienda");
	}

	/// <summary>
	/// Toggles the options panel and keeps is_ui_window_opened in step with it; opening also clears
	/// the request flag that Start checks and asks the panel to refresh.
	/// </summary>
	public void open_options(){
		if(ui_options.activeSelf){
			DeadHunter.is_ui_window_opened=false;
			ui_options.SetActive(false);
		}
		else{
			DeadHunter.is_ui_window_opened=true;
			DeadHunter.open_ui_options=false;
			ui_options.SetActive(true);
			ui_options.SendMessage("update_ui",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Each go_shop method tells the shop which item id to show before it loads the shop scene.
	/// </summary>
	void go_shop_spankys(){
		DeadHunter.shop_show_id_weapon=12;
		Application.LoadLevel("tienda");
	}
	
	void go_shop_bullets(){
		DeadHunter.shop_show_id_weapon=13;
		Application.LoadLevel("tienda");
	}
	
	void go_shop_radarcells(){
		DeadHunter.shop_show_id_weapon=16;
		Application.LoadLevel("tienda");
	}
	
	void go_shop_missiles(){
		DeadHunter.shop_show_id_weapon=14;
		Application.LoadLevel("tienda");
	}
	
	void press_dog_icon(){

	}

}
