/*
 * Drives the weapon upgrade menu: on start it loads saved data, spawns a menu model of the
 * selected weapon and fills the stat texts, bars and prices. Each stat (power, stability, zoom,
 * capacity) can be upgraded with money, which only records the next level with a finish timestamp
 * under future_weapon_ keys, or finished at once with gold. Pending upgrades are tracked by a
 * CheckUpgradeWeapons object found in Start, and update_show_hide_buttons swaps a stat's panel to
 * its waiting view while the selected weapon has an entry for it. A shortfall of either currency
 * opens the store prefab.
 */
using UnityEngine;
using System;

public class MejoraArmaMenuControl : MonoBehaviour {
	
	public GameObject arma_primaria;
	/// <summary>
	/// arma_pos_ref gives both the spawn point of the menu model and the x target of its slide
	/// tween.
	/// </summary>
	public Transform arma_pos_ref, arma_pos_ref_canon, arma_pos_ref_mira;
	
	public iTween.EaseType default_ease;
	
	public tk2dTextMesh ui_weapon_name;
	public tk2dTextMesh ui_power_value;
	public tk2dTextMesh ui_maxzoom_value;
	public tk2dTextMesh ui_stability_value, ui_capacity_value, ui_infrared_value;
	public tk2dTextMesh ui_max_power_value, ui_max_capacity_value, ui_max_stability_value, ui_max_zoom_value;
	
	public tk2dTextMesh ui_upgrade_power_text, ui_upgrade_capacity_text, ui_upgrade_stability_text, ui_upgrade_zoom_text;
	
	/// <summary>
	/// Each bar gets the current upgrade status through updateBar and the status the mission needs
	/// through updateBarYellow.
	/// </summary>
	public ProgressBar ui_bar_power, ui_bar_capacity, ui_bar_stability, ui_bar_zoom;
	/// <summary>
	/// Price texts; their parent objects are hidden once the stat reaches
	/// DeadHunter.num_max_status.
	/// </summary>
	public tk2dTextMesh bt_upgrade_power, bt_upgrade_stability, bt_upgrade_zoom, bt_upgrade_capacity;
	
	/// <summary>
	/// ui_X is a stat's normal panel and ui_wait_X its waiting panel; update_show_hide_buttons
	/// keeps one of each pair active.
	/// </summary>
	public GameObject ui_power, ui_capacity, ui_stability, ui_zoom;
	public GameObject ui_wait_power, ui_wait_capacity, ui_wait_stability, ui_wait_zoom;
	
	private int status_upgrade_power, status_upgrade_stability, status_upgrade_zoom, status_upgrade_capacity;
	
	public moneycontrol moneycontroller;
	
	public GameObject uiuppermenu_prefab;
	
	private CheckUpgradeWeapons checkupgradeweapons;
	public GameObject ui_wait;
	
	public tk2dTextMesh waittimetext, upgradegoldnowtext;
	public tk2dTextMesh txttime_power, txttime_capacity, txttime_stability, txttime_zoom;
	/// <summary>
	/// Gold needed to finish a pending upgrade of that stat at once, shown in the waiting panel.
	/// </summary>
	public tk2dTextMesh txtcountergold_power, txtcountergold_capacity, txtcountergold_stability, txtcountergold_zoom;
	public changeTextconditional texto_change;
	
	
	public GameObject ui_iap_prefab;
	
	
	
	/// <summary>
	/// Save data and metrics are loaded only when their loaded flags are still false, so Start can
	/// read save keys and weapon tables whatever scene came first.
	/// </summary>
	void Awake(){
		if(!SaveLoadData.fileloaded)
		{
			SaveLoadData.load_from_file();
		}
		
		if(!Metricas.estadisticas_fileloaded)
		{
			Metricas.estadisticas_load_from_file();
		}
		
		LoadLanguage.check_language();
		
		DeadHunter.is_ui_window_opened = false;
	}
	
