/*
 * Runs the weapon shop scene. A category screen leads to a carousel of primary weapons, secondary
 * weapons or consumables, with one 3D model in the centre and its stats, price and buy or select
 * button shown. Start sorts every entry of the static Weapon tables into three per-category
 * position lists, ordered by Weapon.orden_listado_arma, and may jump straight to a requested or
 * recommended item. Models are created lazily as the player pages forward and are tweened between
 * left, centre and right reference points. Purchases go through a confirmation dialog, deduct
 * through the money or gold controller, persist flags and counts with SaveLoadData, and open the
 * in-app store when they fail.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class WeaponShopControl : MonoBehaviour
{
	
	
	/// <summary>
	/// Ease type given to every carousel slide tween.
	/// </summary>
	public iTween.EaseType default_ease;
	
	/// <summary>
	/// Both controllers are looked up in Start, so purchase_weapon_2 relies on Start having run
	/// first.
	/// </summary>
	moneycontrol moneycontroller;
	goldcontrol goldcontroller;
	
	public GameObject uiuppermenu_prefab;
	
	public GameObject ui_select_category;
	public GameObject ui_weapon_description;
	
	/// <summary>
	/// Current category: 1 is primary, 0 is secondary and 2 is consumables, matching the values of
	/// Weapon.is_primary that every branch in this class tests.
	/// </summary>
	public Int32 isselectprimary = 0;
	/// <summary>
	/// Instantiated models for the primary carousel, indexed by carousel position.
	/// instantiate_weapon appends them one at a time, so the list holds positions 0 up to the
	/// furthest position reached.
	/// </summary>
	public List<GameObject> weapons_primary_loaded;
	/// <summary>
	/// Maps a carousel position to an index into the Weapon tables, in display order. It is built
	/// once in Start and destroyArmas never clears it.
	/// </summary>
	public List<int> weapons_primary_loaded_idpos;
	
	public List<GameObject> weapons_secundary_loaded;
	public List<int> weapons_secundary_loaded_idpos;
	
	public List<GameObject> weapons_consumibles_loaded;
	public List<int> weapons_consumibles_loaded_idpos;
	
	public GameObject ui_container_weapon_descrp;
	public GameObject ui_container_consumibles_descrp;
	
	public GameObject selected_weapon;
	/// <summary>
	/// Carousel position of the centred item within the current category.
	/// </summary>
	public Int32 pos_from_list_weapon_selected;
	
	/// <summary>
	/// Index into the Weapon per-item tables (price, arma_name, is_primary and others) for the
	/// centred item. Every text, purchase and selection reads it.
	/// </summary>
	public Int32 ID_WEAPON;
	
	/// <summary>
	/// Centre x that the shown model slides to. Models leave towards the Left ref when paging
	/// forward and towards the Right ref when paging back, and new models spawn at the Right ref.
	/// </summary>
	public Transform arma_pos_ref;
	public Transform arma_pos_ref_Left;
	public Transform arma_pos_ref_Right;
	
	public GameObject btn_comprar;
	public GameObject btn_seleccionar;
	/// <summary>
	/// Marker shown instead of the buy and select buttons when the item is already the equipped
	/// primary or secondary.
	/// </summary>
	public GameObject estuseleccion;
	
	
	public tk2dTextMesh buy_btn_text;
	public GameObject btn_money_icon;
	public GameObject btn_gold_icon;
	
	/// <summary>
	/// The meshes and icons ending in 2 belong to the consumables panel; their twins without the
	/// suffix belong to the weapon panel.
	/// </summary>
	public tk2dTextMesh buy_btn_text2;
	public GameObject btn_money_icon2;
	public GameObject btn_gold_icon2;
	
	public tk2dTextMesh weapon_name;
	public tk2dTextMesh weapon_description;
	public tk2dTextMesh weapon_money;
	public tk2dTextMesh weapon_money2;
	public tk2dTextMesh weapon_description2;
	
	public tk2dTextMesh power_value;
	public tk2dTextMesh power_min;
	public tk2dTextMesh power_max;
	
	public tk2dTextMesh zoom_value;
	public tk2dTextMesh zoom_min;
	public tk2dTextMesh zoom_max;
	
	public tk2dTextMesh stability_value;
	public tk2dTextMesh stability_min;
	public tk2dTextMesh stability_max;
	
	public tk2dTextMesh capacity_value;
	public tk2dTextMesh capacity_min;
	public tk2dTextMesh capacity_max;
	
	public tk2dTextMesh infrared_value;
	public tk2dTextMesh infrared_max;
	
	public tk2dTextMesh reload_time_value;
	
	public tk2dTextMesh fire_rate_value;
	
	public tk2dTextMesh consumibles_actual_value;
	
	public tk2dTextMesh consumibles_description;
	public GameObject consumible_icon_spankys;
	public GameObject consumible_icon_bullets;
	public GameObject consumible_icon_missiles;
	public GameObject consumible_icon_radar;
	
	/// <summary>
	/// Receives ID_WEAPON as the first step of update_weapon_texts.
	/// </summary>
	public changeTextconditional texto_change;
	
	bool first_itween;
	
	public GameObject btn_next_weapon;
	public GameObject btn_previous_weapon;
	
	
	public GameObject ui_iap_prefab;
	
	/// <summary>
	/// Confirmation dialog opened by purchase_weapon and closed by purchase_weapon_2 or
	/// close_purchase_question.
	/// </summary>
	public GameObject ui_confirmar_compra;
	public tk2dTextMesh ui_confirmar_compra_text;
	public GameObject ui_bg_metal;
	
	/// <summary>
	/// Spawn points for the purchase explosion effect: the first for weapons, the second for
	/// consumables.
	/// </summary>
	public Transform fireexplosion_weaponpoint;
	public Transform fireexplosion_consumiblepoint;
	
	// Use this for initialization
	void Awake ()
	{
		
		// Loads persisted data once per run, before Start reads equipped ids and unlock flags from
		// it.
		if(SaveLoadData.fileloaded == false)
		{
			Debug.Log("MissionControl: CARGA DATOS DE FICHERO");
			SaveLoadData.load_from_file();
		}
		if(Metricas.estadisticas_fileloaded == false)
		{
			Metricas.estadisticas_load_from_file();
			
		}
		
		LoadLanguage.check_language();
		
		
	}
	void Start ()
	{
		// The upper menu is looked up by name, so it is only created when no object called
		// UIUpperMenu exists in the scene.
		GameObject ui = GameObject.Find ("UIUpperMenu");
		if(!ui)
		{
			Instantiate(uiuppermenu_prefab);
		}
		
		moneycontroller = FindObjectOfType<moneycontrol>().GetComponent<moneycontrol>();
		goldcontroller = FindObjectOfType<goldcontrol>();
				
		// The shop opens on the category screen. The description panel and the metal background
		// stay hidden until a category is chosen.
		ui_select_category.SetActive(true);
		ui_weapon_description.SetActive(false);
		
		ui_bg_metal.SetActive(false);
		
		
		//metemos la arma actual
		
		if(Weapon.weapons_loaded == false || Weapon.id_arma_selected==-1)
		{
			// Loads the weapon tables and restores the equipped ids when they are not yet in
			// memory. The defaults are 0 for primary and 1 for secondary.
			Weapon.Load_armas();
			Weapon.id_arma_selected=SaveLoadData.loadInt("id_arma_selected", 0);
			Weapon.id_arma_primaria=SaveLoadData.loadInt("id_arma_primaria", 0);
			Weapon.id_arma_secundaria=SaveLoadData.loadInt("id_arma_secundaria", 1);
		}
		
		Debug.Log("armas cargadas:"+Weapon.id_arma.Count+" priamrias:"+Weapon.armas_primarias_total);
		
		weapons_primary_loaded = new List<GameObject>();
		weapons_secundary_loaded = new List<GameObject>();
		weapons_primary_loaded_idpos=new List<int>();
		weapons_secundary_loaded_idpos=new List<int>();
		
		weapons_consumibles_loaded = new List<GameObject>();
		weapons_consumibles_loaded_idpos=new List<int>();
		
		
		
		
		// This first pass only sizes each category list. It appends every Weapon index to its
		// category's list, so each length equals that category's count. Entries with any other
		// is_primary value are skipped.
		for(Int32 i = 0; i < Weapon.is_primary.Count; ++i)
		{
			
			if(Weapon.is_primary[i]==1)
			{
				weapons_primary_loaded_idpos.Add(i);
			}
			else if(Weapon.is_primary[i]==0)
			{
				weapons_secundary_loaded_idpos.Add(i);
			}
			else if(Weapon.is_primary[i]==2)
			{
				weapons_consumibles_loaded_idpos.Add(i);
			}
			
		}
		
		// This second pass puts each index at its display slot. Within a category, the
		// orden_listado_arma values must cover 0 to count-1 with no gaps or repeats; otherwise the
		// assignment goes out of range or leaves a first-pass entry behind. Example: primaries at
		// indices 0, 1 and 3 with orders 2, 0 and 1 give [0,1,3] after the first pass and [1,3,0]
		// after this one.
		for(Int32 i = 0; i < Weapon.is_primary.Count; ++i)
		{
			
			Int32 orden_listado=Weapon.orden_listado_arma[i];
			
			if(Weapon.is_primary[i]==1)
			{
				weapons_primary_loaded_idpos[orden_listado]=i;
			}
			else if(Weapon.is_primary[i]==0)
			{
				weapons_secundary_loaded_idpos[orden_listado]=i;
			}
			else if(Weapon.is_primary[i]==2)
			{
				weapons_consumibles_loaded_idpos[orden_listado]=i;
			}
			
		}
		
		
		// A nonzero DeadHunter.shop_show_id_weapon opens the shop on that item. It is reset to 0
		// so it only applies once.
		if(DeadHunter.shop_show_id_weapon != 0)
		{
			go_directly(DeadHunter.shop_show_id_weapon);
			DeadHunter.shop_show_id_weapon=0;
		}
		
		// This runs after the direct jump, so when both requests are set the recommended weapon is
		// the one left showing.
		if(DeadHunter.shop_show_best_weapon == true)
		{
			go_best_weapon();
			DeadHunter.shop_show_best_weapon=false;
		}
		
		string nombre_mision=LoadMission.last_map_played+""+LoadMission.last_type_mission_played+""+LoadMission.last_number_mission_played;
		
		// Reports the shop scene view to metrics.
		Metricas.flurry_logScene("TiendaArmas");
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	/// <summary>
	/// Opens the carousel on the item whose id is idshow, which must be present in Weapon.id_arma.
	/// Its index there picks the category. The carousel is then stepped forward from position 0
	/// with show_next_weapon, once per display slot, creating each model on the way. For example,
	/// display slot 3 means three steps and four loaded models.
	/// </summary>
	public void go_directly(Int32 idshow)
	{
		Debug.Log("ir a producto:"+idshow);
		Int32 listpos=Weapon.id_arma.IndexOf(idshow);
		// Models from any earlier category are destroyed first. This way select_* starts from
		// empty model lists, and position 0 maps to the model it creates.
		destroyArmas();
		
		switch(Weapon.is_primary [listpos])
		{
		case 1:
			select_primary();
			break;
			
		case 0:
			select_secundary();
			break;
			
		case 2:
			select_consumibles();
			break;
		}
		
		
		// Overwritten by show_next_weapon whenever the loop below runs at least once.
		ID_WEAPON=idshow;
		
		Int32 pos_list=Weapon.orden_listado_arma[listpos];
		
		for(Int32 i = 0; i < pos_list; i++)
		{
			show_next_weapon();
		}
		
	}
	
	/// <summary>
	/// Takes the current mission's recommended power, capacity, stability and zoom, using 0 for any
	/// that are not given, and asks Weapon.idweapon_minimum_requeriments for an id. A result of 0
	/// leaves the shop on its current screen.
	/// </summary>
	public void go_best_weapon()
	{
		
		float power=0;
		float zoom=0;
		float capacity =0;
		float stability=0;
		
		if(LoadMission.mission_recomended_power != 0)
		{
			power=LoadMission.mission_recomended_power;
		}
		if(LoadMission.mission_recomended_capacity != 0)
		{
			capacity=LoadMission.mission_recomended_capacity;
		}
		if(LoadMission.mission_recomended_stability != 0)
		{
			stability=LoadMission.mission_recomended_stability;
		}
		if(LoadMission.mission_recomended_zoom != 0)
		{
			zoom=LoadMission.mission_recomended_zoom;
		}
		
		// The argument order is power, stability, capacity, zoom.
		int idw=Weapon.idweapon_minimum_requeriments(power, stability, capacity, zoom);
		if(idw != 0)
		{
			go_directly(idw);
		}
		
		
	}
	
	/// <summary>
	/// Enters the primary carousel. It switches to the weapon description panel, resets to position
	/// 0, creates the first model at the right ref and slides it to centre over 1 s after a 0.1 s
	/// delay. The model list must be empty on entry, as after Start or destroyArmas, otherwise
	/// index 0 refers to an older model. At least one primary entry must exist.
	/// </summary>
	void select_primary()
	{
		isselectprimary = 1;
		ui_select_category.SetActive(false);
		ui_weapon_description.SetActive(true);
		ui_container_weapon_descrp.SetActive(true);
		ui_container_consumibles_descrp.SetActive(false);
		ui_bg_metal.SetActive(true);
		
		pos_from_list_weapon_selected=0;
		
		instantiate_weapon( weapons_primary_loaded_idpos[pos_from_list_weapon_selected] );
		selected_weapon=weapons_primary_loaded[pos_from_list_weapon_selected];
		
		iTween.MoveTo(selected_weapon, iTween.Hash("x", arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
		
		ID_WEAPON=weapons_primary_loaded_idpos[pos_from_list_weapon_selected];
		
		check_btn_next_previous();
		update_weapon_texts();
		
		// The endless spin starts only after selected_weapon points at the new model.
		rotate_weapon();
	}
	
	
	/// <summary>
	/// Follows the same sequence as select_primary, using the secondary lists and isselectprimary
	/// 0.
	/// </summary>
	void select_secundary()
	{
		isselectprimary = 0;
		ui_select_category.SetActive(false);
		ui_weapon_description.SetActive(true);
		
		ui_container_weapon_descrp.SetActive(true);
		ui_container_consumibles_descrp.SetActive(false);
		
		ui_bg_metal.SetActive(true);
		
		pos_from_list_weapon_selected=0;
		
		instantiate_weapon( weapons_secundary_loaded_idpos[pos_from_list_weapon_selected] );
		selected_weapon=weapons_secundary_loaded[pos_from_list_weapon_selected];
		
		iTween.MoveTo(selected_weapon, iTween.Hash("x", arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
		ID_WEAPON=weapons_secundary_loaded_idpos[pos_from_list_weapon_selected];
		
		check_btn_next_previous();
		update_weapon_texts();
		
		rotate_weapon();
	}
	
	/// <summary>
	/// Follows the same sequence for consumables, but shows the consumables panel instead of the
	/// weapon panel. update_weapon_texts checks which panel is active to pick the fields it fills.
	/// </summary>
	void select_consumibles()
	{
		isselectprimary = 2;
		ui_select_category.SetActive(false);
		ui_weapon_description.SetActive(true);
		
		ui_container_weapon_descrp.SetActive(false);
		ui_container_consumibles_descrp.SetActive(true);
		
		ui_bg_metal.SetActive(true);
		
		pos_from_list_weapon_selected=0;
		
		instantiate_weapon( weapons_consumibles_loaded_idpos[pos_from_list_weapon_selected] );
		selected_weapon=weapons_consumibles_loaded[pos_from_list_weapon_selected];
		
		iTween.MoveTo(selected_weapon, iTween.Hash("x", arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
		ID_WEAPON=weapons_consumibles_loaded_idpos[pos_from_list_weapon_selected];
		
		check_btn_next_previous();
		update_weapon_texts();
		
		rotate_weapon();
	}
	
	/// <summary>
	/// idpos is an index into the Weapon tables. The prefab is loaded from Resources at
	/// Prefabs/&lt;arma_prefab_name&gt;_menu and spawned at the right ref with a fixed tilt. It is
	/// then appended to its category's model list, so models must be created in carousel order for
	/// list positions to match.
	/// </summary>
	void instantiate_weapon(Int32 idpos)
	{
		
		string route = "Prefabs/" + Weapon.arma_prefab_name[idpos]+"_menu";
		
		GameObject arma = Instantiate( Resources.Load(route), arma_pos_ref_Right.position,  Quaternion.Euler(new Vector3(9,223,16)) ) as GameObject;
		
		if(Weapon.is_primary[idpos]==1)
		{
			weapons_primary_loaded.Add(arma);
		}
		else if(Weapon.is_primary[idpos]==0)
		{
			weapons_secundary_loaded.Add(arma);
		}
		else if(Weapon.is_primary[idpos]==2)
		{
			weapons_consumibles_loaded.Add(arma);
		}
		
	}
	
	void rotate_weapon()
	{
		// Adds a looping 360 degree turn around y, taking 15 s per turn, under the tween name
		// rotateweapon.
		if(selected_weapon != null)
			iTween.RotateAdd(selected_weapon, iTween.Hash("name", "rotateweapon", "y", 360, "time", 15, "easetype","linear", "looptype", iTween.LoopType.loop));
	}
	
	/// <summary>
	/// Hides the previous button at position 0 and the next button at the last position of the
	/// current category. With a single item, both are hidden.
	/// </summary>
	public void check_btn_next_previous()
	{
		//botones izquierda o derecha
		if(pos_from_list_weapon_selected==0)
		{
			btn_previous_weapon.SetActive(false);
		}
		else {
			btn_previous_weapon.SetActive(true);
		}
		
		// Stays 0 for any other category value, so the next button then remains visible.
		Int32 numero_listado=0;
		
		switch(isselectprimary)
		{
		case 1:
			numero_listado=weapons_primary_loaded_idpos.Count;
			break;
			
		case 0:
			numero_listado=weapons_secundary_loaded_idpos.Count;
			break;
			
		case 2:
			numero_listado=weapons_consumibles_loaded_idpos.Count;
			break;
		}
		
		if(pos_from_list_weapon_selected==numero_listado-1)
		{
			btn_next_weapon.SetActive(false);
		}
		else {
			btn_next_weapon.SetActive(true);
		}
	}
	
	#region Inputs
	/// <summary>
	/// Receives swipe gestures, which are ignored while the category screen is showing. A right
	/// swipe pages back and a left swipe pages forward.
	/// </summary>
	void OnSwipe(SwipeGesture gesture)
	{
		if(ui_select_category.activeSelf == true)
			return;
		
		if(gesture.Direction == FingerGestures.SwipeDirection.Right)
		{
			show_previous_weapon();
		}
		else if(gesture.Direction == FingerGestures.SwipeDirection.Left)
		{
			show_next_weapon();
		}
	}
	
	
	/// <summary>
	/// Advances one carousel position in the current category. The old model slides to the left ref
	/// and the new one slides from the right to centre. At the last position nothing moves, but
	/// texts, spin and buttons are still refreshed.
	/// </summary>
	public void show_next_weapon()
	{
		
		if(isselectprimary==1)
		{
			// Example: with 4 entries, positions 0 to 2 may advance and position 3 stays put.
			if(pos_from_list_weapon_selected+1 <= weapons_primary_loaded_idpos.Count-1)
			{
				pos_from_list_weapon_selected++;
				
				
				// True only the first time a position is reached, since positions are reached one
				// step at a time. On a revisit, the existing model is reused.
				if(pos_from_list_weapon_selected > weapons_primary_loaded.Count -1 )
				{
					instantiate_weapon( weapons_primary_loaded_idpos[pos_from_list_weapon_selected] );
				}
				
				if(selected_weapon != null)
				{
					iTween.MoveTo(selected_weapon, iTween.Hash("x", arma_pos_ref_Left.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
				}
				
				selected_weapon=weapons_primary_loaded[pos_from_list_weapon_selected];
				iTween.MoveTo(selected_weapon, iTween.Hash("x", arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
				
				ID_WEAPON=weapons_primary_loaded_idpos[pos_from_list_weapon_selected];
				
			}
			else {}
		}
		else if(isselectprimary==0)
		{
			if(pos_from_list_weapon_selected+1 <= weapons_secundary_loaded_idpos.Count-1)
			{
				pos_from_list_weapon_selected++;
				
				
				if(pos_from_list_weapon_selected > weapons_secundary_loaded.Count -1 )
				{
					instantiate_weapon( weapons_secundary_loaded_idpos[pos_from_list_weapon_selected] );
				}
				
				if(selected_weapon != null)
				{
					iTween.MoveTo(selected_weapon, iTween.Hash("x", arma_pos_ref_Left.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
				}
				
				selected_weapon=weapons_secundary_loaded[pos_from_list_weapon_selected];
				iTween.MoveTo(selected_weapon, iTween.Hash("x", arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
				
				ID_WEAPON=weapons_secundary_loaded_idpos[pos_from_list_weapon_selected];
				
			}
			else {}
		}
		else if(isselectprimary==2)
		{
			if(pos_from_list_weapon_selected+1 <= weapons_consumibles_loaded_idpos.Count-1)
			{
				pos_from_list_weapon_selected++;
				
				
				if(pos_from_list_weapon_selected > weapons_consumibles_loaded.Count -1 )
				{
					instantiate_weapon( weapons_consumibles_loaded_idpos[pos_from_list_weapon_selected] );
				}
				
				if(selected_weapon != null)
				{
					iTween.MoveTo(selected_weapon, iTween.Hash("x", arma_pos_ref_Left.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
				}
				
				selected_weapon=weapons_consumibles_loaded[pos_from_list_weapon_selected];
				iTween.MoveTo(selected_weapon, iTween.Hash("x", arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
				
				ID_WEAPON=weapons_consumibles_loaded_idpos[pos_from_list_weapon_selected];
			}
			else {}
		}
		
		update_weapon_texts();
		rotate_weapon();
		check_btn_next_previous();
		
	}
	
	
	/// <summary>
	/// Goes back one carousel position. Nothing needs creating, because every lower position was
	/// loaded while paging forward. The old model slides to the right ref and the earlier one
	/// returns to centre. At position 0, only the refreshes run.
	/// </summary>
	public void show_previous_weapon()
	{
		
		if(isselectprimary==1)
		{
			if(pos_from_list_weapon_selected>0)
			{
				pos_from_list_weapon_selected--;
				
				
				
				if(selected_weapon != null)
				{
					iTween.MoveTo(selected_weapon, iTween.Hash("x", arma_pos_ref_Right.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
				}
				
				selected_weapon=weapons_primary_loaded[pos_from_list_weapon_selected];
				iTween.MoveTo(selected_weapon, iTween.Hash("x", arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
				
				ID_WEAPON=weapons_primary_loaded_idpos[pos_from_list_weapon_selected];
				
			}
			else {}
		}
		else if(isselectprimary==0)
		{
			if(pos_from_list_weapon_selected>0)
			{
				pos_from_list_weapon_selected--;
				
				if(selected_weapon != null)
				{
					iTween.MoveTo(selected_weapon, iTween.Hash("x", arma_pos_ref_Right.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
				}
				
				selected_weapon=weapons_secundary_loaded[pos_from_list_weapon_selected];
				iTween.MoveTo(selected_weapon, iTween.Hash("x", arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
				
				ID_WEAPON=weapons_secundary_loaded_idpos[pos_from_list_weapon_selected];
				
			}
			else {}
		}
		else if(isselectprimary==2)
		{
			if(pos_from_list_weapon_selected>0)
			{
				pos_from_list_weapon_selected--;
				
				if(selected_weapon != null)
				{
					iTween.MoveTo(selected_weapon, iTween.Hash("x", arma_pos_ref_Right.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
				}
				
				selected_weapon=weapons_consumibles_loaded[pos_from_list_weapon_selected];
				iTween.MoveTo(selected_weapon, iTween.Hash("x", arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
				
				ID_WEAPON=weapons_consumibles_loaded_idpos[pos_from_list_weapon_selected];
			}
			else {}
		}
		
		check_btn_next_previous();
		update_weapon_texts();
		rotate_weapon();
		
	}
	
	//todas estas funciones hacen el show y el select
	void select_weapon()
	{
		
		// Equips the centred item only if its save flag weapon_<ID_WEAPON>_unlocked is 1. For
		// weapons, it sets the primary or secondary slot in memory and in save data, then
		// id_arma_selected. For a consumable, only the in-memory id_arma_selected changes.
		int weapon_owned_shop=SaveLoadData.loadInt( "weapon_"+ID_WEAPON+"_unlocked", 0);
		if(weapon_owned_shop == 1)
		{
			if(isselectprimary==1)
			{
				Weapon.id_arma_primaria=ID_WEAPON;
				SaveLoadData.saveInt("id_arma_primaria", ID_WEAPON, false);
				SaveLoadData.saveInt("id_arma_selected", ID_WEAPON, true);
				
			}
			else if(isselectprimary==0)
			{
				Weapon.id_arma_secundaria=ID_WEAPON;
				SaveLoadData.saveInt("id_arma_secundaria", ID_WEAPON, false);
				SaveLoadData.saveInt("id_arma_selected", ID_WEAPON, true);
			}
			
			Weapon.id_arma_selected=ID_WEAPON;
			
			// Refreshes the buttons so the equipped marker replaces the select button.
			update_weapon_texts();
		}
	}
	
	/// <summary>
	/// Only asks for confirmation: it flags a UI window as open and fills the dialog text. The
	/// purchase itself happens in purchase_weapon_2. For consumables, the text names the pack size,
	/// DeadHunter.shop_pack_consumibles_count.
	/// </summary>
	void purchase_weapon()
	{
		DeadHunter.is_ui_window_opened=true;
		ui_confirmar_compra.SetActive(true);
		if(isselectprimary != 2)
		{
			ui_confirmar_compra_text.text=LoadLanguage.gettext("Do you want to buy the weapon ")+" "+Weapon.arma_name[ID_WEAPON]+"?";
		}
		else
		{
			ui_confirmar_compra_text.text=LoadLanguage.gettext("Do you want to buy ")+DeadHunter.shop_pack_consumibles_count+" "+LoadLanguage.gettext("items of")+" "+Weapon.arma_name[ID_WEAPON]+"?";
		}
		ui_confirmar_compra_text.Commit();
	}
	
	/// <summary>
	/// Hides the dialog and clears the open-window flag set by purchase_weapon.
	/// </summary>
	void close_purchase_question()
	{
		ui_confirmar_compra.SetActive(false);
		DeadHunter.is_ui_window_opened=false;
	}
	
	/// <summary>
	/// Completes a confirmed purchase. The balance is read from the money save key, or from gold
	/// when ismoneyorgold is 1, and compared with Weapon.price. Example: a price of 500 with 800
	/// money deducts 500 through moneycontroller; with 300 money, the store opens for money
	/// instead.
	/// </summary>
	void purchase_weapon_2()
	{
		
		int weapon_owned_shop=SaveLoadData.loadInt("weapon_"+ID_WEAPON+"_unlocked", 0);
		int precio=Weapon.price[ID_WEAPON];
		int actual_money;
		
		actual_money=SaveLoadData.loadInt("money", 0);
		if(Weapon.ismoneyorgold[ID_WEAPON]== 1)
		{
			//es de oro
			actual_money=SaveLoadData.loadInt("gold", 0);
		}
		
		// The dialog is closed before either outcome, whether the purchase succeeds or not.
		close_purchase_question();
		
		if(isselectprimary == 2)
		{
			// Consumables are never treated as owned, so they can be bought any number of times.
			weapon_owned_shop=0;
		}
		
		if(actual_money>=precio  &&  weapon_owned_shop==0)
		{
			// This changes only a local copy; the stored balance changes through restacoins.
			actual_money=actual_money-precio;
			
			
			
			if(Weapon.ismoneyorgold[ID_WEAPON]== 0)
			{
				moneycontroller.restacoins(precio, false);
			}
			else {
				goldcontroller.restacoins(precio, false);
			}
			
			// Weapons get the effect at the weapon point; the consumable branch below moves it to
			// the consumable point.
			Vector3 fx_position=fireexplosion_weaponpoint.position;
			
			if(isselectprimary==1)
			{
				Weapon.id_arma_primaria=ID_WEAPON;
				
				SaveLoadData.saveInt("id_arma_primaria", ID_WEAPON, false);
				SaveLoadData.saveInt("id_arma_selected", ID_WEAPON, false);
				Weapon.id_arma_selected=ID_WEAPON;
				
				// Marks the weapon as owned. update_weapon_texts then swaps the buy button for the
				// selection state, and a later purchase attempt goes to the failure branch.
				weapon_owned_shop=1;
				SaveLoadData.saveInt("weapon_"+ID_WEAPON+"_unlocked", weapon_owned_shop, false);
				
				
			}
			else if(isselectprimary==0)
			{
				Weapon.id_arma_secundaria=ID_WEAPON;
				SaveLoadData.saveInt("id_arma_secundaria", ID_WEAPON, false);
				SaveLoadData.saveInt("id_arma_selected", ID_WEAPON, false);
				
				weapon_owned_shop=1;
				SaveLoadData.saveInt("weapon_"+ID_WEAPON+"_unlocked", weapon_owned_shop, false);
			}
			else if(isselectprimary==2)
			{
				// Consumable stock is saved with the prefab name as the key. One pack adds
				// shop_pack_consumibles_count; for example, 3 in stock plus a pack of 5 gives 8.
				Int32 numb_consumibles=SaveLoadData.loadInt( Weapon.arma_prefab_name[ID_WEAPON], 0);
				numb_consumibles=numb_consumibles+DeadHunter.shop_pack_consumibles_count;
				SaveLoadData.saveInt(Weapon.arma_prefab_name[ID_WEAPON], numb_consumibles, false);
				
				fx_position=fireexplosion_consumiblepoint.position;
			}
			
			//anadir misiles al player
			if(ID_WEAPON == 5)
			{
				// Item 5 also adds the pack count to the separate missiles save key.
				Int32 numb_misiles=SaveLoadData.loadInt("missiles", 0);
				numb_misiles=numb_misiles+DeadHunter.shop_pack_consumibles_count;
				
				SaveLoadData.saveInt("missiles", numb_misiles, false);
			}
			GameObject aaa = Instantiate( Resources.Load("Prefabs/fireExplosionFX"), fx_position,  Quaternion.identity ) as GameObject;
			
			// Persists the values set above to file.
			SaveLoadData.save_to_file();
			
			update_weapon_texts();
			
			// Local metrics record the name and price only when REGISTRY_METRICAS_LOCALLY is on.
			// The analytics event is sent either way.
			if(DeadHunter.REGISTRY_METRICAS_LOCALLY)
			{
				Metricas.add_compra_arma_to_file(Weapon.arma_name [ID_WEAPON], Weapon.price [ID_WEAPON]);
			}
			Metricas.flurry_logCompraArma(Weapon.arma_name [ID_WEAPON]);
			
		}
		else {
			// Reached when the balance is short or a weapon is already owned. Opens the store for
			// the item's currency: 2 for gold, 1 for money.
			Debug.Log("no tienes dinero para comprar este articulo");
			
			if(Weapon.ismoneyorgold[ID_WEAPON]== 1)
			{
				//es de oro
				open_IAP(2);
			}
			else {
				open_IAP(1);
			}
		}
		
	}
	
	#endregion
	
	//actualiza los ddistintos textos
	void update_weapon_texts()
	{
		// Refreshes every label and button for ID_WEAPON. A weapon shows the equipped marker, the
		// select button or the buy button, depending on ownership and on whether it is the
		// equipped primary or secondary. A consumable always shows the buy button, with the pack
		// size in its label. The stat panel is chosen by which description container is active, so
		// a select_* method must have set it first.
		texto_change.UpdateText(ID_WEAPON);
		Int32 weapon_owned_shop=SaveLoadData.loadInt( "weapon_"+ID_WEAPON+"_unlocked", 0);
		if(Weapon.is_primary[ID_WEAPON]!=2)
		{
			if(weapon_owned_shop == 1)
			{
				if(ID_WEAPON==Weapon.id_arma_primaria || ID_WEAPON == Weapon.id_arma_secundaria)
				{
					estuseleccion.SetActive(true);
					btn_seleccionar.SetActive(false);
					btn_comprar.SetActive(false);
				}
				else 
				{
					estuseleccion.SetActive(false);
					btn_seleccionar.SetActive(true);
					btn_comprar.SetActive(false);
				}
				
			}
			else {
				estuseleccion.SetActive(false);
				btn_seleccionar.SetActive(false);
				btn_comprar.SetActive(true);
			}
			
			buy_btn_text.text=LoadLanguage.gettext("COMPRAR");
			buy_btn_text.Commit();
			weapon_money.text=Weapon.price[ID_WEAPON] + "";
			weapon_money.Commit();
		}
		else
		{
			estuseleccion.SetActive(false);
			btn_seleccionar.SetActive(false);
			btn_comprar.SetActive(true);
			
			Debug.Log("tipo 2");
			
			buy_btn_text2.text=LoadLanguage.gettext("COMPRAR")+" "+DeadHunter.shop_pack_consumibles_count+" "+LoadLanguage.gettext("ITEMS");
			
			buy_btn_text2.Commit();
			weapon_money2.text=Weapon.price[ID_WEAPON] + "";
			weapon_money2.Commit();
			
			weapon_description2.text=Weapon.arma_name[ID_WEAPON]+"";
			weapon_description2.Commit();
		}
		
		
		
		weapon_name.text=Weapon.arma_name[ID_WEAPON]+"";
		weapon_name.Commit();
		
		weapon_description.text=LoadLanguage.gettext(Weapon.weapon_description[ID_WEAPON])+"";
		weapon_description.Commit();
		
		if(Weapon.ismoneyorgold[ID_WEAPON]== 0)
		{
			btn_money_icon.SetActive(true);
			btn_gold_icon.SetActive(false);
			weapon_money.textureGradient=0;
			
			btn_money_icon2.SetActive(true);
			btn_gold_icon2.SetActive(false);
			weapon_money2.textureGradient=0;
		}
		else {
			btn_money_icon.SetActive(false);
			btn_gold_icon.SetActive(true);
			weapon_money.textureGradient=2;
			
			btn_money_icon2.SetActive(false);
			btn_gold_icon2.SetActive(true);
			weapon_money2.textureGradient=2;
		}
		
		// Fills Weapon.shop_actual_* for this item. The current-value labels below read those
		// fields, so this call must come first.
		Weapon.update_parameters_shop(ID_WEAPON);
		
		//comprobamos si es el panel consumible o el de armas
		if(ui_container_weapon_descrp.activeSelf == true)
		{
			
			power_value.text=Weapon.shop_actual_power+"";
			
			power_min.text=""+Weapon.damageShoot[ID_WEAPON]+"";
			power_min.Commit();
			
			power_max.text=""+Weapon.damageShoot_max[ID_WEAPON]+"";
			power_max.Commit();
			
			
			// Zoom shows half the gap to DeadHunter.zoom_max_value, rounded to one decimal. With a
			// max of 60 and a zoom of 45: 10*15*0.5 = 75, which rounds to 75, and times 0.1 gives
			// 7.5x.
			zoom_value.text=( Mathf.Round(10*(DeadHunter.zoom_max_value-Weapon.shop_actual_zoom) *.5f) *.1f) +"x";
			zoom_min.text=""+Mathf.Round(10*(DeadHunter.zoom_max_value- Weapon.zoom_min[ID_WEAPON] ) *.5f) *.1f+"x";
			zoom_min.Commit();
			
			zoom_max.text=""+Mathf.Round(10*(DeadHunter.zoom_max_value- Weapon.zoom_max[ID_WEAPON] ) *.5f) *.1f+"x";
			zoom_max.Commit();
			
			
			// Stability is shown as a percentage inverted against DeadHunter.stability_max_value:
			// an amplitude of 0.25 with a max of 1 gives 100 - 25 = 75%. Only the x component of
			// the amplitude vectors is used.
			stability_value.text=(100- Mathf.CeilToInt(100*(Weapon.shop_actual_stability/DeadHunter.stability_max_value) ) )+"%";
			
			stability_min.text=""+(100- Mathf.CeilToInt(100*(Weapon.stability_amplitude[ID_WEAPON].x/DeadHunter.stability_max_value) ) )+"%";
			stability_min.Commit();
			stability_max.text=""+(100- Mathf.CeilToInt(100*(Weapon.stability_amplitude_max[ID_WEAPON].x/DeadHunter.stability_max_value) ) )+"%";
			stability_max.Commit();
			
			capacity_value.text=Weapon.shop_actual_capacity+"";
			
			capacity_min.text=""+Weapon.bullets_max[ID_WEAPON]+"";
			capacity_min.Commit();
			
			capacity_max.text=""+Weapon.bullets_max_max[ID_WEAPON];
			capacity_max.Commit();
			
			
			infrared_value.text=Weapon.time_infrared_min[ID_WEAPON]+"s";
			infrared_value.Commit();
			
			infrared_max.text=""+Weapon.time_infrared_max[ID_WEAPON]+"s";
			infrared_max.Commit();
			
			
			// Reload type 1 multiplies the per-round time by the current capacity; for example,
			// 0.5 and 6 rounds show 3. Other types show the single reload time.
			if(Weapon.tipo_recarga[ID_WEAPON]==1)
			{
				reload_time_value.text=(Weapon.time_next_recarga[ID_WEAPON]*Weapon.shop_actual_capacity)+"";
			}
			else {
				reload_time_value.text=Weapon.time_next_recarga[ID_WEAPON]+"";
			}
			
			reload_time_value.Commit();
			
			fire_rate_value.text=Weapon.time_next_fire[ID_WEAPON]+"";
			fire_rate_value.Commit();
			
			// Unowned weapons show "-" in place of their current values, while the min and max
			// labels stay. The four value labels are committed after this, so the dash is what
			// gets drawn.
			if(Weapon.is_primary[ID_WEAPON]!=2 && weapon_owned_shop ==  0)
			{
				power_value.text="-";
				zoom_value.text="-";
				stability_value.text="-";
				capacity_value.text="-";
			}
			
			zoom_value.Commit();
			stability_value.Commit();
			capacity_value.Commit();
			power_value.Commit();
		}
		else
		{
			// The stock count is read from the same prefab-name key that purchase_weapon_2
			// increments.
			consumibles_actual_value.text=SaveLoadData.loadInt( Weapon.arma_prefab_name[ID_WEAPON], 0)+"";
			consumibles_actual_value.Commit();
			
			consumibles_description.text=LoadLanguage.gettext(Weapon.arma_prefab_name[ID_WEAPON]+"description");
			consumibles_description.Commit();
			
			// All icons are hidden first. Items 12, 13, 14 and 16 each show one icon; any other id
			// shows none.
			consumible_icon_spankys.SetActive(false);
			consumible_icon_bullets.SetActive(false);
			consumible_icon_missiles.SetActive(false);
			consumible_icon_radar.SetActive(false);
			
			switch(ID_WEAPON)
			{
				
			case 12:
				consumible_icon_spankys.SetActive(true);
				break;
			case 13:
				consumible_icon_bullets.SetActive(true);
				break;
			case 14:
				consumible_icon_missiles.SetActive(true);
				break;
			case 16:
				consumible_icon_radar.SetActive(true);
				break;
				
			}
		}
		
	}
	
	/// <summary>
	/// Destroys every created model in the three categories and replaces the lists with empty ones.
	/// The position lists from Start are kept, so a category can be reopened.
	/// </summary>
	void destroyArmas()
	{
		
		foreach(GameObject weapons_loaded in weapons_primary_loaded)
		{
			Destroy(weapons_loaded);
		}
		
		foreach(GameObject weapons_loaded in weapons_secundary_loaded)
		{
			Destroy(weapons_loaded);
		}
		
		foreach(GameObject weapons_loaded in weapons_consumibles_loaded)
		{
			Destroy(weapons_loaded);
		}
		
		weapons_primary_loaded = new List<GameObject>();
		weapons_secundary_loaded = new List<GameObject>();
		weapons_consumibles_loaded = new List<GameObject>();
	}
	/// <summary>
	/// Opens the in-app store prefab; tipomoneda is 1 for money and 2 for gold, as passed by
	/// purchase_weapon_2. The DHStorekit call is skipped if the prefab lacks that component.
	/// </summary>
	void open_IAP(int tipomoneda)
	{
		
		GameObject tmpbtn = Instantiate(ui_iap_prefab) as GameObject;
		DHStorekit tmpscr = tmpbtn.GetComponent<DHStorekit>();
		
		if(tmpscr)
		{
			
			tmpscr.pre_load_store(tipomoneda, null);
		}
		
	}
	
	
	/// <summary>
	/// For owned weapons 2, 8 and 5, unlocks notes 3, 7 and 10, once each, through PlayerPrefs
	/// flags. DeadHunter.show_note_unlocked keeps only the last match: if weapons 2 and 5 both
	/// qualify in one call, both flags are set and it ends as 10.
	/// </summary>
	void check_unlock_notes()
	{
		
		int weapon_owned_shop=SaveLoadData.loadInt( "weapon_2_unlocked", 0);
		
		if(weapon_owned_shop == 1 && PlayerPrefs.GetInt("note_3_unlocked") == 0)
		{
			
			PlayerPrefs.SetInt("note_3_unlocked", 1);
			DeadHunter.show_note_unlocked = 3;
		}
		
		weapon_owned_shop=SaveLoadData.loadInt( "weapon_8_unlocked", 0);		
		if(weapon_owned_shop == 1 && PlayerPrefs.GetInt("note_7_unlocked") == 0)
		{
			
			PlayerPrefs.SetInt("note_7_unlocked", 1);
			DeadHunter.show_note_unlocked = 7;
		}
		
		weapon_owned_shop=SaveLoadData.loadInt( "weapon_5_unlocked", 0);		
		if(weapon_owned_shop == 1 && PlayerPrefs.GetInt("note_10_unlocked") == 0)
		{
			
			PlayerPrefs.SetInt("note_10_unlocked", 1);
			DeadHunter.show_note_unlocked = 10;
		}
		
	}
	
	#region Buttons
	/// <summary>
	/// Back button. From the category screen, it checks note unlocks and loads the main scene. From
	/// a carousel, it destroys the models and returns to the category screen with both description
	/// panels hidden.
	/// </summary>
	void atras ()
	{
		if(ui_select_category.activeSelf == true)
		{
			check_unlock_notes();
			Application.LoadLevel("main");
		}
		else {
			destroyArmas();
			ui_select_category.SetActive(true);
			ui_weapon_description.SetActive(false);
			
			ui_container_weapon_descrp.SetActive(false);
			ui_container_consumibles_descrp.SetActive(false);
			
			ui_bg_metal.SetActive(false);
		}
		
	}
	
	
	#endregion
}
