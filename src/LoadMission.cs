/*
 * Finds the built-in missions by probing numbered resource files and parses one mission into
 * static fields and lists that other scripts read. busca_misiones_existentes counts each of the
 * four types in a region by trying numbers from 1 until a file is missing. It reads each type 2
 * mission's special zombie and turns saved progress into the last unlocked number of each type.
 * carga_mision fills the mission fields from the header line, the player's start from the second
 * line, and one entry per person from each later line. check_available_regions and
 * load_regions_names build the region list and its translated titles.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

// The built-in missions: Resources/missions/<region>_<type>_<number>.txt, numbered from 1 in each
// region and type, in the line format of the local missions (see ServerMaps), the header line going
// on with reward;..;stability;..;zoom;..;capacity;..;infrared;..;obligatorio;..;rank;..;
// unblock_type;..;unblock_map;..;special_zombie;..;loan;<0/1>;<weapon>;<power>;<stability>;<zoom>;<capacity level>.
public static class LoadMission {
	public static string actual_map_title;
	public static bool armamento_especifico;
	public static int aumento_rank;
	public static List<int> available_regions = new List<int>();
	public static int human_died_permitted;
	public static List<int> ids_type_mission_1 = new List<int>();
	public static List<int> ids_type_mission_2 = new List<int>();
	public static List<int> ids_type_mission_3 = new List<int>();
	public static List<int> ids_type_mission_4 = new List<int>();
	public static List<float> initial_speed = new List<float>();
	public static float initialposXoffset;
	public static Vector3 initialrotation;
	public static List<int> is_objetive = new List<int>();
	public static int last_map_played;
	public static int last_mission_1_unblocked;
	public static int last_mission_2_unblocked;
	public static int last_mission_3_unblocked;
	public static int last_mission_4_unblocked;
	public static int last_mission_completado_played;
	public static int last_number_mission_played;
	public static int last_type_mission_played;
	public static int last_type_mission_selected = 1;
	public static List<string> maps_titles = new List<string>();
	public static string mission_daytext;
	public static string mission_description;
	public static int mission_id;
	public static int mission_map;
	public static float mission_recomended_capacity;
	public static int mission_recomended_infrared;
	public static int mission_recomended_obligatorio;
	public static float mission_recomended_power;
	public static float mission_recomended_stability;
	public static float mission_recomended_zoom;
	public static int mission_reward;
	public static int mission_type;
	public static int mission_zombies_objetive;
	public static int number_mission;
	public static List<int> person_cuerpo = new List<int>();
	public static List<int> person_initial_animation_id = new List<int>();
	public static List<int> person_initial_position = new List<int>();
	public static List<float> person_initial_rotation = new List<float>();
	public static List<int> person_objetive_position = new List<int>();
	public static List<int> person_type_human = new List<int>();
	public static string scenename;
	public static int SpawnPlayerID;
	public static List<int> special_zombies_ID = new List<int>();
	public static List<float> start_to_up = new List<float>();
	public static List<float> start_to_walk = new List<float>();
	public static int temporal_arma_cedida_id;
	public static int temporal_level_capacity_arma_cedida;
	public static int temporal_level_power_arma_cedida;
	public static int temporal_level_stability_arma_cedida;
	public static int temporal_level_zoom_arma_cedida;
	public static int unblock_next_map;
	public static int unblock_next_type;
	public static List<float> waittimes0 = new List<float>();
	public static List<float> waittimes1 = new List<float>();
	public static List<float> waittimes2 = new List<float>();
	public static List<int> waypoint_intermedio_1 = new List<int>();
	public static List<int> waypoint_intermedio_2 = new List<int>();
	public static List<int> waypoint_intermedio_3 = new List<int>();
	public static string weather;
	static string[] regiones = { "THE SUBURBS", "THE HARBOUR", "DOWNTOWN", "THE MILITARY BASE" };

	/// <summary>
	/// busca_misiones_existentes reads this flag to count region 4 as open, which gives its diary a
	/// first day.
	/// </summary>
	public static void activar_mapa4_updates() {
		SaveLoadData.saveInt("region_unlocked_4", 1, false);
	}

	public static void busca_misiones_existentes(int region) {
		ids_type_mission_1 = buscar(region, 1);
		ids_type_mission_2 = buscar(region, 2);
		ids_type_mission_3 = buscar(region, 3);
		ids_type_mission_4 = buscar(region, 4);
		special_zombies_ID = new List<int>();
		foreach (int id in ids_type_mission_2) {
			string header = texto_mision(region + "_2_" + id).Split('\n')[0];
			// Header field 39 of each type 2 mission is its special zombie, so
			// special_zombies_ID[i] goes with mission number ids_type_mission_2[i].
			special_zombies_ID.Add(int.Parse(header.Split(';')[39]));
		}
		// Superzombie's days follow the campaign's progress (the last map, type and number unlocked):
		// open in that map once it reached type 2, finished in the maps before it.
		int map = SaveLoadData.loadInt("last_map_unblocked", 1);
		int type = SaveLoadData.loadInt("last_type_mission_unblocked", 1);
		bool open = region == 1 || SaveLoadData.loadInt("region_unlocked_" + region, 0) == 1;
		// A region with no saved diary progress starts at day 1 if it is open and at 0 (blocked)
		// if not.
		int diary = SaveLoadData.loadInt("last_diary_day_unblocked_" + region, open ? 1 : 0);
		last_mission_1_unblocked = progreso(ids_type_mission_1, diary);
		int superzombie = 0;
		// Suppose last_map_unblocked is 2. Region 1 gets nivel_id_completado. Region 2 gets
		// nivel_id_completado when the saved type is 3 or more, and the saved mission number when
		// it is 2. Region 3 stays 0, so Superzombie is blocked there.
		if (region < map || (region == map && type > 2))
			superzombie = DeadHunter.nivel_id_completado;
		else if (region == map && type == 2)
			superzombie = SaveLoadData.loadInt("last_mission_number_unblocked", 1);
		last_mission_2_unblocked = progreso(ids_type_mission_2, superzombie);
		// Types 3 and 4 use their own saved day for each region and are blocked (0) when nothing
		// is saved.
		last_mission_3_unblocked = progreso(ids_type_mission_3, SaveLoadData.loadInt("last_special_day_unblocked_" + region, 0));
		last_mission_4_unblocked = progreso(ids_type_mission_4, SaveLoadData.loadInt("last_daily_day_unblocked_" + region, 0));
	}

	public static void carga_mision(string file, int region, int type, int id) {
		// A blocked (0) or finished (nivel_id_completado) type shows its first or last mission.
		id = Mathf.Max(1, Mathf.Min(id, buscar(region, type).Count));
		// A non-empty file name replaces the region/type/id name, but mission_type is still set
		// from the type passed in.
		string[] lines = texto_mision(file != "" ? file : region + "_" + type + "_" + id).Split('\n');
		string[] h = lines[0].TrimEnd('\r').Split(';');
		// Up to field 39, each header value sits at an odd position after its label. From 41 on,
		// the loan flag and the lent weapon's id, power, stability, zoom and capacity levels
		// follow one another with no labels.
		mission_id = int.Parse(h[1]);
		number_mission = mission_id;
		mission_type = type;
		mission_daytext = h[1];
		mission_description = h[5];
		mission_map = int.Parse(h[9]);
		mission_recomended_power = to_float(h[11]);
		mission_zombies_objetive = int.Parse(h[13]);
		human_died_permitted = int.Parse(h[15]);
		weather = h[17];
		mission_reward = int.Parse(h[21]);
		mission_recomended_stability = to_float(h[23]);
		mission_recomended_zoom = to_float(h[25]);
		mission_recomended_capacity = to_float(h[27]);
		mission_recomended_infrared = int.Parse(h[29]);
		mission_recomended_obligatorio = int.Parse(h[31]);
		aumento_rank = int.Parse(h[33]);
		unblock_next_type = int.Parse(h[35]);
		unblock_next_map = int.Parse(h[37]);
		armamento_especifico = h[41] == "1";
		temporal_arma_cedida_id = int.Parse(h[42]);
		temporal_level_power_arma_cedida = int.Parse(h[43]);
		temporal_level_stability_arma_cedida = int.Parse(h[44]);
		temporal_level_zoom_arma_cedida = int.Parse(h[45]);
		temporal_level_capacity_arma_cedida = int.Parse(h[46]);
		// Map 1 plays in scene "room" and every other map in "room" plus its number; map 3 gives
		// "room3".
		scenename = mission_map == 1 ? "room" : "room" + mission_map;
		// The second line gives the start X offset at field 1, the start rotation at fields 3 to
		// 5, and the spawn point at field 7.
		string[] p = lines[1].Split(';');
		initialposXoffset = to_float(p[1]);
		initialrotation = new Vector3(to_float(p[3]), to_float(p[4]), to_float(p[5]));
		SpawnPlayerID = int.Parse(p[7]);
		// The lists are replaced rather than cleared, so a reference taken before this call keeps
		// the previous mission's people.
		person_initial_position = new List<int>();
		person_objetive_position = new List<int>();
		waypoint_intermedio_1 = new List<int>();
		waypoint_intermedio_2 = new List<int>();
		waypoint_intermedio_3 = new List<int>();
		person_initial_rotation = new List<float>();
		person_type_human = new List<int>();
		is_objetive = new List<int>();
		person_initial_animation_id = new List<int>();
		person_cuerpo = new List<int>();
		initial_speed = new List<float>();
		start_to_up = new List<float>();
		start_to_walk = new List<float>();
		waittimes0 = new List<float>();
		waittimes1 = new List<float>();
		waittimes2 = new List<float>();
		// Each non-blank line from the third on is one person and adds exactly one entry to every
		// list, so index i refers to the same person in all of them.
		for (int i = 2; i < lines.Length; i++) {
			if (lines[i].Trim() == "") continue;
			string[] d = lines[i].TrimEnd('\r').Split(';');
			person_initial_position.Add(int.Parse(d[1]));
			person_objetive_position.Add(int.Parse(d[3]));
			waypoint_intermedio_1.Add(int.Parse(d[5]));
			waypoint_intermedio_2.Add(int.Parse(d[6]));
			waypoint_intermedio_3.Add(int.Parse(d[7]));
			person_initial_rotation.Add(to_float(d[9]));
			person_type_human.Add(int.Parse(d[11]));
			is_objetive.Add(int.Parse(d[13]));
			person_initial_animation_id.Add(int.Parse(d[15]));
			person_cuerpo.Add(int.Parse(d[17]));
			initial_speed.Add(to_float(d[19]));
			start_to_up.Add(to_float(d[21]));
			start_to_walk.Add(to_float(d[23]));
			waittimes0.Add(to_float(d[25]));
			waittimes1.Add(to_float(d[26]));
			waittimes2.Add(to_float(d[27]));
		}
		// The loan flag is also copied to DeadHunter.es_arma_cedida for the game to use.
		DeadHunter.es_arma_cedida = armamento_especifico;
	}

	public static void check_available_regions() {
		available_regions = new List<int>();
		// A region counts as available when its first type 1 mission exists; a missing region
		// leaves a gap rather than stopping the loop.
		for (int region = 1; region <= DeadHunter.numero_regiones; region++)
			if (existeregion(region)) available_regions.Add(region);
	}

	public static bool existeregion(int region) { return texto_mision(region + "_1_1") != null; }

	public static void load_regions_names() {
		maps_titles = new List<string>();
		// Titles are stored from index 0 for region 1. gettext returns the English name unchanged
		// when the language has no translation for it.
		for (int region = 0; region < DeadHunter.numero_regiones; region++)
			maps_titles.Add(LoadLanguage.gettext(regiones[region]));
	}

	/// <summary>
	/// The invariant culture reads "1.5" the same way whatever the device's locale is.
	/// </summary>
	static float to_float(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }

	// The text of a built-in mission, or null when there is none of that name.
	internal static string texto_mision(string name) {
		TextAsset file = Resources.Load("missions/" + name, typeof(TextAsset)) as TextAsset;
		return file != null ? file.text : null;
	}

	static List<int> buscar(int region, int type) {
		List<int> ids = new List<int>();
		while (texto_mision(region + "_" + type + "_" + (ids.Count + 1)) != null) ids.Add(ids.Count + 1);
		return ids;
	}

	// The saved last unlocked number of a type: 0 blocked, nivel_id_completado once past its last mission.
	static int progreso(List<int> ids, int saved) {
		// With 5 missions: a saved 0 gives 0, 3 gives 3, and 6 gives nivel_id_completado. A type
		// with no missions is always 0.
		if (ids.Count == 0 || saved < 1) return 0;
		return saved > ids[ids.Count - 1] ? DeadHunter.nivel_id_completado : saved;
	}
}