	// Use this for initialization
	void Start () {
		
		// Every later use of checkupgradeweapons dereferences it, so a scene without a
		// CheckUpgradeWeapons throws a NullReferenceException there.
		checkupgradeweapons = (CheckUpgradeWeapons)FindObjectOfType(typeof(CheckUpgradeWeapons));
		
		GameObject uiuppermenu = GameObject.Find("UIUpperMenu");
		if(!uiuppermenu)
		{
			Instantiate(uiuppermenu_prefab);
		}
		
		if(!moneycontroller)
		{
			moneycontroller = (moneycontrol) FindObjectOfType(typeof(moneycontrol));
		}
		
		// Weapon tables are (re)loaded when not yet loaded or when no weapon is selected (-1); the
		// saved selection defaults to 1.
		if(!Weapon.weapons_loaded || Weapon.id_arma_selected == -1)
		{
			Weapon.Load_armas();
			Weapon.id_arma_selected = SaveLoadData.loadInt("id_arma_selected", 1);
		}
		
		// A selection whose weapon_<id>_unlocked key is 0 or absent falls back to
		// Weapon.id_arma_primaria before any table is indexed with it.
		int unlocked = SaveLoadData.loadInt("weapon_"+Weapon.id_arma_selected+"_unlocked", 0);
		if(unlocked == 0)
		{
			Weapon.id_arma_selected = Weapon.id_arma_primaria;
		}
		
		Debug.Log("arma cargada:"+Weapon.id_arma_selected+"  -  "+ Weapon.arma_name[Weapon.id_arma_selected]);
		
		// The model is a Resources prefab named after the weapon's prefab name plus _menu, loaded
		// from the Prefabs folder.
		string strArma = "Prefabs/"+ Weapon.arma_prefab_name[Weapon.id_arma_selected] + "_menu";
		arma_primaria = (GameObject) Instantiate(Resources.Load (strArma), arma_pos_ref.position, Quaternion.Euler(new Vector3(9, 223, 16)));
		iTween.MoveTo(arma_primaria, iTween.Hash("x", arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
		
		//FIRST CHECK IF YOU WE HAVE TO UPDATE A WEAPON
		update_show_hide_buttons();
		updateWeaponTexts();
		
		
		//SHOW TUTORIAL FROM OTHER SCHENE
		check_tutorial();
	}
	
	//show tutorial?
	private void check_tutorial()
	{
		// The show_improve_tutorial key is set elsewhere; its presence alone triggers the tutorial
		// here.
		if(SaveLoadData.exist("show_improve_tutorial"))
		{
			//INSTANTIATE TIENDA TUTORIAL			
			GameObject uimode_tutorial = (GameObject) Instantiate(Resources.Load("Prefabs/MODE_TUTORIAL"));
			// Gives the instance the exact name MODE_TUTORIAL instead of the clone name
			// Instantiate assigns.
			uimode_tutorial.name = "MODE_TUTORIAL";
			
			ModeTutorial newmodetutorial =  uimode_tutorial.GetComponent<ModeTutorial>();
			if(newmodetutorial)
			{
				// The flag is removed only when the prefab carries ModeTutorial, so one flag
				// starts the improve tutorial once.
				SaveLoadData.deleteKey("show_improve_tutorial", false);
				newmodetutorial.ActivarTutorialImprove();
			}
			
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Replays the slide tween from Start and refreshes the texts for the current selection.
	/// </summary>
	public void show_firstweapon()
	{
		iTween.MoveTo(arma_primaria, iTween.Hash("x", arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
		updateWeaponTexts();	
	}
	
	/// <summary>
	/// Rebuilds every stat readout for Weapon.id_arma_selected; it reads the selected_* values that
	/// update_parameters_selected computes, so that call must stay before them.
	/// </summary>
	public void updateWeaponTexts()
	{
		ui_weapon_name.text = Weapon.arma_name[Weapon.id_arma_selected]+"";
		ui_weapon_name.Commit();
		
		Weapon.update_parameters_selected();
		texto_change.UpdateText();
		
		//PRECIOS
		bt_upgrade_power.text = Weapon.mejora_power_selected(Weapon.selected_status_upgrade_power)+"";
		bt_upgrade_power.Commit();
		bt_upgrade_stability.text = Weapon.mejora_stability_selected(Weapon.selected_status_upgrade_stability)+"";
		bt_upgrade_stability.Commit();
		bt_upgrade_zoom.text = Weapon.mejora_zoom_selected(Weapon.selected_status_upgrade_zoom)+"";
		bt_upgrade_zoom.Commit();
		bt_upgrade_capacity.text = Weapon.mejora_capacity_selected(Weapon.selected_status_upgrade_capacity)+"";
		bt_upgrade_capacity.Commit();
		
		// At max level the whole price button is hidden; nothing in this class shows it again.
		if(Weapon.selected_status_upgrade_power >= DeadHunter.num_max_status)
		{
			bt_upgrade_power.transform.parent.gameObject.SetActive(false);	
		}
		
		if(Weapon.selected_status_upgrade_stability >= DeadHunter.num_max_status)
		{
			bt_upgrade_stability.transform.parent.gameObject.SetActive(false);	
		}
		
		if(Weapon.selected_status_upgrade_zoom >= DeadHunter.num_max_status)
		{
			bt_upgrade_zoom.transform.parent.gameObject.SetActive(false);	
		}
		
		if(Weapon.selected_status_upgrade_capacity >= DeadHunter.num_max_status)
		{
			bt_upgrade_capacity.transform.parent.gameObject.SetActive(false);
		}
		
		//normal Damage
		ui_power_value.text = Weapon.selected_actual_power+"";
		ui_power_value.Commit();
		ui_bar_power.updateBar(Weapon.selected_status_upgrade_power);
		ui_bar_power.updateBarYellow(Weapon.status_power_needed());
		
		//max Damage
		ui_max_power_value.text = ""+Weapon.damageShoot_max[Weapon.id_arma_selected]+"";
		ui_max_power_value.Commit();
		
		//zoom Max
		float sumaZoom = (DeadHunter.zoom_max_value - Weapon.selected_actual_zoom)*0.5f;
		ui_maxzoom_value.text = sumaZoom.ToString ("n1")+"x";
		ui_maxzoom_value.Commit();
		ui_bar_zoom.updateBar(Weapon.selected_status_upgrade_zoom);
		// The yellow zoom marker is drawn only when the mission recommends a zoom; otherwise the
		// bar keeps whatever yellow value it had.
		if(LoadMission.mission_recomended_zoom!=0)
		{
			ui_bar_zoom.updateBarYellow(Weapon.status_zoom_needed());
		}
		//zoom Max max
		float zoommax = (DeadHunter.zoom_max_value - Weapon.zoom_max[Weapon.id_arma_selected])*0.5f;
		ui_max_zoom_value.text = ""+zoommax.ToString("n1")+"x";
		ui_max_zoom_value.Commit();
		
		//Stability Max
		ui_stability_value.text = (100-Mathf.CeilToInt(100*(Weapon.selected_actual_stability/DeadHunter.stability_max_value)))+"%";
		ui_stability_value.Commit();
		ui_bar_stability.updateBar(Weapon.selected_status_upgrade_stability);
		ui_bar_stability.updateBarYellow(Weapon.status_stability_needed());
		
		//stabililty max
		ui_max_stability_value.text = ""+(100-Mathf.CeilToInt(100*(Weapon.stability_amplitude_max[Weapon.id_arma_selected].x/DeadHunter.stability_max_value)))+"%";
		ui_max_stability_value.Commit();
		
		//municion Max
		ui_capacity_value.text = Weapon.selected_actual_capacity+"";
		ui_capacity_value.Commit();
		ui_bar_capacity.updateBar(Weapon.selected_status_upgrade_capacity);
		ui_bar_capacity.updateBarYellow(Weapon.status_capacidad_needed());
		
		//municion Max max
		ui_max_capacity_value.text = ""+Weapon.bullets_max_max[Weapon.id_arma_selected]+"";
		ui_max_capacity_value.Commit();
		
	}
	
	
	/// <summary>
	/// First resets all four stats to their normal panels, then switches to the waiting panel each
	/// stat that has a pending entry for the selected weapon.
	/// </summary>
	public void update_show_hide_buttons()
	{
		
		//show/hide
		ui_wait_power.SetActive(false);
		ui_wait_capacity.SetActive(false);
		ui_wait_stability.SetActive(false);
		ui_wait_zoom.SetActive(false);
		ui_power.SetActive(true);
		ui_stability.SetActive(true);
		ui_zoom.SetActive(true);
		ui_capacity.SetActive(true);
		
		// weapon_id, weapon_mejora and weapon_future_status are read as parallel lists sharing
		// index i; entries for other weapons are skipped.
		for (int i=0;i<checkupgradeweapons.weapon_id.Count;i++)
		{
			if(checkupgradeweapons.weapon_id[i]==Weapon.id_arma_selected)
			{
				
				// A mejora string other than these four leaves the panels as reset.
				switch(checkupgradeweapons.weapon_mejora[i]){
				case "power":
					ui_wait_power.SetActive(true);
					ui_power.SetActive(false);
					
					// The finish-now cost uses the pending future status, matching the level
					// upgrade_X_now would buy.
					txtcountergold_power.text = golds_now(checkupgradeweapons.weapon_future_status[i])+"";
					txtcountergold_power.Commit();
					break;
				case "stability":
					ui_wait_stability.SetActive(true);
					ui_stability.SetActive(false);
					
					txtcountergold_stability.text = golds_now(checkupgradeweapons.weapon_future_status[i])+"";
					txtcountergold_stability.Commit();
					break;
				case "zoom":
					ui_wait_zoom.SetActive(true);
					ui_zoom.SetActive(false);
					
					txtcountergold_zoom.text = golds_now(checkupgradeweapons.weapon_future_status[i])+"";
					txtcountergold_zoom.Commit();
					break;
				case "capacity":
					ui_wait_capacity.SetActive(true);
					ui_capacity.SetActive(false);
				
					txtcountergold_capacity.text = golds_now(checkupgradeweapons.weapon_future_status[i])+"";
					txtcountergold_capacity.Commit();
					break;
				}
				
				
			}
		}
	}
	
	
	/// <summary>
	/// Records a money-bought upgrade to futurestatus for the selected weapon and the named stat,
	/// refreshes the menu, queues a notification and logs the event.
	/// </summary>
	private void add_future_update(int futurestatus, string mejora){
		//futuro es el tiempo actual + el tiempo de mejora
		int timestamp = (int)ConvertTime.convert_seconds(DateTime.Now)+upgrade_time(futurestatus);
		
		Debug.Log("future_weapon_"+Weapon.id_arma_selected+"_"+mejora+"_timestamp"+timestamp);
		SaveLoadData.saveInt("future_weapon_"+Weapon.id_arma_selected+"_"+mejora+"_timestamp", timestamp, false);
		SaveLoadData.saveInt("future_weapon_"+Weapon.id_arma_selected+"_"+mejora+"_futurestatus", futurestatus, false);
		
		// Both keys are saved before updateCheckings, and the panel refresh comes after it, so
		// update_show_hide_buttons reads the checker's updated lists.
		checkupgradeweapons.updateCheckings();
		
		update_show_hide_buttons();
		updateWeaponTexts();
		//START NOTIFICATION UPGRADE FOR THIS WEAPON
		int time_to_upgrade = upgrade_time(futurestatus);
		
		String arma_name = Weapon.arma_name[Weapon.id_arma_selected];
		String id_arma_upgrade = arma_name+""+mejora;
			
		// The id is the weapon name joined with the stat name; the guard keeps a second upgrade of
		// the same stat from adding another entry to the four notification lists, which are
		// appended together to stay index-aligned.
		if(!DeadHunter.notif_id.Contains(id_arma_upgrade))
		{
			// The notification time is relative to Time.realtimeSinceStartup, not to the
			// wall-clock timestamp saved above.
			DeadHunter.notif_upgrade_weapon.Add(time_to_upgrade + (int)Time.realtimeSinceStartup);
			DeadHunter.notif_upgrade_mejoraname.Add(LoadLanguage.gettext(mejora));
			DeadHunter.notif_upgrade_mejoraarmaname.Add(arma_name);
			DeadHunter.notif_id.Add(id_arma_upgrade);
		}
		
		
		
		//MANAGE FLURRY PARAMS
		Metricas.flurry_logMejoraArma(Weapon.arma_name[Weapon.id_arma_selected], mejora, futurestatus.ToString ());
	}
	
	/// <summary>
	/// Buys the next power level with money: the saved money total is checked, the upgrade is
	/// scheduled, and the actual deduction goes through moneycontroller.restacoins.
	/// </summary>
	private void upgrade_power()
	{
		string namevar = "status_weapon_"+Weapon.id_arma_selected+"_power";
		int price = Weapon.mejora_power_selected(Weapon.selected_status_upgrade_power);
		int someMoney = SaveLoadData.loadInt("money", 0);
		int new_upgrade = Weapon.selected_status_upgrade_power;
		Debug.Log("actual_status:"+new_upgrade);
		
		// Requires enough money and a status below DeadHunter.num_max_status; either failing opens
		// the money store.
		if(someMoney >= price && new_upgrade < DeadHunter.num_max_status)
		{
			someMoney = someMoney - price;
			
			// The clamp keeps the target at most num_max_status, e.g. status 3 with a max of 4
			// targets 4.
			new_upgrade = Mathf.Min(DeadHunter.num_max_status,new_upgrade+1);
			add_future_update(new_upgrade, "power");
			moneycontroller.restacoins(price);
			
			
			
			if(DeadHunter.REGISTRY_METRICAS_LOCALLY)
			{
				Metricas.add_mejora_to_file(Weapon.arma_name[Weapon.id_arma_selected], "power", new_upgrade, price);	
			}
		}else{
			// Type 1 is passed for a money shortfall; the finish-now paths pass 2 for gold.
			open_IAP(1);
			Debug.Log("no tienes dinero para comprar este articulo");
		}
		
		
		
	}
	
	/// <summary>
	/// Finishes the next power level at once with gold: the cost is golds_now of current status +
	/// 1, e.g. status 2 costs upgrade_gold_3 of the selected weapon.
	/// </summary>
	private void upgrade_power_now()
	{
		int someGold = SaveLoadData.loadInt("gold", 0);
		int new_upgrade = Weapon.selected_status_upgrade_power;
		new_upgrade = Mathf.Min(DeadHunter.num_max_status,new_upgrade+1);
		int goldnow = golds_now(new_upgrade);
		
		if(someGold >= goldnow)
		{
			// checkupgradeweapons.upgrade_now applies the level; gold is deducted afterwards
			// through the scene's goldcontrol.
			checkupgradeweapons.upgrade_now(Weapon.id_arma_selected,"power");
			
			goldcontrol mygoldcontrol = (goldcontrol)FindObjectOfType(typeof(goldcontrol));
			mygoldcontrol.restacoins(goldnow);
			
			Metricas.flurry_logMejoraArmaNow(Weapon.arma_name[Weapon.id_arma_selected], "power", new_upgrade.ToString(), goldnow.ToString());
		}else{
			open_IAP(2);
			Debug.Log("no tienes gold");
		}
		
		
	}
	
	
	/// <summary>
	/// Same gold flow as upgrade_power_now, for stability.
	/// </summary>
	private void upgrade_stability_now()
	{
		int someGold = SaveLoadData.loadInt("gold", 0);
		int new_upgrade = Weapon.selected_status_upgrade_stability;
		new_upgrade = Mathf.Min(DeadHunter.num_max_status,new_upgrade+1);
		int goldnow = golds_now(new_upgrade);
		
		if(someGold >= goldnow)
		{
			checkupgradeweapons.upgrade_now(Weapon.id_arma_selected,"stability");
			
			goldcontrol mygoldcontrol = (goldcontrol)FindObjectOfType(typeof(goldcontrol));
			mygoldcontrol.restacoins(goldnow);
			
			Metricas.flurry_logMejoraArmaNow(Weapon.arma_name[Weapon.id_arma_selected], "stability", new_upgrade.ToString(), goldnow.ToString());
		}else{
			open_IAP(2);
			Debug.Log("no tienes gold");
		}
		
		
	}
	
	
	/// <summary>
	/// Same money flow as upgrade_power, for stability, with an extra text refresh after the
	/// deduction.
	/// </summary>
	private void upgrade_stability()
	{
		string namevar = "status_weapon_"+Weapon.id_arma_selected+"_stability";
		int price = Weapon.mejora_stability_selected(Weapon.selected_status_upgrade_stability);
		int someMoney = SaveLoadData.loadInt("money", 0);
		int new_upgrade = Weapon.selected_status_upgrade_stability;
		
		if(someMoney >= price && new_upgrade < DeadHunter.num_max_status)
		{
			someMoney = someMoney - price;
			
			new_upgrade = Mathf.Min(DeadHunter.num_max_status,new_upgrade+1);
			add_future_update(new_upgrade, "stability");
			moneycontroller.restacoins(price);
			
			updateWeaponTexts();
			
			if(DeadHunter.REGISTRY_METRICAS_LOCALLY)
			{
				Metricas.add_mejora_to_file(Weapon.arma_name[Weapon.id_arma_selected], "stability", new_upgrade, price);	
			}
		}else{
			open_IAP(1);
			Debug.Log("no tienes dinero para comprar este articulo");
		}
	}
	
	/// <summary>
	/// Same money flow as upgrade_power, for zoom.
	/// </summary>
	private void upgrade_zoom()
	{
		string namevar = "status_weapon_"+Weapon.id_arma_selected+"_zoom";
		int price = Weapon.mejora_zoom_selected(Weapon.selected_status_upgrade_zoom);
		int someMoney = SaveLoadData.loadInt("money", 0);
		int new_upgrade = Weapon.selected_status_upgrade_zoom;
		
		if(someMoney >= price && new_upgrade < DeadHunter.num_max_status)
		{
			someMoney = someMoney - price;
			new_upgrade = Mathf.Min(DeadHunter.num_max_status,new_upgrade+1);
			add_future_update(new_upgrade, "zoom");
			moneycontroller.restacoins(price);
			
			updateWeaponTexts();
			
			if(DeadHunter.REGISTRY_METRICAS_LOCALLY)
			{
				Metricas.add_mejora_to_file(Weapon.arma_name[Weapon.id_arma_selected], "zoom", new_upgrade, price);
			}
		}else{
			open_IAP(1);
			Debug.Log("no tienes dinero para comprar este articulo");
		}
	}
	
	/// <summary>
	/// Same gold flow as upgrade_power_now, for zoom.
	/// </summary>
	private void upgrade_zoom_now()
	{
		int someGold = SaveLoadData.loadInt("gold", 0);
		int new_upgrade = Weapon.selected_status_upgrade_zoom;
		new_upgrade = Mathf.Min(DeadHunter.num_max_status,new_upgrade+1);
		int goldnow = golds_now(new_upgrade);
		
		if(someGold >= goldnow)
		{
			checkupgradeweapons.upgrade_now(Weapon.id_arma_selected,"zoom");
			
			goldcontrol mygoldcontrol = (goldcontrol)FindObjectOfType(typeof(goldcontrol));
			mygoldcontrol.restacoins(goldnow);
			
			Metricas.flurry_logMejoraArmaNow(Weapon.arma_name[Weapon.id_arma_selected], "zoom", new_upgrade.ToString(), goldnow.ToString());
		}else{
			open_IAP(2);
			Debug.Log("no tienes gold");
		}
	}
	
	/// <summary>
	/// Same money flow as upgrade_power, for capacity.
	/// </summary>
	private void upgrade_capacity()
	{
		string namevar = "status_weapon_"+Weapon.id_arma_selected+"_capacity";
		int price = Weapon.mejora_capacity_selected(Weapon.selected_status_upgrade_capacity);
		int someMoney = SaveLoadData.loadInt("money", 0);
		int new_upgrade = Weapon.selected_status_upgrade_capacity;
		
		if(someMoney >= price && new_upgrade < DeadHunter.num_max_status)
		{
			someMoney = someMoney - price;
			new_upgrade = Mathf.Min(DeadHunter.num_max_status,new_upgrade+1);
			add_future_update(new_upgrade ,"capacity");
			moneycontroller.restacoins(price);
			
			updateWeaponTexts();
			
			if(DeadHunter.REGISTRY_METRICAS_LOCALLY)
			{
				Metricas.add_mejora_to_file(Weapon.arma_name[Weapon.id_arma_selected], "capacity", new_upgrade, price);	
			}
		}else{
			open_IAP(1);
			Debug.Log("no tienes dinero para comprar este articulo");
		}
	}
	
	/// <summary>
	/// Same gold flow as upgrade_power_now, for capacity.
	/// </summary>
	private void upgrade_capacity_now()
	{
		int someGold = SaveLoadData.loadInt("gold", 0);
		int new_upgrade = Weapon.selected_status_upgrade_capacity;
		new_upgrade = Mathf.Min(DeadHunter.num_max_status,new_upgrade+1);
		int goldnow = golds_now(new_upgrade);
		
		if(someGold >= goldnow)
		{
			checkupgradeweapons.upgrade_now(Weapon.id_arma_selected,"capacity");
			
			goldcontrol mygoldcontrol = (goldcontrol)FindObjectOfType(typeof(goldcontrol));
			mygoldcontrol.restacoins(goldnow);
			
			Metricas.flurry_logMejoraArmaNow(Weapon.arma_name[Weapon.id_arma_selected], "capacity", new_upgrade.ToString(), goldnow.ToString());
		}else{
			open_IAP(2);
			Debug.Log("no tienes gold");
		}
	}
	
	/// <summary>
	/// Maps a target level 1 to 4 to the selected weapon's wait time from the matching table; any
	/// other level gives 0, so the finish timestamp would be now.
	/// </summary>
	private int upgrade_time(int thisstatus){
		switch(thisstatus){
			case 1: return Weapon.upgrade_times_1[Weapon.id_arma_selected];
			case 2: return Weapon.upgrade_times_2[Weapon.id_arma_selected];
			case 3: return Weapon.upgrade_times_3[Weapon.id_arma_selected];
			case 4: return Weapon.upgrade_times_4[Weapon.id_arma_selected];
			default: return 0;
		}
	}
	
	/// <summary>
	/// Maps a target level 1 to 4 to the selected weapon's finish-now gold price; any other level
	/// gives 0.
	/// </summary>
	private int golds_now(int thistatus){
		switch(thistatus){
			case 1: return Weapon.upgrade_gold_1[Weapon.id_arma_selected];
			case 2: return Weapon.upgrade_gold_2[Weapon.id_arma_selected];
			case 3: return Weapon.upgrade_gold_3[Weapon.id_arma_selected];
			case 4: return Weapon.upgrade_gold_4[Weapon.id_arma_selected];
			default: return 0;
		}
	}
	
	/// <summary>
	/// Shows the given gold amount in upgradegoldnowtext.
	/// </summary>
	private void update_goldnow_text(int golds)
	{
		upgradegoldnowtext.text = golds+"";
		upgradegoldnowtext.Commit();
	}
	
	private void upgrade_now(){
		int someGold = SaveLoadData.loadInt("gold", 0);
		//UPGRADE NOW PRICES
		if(someGold>2){
		}
		
	}
	
	/// <summary>
	/// Leaves the menu by loading the main scene.
	/// </summary>
	private void load_main_scene(){
		Application.LoadLevel("main");
	}
	
	//open IAP menu
	private void open_IAP(int tipomoneda)
	{
		// The store instance stays in the scene even if it lacks DHStorekit; only then is
		// pre_load_store skipped.
		GameObject uiTienda_tmp = (GameObject)Instantiate(ui_iap_prefab);
		DHStorekit tiendanewscript = uiTienda_tmp.GetComponent<DHStorekit>();
		if(tiendanewscript)
		{
			tiendanewscript.pre_load_store(tipomoneda, null);
		}		
		
	}
	
}
