/*
 * Runs the mission-selection screen. On start it loads weapon, save and metrics data, picks which
 * region to show, shows any unlock popups and the tutorial, then builds the view. update_mission
 * is the central refresh: it loads one mission of the chosen type, sets up the four type buttons
 * and mission texts, and builds recommended-stat tags through create_recomended_tag, counting
 * unmet stats in no_recomended_values. Region arrows and type handlers change region or
 * LoadMission.last_type_mission_selected and then call update_mission again. play reads that count
 * and HeartsControl to show a warning box or spend a heart and start an async scene load, whose
 * progress Update prints on the play button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MissionControl : MonoBehaviour
{
    private HeartsControl heartscontrol;
    public tk2dTextMesh  title_region;
    /// <summary>
    /// Region id taken from LoadMission.available_regions, not a list index; update_mission turns
    /// it into a position with IndexOf to read the parallel title list.
    /// </summary>
    public int region;
    /// <summary>
    /// Holds 1 when the save key "region_unlocked_&lt;region&gt;" is 1; region 1 is treated as
    /// unlocked whatever this holds, both in update_mission and in play.
    /// </summary>
    public int region_unlocked;

    public int actual_mission;

    public int region_selected;
    /// <summary>
    /// Number of missions of the selected type, shown as the denominator of number_mission_text.
    /// </summary>
    public int mission_max_value;
    public int mission_selected_id;
    public btn_missionbox diary_btn;
    public btn_missionbox specialday_btn;
    public btn_missionbox zombieday_btn;
    public btn_missionbox dailyday_btn;
    public tk2dTextMesh type_mission_text;
    public tk2dTextMesh number_mission_text;
    public tk2dTextMesh description_mission_text;
    public tk2dTextMesh reward_mission_text;

    //ARMAMENTO CEDIDO
    public tk2dTextMesh armamento_cedido_name_text;
    public tk2dTextMesh armamento_cedido_level_text;
    public GameObject  ui_recommended_container;
    public GameObject  ui_armamento_cedido_container;
    /// <summary>
    /// Refreshed only in loaned-weapon mode, after Weapon.update_parameters_arma_cedida has run.
    /// </summary>
    public ProgressBarSelected[] barras_arma_cedida;


    public GameObject ui_recomended_obj_template;
    /// <summary>
    /// Tag objects cloned by create_recomended_tag; update_mission destroys the listed objects
    /// before it builds a new set.
    /// </summary>
    public List<GameObject> ui_recomended;
    /// <summary>
    /// Tags whose stat falls short of the recommendation; recreated empty on each refresh that
    /// shows recommendations.
    /// </summary>
    public List<GameObject> ui_NOT_recomended;
    /// <summary>
    /// Count of recommended stats the primary weapon misses; it stays 0 in loaned-weapon mode, is
    /// copied to DeadHunter.not_recomended_requeriments_weapon, and makes play show a warning box
    /// instead of starting.
    /// </summary>
    public int no_recomended_values;

    public GameObject uiuppermenu_prefab;
    /// <summary>
    /// Set once play starts loading, so a second press cannot start another load.
    /// </summary>
    private bool pressplay;
    public GameObject btn_improve_weapon;
    public GameObject btn_show_best_Weapon;
    public tk2dTextMesh recommended_weapon_text;
    public tk2dSlicedSprite btn_play;
    public BoxCollider btn_play_collider;
    public tk2dTextMesh btn_text;
    public tk2dTextMesh ui_equiporecomendado;
    public GameObject ui_box_recomended;
    public GameObject ui_box_accept;
    public GameObject ui_box_obligatoriobetterweapon;
    public GameObject ui_box_aceptar_con_shop;
    public GameObject btn_next_region;
    public GameObject btn_previous_region;
    public GameObject ui_box_template;
    public GameObject ui_detailedmission_container;
    public GameObject ui_locked_container;
    public tk2dTextMesh text_lock_description;
    public GameObject btn_editor;
    /// <summary>
    /// Stays null until load_game_scene begins the async load; Update polls it for progress.
    /// </summary>
    AsyncOperation async;
    /// <summary>
    /// Set by play when loading starts, and blocks the shop, upgrade and main-menu exits during the
    /// load.
    /// </summary>
    private bool loadinggame = false;

    // Use this for initialization
    void Start()
    {

        // A fresh scene starts with no popup, so the shared flag is cleared; most handlers return
        // early while it is true.
        DeadHunter.is_ui_window_opened = false;
        DeadHunter.open_ui_options = false;

        //Activar o desactivar botón editor de misiones
        if(DeadHunter.MODE_DEVELOPER)
        {
            if(btn_editor)
            btn_editor.SetActive(true);
        }
        else
        {
            if(btn_editor)
            btn_editor.SetActive(false);
        }

        if (DeadHunter.MODE_EXTREME)
        {
            GameObject moduloExtremo = GameObject.Instantiate(Resources.Load("Prefabs/modeextreme") as GameObject) as GameObject;
        }



        // Looks for an object named UIUpperMenu and instantiates the prefab only when none is
        // found.
        GameObject timecontrolcontainer = GameObject.Find("UIUpperMenu");
        if (!timecontrolcontainer) { Instantiate(uiuppermenu_prefab); }



        // Weapons reload when never loaded or when no weapon is selected (-1); the defaults are
        // primary 0 and secondary 1.
        if (!Weapon.weapons_loaded || Weapon.id_arma_selected == -1)
        {
            //No se vuelven a cargar siempre que la escena siga activa en estado de pausa
            Weapon.Load_armas();
            Debug.Log("MissionControl: CARGA ARMAMENTO POR DEFECTO");

            Weapon.id_arma_selected = SaveLoadData.loadInt("id_arma_selected", 0);
            Weapon.id_arma_primaria = SaveLoadData.loadInt("id_arma_primaria", 0);
            Weapon.id_arma_secundaria = SaveLoadData.loadInt("id_arma_secundaria", 1);
        }


        // The save file and the metrics file are each read only when their loaded flag is still
        // false.
        if (!SaveLoadData.fileloaded)
        {
            Debug.Log("MissionControl: CARGA DATOS DE FICHERO");
            SaveLoadData.load_from_file();
        }

        if (!Metricas.estadisticas_fileloaded)
        {
            Metricas.estadisticas_load_from_file();
        }



        SaveMissions.checkpath();
        // Mission scenes are copied to documents once, flagged by isCopyScenes = 1, and never when
        // levels load from Resources.
        int iscopy = SaveLoadData.loadInt("isCopyScenes", 0);
        if (iscopy != 1 && !DeadHunter.MODE_LEVEL_LOADFROMRESOURCES) { SaveMissions.copyResourcesToDocuments(); SaveLoadData.saveInt("isCopyScenes", 1); }



        // Must run before the region choice and update_mission, which index available_regions and
        // maps_titles.
        LoadMission.check_available_regions();
        LoadMission.load_regions_names();

        // Joins three saved ints with no separator; map 1, type 1, mission 2 gives "112", and the
        // defaults give "111". A part with two digits gives a longer string that matches no case
        // in the tutorial switch below.
        string last_map_value_unblocked = SaveLoadData.loadInt("last_map_unblocked", 1) + "" + SaveLoadData.loadInt("last_type_mission_unblocked", 1) + "" + SaveLoadData.loadInt("last_mission_number_unblocked", 1);
        string last_mission_value_played = LoadMission.last_map_played + "" + LoadMission.last_type_mission_played + "" + LoadMission.last_number_mission_played;



        int new_type_unblocked = SaveLoadData.loadInt("new_type_unblocked", 0);
        int new_region_unblocked = SaveLoadData.loadInt("new_region_unblocked", 0);

        if (DeadHunter.show_note_unlocked != 0)
        {
            DeadHunter.is_ui_window_opened = true;
            GameObject notes = Instantiate(Resources.Load("Prefabs/notes")) as GameObject;

        }

    

           
        

        // Region priority: a newly unlocked region first, with its key deleted so the popup shows
        // once, then last_map_selected, then the last map played, then the first available region.
        if (new_region_unblocked != 0)
        {
            DeadHunter.is_ui_window_opened = true;
            GameObject newbox = Instantiate(ui_box_template) as GameObject;
            newbox.SendMessage("changetext", LoadLanguage.gettext("CONGRATULATIONS"), SendMessageOptions.DontRequireReceiver);
            newbox.SendMessage("changetext2", LoadLanguage.gettext("NEW PLACE UNLOCKED!"), SendMessageOptions.DontRequireReceiver);
            region = new_region_unblocked;
            SaveLoadData.deleteKey("new_region_unblocked");
        }
        else
        {
            if (SaveLoadData.exist("last_map_selected"))
            {
                region = SaveLoadData.loadInt("last_map_selected", 1);
            }
            else
            {

                if (LoadMission.last_map_played != 0)
                {
                    region = LoadMission.last_map_played;
                }
                else
                {
                    region = LoadMission.available_regions[0];
                }
            }
        }

        // The key is deleted after the popup, so the new-mode notice appears only once.
        if (new_type_unblocked != 0)
        {
            DeadHunter.is_ui_window_opened = true;
            GameObject newbox = Instantiate(ui_box_template) as GameObject;
            newbox.SendMessage("changetext", LoadLanguage.gettext("CONGRATULATIONS"), SendMessageOptions.DontRequireReceiver);
            newbox.SendMessage("changetext2", LoadLanguage.gettext("NEW MODE UNLOCKED!"), SendMessageOptions.DontRequireReceiver);
            SaveLoadData.deleteKey("new_type_unblocked");
        }

        // Must be read for the chosen region before update_mission, which decides the locked view
        // from it.
        region_unlocked = SaveLoadData.loadInt("region_unlocked_" + region, 0);
        update_mission();

        // Per the key built above, 1 means map 1, type 1, mission 2; 2 means map 1, type 1,
        // missions 1 or 3 to 9; 0 creates no tutorial.
        int tutorial_available = 0;
		switch (last_map_value_unblocked) {
		case "112":
			tutorial_available = 1;
			break;
		case "111":
		case "113":
		case "114":
		case "115":
		case "116":
		case "117":
		case "118":
		case "119":
			tutorial_available = 2;
			break;
		}

		if (tutorial_available != 0) {
			GameObject objtuto = Instantiate (Resources.Load("Prefabs/MODE_TUTORIAL")) as GameObject;
			// Replaces the "(Clone)" suffix Unity adds to instantiated objects.
			objtuto.name = "MODE_TUTORIAL";
			ModeTutorial tuto = objtuto.GetComponent<ModeTutorial> ();
			if (tuto) {
				tuto.ActivarTutorialMissions (tutorial_available);
			}
		}

		// update_mission has already run at this point, so its clearing of DeadHunter.show_admob
		// for types 2 and 4 happens before this check; an interstitial is requested only if
		// show_admob is true afterwards.
		admobScript admob = FindObjectOfType<admobScript>();
		 if( admob ) { admob.check_if_show_instertitial(); Debug.Log("show_admob: " + DeadHunter.show_admob); if(DeadHunter.show_admob) { admob.request_instertitial(); } }
    }

    void Update()
    {
        if (async != null)
        {
            // Converts progress from 0..1 into a percentage rounded up; for example, 0.456 becomes
            // 46.
            int progress = Mathf.CeilToInt(async.progress * 100);
            btn_text.text = LoadLanguage.gettext("LOADING")+"... " + progress + "%";
            btn_text.Commit();
        }
    }

    /// <summary>
    /// Turns on editor mode, makes sure scenes were copied to documents, and opens the mission's
    /// scene, or "room" when LoadMission.scenename is empty.
    /// </summary>
    void mode_editor()
    {
        DeadHunter.MODE_LEVEL_EDITOR = true;

        int iscopy = SaveLoadData.loadInt("isCopyScenes", 0);
        if (iscopy != 1) { SaveMissions.copyResourcesToDocuments(); SaveLoadData.saveInt("isCopyScenes", 1); }


        string nombreescena = "room";
        if (!string.IsNullOrEmpty(LoadMission.scenename)) { nombreescena = LoadMission.scenename; } ;
        Application.LoadLevel(nombreescena);
    }

    /// <summary>
    /// Moves one step right in available_regions, clamped at the end; with [1, 2, 5] and region 2,
    /// position 1 becomes 2, so region 5 is picked. At the last region the same region is reloaded.
    /// </summary>
    void next_region()
    {
        int region_position = LoadMission.available_regions.IndexOf(region);
        int next_position = Mathf.Min(LoadMission.available_regions.Count - 1, region_position + 1);
        int next_region = LoadMission.available_regions[next_position];
        int next_region_unlocked = SaveLoadData.loadInt("region_unlocked_" + next_region, 0);

        if (LoadMission.existeregion(next_region))
        {
            region_unlocked = next_region_unlocked;
            region = next_region;
            // Only an unlocked region is remembered, so Start reopens it next time; the mission
            // type resets to campaign.
            if (region_unlocked == 1) { SaveLoadData.saveInt("last_map_selected", next_region); }
            LoadMission.last_type_mission_selected = 1;
            update_mission();
        }
    }

    /// <summary>
    /// Moves one step left, clamped at position 0; region 1 is also remembered because it counts as
    /// always unlocked.
    /// </summary>
    void previous_region()
    {
        int region_position = LoadMission.available_regions.IndexOf(region);
        int previous_position = Mathf.Max(0, region_position - 1);
        int previous_region = LoadMission.available_regions[previous_position];
        int previous_region_unlocked = SaveLoadData.loadInt("region_unlocked_" + previous_region, 0);

        if (LoadMission.existeregion(previous_region))
        {
            region_unlocked = previous_region_unlocked;
            region = previous_region;
            if (region_unlocked == 1 || region == 1) { SaveLoadData.saveInt("last_map_selected", previous_region); }
            LoadMission.last_type_mission_selected = 1;
            update_mission();
        }
    }




    /// <summary>
    /// Rebuilds the whole view for region and the selected type. It fixes the type and mission id,
    /// loads that mission into LoadMission, sets the four buttons, and fills the texts and weapon
    /// panels from LoadMission's mission fields.
    /// </summary>
    void update_mission()
    {

        // This position indexes both available_regions and maps_titles, which are read as parallel
        // lists.
        int region_position = LoadMission.available_regions.IndexOf(region);

        LoadMission.actual_map_title = LoadMission.maps_titles[region_position];
        title_region.text = LoadMission.actual_map_title;
        title_region.Commit();

        // Arrows hide at the ends of the list; with a single region, both are hidden.
        if (region_position == 0)
        {
            btn_previous_region.SetActive(false);
        }
        else
        {
            btn_previous_region.SetActive(true);
        }

        if (region_position == LoadMission.available_regions.Count - 1)
        {
            btn_next_region.SetActive(false);
        }
        else
        {
            btn_next_region.SetActive(true);
        }

        // Region 1 is always playable; any other region needs region_unlocked == 1, otherwise the
        // locked panel names the previous region's title.
        if (region_unlocked == 1 || region == 1)
        {
            btn_play_collider.enabled = true;
            btn_play_collider.gameObject.SetActive(true);
            ui_detailedmission_container.SetActive(true);
            ui_locked_container.SetActive(false);
        }
        else
        {
            ui_detailedmission_container.SetActive(false);
            string nameregionprevious = region_position > 0 ? LoadMission.maps_titles[region_position - 1] : " " + LoadLanguage.gettext("THE PREVIOUS MAP");

            text_lock_description.text = LoadLanguage.gettext("COMPLETE ALL SUPERZOMBIE'S MISSIONS IN") + " " + nameregionprevious;
            text_lock_description.Commit();

            ui_locked_container.SetActive(true);
            btn_play_collider.enabled = false;
            btn_play_collider.gameObject.SetActive(false);
        }


        diary_btn.number_region = region;
        zombieday_btn.number_region = region;
        specialday_btn.number_region = region;
        dailyday_btn.number_region = region;

        // Called before the per-type unlock fields and id lists below are read for this region.
        LoadMission.busca_misiones_existentes(region);

        diary_btn.button_selected = false;
        zombieday_btn.button_selected = false;
        specialday_btn.button_selected = false;
        dailyday_btn.button_selected = false;

        diary_btn.type_mission = 1;
        zombieday_btn.type_mission = 2;
        specialday_btn.type_mission = 3;
        dailyday_btn.type_mission = 4;

        // The daily type falls back to campaign when "couldplay_daily_<region>" is 0, which play
        // sets after a daily mission starts.
        int couldplay_daily = SaveLoadData.loadInt("couldplay_daily_" + region, 0);

        if (couldplay_daily == 0 && LoadMission.last_type_mission_selected == 4)
        {
            LoadMission.last_type_mission_selected = 1;
        }




        // When the type's last unlocked mission equals DeadHunter.nivel_id_completado, the
        // selection moves on. A single call can chain from campaign to type 2 and then to type 3
        // if both match. The press handlers refuse the same state.
        if (LoadMission.last_mission_1_unblocked == DeadHunter.nivel_id_completado && LoadMission.last_type_mission_selected == 1)
        {
            LoadMission.last_type_mission_selected = 2;
        }

        if (LoadMission.last_mission_2_unblocked == DeadHunter.nivel_id_completado && LoadMission.last_type_mission_selected == 2)
        {
            LoadMission.last_type_mission_selected = 3;
        }


        // Picks the mission id and highlights the matching button; types 2 and 4 also clear
        // DeadHunter.show_admob.
        switch (LoadMission.last_type_mission_selected)
        {
            case 1:
                mission_selected_id = LoadMission.last_mission_1_unblocked;
                diary_btn.button_selected = true;
                break;
            case 2:
                mission_selected_id = LoadMission.last_mission_2_unblocked;
                zombieday_btn.button_selected = true;
                DeadHunter.show_admob = false;
                break;
            case 3:
                mission_selected_id = LoadMission.last_mission_3_unblocked;
                specialday_btn.button_selected = true;
                break;
            case 4:
                mission_selected_id = LoadMission.last_mission_4_unblocked;
                dailyday_btn.button_selected = true;
                DeadHunter.show_admob = false;
                break;

        }

        // Loads the chosen mission, which sets the LoadMission fields read below (mission_id,
        // objectives, reward, recommendations).
        LoadMission.carga_mision("", region, LoadMission.last_type_mission_selected, mission_selected_id);


        // A value below 1 means the type has no unlocked mission, so its button is blocked and
        // shows 0 of 0.
        if (LoadMission.last_mission_1_unblocked < 1)
        {
            diary_btn.button_blocked = true;
            diary_btn.number_mission = 0;
            diary_btn.number_total_missions = 0;
        }
        else
        {
            diary_btn.button_blocked = false;
            diary_btn.number_mission = LoadMission.last_mission_1_unblocked;
            diary_btn.number_total_missions = LoadMission.ids_type_mission_1.Count;
        }

        if (LoadMission.last_mission_2_unblocked < 1)
        {
            zombieday_btn.button_blocked = true;
            zombieday_btn.number_mission = 0;
            zombieday_btn.number_total_missions = 0;
        }
        else
        {
            zombieday_btn.button_blocked = false;
            zombieday_btn.number_mission = LoadMission.last_mission_2_unblocked;
            zombieday_btn.number_total_missions = LoadMission.ids_type_mission_2.Count;
        }

        if (LoadMission.last_mission_3_unblocked < 1)
        {
            specialday_btn.button_blocked = true;
            specialday_btn.number_mission = 0;
            specialday_btn.number_total_missions = 0;
        }
        else
        {
            specialday_btn.button_blocked = false;

            specialday_btn.number_mission = LoadMission.last_mission_3_unblocked;
            specialday_btn.number_total_missions = LoadMission.ids_type_mission_3.Count;
        }

        if (LoadMission.last_mission_4_unblocked < 1)
        {
            dailyday_btn.button_blocked = true;
            dailyday_btn.number_mission = 0;
            dailyday_btn.number_total_missions = 0;
        }
        else
        {
            dailyday_btn.button_blocked = false;

            dailyday_btn.number_mission = LoadMission.last_mission_4_unblocked;
            dailyday_btn.number_total_missions = LoadMission.ids_type_mission_4.Count;
        }

        // In a locked region all four buttons are blocked, overriding the per-type results above.
        if (region_unlocked == 0 && region != 1)
        {
            diary_btn.button_blocked = true;
            zombieday_btn.button_blocked = true;
            specialday_btn.button_blocked = true;
            dailyday_btn.button_blocked = true;
        }

        // Each button redraws only after all of its fields have been set.
        diary_btn.update_button();
        zombieday_btn.update_button();
        specialday_btn.update_button();
        dailyday_btn.update_button();


        switch (LoadMission.last_type_mission_selected)
        {
            case 1:
                type_mission_text.text = LoadLanguage.gettext("CAMPAIGN");
                mission_max_value = LoadMission.ids_type_mission_1.Count;
                break;
            case 2:
                type_mission_text.text = LoadLanguage.gettext("SUPERZOMBIE'S DAY");
                mission_max_value = LoadMission.ids_type_mission_2.Count;
                break;
            case 3:
                type_mission_text.text = LoadLanguage.gettext("RANDOM SERIES");
                mission_max_value = LoadMission.ids_type_mission_3.Count;
                break;
            case 4:
                type_mission_text.text = LoadLanguage.gettext("DAILY MISSION");
                mission_max_value = LoadMission.ids_type_mission_4.Count;
                break;

        }

        type_mission_text.Commit();
        // Shown as current id over type total, for example "3/10".
        number_mission_text.text = LoadMission.mission_id + "/" + mission_max_value;
        number_mission_text.Commit();

        string textzombiesobjetive = "";
        string textsurviorssdie = "";
        // Chooses singular or plural keys; an objective of 25 with 1 human gives "Kill 25 zombies
        // before a human dies".
        if (LoadMission.mission_zombies_objetive == 1) { textzombiesobjetive = LoadLanguage.gettext("one zombie"); } else { textzombiesobjetive = LoadMission.mission_zombies_objetive + " " + LoadLanguage.gettext("zombies"); }
        if (LoadMission.human_died_permitted == 1) { textsurviorssdie = LoadLanguage.gettext("a human dies"); } else { textsurviorssdie = LoadMission.human_died_permitted + " " + LoadLanguage.gettext("humans die"); }
        description_mission_text.text = LoadLanguage.gettext("Kill") + " " + textzombiesobjetive + " " + LoadLanguage.gettext("before") + " " + textsurviorssdie + "";
        description_mission_text.Commit();


        reward_mission_text.text = LoadMission.mission_reward + "";
        reward_mission_text.Commit();

        // With a loaned weapon no recommendation tags are built and no_recomended_values stays 0,
        // so play skips the warning boxes.
        if (LoadMission.armamento_especifico)
        {
            
            ui_armamento_cedido_container.SetActive(true);
            ui_recommended_container.SetActive(false);
            

            armamento_cedido_name_text.text = Weapon.arma_name[LoadMission.temporal_arma_cedida_id];
            armamento_cedido_name_text.Commit(); 
            
            no_recomended_values = 0;
            Weapon.update_parameters_arma_cedida();
            foreach (ProgressBarSelected barraspoderarmacedida in barras_arma_cedida)
            {
                barraspoderarmacedida.updateValues();
            }

        }
        else
        {
            // The primary weapon becomes the selected one, and its stats are refreshed so the
            // Weapon.selected_actual_* values compared below match it.
            Weapon.id_arma_selected = Weapon.id_arma_primaria;
            Weapon.update_parameters_selected();

            ui_armamento_cedido_container.SetActive(false);
            ui_recommended_container.SetActive(true);


            no_recomended_values = 0;
            if (ui_recomended.Count > 0)
            {
                foreach (GameObject barra in ui_recomended)
                {
                    Destroy(barra);
                }
            }
            else
            {
                ui_recomended = new List<GameObject>();
            }


            ui_NOT_recomended = new List<GameObject>();

            // The template is switched on while it is cloned, so the clones are active; it is
            // switched off again at the end.
            ui_recomended_obj_template.SetActive(true);
            Vector3 posbar = ui_recomended_obj_template.transform.position;
            // A stat gets a tag only when its recommended value is above 0; each later tag sits 20
            // units right of the previous offset.
            if (LoadMission.mission_recomended_power > 0)
            {
                create_recomended_tag(posbar, "ui_rec_power", "POTENCIA", LoadMission.mission_recomended_power, Weapon.selected_actual_power, "");
            }

            if (LoadMission.mission_recomended_stability > 0)
            {
                posbar += new Vector3(20, 0, 0);
                // Compares against 100 minus twice the weapon's stability; a stability of 10 gives
                // 80, so the tag passes when the recommendation is 80 or less.
                create_recomended_tag(posbar, "ui_rec_stability", "ESTABILIDAD", LoadMission.mission_recomended_stability, (100 - (Weapon.selected_actual_stability * 2)), "%");
            }

            if (LoadMission.mission_recomended_zoom > 0)
            {
                posbar += new Vector3(20, 0, 0);
                // Both values are inverted against DeadHunter.zoom_max_value and halved; with a
                // max of 10 and a recommended zoom of 4, the shown figure is 3.
                float importantedatoRECOMENDADOinvertido = ((DeadHunter.zoom_max_value - LoadMission.mission_recomended_zoom) * 0.5f);
                float importantedatoSELECCIONADOinvertido = (DeadHunter.zoom_max_value - Weapon.selected_actual_zoom) * 0.5f;
                create_recomended_tag(posbar, "ui_rec_zoom", "ZOOM", importantedatoRECOMENDADOinvertido, importantedatoSELECCIONADOinvertido, "x");
            }

            if (LoadMission.mission_recomended_capacity > 0)
            {
                posbar += new Vector3(20, 0, 0);
                create_recomended_tag(posbar, "ui_rec_capacidad", "CAPACIDAD", LoadMission.mission_recomended_capacity, Weapon.selected_actual_capacity, "");
            }


            // A value of 0 labels the list as recommended; any other value labels it as
            // obligatory.
            if (LoadMission.mission_recomended_obligatorio == 0)
            {
                ui_equiporecomendado.text = LoadLanguage.gettext("EQUIPO RECOMENDADO");
            }
            else
            {
                ui_equiporecomendado.text = LoadLanguage.gettext("EQUIPO OBLIGATORIO");
            }

            ui_equiporecomendado.Commit();
            ui_recomended_obj_template.SetActive(false);
        }

        DeadHunter.not_recomended_requeriments_weapon = no_recomended_values;
        btn_improve_weapon.SetActive(false);
        btn_show_best_Weapon.SetActive(false);
        // When any stat is short, the weapon meeting the minimums is looked up. If it ranks above
        // the primary weapon in orden_listado_arma, the shop button appears with its name;
        // otherwise the upgrade button appears.
        if (no_recomended_values > 0)
        {
            int temporalidweaponreq = Weapon.idweapon_minimum_requeriments(LoadMission.mission_recomended_power, LoadMission.mission_recomended_stability, LoadMission.mission_recomended_capacity, LoadMission.mission_recomended_zoom);
            if (Weapon.orden_listado_arma[temporalidweaponreq] > Weapon.orden_listado_arma[Weapon.id_arma_primaria])
            {
                btn_show_best_Weapon.SetActive(true);
                recommended_weapon_text.text = Weapon.arma_name[Weapon.id_arma.IndexOf(temporalidweaponreq)] + "";
                recommended_weapon_text.Commit();
            }
            else
            {
                btn_improve_weapon.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Clones the template at initialpos under the same parent and sets its title and value text. A
    /// stat passes when valor &lt;= valorAcomparar, showing the ok icon in white. Otherwise it
    /// shows the no icon in red, is added to ui_NOT_recomended and increments no_recomended_values;
    /// a recommended power of 30 against a weapon power of 25 fails.
    /// </summary>
    void create_recomended_tag(Vector3 initialpos, string name, string title, float valor, float valorAcomparar, string extratext)
    {

        GameObject bar1 = Instantiate(ui_recomended_obj_template, initialpos, Quaternion.identity) as GameObject;
        bar1.name = name;
        bar1.transform.parent = ui_recomended_obj_template.transform.parent;


        tk2dTextMesh ui_titleprop = bar1.transform.Find("ui_text").GetComponent<tk2dTextMesh>();
        ui_titleprop.text = LoadLanguage.gettext(title);
        ui_titleprop.Commit();

        tk2dTextMesh ui_valuerec = bar1.transform.Find("ui_value").GetComponent<tk2dTextMesh>();

        ui_valuerec.text = valor + extratext;
        ui_valuerec.Commit();
        if (valor <= valorAcomparar)
        {
            Renderer recomended_ok = bar1.transform.Find("ui_ok").GetComponent<Renderer>();
            recomended_ok.enabled = true;
            ui_valuerec.color = new Color(1f, 1f, 1f, 1);
            ui_titleprop.color = new Color(1f, 1f, 1f, 1);
        }
        else
        {
            Renderer recomended_no = bar1.transform.Find("ui_no").GetComponent<Renderer>();
            recomended_no.enabled = true;
            no_recomended_values++;
            ui_NOT_recomended.Add(bar1);
            ui_valuerec.color = new Color(1f, 0.5f, 0.5f, 1);
            ui_titleprop.color = new Color(1f, 0.5f, 0.5f, 1);

        }

        ui_recomended.Add(bar1);
    }

    /// <summary>
    /// Ignored while a popup is open, or when campaign's last unlocked mission equals
    /// nivel_id_completado, the same state that update_mission skips. Unlike the other types, it
    /// does not check button_blocked.
    /// </summary>
    void press_diary_days()
    {
        if (DeadHunter.is_ui_window_opened) { return; }
        
        if(LoadMission.last_mission_1_unblocked == DeadHunter.nivel_id_completado){return;}
        
        LoadMission.last_type_mission_selected = 1;
        // Saved per region with no separator; region 3 gives the key
        // "last_type_mission_selected3".
        SaveLoadData.saveInt("last_type_mission_selected" + region, 1);
        diary_btn.button_selected = true;
        specialday_btn.button_selected = false;
        zombieday_btn.button_selected = false;
        dailyday_btn.button_selected = false;

        update_mission();
    }

    void press_special_days()
    {
        if (DeadHunter.is_ui_window_opened) { return; }
        
        if(LoadMission.last_mission_3_unblocked == DeadHunter.nivel_id_completado){return;}
        
        if (!specialday_btn.button_blocked)
        {
            LoadMission.last_type_mission_selected = 3;
            SaveLoadData.saveInt("last_type_mission_selected" + region, 3);
            diary_btn.button_selected = false;
            specialday_btn.button_selected = true;
            zombieday_btn.button_selected = false;
            dailyday_btn.button_selected = false;
            update_mission();
        }
    }

    void press_zombies_days()
    {
        if (DeadHunter.is_ui_window_opened) { return; }
        
        if(LoadMission.last_mission_2_unblocked == DeadHunter.nivel_id_completado){return;}
        
        if (!zombieday_btn.button_blocked)
        {
            LoadMission.last_type_mission_selected = 2;
            SaveLoadData.saveInt("last_type_mission_selected" + region, 2);
            diary_btn.button_selected = false;
            specialday_btn.button_selected = false;
            zombieday_btn.button_selected = true;
            dailyday_btn.button_selected = false;
            update_mission();
        }
    }

    void press_daily_days()
    {
        if (DeadHunter.is_ui_window_opened) { return; }
        
        if(LoadMission.last_mission_4_unblocked == DeadHunter.nivel_id_completado){return;}
        
        // Daily needs the button's couldplay flag as well as the unblocked state.
        if (!dailyday_btn.couldplay) { return; }

        if (!dailyday_btn.button_blocked)
        {
            LoadMission.last_type_mission_selected = 4;
            SaveLoadData.saveInt("last_type_mission_selected" + region, 4);
            diary_btn.button_selected = false;
            specialday_btn.button_selected = false;
            zombieday_btn.button_selected = false;
            dailyday_btn.button_selected = true;
            update_mission();
        }
    }

    /// <summary>
    /// Starts the selected mission after these checks: no popup open, region playable, no play
    /// already pending, and at least one heart. Unmet stats show one of four boxes instead, chosen
    /// by the obligatory flag and by whether the primary weapon's max damage reaches the
    /// recommended power.
    /// </summary>
    public void play()
    {

        if (DeadHunter.is_ui_window_opened) { return; }
        if (region_unlocked == 0 && region != 1) { return; }


        heartscontrol = FindObjectOfType<HeartsControl>().GetComponent<HeartsControl>();
        // HeartsControl.presstoplay and the local pressplay flag each stop a second start once
        // loading has begun.
        if (!heartscontrol.presstoplay)
        {
            if (heartscontrol.actual_hearts > 0)
            {
                if (!pressplay)
                {
                    if (no_recomended_values > 0)
                    {
                        // Compared with the recommended power only; the other unmet stats do not
                        // affect which box is shown.
                        float damagemaxid = Weapon.damageShoot_max[Weapon.id_arma_primaria];
                        if (LoadMission.mission_recomended_obligatorio == 1)
                        {
                            if (damagemaxid >= LoadMission.mission_recomended_power)
                            {
                                GameObject newbox = Instantiate(ui_box_recomended) as GameObject;
                            }
                            else
                            {
                                GameObject newbox = Instantiate(ui_box_obligatoriobetterweapon) as GameObject;
                            }

                        }
                        else
                        {
                            if (damagemaxid >= LoadMission.mission_recomended_power)
                            {
                                GameObject newbox = Instantiate(ui_box_accept) as GameObject;
                            }
                            else
                            {
                                GameObject newbox = Instantiate(ui_box_aceptar_con_shop) as GameObject;
                            }

                        }



                    }
                    else
                    {

                        if (LoadMission.last_type_mission_selected == 4)
                        {
                            int couldplay_daily = SaveLoadData.loadInt("couldplay_daily_" + region, 0);

                            if (couldplay_daily == 0) { return; }

                            // Zeroing the daily allowance makes update_mission fall back to
                            // campaign, and makes play refuse type 4 until the key is nonzero
                            // again.
                            SaveLoadData.saveInt("couldplay_daily_" + region, 0);
                            int partidasjugadasdailymission = SaveLoadData.loadInt("partidasjugadas_" + region, 0);
                            // Reads the count under the region key and stores it under a key built
                            // from LoadMission.mission_map.
                            SaveLoadData.saveInt("last_partidasjugadas_" + LoadMission.mission_map, partidasjugadasdailymission);
                        }
                                                

                        DeadHunter.MODE_LEVEL_EDITOR = false;
                        pressplay = true;
                        heartscontrol.presstoplay = true;
                        heartscontrol.delete_heart();
                        // load_game_scene runs 0.1 s later; the popup flag set next keeps handlers
                        // inert during the load.
                        Invoke("load_game_scene", 0.1f);
                        DeadHunter.is_ui_window_opened = true;
                        btn_play.color = new Color(1, 1, 1, 0.3f);
                        btn_text.text = LoadLanguage.gettext("LOADING");
						btn_text.Commit();
                        loadinggame = true;
                        // Counts play presses in PlayerPrefs directly rather than through
                        // SaveLoadData.
                        int clicks = PlayerPrefs.GetInt("clics",0);
                        PlayerPrefs.SetInt("clics",clicks+1);
                        DeadHunter.partidasjugadas += 1;
                    }
                }
            }
            else
            {
                string[] temp = { "Close" };
                string messagee = LoadLanguage.gettext("You need more hearts to play");
                // With no hearts left, the energy offer from HeartsControl is shown instead.
                heartscontrol.show_more_energy();

            }

        }
    }



    void show_best_weapon()
    {
        if (loadinggame) { return; }
        // Sets the shared flag before the shop scene loads; nothing happens while a game load is
        // in progress.
        DeadHunter.shop_show_best_weapon = true;
        Application.LoadLevel("tienda");

    }

    void show_notes()
    {
        DeadHunter.is_ui_window_opened = true;
        GameObject notes = Instantiate (Resources.Load("Prefabs/notes")) as GameObject;
    }

    /// <summary>
    /// Uses LoadMission.scenename, or "room" when it is empty, and stores the operation so Update
    /// can show its progress.
    /// </summary>
    void load_game_scene()
    {
        string nombreescena = "room";

        if (!string.IsNullOrEmpty(LoadMission.scenename)) { nombreescena = LoadMission.scenename; } ;
		async = Application.LoadLevelAsync(nombreescena);

    }

    IEnumerator Load ()
	{
		yield return async;
	}

    void load_mejora_scene()
    {

        if (loadinggame) { return; }

        Application.LoadLevel("improveweapon");

    }

    void atras()
    {
        if (DeadHunter.is_ui_window_opened) { return; }
        if (loadinggame) { return; }

        Application.LoadLevel("main");

    }

    void load_mymissions()
    {
        Application.LoadLevel("ServerMaps");
    }

    /// <summary>
    /// Returns the seconds from 1970-01-01 to mytime, built from the span's day, hour, minute and
    /// second parts; one day and two hours gives 86400 + 7200 = 93600.
    /// </summary>
    long convert_seconds(DateTime mytime)
    {
        DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        TimeSpan span = mytime - startTime;
        return ((span.Days * 24 * 3600) + (span.Hours * 3600) + (span.Minutes * 60) + (span.Seconds));
    }

}
