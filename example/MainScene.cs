/*
 * Builds the "main" menu scene from code and registers it with EngineHost, along with the builders
 * of three prefabs. Each builder creates GameObjects, adds components, fills their inspector
 * fields and sets the message each button sends on click. Register has to run before the scene
 * loads, because Build and the prefab builders fetch the registered prefabs back through
 * Resources.Load using the same path strings. Child, Text and Button are shared through `using
 * static` by the other scene builders shown here: Child makes a named object, Text adds a Renderer
 * and a tk2dTextMesh to one, and Button adds a tk2dUIItem wired to a target and a message name.
 */
using System.Collections.Generic;
using UnityEngine;

// The "main" scene as its scene file would build it: the menu's objects, their inspector fields and
// the buttons' messages; and the prefabs it uses (those referenced from the inspector are built as
// assets through the prefab registry too). Its Child, Text and Button make the objects of every scene.
public static class MainScene {
	/// <summary>
	/// The three prefab paths registered here are the strings that Build and its helpers later pass
	/// to Resources.Load, so renaming a path means changing it in both places.
	/// </summary>
	public static void Register() {
		EngineHost.RegisterScene("main", Build);
		EngineHost.RegisterPrefab("Prefabs/ui_dailyreward", DailyReward);
		EngineHost.RegisterPrefab("Prefabs/MusicMenu", MusicMenu);
		EngineHost.RegisterPrefab("Prefabs/AppExit", AppExitPrefab);
	}

