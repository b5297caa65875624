using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The timed weapon upgrades in progress. MejoraArmaMenuControl saves each one as
/// "future_weapon_&lt;id&gt;_&lt;stat&gt;_timestamp" (when it is ready, in seconds since 1970) and
/// "_futurestatus" (the level it reaches); the three lists hold them, one upgrade per position. When an
/// upgrade's time has come, also while the game was closed, its level is saved where Weapon reads it
/// ("status_weapon_&lt;id&gt;_&lt;stat&gt;"), its keys and its reminder go, and uibtn, the window that
/// tells of it, opens. The improve screen's wait panels show the time left.
/// </summary>
public class CheckUpgradeWeapons : MonoBehaviour {
	public GameObject uibtn;
	public List<int> weapon_future_status = new List<int>();
	public List<int> weapon_id = new List<int>();
	public List<string> weapon_mejora = new List<string>();
	private static readonly string[] mejoras = { "power", "stability", "zoom", "capacity" };
	private MejoraArmaMenuControl screen;
	private MenuControl menu;

	// Runs before the improve screen's Start, which reads the lists; the first Update saves the due ones.
	void Awake() {
		updateCheckings();
	}

	// Again once the menu's Start has loaded the weapons, on the game's first scene.
	void Start() {
		screen = FindObjectOfType<MejoraArmaMenuControl>();
		menu = FindObjectOfType<MenuControl>();
		updateCheckings();
	}

	void Update() {
		if (finish_due())
			redraw();
		show_time_left();
	}

	public void updateCheckings() {
		weapon_id.Clear();
		weapon_mejora.Clear();
		weapon_future_status.Clear();
		for (int id = 0; id < Weapon.id_arma.Count; id++) {
			foreach (string mejora in mejoras) {
				if (SaveLoadData.exist(key(id, mejora) + "_futurestatus")) {
					weapon_id.Add(id);
					weapon_mejora.Add(mejora);
					weapon_future_status.Add(SaveLoadData.loadInt(key(id, mejora) + "_futurestatus", 0));
				}
			}
		}
	}

	public void upgrade_now(int id, string mejora) {
		save_level(id, mejora);
		updateCheckings();
		redraw();
	}

	void cerrar() {
		uibtn.SetActive(false);
		DeadHunter.is_ui_window_opened = false;
	}

	static string key(int id, string mejora) { return "future_weapon_" + id + "_" + mejora; }

	int time_left(int i) {
		long now = ConvertTime.convert_seconds(DateTime.Now);
		return (int)(SaveLoadData.loadInt(key(weapon_id[i], weapon_mejora[i]) + "_timestamp", 0) - now);
	}

	// Saves the upgrades whose time has come; tells whether there were any.
	bool finish_due() {
		bool finished = false;
		for (int i = 0; i < weapon_id.Count; i++) {
			if (time_left(i) <= 0) {
				save_level(weapon_id[i], weapon_mejora[i]);
				finished = true;
			}
		}
		if (finished)
			updateCheckings();
		return finished;
	}

	void save_level(int id, string mejora) {
		int level = SaveLoadData.loadInt(key(id, mejora) + "_futurestatus", 0);
		SaveLoadData.saveInt("status_weapon_" + id + "_" + mejora, level, false);
		SaveLoadData.deleteKey(key(id, mejora) + "_timestamp", false);
		SaveLoadData.deleteKey(key(id, mejora) + "_futurestatus", true);
		// The reminder that add_future_update scheduled is no longer due.
		int n = DeadHunter.notif_id.IndexOf(Weapon.arma_name[id] + mejora);
		if (n >= 0) {
			DeadHunter.notif_id.RemoveAt(n);
			DeadHunter.notif_upgrade_weapon.RemoveAt(n);
			DeadHunter.notif_upgrade_mejoraname.RemoveAt(n);
			DeadHunter.notif_upgrade_mejoraarmaname.RemoveAt(n);
		}
		uibtn.SetActive(true);
		DeadHunter.is_ui_window_opened = true;
	}

	void redraw() {
		if (screen) {
			screen.update_show_hide_buttons();
			screen.updateWeaponTexts();
		}
		if (menu)
			menu.updateWeaponTexts();
	}

	// The time left of the selected weapon's upgrades, on the improve screen's wait panels.
	void show_time_left() {
		if (!screen)
			return;
		for (int i = 0; i < weapon_id.Count; i++) {
			if (weapon_id[i] != Weapon.id_arma_selected)
				continue;
			tk2dTextMesh text = screen.txttime_capacity;
			if (weapon_mejora[i] == "power")
				text = screen.txttime_power;
			else if (weapon_mejora[i] == "stability")
				text = screen.txttime_stability;
			else if (weapon_mejora[i] == "zoom")
				text = screen.txttime_zoom;
			text.text = TimeSpan.FromSeconds(time_left(i)).ToString();
			text.Commit();
		}
	}
}
