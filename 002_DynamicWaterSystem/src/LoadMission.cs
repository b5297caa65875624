using UnityEngine;
using System;
using System.Collections.Generic;

public static class LoadMission {
	public static void activar_mapa4_updates() { throw new NotImplementedException("game data"); }
	public static string actual_map_title;
	public static bool armamento_especifico;
	public static int aumento_rank;
	public static List<int> available_regions = new List<int>();
	public static void busca_misiones_existentes(int region) { throw new NotImplementedException("game data"); }
	public static void carga_mision(string file, int region, int type, int id) { throw new NotImplementedException("game data"); }
	public static void check_available_regions() { throw new NotImplementedException("game data"); }
	public static bool existeregion(int region) { throw new NotImplementedException("game data"); }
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
	public static int last_type_mission_selected;
	public static void load_regions_names() { throw new NotImplementedException("game data"); }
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
}
