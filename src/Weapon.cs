/*
 * Weapon reads weapons.txt into parallel lists that share one index, with one entry per kept line.
 * Load_armas must run before any other method here, because they all index those lists. A stat's
 * value at an upgrade level comes from a straight line between its base and max values. The
 * update_parameters methods write those values into the selected_ fields or the shop_ fields.
 * Upgrade levels come from saved data, or from LoadMission for a lent weapon. needed and
 * idweapon_minimum_requeriments test a weapon against the mission's recommendations through
 * cumple.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

// The weapons and packs of Resources/weapons.txt, one a line, the id equal to the line's position.
// A stat goes from its base value to its max value in num_max_status equal upgrade steps.
public static class Weapon {
	public static List<string> arma_name = new List<string>();
	public static List<string> arma_prefab_name = new List<string>();
	/// <summary>
	/// The number of lines whose primary field is exactly the text "1".
	/// </summary>
	public static int armas_primarias_total;
	public static List<int> bullets_max = new List<int>();
	public static List<int> bullets_max_max = new List<int>();
	public static List<float> damageShoot = new List<float>();
	public static List<float> damageShoot_max = new List<float>();
	public static List<float> forceShoot = new List<float>();
	public static List<int> id_arma = new List<int>();
	public static int id_arma_primaria;
	public static int id_arma_secundaria = 1;
	/// <summary>
	/// Used directly as a list index, so it is a line position and not necessarily the id field's
	/// value.
	/// </summary>
	public static int id_arma_selected;
	public static List<int> is_primary = new List<int>();
	public static List<int> ismoneyorgold = new List<int>();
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
	/// <summary>
	/// Both components hold the same value from the file, and only x is read here.
	/// </summary>
	public static List<Vector2> stability_amplitude = new List<Vector2>();
	public static List<Vector2> stability_amplitude_max = new List<Vector2>();
	public static List<float> time_infrared_max = new List<float>();
	public static List<float> time_infrared_min = new List<float>();
	public static List<float> time_next_fire = new List<float>();
	public static List<float> time_next_recarga = new List<float>();
	public static List<int> tipo_recarga = new List<int>();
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
	/// <summary>
	/// The coin price of each upgrade step: mejora_1 is the step after level 0, and mejora_4 the
	/// step after level 3.
	/// </summary>
	static List<int> mejora_1 = new List<int>();
	static List<int> mejora_2 = new List<int>();
	static List<int> mejora_3 = new List<int>();
	static List<int> mejora_4 = new List<int>();

	public static int idweapon_minimum_requeriments(float power, float stability, float capacity, float zoom) {
		// The primary of lowest listing order that reaches all of them at its max upgrades; 0 if none.
		int best = -1;
		for (int i = 0; i < id_arma.Count; i++) {
			if (is_primary[i] != 1) continue;
			// A weapon whose listing order is not below the current best's is skipped before
			// cumple is called. With equal orders, the earlier line therefore wins.
			if (best >= 0 && orden_listado_arma[i] >= orden_listado_arma[best]) continue;
			if (cumple(i, DeadHunter.num_max_status, power, stability, capacity, zoom))
				best = i;
		}
		// The result is the id field's value read from the file, not the line position held in
		// best.
		return best < 0 ? 0 : id_arma[best];
	}

	public static void Load_armas() {
		TextAsset file = (TextAsset)Resources.Load("weapons", typeof(TextAsset));
		System.Collections.IList[] lists = {
			arma_name, arma_prefab_name, bullets_max, bullets_max_max, damageShoot, damageShoot_max,
			forceShoot, id_arma, is_primary, ismoneyorgold, orden_listado_arma, price,
			stability_amplitude, stability_amplitude_max, time_infrared_max, time_infrared_min,
			time_next_fire, time_next_recarga, tipo_recarga, weapon_description, zoom_max, zoom_min,
			upgrade_gold_1, upgrade_gold_2, upgrade_gold_3, upgrade_gold_4,
			upgrade_times_1, upgrade_times_2, upgrade_times_3, upgrade_times_4,
			mejora_1, mejora_2, mejora_3, mejora_4
		};
		// Clearing every list first means a second load replaces the entries instead of appending
		// after them. Otherwise the positions would stop matching.
		foreach (System.Collections.IList list in lists)
			list.Clear();
		armas_primarias_total = 0;
		foreach (string line in file.text.Split('\n')) {
			// Blank lines and lines starting with # take no position, so positions count only data
			// lines.
			if (line.Trim() == "" || line.StartsWith("#")) continue;
			// TrimEnd drops the carriage return of CRLF files, so the last field parses. Each line
			// needs 34 semicolon-separated fields. If a field is missing or does not parse, the
			// exception stops the load partway, and the earlier lists keep the values already
			// added for that line.
			string[] d = line.TrimEnd('\r').Split(';');
			id_arma.Add(int.Parse(d[0]));
			arma_name.Add(d[1]);
			arma_prefab_name.Add(d[2]);
			is_primary.Add(int.Parse(d[3]));
			orden_listado_arma.Add(int.Parse(d[4]));
			price.Add(int.Parse(d[5]));
			ismoneyorgold.Add(int.Parse(d[6]));
			damageShoot.Add(to_float(d[7]));
			damageShoot_max.Add(to_float(d[8]));
			forceShoot.Add(to_float(d[9]));
			zoom_min.Add(to_float(d[10]));
			zoom_max.Add(to_float(d[11]));
			// The same column fills both components.
			stability_amplitude.Add(new Vector2(to_float(d[12]), to_float(d[12])));
			stability_amplitude_max.Add(new Vector2(to_float(d[13]), to_float(d[13])));
			bullets_max.Add(int.Parse(d[14]));
			bullets_max_max.Add(int.Parse(d[15]));
			time_infrared_min.Add(to_float(d[16]));
			time_infrared_max.Add(to_float(d[17]));
			time_next_recarga.Add(to_float(d[18]));
			tipo_recarga.Add(int.Parse(d[19]));
			time_next_fire.Add(to_float(d[20]));
			mejora_1.Add(int.Parse(d[21]));
			mejora_2.Add(int.Parse(d[22]));
			mejora_3.Add(int.Parse(d[23]));
			mejora_4.Add(int.Parse(d[24]));
			upgrade_gold_1.Add(int.Parse(d[25]));
			upgrade_gold_2.Add(int.Parse(d[26]));
			upgrade_gold_3.Add(int.Parse(d[27]));
			upgrade_gold_4.Add(int.Parse(d[28]));
			upgrade_times_1.Add(int.Parse(d[29]));
			upgrade_times_2.Add(int.Parse(d[30]));
			upgrade_times_3.Add(int.Parse(d[31]));
			upgrade_times_4.Add(int.Parse(d[32]));
			weapon_description.Add(d[33]);
			if (d[3] == "1") armas_primarias_total++;
		}
		// This is set only if every line parsed.
		weapons_loaded = true;
	}

	/// <summary>
	/// All four stats share one price table, so each of these returns the same price for the same
	/// status.
	/// </summary>
	public static int mejora_capacity_selected(int status) { return mejora_selected(status); }

	public static int mejora_power_selected(int status) { return mejora_selected(status); }

	public static int mejora_stability_selected(int status) { return mejora_selected(status); }

	public static int mejora_zoom_selected(int status) { return mejora_selected(status); }

	/// <summary>
	/// Only one recommendation is passed. Zero power or capacity passes for non-negative stats,
	/// zero zoom is skipped, and zero stability passes while the amplitude stays within
	/// stability_max_value.
	/// </summary>
	public static int status_capacidad_needed() { return needed(0, 0, LoadMission.mission_recomended_capacity, 0); }

	public static int status_power_needed() { return needed(LoadMission.mission_recomended_power, 0, 0, 0); }

	public static int status_stability_needed() { return needed(0, LoadMission.mission_recomended_stability, 0, 0); }

	public static int status_zoom_needed() { return needed(0, 0, 0, LoadMission.mission_recomended_zoom); }

	/// <summary>
	/// This fills the selected_ fields from the mission's lent weapon and its temporary levels, and
	/// leaves id_arma_selected untouched.
	/// </summary>
	public static void update_parameters_arma_cedida() {
		selected_status_upgrade_power = LoadMission.temporal_level_power_arma_cedida;
		selected_status_upgrade_stability = LoadMission.temporal_level_stability_arma_cedida;
		selected_status_upgrade_zoom = LoadMission.temporal_level_zoom_arma_cedida;
		selected_status_upgrade_capacity = LoadMission.temporal_level_capacity_arma_cedida;
		selected_stats(LoadMission.temporal_arma_cedida_id);
	}

	/// <summary>
	/// Levels come from saved data for the selected weapon, and a level never saved counts as 0.
	/// </summary>
	public static void update_parameters_selected() {
		selected_status_upgrade_power = level(id_arma_selected, "power");
		selected_status_upgrade_stability = level(id_arma_selected, "stability");
		selected_status_upgrade_zoom = level(id_arma_selected, "zoom");
		selected_status_upgrade_capacity = level(id_arma_selected, "capacity");
		selected_stats(id_arma_selected);
	}

	/// <summary>
	/// This fills the shop_ fields for any weapon, and leaves the selected_ fields as they were.
	/// </summary>
	public static void update_parameters_shop(int id_weapon) {
		shop_actual_power = power_at(id_weapon, level(id_weapon, "power"));
		shop_actual_stability = stability_at(id_weapon, level(id_weapon, "stability"));
		shop_actual_zoom = zoom_at(id_weapon, level(id_weapon, "zoom"));
		shop_actual_capacity = capacity_at(id_weapon, level(id_weapon, "capacity"));
	}

	/// <summary>
	/// The invariant culture makes "1.5" parse with a dot on any device locale.
	/// </summary>
	static float to_float(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }

	// The saved upgrade level of a stat ("power", "stability", "zoom", "capacity") of a weapon.
	static int level(int id, string stat) { return SaveLoadData.loadInt("status_weapon_" + id + "_" + stat, 0); }

	static void selected_stats(int id) {
		selected_actual_power = power_at(id, selected_status_upgrade_power);
		selected_actual_stability = stability_at(id, selected_status_upgrade_stability);
		selected_actual_zoom = zoom_at(id, selected_status_upgrade_zoom);
		selected_actual_capacity = capacity_at(id, selected_status_upgrade_capacity);
	}

	/// <summary>
	/// The multiplication happens in float before the division, so levels between steps are not
	/// truncated. For example, from 10 to 30 at level 2 with num_max_status 4 gives 10 + 20*2/4 =
	/// 20.
	/// </summary>
	static float step(float from, float to, int level) { return from + (to - from) * level / DeadHunter.num_max_status; }

	static float power_at(int id, int level) { return step(damageShoot[id], damageShoot_max[id], level); }

	/// <summary>
	/// Stability uses only the x component.
	/// </summary>
	static float stability_at(int id, int level) {
		return step(stability_amplitude[id].x, stability_amplitude_max[id].x, level);
	}

	static float zoom_at(int id, int level) { return step(zoom_min[id], zoom_max[id], level); }

	/// <summary>
	/// Bullets are rounded to a whole count. For example, 6 to 10 at level 1 of 4 gives 7.
	/// </summary>
	static float capacity_at(int id, int level) { return Mathf.Round(step(bullets_max[id], bullets_max_max[id], level)); }

	// Whether the weapon at these upgrade levels meets the recommendations (0: none); stability is
	// recommended as the percentage the screens show, zoom as the most the weapon's zoom value may be.
	static bool cumple(int id, int level, float power, float stability, float capacity, float zoom) {
		// Stability turns into the percentage shown on screen, where a lower amplitude scores
		// higher. For example, amplitude 2 with stability_max_value 10 gives 100 - 20 = 80, which
		// meets a recommendation of 80.
		return power_at(id, level) >= power
			&& 100 - Mathf.CeilToInt(100 * stability_at(id, level) / DeadHunter.stability_max_value) >= stability
			&& capacity_at(id, level) >= capacity
			&& (zoom == 0 || zoom_at(id, level) <= zoom);
	}

	// The lowest upgrade level at which the selected weapon meets a recommendation; the max level if none.
	static int needed(float power, float stability, float capacity, float zoom) {
		// Levels 0 up to num_max_status - 1 are tested in order. A weapon that meets the
		// recommendation only at the max level returns the max, the same as one that never meets
		// it.
		int l = 0;
		while (l < DeadHunter.num_max_status && !cumple(id_arma_selected, l, power, stability, capacity, zoom)) l++;
		return l;
	}

	// The coin price of the upgrade after level status of the selected weapon; 0 past the last.
	static int mejora_selected(int status) {
		// For example, status 2 returns mejora_3 of the selected weapon.
		switch (status) {
			case 0: return mejora_1[id_arma_selected];
			case 1: return mejora_2[id_arma_selected];
			case 2: return mejora_3[id_arma_selected];
			case 3: return mejora_4[id_arma_selected];
			default: return 0;
		}
	}
}
