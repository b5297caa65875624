using UnityEngine;
using System;
using System.Collections.Generic;

public static class Weapon {
	public static List<string> arma_name = new List<string>();
	public static List<string> arma_prefab_name = new List<string>();
	public static int armas_primarias_total;
	public static List<int> bullets_max = new List<int>();
	public static List<int> bullets_max_max = new List<int>();
	public static List<float> damageShoot = new List<float>();
	public static List<float> damageShoot_max = new List<float>();
	public static List<float> forceShoot = new List<float>();
	public static List<int> id_arma = new List<int>();
	public static int id_arma_primaria;
	public static int id_arma_secundaria;
	public static int id_arma_selected;
	public static int idweapon_minimum_requeriments(float power, float stability, float capacity, float zoom) { throw new NotImplementedException("game data"); }
	public static List<int> is_primary = new List<int>();
	public static List<int> ismoneyorgold = new List<int>();
	public static void Load_armas() { throw new NotImplementedException("game data"); }
	public static int mejora_capacity_selected(int status) { throw new NotImplementedException("game data"); }
	public static int mejora_power_selected(int status) { throw new NotImplementedException("game data"); }
	public static int mejora_stability_selected(int status) { throw new NotImplementedException("game data"); }
	public static int mejora_zoom_selected(int status) { throw new NotImplementedException("game data"); }
	public static List<int> orden_listado_arma = new List<int>();
	public static List<int> price = new List<int>();
	public static float selected_actual_capacity;
	public static float selected_actual_power;
	public static float selected_actual_stability;
	public static float selected_actual_zoom;
	public static int selected_status_upgrade_capacity;
	public static int selected_status_upgrade_power;
	public static int selected_status_upgrade_stability;
	public static int selected_status_upgrade_zoom;
	public static float shop_actual_capacity;
	public static float shop_actual_power;
	public static float shop_actual_stability;
	public static float shop_actual_zoom;
	public static List<Vector2> stability_amplitude = new List<Vector2>();
	public static List<Vector2> stability_amplitude_max = new List<Vector2>();
	public static int status_capacidad_needed() { throw new NotImplementedException("game data"); }
	public static int status_power_needed() { throw new NotImplementedException("game data"); }
	public static int status_stability_needed() { throw new NotImplementedException("game data"); }
	public static int status_zoom_needed() { throw new NotImplementedException("game data"); }
	public static List<float> time_infrared_max = new List<float>();
	public static List<float> time_infrared_min = new List<float>();
	public static List<float> time_next_fire = new List<float>();
	public static List<float> time_next_recarga = new List<float>();
	public static List<int> tipo_recarga = new List<int>();
	public static void update_parameters_arma_cedida() { throw new NotImplementedException("game data"); }
	public static void update_parameters_selected() { throw new NotImplementedException("game data"); }
	public static void update_parameters_shop(int id_weapon) { throw new NotImplementedException("game data"); }
	public static List<int> upgrade_gold_1 = new List<int>();
	public static List<int> upgrade_gold_2 = new List<int>();
	public static List<int> upgrade_gold_3 = new List<int>();
	public static List<int> upgrade_gold_4 = new List<int>();
	public static List<int> upgrade_times_1 = new List<int>();
	public static List<int> upgrade_times_2 = new List<int>();
	public static List<int> upgrade_times_3 = new List<int>();
	public static List<int> upgrade_times_4 = new List<int>();
	public static List<string> weapon_description = new List<string>();
	public static bool weapons_loaded;
	public static List<float> zoom_max = new List<float>();
	public static List<float> zoom_min = new List<float>();
}
