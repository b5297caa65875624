using UnityEngine;
using static MainScene;

// The "improveweapon" scene (the upgrades of the selected weapon) as its scene file would build it; its
// prefabs, the upper menu and the store window, are ShopScene's.
public static class ImproveScene {
	public static void Register() {
		EngineHost.RegisterScene("improveweapon", Build);
		EngineHost.RegisterPrefab("Prefabs/UIUpperMenu", MissionsScene.UpperMenu);
		EngineHost.RegisterPrefab("Prefabs/ui_iap", ShopScene.Store);
	}

	static void Build() {
		GameObject improveObject = new GameObject("MejoraArmaMenuControl");
		Transform m = improveObject.transform;
		MejoraArmaMenuControl improve = improveObject.AddComponent<MejoraArmaMenuControl>();
		improve.default_ease = iTween.EaseType.linear;
		improve.uiuppermenu_prefab = (GameObject)Resources.Load("Prefabs/UIUpperMenu");
		improve.ui_iap_prefab = (GameObject)Resources.Load("Prefabs/ui_iap");
		improve.arma_pos_ref = Child("arma_pos_ref", m).transform;
		improve.ui_weapon_name = Text("weapon_name", m);
		improve.ui_power_value = Text("power_value", m);
		improve.ui_maxzoom_value = Text("maxzoom_value", m);
		improve.ui_stability_value = Text("stability_value", m);
		improve.ui_capacity_value = Text("capacity_value", m);
		improve.ui_max_power_value = Text("max_power_value", m);
		improve.ui_max_zoom_value = Text("max_zoom_value", m);
		improve.ui_max_stability_value = Text("max_stability_value", m);
		improve.ui_max_capacity_value = Text("max_capacity_value", m);
		improve.texto_change = Child("capacity_label", m).AddComponent<changeTextconditional>();
		improve.texto_change.texto_to_change = Text("capacity_label_text", improve.texto_change.transform);
		Button("btn_back", m, improveObject, "load_main_scene");

		// Each stat: its bar, its upgrade panel (the button with its price) and its wait panel (the time
		// left and the button that finishes it at once for its gold price).
		string[] stats = { "power", "stability", "zoom", "capacity" };
		GameObject[] panels = new GameObject[4], waits = new GameObject[4];
		ProgressBar[] bars = new ProgressBar[4];
		tk2dTextMesh[] prices = new tk2dTextMesh[4], times = new tk2dTextMesh[4], golds = new tk2dTextMesh[4];
		for (int i = 0; i < stats.Length; i++) {
			Transform stat = Child(stats[i], m).transform;
			bars[i] = Bar(stat);
			panels[i] = Child("upgrade", stat);
			tk2dUIItem upgrade = Button("btn_upgrade", panels[i].transform, improveObject, "upgrade_" + stats[i]);
			prices[i] = Text("price", upgrade.transform);
			waits[i] = Child("wait", stat);
			times[i] = Text("time_left", waits[i].transform);
			tk2dUIItem now = Button("btn_now", waits[i].transform, improveObject, "upgrade_" + stats[i] + "_now");
			golds[i] = Text("gold_price", now.transform);
		}
		improve.ui_bar_power = bars[0]; improve.ui_bar_stability = bars[1];
		improve.ui_bar_zoom = bars[2]; improve.ui_bar_capacity = bars[3];
		improve.ui_power = panels[0]; improve.ui_stability = panels[1];
		improve.ui_zoom = panels[2]; improve.ui_capacity = panels[3];
		improve.ui_wait_power = waits[0]; improve.ui_wait_stability = waits[1];
		improve.ui_wait_zoom = waits[2]; improve.ui_wait_capacity = waits[3];
		improve.bt_upgrade_power = prices[0]; improve.bt_upgrade_stability = prices[1];
		improve.bt_upgrade_zoom = prices[2]; improve.bt_upgrade_capacity = prices[3];
		improve.txttime_power = times[0]; improve.txttime_stability = times[1];
		improve.txttime_zoom = times[2]; improve.txttime_capacity = times[3];
		improve.txtcountergold_power = golds[0]; improve.txtcountergold_stability = golds[1];
		improve.txtcountergold_zoom = golds[2]; improve.txtcountergold_capacity = golds[3];

		UpgradeDone();
	}

	// A bar of one box for each upgrade level from 0 to the top, and its yellow boxes up to the mission's need.
	static ProgressBar Bar(Transform stat) {
		ProgressBar bar = Child("bar", stat).AddComponent<ProgressBar>();
		bar.boxes = new Renderer[DeadHunter.num_max_status + 1];
		bar.boxes_yellow = new Renderer[DeadHunter.num_max_status + 1];
		for (int i = 0; i < bar.boxes.Length; i++) {
			bar.boxes[i] = Child("box" + i, bar.transform).AddComponent<Renderer>();
			bar.boxes_yellow[i] = Child("yellow" + i, bar.transform).AddComponent<Renderer>();
			bar.boxes_yellow[i].enabled = false;
		}
		return bar;
	}
}