	static void Build() {
		GameObject camera = new GameObject("CameraMenu");
		camera.AddComponent<Camera>();
		// The camera sits at z -10, behind objects at z 0. A Unity camera looks along +z, so the
		// menu objects are in front of it.
		camera.transform.position = new Vector3(0, 0, -10);

		GameObject menuObject = new GameObject("MenuControl");
		Transform m = menuObject.transform;
		MenuControl menu = menuObject.AddComponent<MenuControl>();
		menu.arma_pos_ref = Child("arma_pos_ref", m).transform;
		menu.arma_pos_ref_Left = Child("arma_pos_ref_Left", m).transform;
		// The left and right weapon points sit at x -6 and x 6, on either side of the central
		// reference point, which stays at the origin.
		menu.arma_pos_ref_Left.position = new Vector3(-6, 0, 0);
		menu.arma_pos_ref_Right = Child("arma_pos_ref_Right", m).transform;
		menu.arma_pos_ref_Right.position = new Vector3(6, 0, 0);
		menu.default_ease = iTween.EaseType.linear;
		menu.ui_weapon_name = Text("weapon_name", m);
		menu.ui_power_value = Text("power_value", m);
		menu.ui_maxzoom_value = Text("maxzoom_value", m);
		menu.ui_stability_value = Text("stability_value", m);
		menu.ui_capacity_value = Text("capacity_value", m);
		menu.ui_infrared_value = Text("infrared_value", m);
		// Each key gets a SetLanguageText object whose text mesh is named after the lower-cased
		// key. For example, "ESTABILIDAD" gives a child called "estabilidad_label" under "label
		// ESTABILIDAD".
		foreach (string key in new[] { "POTENCIA", "ESTABILIDAD" }) {
			SetLanguageText label = Child("label " + key, m).AddComponent<SetLanguageText>();
			label.textKey = key;
			label.tk2dtext = Text(key.ToLower() + "_label", label.transform);
		}
		menu.texto_change = Child("capacity_label", m).AddComponent<changeTextconditional>();
		// The capacity label's text mesh is a child of the changeTextconditional object, and that
		// component's texto_to_change points at it.
		menu.texto_change.texto_to_change = Text("capacity_label_text", menu.texto_change.transform);
		menu.btn_firstweapon = Button("btn_firstweapon", m, menuObject, "show_firstweapon").gameObject;
		menu.btn_secondweapon = Button("btn_secondweapon", m, menuObject, "show_secondweapon").gameObject;
		Button("btn_play", m, menuObject, "load_next_scene");
		Button("btn_improve", m, menuObject, "load_mejora_scene");
		Button("btn_shop", m, menuObject, "load_shop_scene");
		Button("btn_options", m, menuObject, "open_options");
		// This returns whatever MusicMenu built through the prefab registry, so it depends on
		// Register having run first.
		menu.musicmenu_prefab = (GameObject)Resources.Load("Prefabs/MusicMenu");

		// The money and gold counters are created at the scene root, each with its text mesh on
		// the same object as its control component; only the money controller is kept on the menu.
		GameObject money = new GameObject("money");
		money.AddComponent<tk2dTextMesh>();
		menu.moneycontroller = money.AddComponent<moneycontrol>();
		GameObject gold = new GameObject("gold");
		gold.AddComponent<tk2dTextMesh>();
		gold.AddComponent<goldcontrol>();

		// The two arrays are parallel: index i pairs a counter name with the message its button
		// sends. For example, index 3 pairs "dogs" with "press_dog_icon". If shops were shorter
		// than consumables, the loop would throw IndexOutOfRangeException.
		string[] consumables = { "spankys", "hollow_bullets", "missiles", "dogs", "radarcells" };
		string[] shops = { "go_shop_spankys", "go_shop_bullets", "go_shop_missiles", "press_dog_icon", "go_shop_radarcells" };
		for (int i = 0; i < consumables.Length; i++) {
			// A null parent leaves each consumable button at the scene root.
			tk2dUIItem item = Button(consumables[i], null, menuObject, shops[i]);
			ui_consumibles counter = item.gameObject.AddComponent<ui_consumibles>();
			// Reflection sets the public bool field named after the consumable, so "missiles" sets
			// counter.missiles to true. If no public field has that name, GetField returns null
			// and the SetValue call throws.
			typeof(ui_consumibles).GetField(consumables[i]).SetValue(counter, true);
			counter.ui_value = Text(consumables[i] + "_value", item.transform);
		}

		// The options panel is built hidden, and its close button sends "open_options" to the
		// menu, the same message that btn_options sends.
		menu.ui_options = Options(menuObject);
		Configurator(camera, m);
		new GameObject("AppExitCreator").AddComponent<AppExitCreator>().AppExitPrefab = (GameObject)Resources.Load("Prefabs/AppExit");
		GameObject ui = new GameObject("UI");
		FacebookPanel(ui.transform);
		GooglePlayPanel(ui.transform);
		// The play and improve buttons that the menu's tutorial lets through while it holds the rest of the screen.
		Transform down = Child("ui_downcenter", ui.transform).transform;
		Button("button_fire", down, menuObject, "load_next_scene");
		Button("button_mejorarweapon", down, menuObject, "load_mejora_scene");
		// Shares the upgrade checker with the improve screen, which calls the same method.
		UpgradeDone();
	}

	// The timed upgrades' check and its window that tells of one done, shut until one is (the improve screen's too).
	internal static void UpgradeDone() {
		GameObject checker = new GameObject("CheckUpgradeWeapons");
		CheckUpgradeWeapons check = checker.AddComponent<CheckUpgradeWeapons>();
		// The done window is a child of the checker, and its close button sends "cerrar" to the
		// checker. It is deactivated only after it has been wired.
		check.uibtn = Child("ui_upgrade_done", checker.transform);
		Button("btn_close", check.uibtn.transform, checker, "cerrar");
		check.uibtn.SetActive(false);
	}

