using UnityEngine;
using static MainScene;

// The "ServerMaps" scene as its scene file would build it: the list of the local missions with its row
// template and buttons, and the prefab of the window that creates a local mission.
public static class ServerMapsScene {
	public static void Register() {
		EngineHost.RegisterScene("ServerMaps", Build);
		EngineHost.RegisterPrefab("Prefabs/ui_create_level", CreateLevel);
	}

	static void Build() {
		GameObject root = new GameObject("ServerMapsRequest");
		Transform t = root.transform;
		ServerMapsRequest request = root.AddComponent<ServerMapsRequest>();
		request.scrollableArea = Child("scroll", t).AddComponent<tk2dUIScrollableArea>();
		request.content_list = Child("content", request.scrollableArea.transform).transform;

		tk2dUIItem row = Button("localmission", request.content_list, null, "select_this_mission");
		row.sendMessageTarget = row.gameObject;
		localmission_info info = row.gameObject.AddComponent<localmission_info>();
		info.myserverrequest = request;
		info.ui_description = Text("description", row.transform);
		info.ui_region = Text("region", row.transform);
		info.ui_difficult = Text("difficult", row.transform);
		info.ui_zombies = Text("zombies", row.transform);
		info.bgbt = Child("selected", row.transform);
		request.mission_template = row.gameObject;

		Button("btn_create", t, root, "open_create_ui");
		Button("btn_play", t, root, "play_local_mission");
		Button("btn_edit", t, root, "edit_local_mission");
		Button("btn_back", t, root, "go_back");
	}

	// The form of a new local mission: its name, mode and map (a padlock on each locked map) and the buttons.
	internal static GameObject CreateLevel() {
		GameObject ui = new GameObject("ui_create_level");
		Transform t = ui.transform;
		ui_create_level create = ui.AddComponent<ui_create_level>();
		create.levelname = "";
		create.textinput = Child("name", t).AddComponent<tk2dUITextInput>();
		create.textinput.sendMessageTarget = ui;
		create.textinput.SendMessageOnTextChangeMethodName = "update_levelname";
		create.mode_toggle = Toggle("modes", ui, "update_mode");
		create.map_toggle = Toggle("maps", ui, "update_map");
		create.colliders_button_maps = new Collider[DeadHunter.numero_regiones];
		create.candados = new GameObject[DeadHunter.numero_regiones];
		for (int i = 0; i < DeadHunter.numero_regiones; i++) {
			GameObject map = Child("map" + (i + 1), create.map_toggle.transform);
			create.colliders_button_maps[i] = map.AddComponent<BoxCollider>();
			create.candados[i] = Child("candado", map.transform);
		}
		create.btn_create = Button("btn_create", t, ui, "create_level").gameObject;
		create.bnt_create_sprite = create.btn_create.AddComponent<tk2dSlicedSprite>();
		create.btn_create.AddComponent<BoxCollider>();
		create.btn_share = Button("btn_share", t, ui, "share_level").gameObject;
		create.btn_save = Button("btn_save", t, ui, "save_level").gameObject;
		Button("btn_close", t, ui, "close_ui");
		return ui;
	}

	// A toggle group with nothing chosen yet.
	static tk2dUIToggleButtonGroup Toggle(string name, GameObject target, string message) {
		tk2dUIToggleButtonGroup group = Child(name, target.transform).AddComponent<tk2dUIToggleButtonGroup>();
		group.SelectedIndex = -1;
		group.sendMessageTarget = target;
		group.SendMessageOnChangeMethodName = message;
		return group;
	}
}
