/*
 * Form for creating, saving or sharing a local mission. Start unlocks map buttons from the saved
 * region flags. It shows the create button in the ServerMaps scene and the save and share buttons
 * elsewhere. update_mode, update_map and update_levelname store each choice and call
 * check_can_create, which enables create only when a name, a mode and a map are all set.
 * save_level writes the mission held in LoadMission's static lists to a file through ServerMaps,
 * and share_level uploads that same file.
 */
using UnityEngine;

public class ui_create_level : MonoBehaviour
{
	public ServerMapsRequest servermapsrequest;
	public ModeEditorLocal modeeditorlocal;
	public string levelname;
	/// <summary>
	/// -1 means nothing is selected yet; check_can_create checks for this.
	/// </summary>
	public int mode_ID_selected = -1;
	public int map_ID_selected = -1;
	public tk2dUITextInput textinput;
	public tk2dUIToggleButtonGroup mode_toggle;
	public tk2dUIToggleButtonGroup map_toggle;

	public Collider[] colliders_button_maps;
	public GameObject[] candados;

	public GameObject btn_create;
	public tk2dSlicedSprite bnt_create_sprite;
	public GameObject btn_share;
	public GameObject btn_save;
	// The file of the mission in myLocalScenes, without ".txt".
	string fichero;

	void Start()
	{
        check_maps_candados();

		DeadHunter.is_ui_window_opened = true;
		// Which buttons show, and which helper is looked up, depends on the name of the loaded
		// scene.
		if (Application.loadedLevelName == "ServerMaps")
		{
			btn_create.SetActive(true);
			btn_save.SetActive(false);
			btn_share.SetActive(false);
			servermapsrequest = FindObjectOfType<ServerMapsRequest>();
		}
		else
		{
			btn_create.SetActive(false);
			btn_save.SetActive(true);
			btn_share.SetActive(true);
			modeeditorlocal = FindObjectOfType<ModeEditorLocal>();
		}

		check_can_create();
	}
	
	void Update()
	{

	}

	void update_mode()
	{
		mode_ID_selected = mode_toggle.SelectedIndex;

		check_can_create();
	}
	
	void update_map()
	{
		map_ID_selected = map_toggle.SelectedIndex;

		check_can_create();
	}

	void update_levelname()
	{
		levelname = textinput.Text;

		check_can_create();
	}

	void check_can_create()
	{
		// All three must be set; otherwise the button turns to 25% alpha and its collider is
		// turned off, so it cannot be pressed.
		if (levelname.Length > 0 && mode_ID_selected > -1 && map_ID_selected > -1)
		{
			bnt_create_sprite.color = new Color(1,1,1,1);
			bnt_create_sprite.gameObject.collider.enabled = true;
		}
		else
		{
			bnt_create_sprite.color = new Color(1,1,1,0.25f);
			bnt_create_sprite.gameObject.collider.enabled = false;
		}
	}
	
	/// <summary>
	/// Region i+1 unlocks map button i. colliders_button_maps and candados need at least
	/// DeadHunter.numero_regiones entries each.
	/// </summary>
	void check_maps_candados()
	{
		for (int i = 0; i < DeadHunter.numero_regiones; i++)
		{
			int value = SaveLoadData.loadInt("region_unlocked_" + (i+1),0);
			
			if (value == 1)
			{
				colliders_button_maps[i].enabled = true;
				candados[i].SetActive(false);
			}
			else
			{
				colliders_button_maps[i].enabled = false;
				candados[i].SetActive(true);
			}
		}
		
		// The first map stays open whatever the save data says.
		colliders_button_maps[0].enabled = true;
		candados[0].SetActive(false);
	}


	void create_level()
	{
		// The map becomes 1-based and the difficulty is the mode index times 50; for example, mode
		// 2 and map index 0 give map 1 and difficulty 100.
		int _map = map_ID_selected +1;
		int _dif = mode_ID_selected *50;


		Debug.Log ("create local mission. name:" + levelname + "    map:" + _map + "   difficult:" + _dif);


		ServerMaps.create_empty_local_mision(levelname, _map, _dif);

		if (servermapsrequest)
		{
			servermapsrequest.create_new_local_mission();
		}
	}

	void share_level()
	{
		// Saving first sets fichero, which the upload then uses.
		save_level();
		StartCoroutine(ServerMaps.UploadLevel(fichero));
	}

	void close_ui()
	{
		DeadHunter.is_ui_window_opened = false;
		Destroy(gameObject);
	}

	// The mission as it stands in LoadMission goes to the file it was opened from, or a new one named as typed.
	void save_level()
	{
		fichero = ServerMaps.newemptymission ? LoadMission.mission_description : ServerMaps.local_map_for_edit.path;
		ServerMaps.reset_local_lines();
		ServerMaps.local_add_line_1(LoadMission.mission_id + "", "0", LoadMission.mission_description, fichero,
			LoadMission.mission_map, (int)LoadMission.mission_recomended_power, LoadMission.mission_zombies_objetive,
			LoadMission.human_died_permitted, LoadMission.weather, 1);
		ServerMaps.local_add_line_2(LoadMission.initialposXoffset, LoadMission.initialrotation,
			LoadMission.SpawnPlayerID);
		// Writes one line per entry in person_type_human, and every other LoadMission list is read
		// at the same index, so each needs at least that many entries.
		for (int i = 0; i < LoadMission.person_type_human.Count; i++)
		{
			ServerMaps.local_add_line_zombie(LoadMission.person_initial_position[i],
				LoadMission.person_objetive_position[i], LoadMission.waypoint_intermedio_1[i],
				LoadMission.waypoint_intermedio_2[i], LoadMission.waypoint_intermedio_3[i],
				LoadMission.person_initial_rotation[i], LoadMission.person_type_human[i], LoadMission.is_objetive[i],
				LoadMission.person_initial_animation_id[i], LoadMission.person_cuerpo[i], LoadMission.initial_speed[i],
				LoadMission.start_to_up[i], LoadMission.start_to_walk[i], LoadMission.waittimes0[i],
				LoadMission.waittimes1[i], LoadMission.waittimes2[i]);
		}
		ServerMaps.save_local_mission(fichero);
	}
}