	// The friends' leaderboard: the login offer, a row template that the list is built from, the pop-up of
	// a selected friend, the new-friends reward and the invite block below the list.
	static void FacebookPanel(Transform parent) {
		GameObject root = Child("ui_FACEBOOK", parent);
		Transform r = root.transform;
		DHFacebook fb = root.AddComponent<DHFacebook>();
		// Makes DHFacebook start its own initialisation without needing the login button to be
		// pressed.
		fb.initOnStart = true;
		// Lists the scene file holds empty (the script reads them before it fills them).
		fb.players_obj = new List<GameObject>();
		fb.dog_received_requestids = new List<string>();
		fb.dog_received_friendsnames = new List<string>();
		fb.ui_container_login = Child("login", r);
		Button("btn_login", fb.ui_container_login.transform, root, "FacebookInit");
		fb.ui_container_login_gold = Child("reward", fb.ui_container_login.transform);
		fb.ui_login_gold_value = Text("gold_reward", fb.ui_container_login_gold.transform);
		fb.ui_login_dogs_value = Text("dogs_reward", fb.ui_container_login_gold.transform);
		// The reward texts are wired before the container is deactivated, so the fields still hold
		// the objects while they are hidden.
		fb.ui_container_login.SetActive(false); // NoConnection shows it to a player without publish permission
		fb.ui_container_login_noconection = Child("noconnection", r);
		fb.loading_player_obj = Child("loading", r);

		fb.ui_container_players = Child("players", r);
		Transform players = fb.ui_container_players.transform;
		fb.scrollableArea = Child("scroll", players).AddComponent<tk2dUIScrollableArea>();
		fb.content_list = Child("content", fb.scrollableArea.transform).transform;
		// The row template is created inside content_list, so the template itself sits in the
		// scrollable list.
		fb.player_template = PlayerRow(fb.content_list);
		// The invite block is a sibling of the row template under the same content transform.
		fb.more_friends_template = Child("more_friends", fb.content_list);
		Button("btn_invite", fb.more_friends_template.transform, root, "invitefriends");
		fb.ui_btn_getnewfriends_reward = Text("reward_value", fb.more_friends_template.transform);
		Button("btn_logout", players, root, "facebook_logout");

		fb.ui_panel_newfriends = Child("newfriends", r);
		fb.ui_panel_newfriends_reward = Text("reward_value", fb.ui_panel_newfriends.transform);
		Button("btn_accept", fb.ui_panel_newfriends.transform, root, "aceptar_reward_newfriends");

		// The selected friend's pop-up has three sub-panels: standard, received and requested. The
		// standard and requested panels each have their own send-dog button, which sends the same
		// message but is stored in separate fields (btn_send_dog1/countertext and
		// btn_send_dog2/countertext2).
		fb.ui_panel = Child("panel", r);
		Transform panel = fb.ui_panel.transform;
		fb.ui_panel_standard = Child("standard", panel);
		tk2dUIItem send = Button("btn_send_dog", fb.ui_panel_standard.transform, root, "senddog_toSelectedfriend");
		fb.btn_send_dog1 = send.gameObject.AddComponent<tk2dSlicedSprite>();
		fb.countertext = Text("text", send.transform);
		tk2dUIItem request = Button("btn_request_dog", fb.ui_panel_standard.transform, root, "requestdog");
		fb.btn_request_dog1 = request.gameObject.AddComponent<tk2dSlicedSprite>();
		fb.countertext_request = Text("text", request.transform);
		fb.ui_panel_received_dog = Child("received", panel);
		fb.ui_received_title = Text("title", fb.ui_panel_received_dog.transform);
		Button("btn_get_dogs", fb.ui_panel_received_dog.transform, root, "getDogsFromRequests");
		fb.ui_panel_requested_dog = Child("requested", panel);
		fb.ui_requested_title = Text("title", fb.ui_panel_requested_dog.transform);
		// Reuses the send variable for the requested panel's button after the standard one has
		// been stored.
		send = Button("btn_send_dog", fb.ui_panel_requested_dog.transform, root, "senddog_toSelectedfriend");
		fb.btn_send_dog2 = send.gameObject.AddComponent<tk2dSlicedSprite>();
		fb.countertext2 = Text("text", send.transform);
		Button("btn_close", panel, root, "de_selected_player");
	}

	// A leaderboard row: pressing it selects (or deselects) that friend.
	static GameObject PlayerRow(Transform parent) {
		// The target has to be the row itself, but the row only exists once Button returns. So it
		// is created with a null target, and the target is set on the next line.
		tk2dUIItem row = Button("player_template", parent, null, "select_this_player");
		row.sendMessageTarget = row.gameObject;
		fb_player_info info = row.gameObject.AddComponent<fb_player_info>();
		info.ui_pos = Text("pos", row.transform);
		info.ui_name = Text("name", row.transform);
		info.ui_score = Text("score", row.transform);
		info.bubble_received_dog = Child("bubble_received_dog", row.transform);
		info.bubble_request_dog = Child("bubble_request_dog", row.transform);
		info.bgbt = Child("selected", row.transform);
		info.plus = Child("plus", row.transform);
		return row.gameObject;
	}

	// Google Play: the sign-in button (its sprite by language), the player's name and kills, the boards.
	static void GooglePlayPanel(Transform parent) {
		GameObject root = Child("ui_GOOGLEPLAY", parent);
		DHGamecenter gp = root.AddComponent<DHGamecenter>();
		gp.icon_gamecenter = Child("icon", root.transform);
		tk2dUIItem login = Button("btn_login", root.transform, root, "ConnectGoogle");
		gp.login_googleplay_obj = login.gameObject;
		gp.login_googleplay_sprite = login.gameObject.AddComponent<tk2dSprite>();
		// The sprite and its collection live on the login button. The collection's two names sit
		// at indices 0 and 1.
		gp.login_googleplay_sprite.Collection = login.gameObject.AddComponent<tk2dSpriteCollectionData>();
		gp.login_googleplay_sprite.Collection.spriteNames = new[] { "gsignin_en", "gsignin_es" };
		gp.achievement_button = Button("btn_achievements", root.transform, root, "goAchievement").gameObject;
		gp.leaderboard_button = Button("btn_leaderboard", root.transform, root, "goLeaderboard").gameObject;
		gp.googleplayservices_obj = Child("player", root.transform);
		gp.name_text = Text("name", gp.googleplayservices_obj.transform);
		gp.score_text = Text("score", gp.googleplayservices_obj.transform);
	}

	/// <summary>
	/// Builds the options panel: five on/off toggles, a sensitivity control and a close button. The
	/// panel is returned inactive.
	/// </summary>
	static GameObject Options(GameObject menuObject) {
		GameObject options = new GameObject("ui_options");
		Transform o = options.transform;
		foreach (string setting in new[] { "music", "soundfx", "notifications", "shadows", "invertireje" }) {
			tk2dUIItem item = Button("btn_" + setting, o, null, "change_value");
			// Each toggle sends "change_value" to its own object, where its button_onoff component
			// is.
			item.sendMessageTarget = item.gameObject;
			button_onoff toggle = item.gameObject.AddComponent<button_onoff>();
			// Sets the button_onoff bool field named after the setting, for example toggle.shadows
			// = true. A name with no matching public field makes this throw.
			typeof(button_onoff).GetField(setting).SetValue(toggle, true);
			toggle.ui_ok = Child("ok", item.transform);
			toggle.ui_nook = Child("nook", item.transform);
		}
		ui_sensiblidad_desp sensitivity = Child("sensitivity", o).AddComponent<ui_sensiblidad_desp>();
		sensitivity.sensibilidad_container = Child("bars", sensitivity.transform).transform;
		// The ten bar renderers are kept only as children of sensibilidad_container, which is the
		// field the sensitivity component receives.
		for (int i = 0; i < 10; i++) Child("bar" + i, sensitivity.sensibilidad_container).AddComponent<Renderer>();
		Button("btn_more", sensitivity.transform, sensitivity.gameObject, "aumenta_sensibilidad");
		Button("btn_less", sensitivity.transform, sensitivity.gameObject, "reduce_sensiblidad");
		Button("btn_close", o, menuObject, "open_options");
		options.SetActive(false);
		return options;
	}

	// The screen that places the in-game controls: each is put where AdjustPos reads it and saved where it is dropped.
	static void Configurator(GameObject menuCamera, Transform m) {
		GameObject config = Child("UICONFIGURATOR", m);
		// The configurator gets its own UI camera and a reference to the menu camera in othercam.
		// The whole object is deactivated at the end.
		UICONFIGURATOR configurator = config.AddComponent<UICONFIGURATOR>();
		configurator.othercam = menuCamera;
		Camera camera = Child("CameraUI", config.transform).AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		// The index decides the alignment: index 0 ("btn_fire") is DownRight and every later one
		// is DownLeft. Each name is used as both AdjustPos.UINamePos and UIDragPosition.ui_name,
		// so the two components share the same key.
		string[] controls = { "btn_fire", "btn_zoom" };
		configurator.uis = new UIDragPosition[controls.Length];
		for (int i = 0; i < controls.Length; i++) {
			GameObject control = Child(controls[i], config.transform);
			AdjustPos adjust = control.AddComponent<AdjustPos>();
			adjust.UINamePos = controls[i];
			adjust.CameraUI = camera;
			adjust.align = i == 0 ? AlignPos.DownRight : AlignPos.DownLeft;
			configurator.uis[i] = control.AddComponent<UIDragPosition>();
			configurator.uis[i].ui_name = controls[i];
			configurator.uis[i].CameraUI = camera;
		}
		Button("btn_reset", config.transform, config, "reset_positions");
		Button("btn_close", config.transform, config, "close");
		config.SetActive(false);
	}

	static GameObject DailyReward() {
		GameObject root = new GameObject("ui_dailyreward");
		dailyreward reward = root.AddComponent<dailyreward>();
		string[] kinds = { "money", "gold", "spanky", "hollowbullet", "radar", "dogs" };
		// Each inner array is also assigned to a dailyreward field, so filling icons[k][i] fills
		// that field. For example, k = 2, i = 0 stores day1's "spanky_icon" in
		// reward.spanky_icons[0]. The order of kinds must match the order of these arrays.
		GameObject[][] icons = { reward.money_icons = new GameObject[4], reward.gold_icons = new GameObject[4],
			reward.spanky_icons = new GameObject[4], reward.hollowbullet_icons = new GameObject[4],
			reward.radar_icons = new GameObject[4], reward.dogs_icons = new GameObject[4] };
		reward.reward_values = new tk2dTextMesh[4];
		for (int i = 0; i < 4; i++) {
			// The days are named day1 to day4, while their array indices run from 0 to 3.
			Transform day = Child("day" + (i + 1), root.transform).transform;
			reward.reward_values[i] = Text("day" + (i + 1) + "_value", day);
			for (int k = 0; k < kinds.Length; k++) icons[k][i] = Child(kinds[k] + "_icon", day);
		}
		Button("btn_get", root.transform, root, "getReward");
		return root;
	}

	static GameObject MusicMenu() {
		GameObject music = new GameObject("MusicMenu");
		music.AddComponent<AudioSource>();
		// The music control gets one clip, named "menu", created in place.
		music.AddComponent<MusicControl>().clips = new[] { new AudioClip { name = "menu" } };
		music.AddComponent<MusicVolume>();
		return music;
	}

	// The object that lives through every scene: notifications on leaving the app and the back button.
	static GameObject AppExitPrefab() {
		GameObject exit = new GameObject("AppExit");
		exit.AddComponent<AppExit>();
		exit.AddComponent<AndroidTouchButtons>();
		return exit;
	}

	/// <summary>
	/// A null parent leaves the object at the scene root. Setting transform.parent keeps the
	/// object's world position.
	/// </summary>
	internal static GameObject Child(string name, Transform parent) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	internal static tk2dTextMesh Text(string name, Transform parent) {
		GameObject go = Child(name, parent);
		// Adds a Renderer before the tk2dTextMesh on the same object.
		go.AddComponent<Renderer>();
		return go.AddComponent<tk2dTextMesh>();
	}

	/// <summary>
	/// The target may be null here; PlayerRow and Options set it on the returned item afterwards.
	/// The item is returned so callers can add components to its object.
	/// </summary>
	internal static tk2dUIItem Button(string name, Transform parent, GameObject target, string message) {
		tk2dUIItem item = Child(name, parent).AddComponent<tk2dUIItem>();
		item.sendMessageTarget = target;
		item.SendMessageOnClickMethodName = message;
		return item;
	}
}
