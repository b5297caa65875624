/*
 * Builds the four room scenes and the prefabs they load by registering builder methods with
 * EngineHost. Build lays out the ground, twenty-four spawn points and the vehicles, then the
 * player object with its AutoFireCS, HUD and result window, the people spawner, the briefing, the
 * power-ups and, when an editor mode is on, the editor. Several steps find objects that earlier
 * steps made, by name or through fields, so Hud must run before PowerUps and before the CameraGUI
 * lookup, and Briefing must run before PowerUps. The paths that Build passes to Resources.Load are
 * among those that Register maps to builders here.
 */
using System.Collections.Generic;
using UnityEngine;
using static MainScene;

// The room scenes ("room", "room2", "room3", "room4", one a map) as their scene files would build them:
// a street with its spawn points (the mission file numbers them 0 to 23), the player's spawns, the
// player and its cameras with the HUD, the briefing, the result window, a car, a truck and a boat that
// carry people; and the prefabs they use: the person with its body parts (layer 13), the shot's trail
// and blood, the upper menu of the result window.
public static class RoomScene {
	/// <summary>
	/// suelo is the ground's layer and the only layer in the dog's and the person's onlyRaycast
	/// masks; cuerpo is given to each body part that has a collider. Both are in the shot mask set
	/// in Build.
	/// </summary>
	const int suelo = 9, cuerpo = 13;
	// The layer the tutorial's rays find people on (a capsule round each).
	const int personaje = 8;

	/// <summary>
	/// All four room names map to the same Build, so every room gets the same layout.
	/// </summary>
	public static void Register() {
		foreach (string room in new[] { "room", "room2", "room3", "room4" })
			EngineHost.RegisterScene(room, Build);
		EngineHost.RegisterPrefab("Prefabs/person", Person);
		EngineHost.RegisterPrefab("Prefabs/bullettrail", BulletTrail);
		EngineHost.RegisterPrefab("Prefabs/sangre", Blood);
		EngineHost.RegisterPrefab("Prefabs/UIUpperMenu", MissionsScene.UpperMenu);
		// This prefab is an empty, named object with no components.
		EngineHost.RegisterPrefab("Prefabs/ui_arma_cedida", () => new GameObject("ui_arma_cedida"));
		EngineHost.RegisterPrefab("Prefabs/boxhelp_ui", BoxWindow);
		EngineHost.RegisterPrefab("Prefabs/dog", Dog);
		EngineHost.RegisterPrefab("Prefabs/misil", Blast);
	}

	/// <summary>
	/// The order of the calls below matters: later steps read fields and names that earlier steps
	/// set.
	/// </summary>
	static void Build() {
		GameObject ground = new GameObject("ground");
		ground.layer = suelo;
		BoxCollider groundCollider = ground.AddComponent<BoxCollider>();
		// A centre of -0.5 with a height of 1 puts the top face at y 0, so objects placed at y 0
		// rest on it; it spans -100 to 100 on x and z.
		groundCollider.center = new Vector3(0, -0.5f, 0);
		groundCollider.size = new Vector3(200, 1, 200);

		// Spawn points 0-11 on the near side of the street, 12-23 on the far side.
		Transform[] spawns = new Transform[24];
		Transform spawnRoot = new GameObject("spawnpoints").transform;
		for (int i = 0; i < spawns.Length; i++) {
			spawns[i] = Child("spawn" + i, spawnRoot).transform;
			// x steps by 2 within each row of twelve and z picks the row: spawn 13 gets x 13 % 12
			// * 2 = 2 and z -26, and spawn 11 gets x 22 and z -20.
			spawns[i].position = new Vector3(i % 12 * 2, 0, i < 12 ? -20 : -26);
			spawns[i].gameObject.AddComponent<drawgizmo>();
		}
		// This comes after the loop because the truck and the boat take the positions of spawns 11
		// and 23.
		Vehicles(spawns);

		// The name is part of the path that Build later passes to GameObject.Find, so renaming
		// this object breaks that lookup. FingerManager and the prefab share the one AutoFireCS.
		GameObject prefab = new GameObject("PlayerAndCamerasPrefab");
		AutoFireCS autofire = prefab.AddComponent<AutoFireCS>();
		prefab.AddComponent<FingerManager>().myautofire = autofire;
		autofire.player = Child("Player", prefab.transform).transform;
		GameObject cameraPlayer = Child("CameraPlayer", autofire.player);
		autofire.cameraplayer = cameraPlayer.AddComponent<Camera>();
		autofire.mytransform = cameraPlayer.transform;
		autofire.spawnplayervalues = new SpawnPlayerValues[3];
		for (int i = 0; i < 3; i++) {
			GameObject spawn = new GameObject("spawnplayer" + i);
			// The three player spawns are scene-root objects at x 5, 11 and 17, y 4, z 0; they are
			// not children of the player object.
			spawn.transform.position = new Vector3(5 + 6 * i, 4, 0);
			autofire.spawnplayervalues[i] = spawn.AddComponent<SpawnPlayerValues>();
		}
		// Bits 0, 9 and 13 give 1 + 512 + 8192 = 8705. Layer 8, where each person's capsule sits,
		// is left out of this mask, while the part colliders on layer 13 are in it.
		autofire.capas_disparo = (1 << 0) | (1 << suelo) | (1 << cuerpo);
		autofire.allow_swap_weapon = true;
		autofire.bullettrail_prefab = (GameObject)Resources.Load("Prefabs/bullettrail");
		autofire.sangre_prefab = (GameObject)Resources.Load("Prefabs/sangre");
		// Hud creates CameraGUI, the HUD's texts and the two hidden power-up panels; PowerUps and
		// the Find below depend on them.
		Hud(prefab, autofire);
		// Result returns its window already inactive.
		autofire.ui_resultado = Result();

		createmutantes mutantes = new GameObject("createmutantes").AddComponent<createmutantes>();
		mutantes.person_prefab = (GameObject)Resources.Load("Prefabs/person");
		mutantes.spawnpoints = spawns;
		// The parent is inactive, so the warning template under it stays hidden while the copies
		// taken from it keep their own state.
		GameObject templates = new GameObject("templates");
		templates.SetActive(false);
		warning warning = Child("warning", templates.transform).AddComponent<warning>();
		warning.transform.localPosition = new Vector3(0, 2.3f, 0);
		warning.alert = Child("alert", warning.transform).AddComponent<tk2dSprite>();
		warning.alert.gameObject.AddComponent<Renderer>();
		mutantes.warning_template = warning.gameObject;
		// GameObject.Find only finds active objects by this path, so the player object and
		// CameraGUI must be active and keep these names at this point.
		Transform gui = GameObject.Find("PlayerAndCamerasPrefab/CameraGUI").transform;
		mutantes.warning_orientation_template = Child("warning_orientation", gui);
		// Each orientation template is hidden right after it is created under the HUD camera.
		mutantes.warning_orientation_template.SetActive(false);
		mutantes.warning_orientation_w_template = Child("warning_orientation_w", gui);
		mutantes.warning_orientation_w_template.SetActive(false);

		// This must run before PowerUps, whose CameraPath finds "UIGameInitial" and its
		// "camerarender" child by name.
		Briefing();
		PowerUps(prefab, autofire, spawns);
		// The editor is built only when one of the two editor flags is on.
		if (DeadHunter.MODE_LEVEL_EDITOR || DeadHunter.MODE_LEVEL_LOCAL_EDITOR) EditorRoom.Build();
		new GameObject("AppExitCreator").AddComponent<AppExitCreator>().AppExitPrefab = (GameObject)Resources.Load("Prefabs/AppExit");
	}

	// Power-ups, secret boxes and cameras: the extras' buttons with their counters, the move arrows and the
	// zoom slider, the power-up question and the offer, the radar window, the dog's place, two secret boxes,
	// the bullet camera of spawn 2, the intro camera path, the Facebook pop-up; and the inspector values
	// of AutoFireCS that go with them.
	static void PowerUps(GameObject prefab, AutoFireCS autofire, Transform[] spawns) {
		autofire.allow_spankys = true;
		autofire.allow_hollows = true;
		autofire.allow_dogs = true;
		autofire.allow_radar = true;
		autofire.open_question_powerups = true;
		// Transform.Find looks at direct children only; Hud placed CameraGUI directly under the
		// player object.
		Transform gui = prefab.transform.Find("CameraGUI");
		Transform extras = Child("btn_extras", gui).transform;
		// Each counter text is a child of its own button, since Button returns the tk2dUIItem
		// whose transform becomes the parent.
		autofire.ui_spankys_valor = Text("value", Button("btn_slowmotion", extras, prefab, "press_spankys").transform);
		autofire.ui_hollows_valor = Text("value", Button("btn_bullethollow", extras, prefab, "press_hollows").transform);
		autofire.ui_dogs_valor = Text("value", Button("btn_dogs", extras, prefab, "press_dogs").transform);
		autofire.ui_radar_valor = Text("value", Button("btn_radar", extras, prefab, "press_radar").transform);
		Button("btn_left", gui, prefab, "move_left");
		Button("btn_right", gui, prefab, "move_right");
		Button("btn_slider", gui, prefab, "zoom_slider");
		// Both panels were created and hidden in Hud, so these buttons are built inside hidden
		// parents. Both "btn_no" buttons send the same message to the player object.
		Button("btn_si", autofire.ui_aceptar_powerup.transform, prefab, "aceptar_powerup");
		Button("btn_no", autofire.ui_aceptar_powerup.transform, prefab, "no_activate_powerup");
		Button("btn_comprar", autofire.ui_comprar_mas.transform, prefab, "comprar_mas");
		Button("btn_no", autofire.ui_comprar_mas.transform, prefab, "no_activate_powerup");
		autofire.ui_iap_prefab = (GameObject)Resources.Load("Prefabs/ui_iap");
		autofire.misil_prefab = (GameObject)Resources.Load("Prefabs/misil");
		autofire.dog_prefab = (GameObject)Resources.Load("Prefabs/dog");
		autofire.dog_initialpos = new GameObject("dog_place").transform;
		autofire.dog_initialpos.position = new Vector3(5, 0, -10);
		autofire.radar = Radar(gui);
		// The pop-up is built at the scene root and hidden until AutoFireCS shows it.
		autofire.ui_facebook_ingame = FacebookInGamePopup.Build();
		autofire.ui_facebook_ingame.SetActive(false);

		// The window prefab is loaded once and shared by both boxes.
		GameObject boxWindow = (GameObject)Resources.Load("Prefabs/boxhelp_ui");
		string[] boxes = { "secretbox", "secretbox2" };
		// places lines up with boxes by index: secretbox goes to x -6 and secretbox2 to x 26, both
		// at y 0.5 and z -12.
		Vector3[] places = { new Vector3(-6, 0.5f, -12), new Vector3(26, 0.5f, -12) };
		for (int i = 0; i < boxes.Length; i++) {
			GameObject box = new GameObject(boxes[i]);
			box.transform.position = places[i];
			box.AddComponent<BoxCollider>();
			box.AddComponent<Rigidbody>();
			boxhelp help = box.AddComponent<boxhelp>();
			help.boxhelp_ui_prefab = boxWindow;
			help.particles = Child("particles", box.transform);
		}

		TriggerBulletCam bulletcam = new GameObject("TriggerBulletCam").AddComponent<TriggerBulletCam>();
		// Spawn 2 is the one spawn listed, and BulletCam2 is the one camera listed beside it.
		bulletcam.spawns_with_camera = new List<int> { 2 };
		Camera camera = Child("BulletCam2", bulletcam.transform).AddComponent<Camera>();
		// The camera starts disabled and only renders once enabled.
		camera.enabled = false;
		bulletcam.camref = new List<Camera> { camera };
		autofire.bulletcam = bulletcam;
		// CameraPath expects the briefing's objects to be present already.
		CameraPath();
	}

	// The radar: the player's mark with the people's and boxes' mark templates (they blink), and the map
	// of each region under it.
	static RadarControl Radar(Transform gui) {
		GameObject window = Child("ui_radar", gui);
		RadarControl radar = window.AddComponent<RadarControl>();
		radar.tr_player_mark = Child("player_mark", window.transform).transform;
		// The three mark templates are children of the player mark, so they move with it.
		radar.zombie_mark_template = Mark("zombie_mark", radar.tr_player_mark);
		radar.human_mark_template = Mark("human_mark", radar.tr_player_mark);
		radar.caja_mark_template = Mark("caja_mark", radar.tr_player_mark);
		radar.tr_map = Child("map", window.transform);
		GameObject[] maps = new GameObject[4];
		for (int i = 0; i < maps.Length; i++) {
			// Names run from map1 to map4 through i + 1, and each map starts hidden.
			maps[i] = Child("map" + (i + 1), radar.tr_map.transform);
			maps[i].SetActive(false);
		}
		radar.map1 = maps[0];
		radar.map2 = maps[1];
		radar.map3 = maps[2];
		radar.map4 = maps[3];
		// The whole radar window starts hidden after its children are set up.
		window.SetActive(false);
		return radar;
	}

	/// <summary>
	/// A radar mark: a child with a Renderer and a tk2dRadar.
	/// </summary>
	static GameObject Mark(string name, Transform parent) {
		GameObject mark = Child(name, parent);
		mark.AddComponent<Renderer>();
		mark.AddComponent<tk2dRadar>();
		return mark;
	}

	// The intro camera path over a zombie's way: six points that ZombieCamPath moves (or deletes), played
	// on the briefing's zombie camera, part of the briefing; the zombie and human layer templates beside it.
	static void CameraPath() {
		// The path is built under the briefing root, which Briefing must have created.
		GameObject root = Child("ZombieCamPath", GameObject.Find("UIGameInitial").transform);
		CameraPathBezier path = root.AddComponent<CameraPathBezier>();
		for (int i = 0; i < 6; i++) {
			// Points run from (0, 1, 0) to (0, 1, 5); rotations gets one null entry per point so
			// the two lists keep the same length.
			path.points.Add(new Vector3(0, 1, i));
			path.rotations.Add(null);
		}
		CameraPathBezierAnimator animator = root.AddComponent<CameraPathBezierAnimator>();
		animator.bezier = path;
		// The animator moves the briefing's camerarender transform, the parent of CameraZombie.
		animator.animationTarget = GameObject.Find("UIGameInitial/camerarender").transform;
		ZombieCamPath campath = root.AddComponent<ZombieCamPath>();
		campath.camerapath = path;
		campath.cameranimator = animator;
		campath.ZombieCamTransform = animator.animationTarget;
		Transform layers = Child("layers", root.transform).transform;
		campath.zombie_layer_template = Child("zombie_layer", layers);
		campath.human_layer_template = Child("human_layer", layers);
	}

	// The window of a shot secret box: the box turning, open and close, then the prize's icon and value.
	static GameObject BoxWindow() {
		GameObject root = new GameObject("boxhelp_ui");
		Transform r = root.transform;
		boxhelp_ui window = root.AddComponent<boxhelp_ui>();
		window.secret_box = Child("secret_box", r);
		window.title_text = Text("title", r);
		window.mensaje_text = Text("mensaje", r);
		window.valor_text = Text("valor", r);
		window.btn_open = Button("btn_open", r, root, "open_box").gameObject;
		// The close and OK buttons both send the same close message.
		window.btn_close = Button("btn_close", r, root, "close_box").gameObject;
		window.btn_ok = Button("btn_ok", r, root, "close_box").gameObject;
		window.icon_money = Child("icon_money", r);
		window.icon_gold = Child("icon_gold", r);
		window.icon_spankys = Child("icon_spankys", r);
		window.icon_hollowbullets = Child("icon_hollowbullets", r);
		return root;
	}

	// The dog: its run, bite and idle clips, the collider it bites with, the point it finds the ground from.
	static GameObject Dog() {
		GameObject dog = new GameObject("dog");
		dogControl control = dog.AddComponent<dogControl>();
		control.doganimation = dog.AddComponent<Animation>();
		foreach (string clip in new[] { "run", "bite", "idle" })
			control.doganimation.AddClip(new AnimationClip { name = clip }, clip);
		control.dogcollider = dog.AddComponent<SphereCollider>();
		control.dogcollider.isTrigger = true;
		control.dogcollider.radius = 0.4f;
		// With the mask 1 << 9 = 512, only the ground's layer is in it.
		control.onlyRaycast = 1 << suelo;
		// The ray point is the dog's own transform, not a separate child.
		control.dog_raycast = dog.transform;
		return dog;
	}

	// The missile's blast: a trigger sphere that MisilTrigger grows, its wave particles; gone after a while.
	static GameObject Blast() {
		GameObject blast = new GameObject("misil");
		MisilTrigger trigger = blast.AddComponent<MisilTrigger>();
		trigger.col = blast.AddComponent<SphereCollider>();
		trigger.col.isTrigger = true;
		// The sphere starts at radius 0.1.
		trigger.col.radius = 0.1f;
		trigger.ondasystem = new[] { Child("onda", blast.transform).AddComponent<ParticleSystem>() };
		trigger.ondasystem[0].startSize = 1;
		// The blast removes itself after 3 seconds.
		blast.AddComponent<AutoDestruction>().timetodestroy = 3;
		return blast;
	}

	// A parked car (its lights blink when shot), a truck whose trigger carries the people on its spawn
	// (11), and a boat whose trigger carries those on its spawn (23); the engine's animation moves them.
	static void Vehicles(Transform[] spawns) {
		GameObject car = new GameObject("car");
		// The car stands at x 9 between the two spawn rows at z -20 and -26.
		car.transform.position = new Vector3(9, 0, -23);
		BoxCollider body = car.AddComponent<BoxCollider>();
		// A centre of 0.75 with a height of 1.5 puts the box's bottom at the car's origin, on the
		// ground's top.
		body.center = new Vector3(0, 0.75f, 0);
		body.size = new Vector3(2, 1.5f, 4);
		car.AddComponent<AudioSource>();
		car.AddComponent<car_control>().intermitentes = Child("intermitentes", car.transform).AddComponent<Renderer>();

		GameObject truck = new GameObject("truck");
		// The truck starts on spawn 11, at (22, 0, -20).
		truck.transform.position = spawns[11].position;
		Animation route = truck.AddComponent<Animation>();
		route.AddClip(new AnimationClip { name = "recorrido" }, "recorrido");
		truck.AddComponent<animationTime>().pointToStart = 2;
		TriggerLinkMove link = Trigger("trigger", truck.transform).AddComponent<TriggerLinkMove>();
		link.linkTransform = truck.transform;
		link.linkRotation = true;
		// Spawn 11 links to the truck's trigger rather than to the truck itself.
		spawns[11].gameObject.AddComponent<SpawnLinkMove>().linkTransform = link.transform;

		GameObject boat = new GameObject("boat");
		// The boat starts on spawn 23, at (22, 0, -26).
		boat.transform.position = spawns[23].position;
		Trigger("trigger", boat.transform).AddComponent<TriggerLinkBarco>().linkTransform = boat.transform;
	}

	static GameObject Trigger(string name, Transform parent) {
		GameObject go = Child(name, parent);
		// Raised 1 with a size of 2, the trigger box spans 0 to 2 on the parent's local y.
		go.transform.localPosition = new Vector3(0, 1, 0);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(2, 2, 2);
		return go;
	}

	// The HUD the game's scripts find under "PlayerAndCamerasPrefab/CameraGUI", with the pause menu.
	static void Hud(GameObject prefab, AutoFireCS autofire) {
		// This name must not change: PowerUps finds it with Transform.Find, and Build reaches it
		// through a path given to GameObject.Find.
		GameObject gui = Child("CameraGUI", prefab.transform);
		gui.AddComponent<Camera>();
		// The HUD buttons send their messages to the player object, which holds AutoFireCS.
		Button("btn_fire", gui.transform, prefab, "fire");
		Button("btn_zoom", gui.transform, prefab, "zoom");
		Button("btn_pause", gui.transform, prefab, "pause");
		Button("btn_swap", gui.transform, prefab, "swap_weapon");
		Transform bullets = Child("ui_panelbalas", gui.transform).transform;
		autofire.ui_balas = Text("balas", bullets);
		autofire.ui_arma = Text("arma", bullets);
		Transform counters = Child("ui_rightup", gui.transform).transform;
		autofire.ui_zombies = Text("zombies", counters);
		autofire.ui_humanos = Text("humanos", counters);
		autofire.gui_zoom_mirilla = Child("gui_mirilla", gui.transform).AddComponent<Renderer>();
		autofire.ui_aceptar_powerup = Child("ui_aceptar_powerup", gui.transform);
		// These two panels are hidden here and get their buttons in PowerUps, which reads them
		// through these fields.
		autofire.ui_aceptar_powerup.SetActive(false);
		autofire.ui_comprar_mas = Child("ui_comprar_mas", gui.transform);
		autofire.ui_comprar_mas.SetActive(false);

		GameObject fx = Child("fx_headshot", gui.transform);
		autofire.fx_headshot = fx.AddComponent<fxAnimation>();
		autofire.fx_headshot.title = Text("title", fx.transform);
		autofire.fx_headshot.value = Text("value", fx.transform);
		autofire.fx_headshot.icon = Child("icon", fx.transform).AddComponent<tk2dSprite>();
		autofire.fx_headshot.icon.gameObject.AddComponent<Renderer>();

		autofire.ui_pausa = Child("ui_pause", gui.transform);
		autofire.ui_pausa.AddComponent<ControlPause>();
		// The pause buttons send to the pause menu's own ControlPause, not to the player object.
		Button("btn_reanudar", autofire.ui_pausa.transform, autofire.ui_pausa, "reanudar");
		Button("btn_salir", autofire.ui_pausa.transform, autofire.ui_pausa, "salir");
		// The pause menu is hidden after its buttons are made.
		autofire.ui_pausa.SetActive(false);
	}

	// The briefing: the mission's text and reward, the objective zombie's camera, the start button.
	static void Briefing() {
		// A scene-root object whose name CameraPath uses for its GameObject.Find lookups.
		GameObject root = new GameObject("UIGameInitial");
		UIGameInitialControl briefing = root.AddComponent<UIGameInitialControl>();
		briefing.description_mission_text = Text("description", root.transform);
		briefing.reward_mission_text = Text("reward", root.transform);
		briefing.title_region = Text("title_region", root.transform);
		// The name "camerarender" is also part of the path that CameraPath finds.
		briefing.camerarenderreference = Child("camerarender", root.transform).transform;
		briefing.cameraZombie = Child("CameraZombie", briefing.camerarenderreference);
		briefing.cameraZombie.AddComponent<Camera>();
		briefing.BrokenScreen = Child("BrokenScreen", root.transform);
		briefing.BrokenScreen.SetActive(false);
		tk2dUIItem start = Button("btn_start", root.transform, root, "startGame");
		// The start button's sliced sprite and collider are stored in the briefing's fields.
		briefing.button_start = start.gameObject.AddComponent<tk2dSlicedSprite>();
		briefing.button_start_collider = start.gameObject.AddComponent<BoxCollider>();
	}

	// The result window, opened by AutoFireCS at the end of the mission.
	static GameObject Result() {
		GameObject root = new GameObject("ui_resultado");
		Transform r = root.transform;
		ui_resultado result = root.AddComponent<ui_resultado>();
		result.final_text = Text("final", r);
		result.description_mission_text = Text("description", r);
		result.objetivo_text = Text("objetivo", r);
		result.zombiesdied_text = Text("zombiesdied", r);
		result.headshots_text = Text("headshots", r);
		result.safehumans_text = Text("safehumans", r);
		result.total_text = Text("total", r);
		result.uiuppermenu_prefab = (GameObject)Resources.Load("Prefabs/UIUpperMenu");
		result.ui_arma_cedida_prefab = (GameObject)Resources.Load("Prefabs/ui_arma_cedida");
		tk2dUIItem restart = Button("btn_reiniciar", r, root, "reiniciar");
		result.btn_reiniciar = restart.gameObject.AddComponent<tk2dSlicedSprite>();
		// The collider's reference is not stored, unlike the sliced sprite's.
		restart.gameObject.AddComponent<BoxCollider>();
		result.txt_reiniciar = Text("txt_reiniciar", restart.transform);
		tk2dUIItem next = Button("btn_siguiente", r, root, "go_to_main_menu");
		result.btn_siguiente = next.gameObject.AddComponent<tk2dSlicedSprite>();
		next.gameObject.AddComponent<BoxCollider>();
		result.txt_siguiente = Text("txt_siguiente", next.transform);
		// The first recommendation leads to the weapon upgrade screen; the other three all lead to
		// the weapon shop.
		result.ui_recomendacion01 = Recommendation("ui_recomendacion01", r, root, "go_to_improve_weapon");
		result.ui_recomendacion02 = Recommendation("ui_recomendacion02", r, root, "go_to_weapon_shop");
		result.ui_recomendacion03 = Recommendation("ui_recomendacion03", r, root, "go_to_weapon_shop");
		result.ui_recomendacion04 = Recommendation("ui_recomendacion04", r, root, "go_to_weapon_shop");
		result.ui_doble_coins = Child("ui_doble_coins", r);
		result.ui_doble_coins.SetActive(false);
		// The root is hidden last, after all its children have been created.
		root.SetActive(false);
		return root;
	}

	/// <summary>
	/// A hidden box holding one "btn_go" button that sends the given message to the target.
	/// </summary>
	static GameObject Recommendation(string name, Transform parent, GameObject target, string message) {
		GameObject box = Child(name, parent);
		Button("btn_go", box.transform, target, message);
		box.SetActive(false);
		return box;
	}

	// A person: its animator controller (a human's bite plays human_mordido), the body parts of its
	// ragdoll with their colliders on layer 13 and their damage zone (1 head, 3 chest, 2 hips, 4 limbs),
	// its mesh and materials, its health bar.
	static GameObject Person() {
		GameObject person = new GameObject("person");
		RuntimeAnimatorController controller = new RuntimeAnimatorController();
		controller.AddTransition("mordido", "iszombie", false, "Base Layer.human_mordido");
		person.AddComponent<Animator>().runtimeAnimatorController = controller;
		PersonControl2 control = person.AddComponent<PersonControl2>();
		control.onlyRaycast = 1 << suelo;
		// The person's own object goes on layer 8, the layer of the capsule below, while its body
		// parts go on layer 13.
		person.layer = personaje;
		CapsuleCollider capsule = person.AddComponent<CapsuleCollider>();
		// A centre of 0.9 with a height of 1.8 puts the capsule between y 0 and 1.8.
		capsule.center = new Vector3(0, 0.9f, 0);
		capsule.radius = 0.35f;
		capsule.height = 1.8f;
		SkinnedMeshRenderer mesh = Child("body", person.transform).AddComponent<SkinnedMeshRenderer>();
		mesh.sharedMaterials = new[] { new Material { name = "body" } };
		control.meshrenderer = mesh;
		// Both renderer fields point at the same SkinnedMeshRenderer.
		control.bodyrenderer = mesh;
		// The human bodies and both texture arrays each hold three entries.
		control.human_bodies = new[] { new Mesh(), new Mesh(), new Mesh() };
		control.human_maintextures = new[] { new Texture(), new Texture(), new Texture() };
		control.zombie_maintextures = new[] { new Texture(), new Texture(), new Texture() };
		control.neckbloodTexture = new Texture();
		control.zombieTexture = new Texture();
		control.DecalMaterial = new Material { name = "decal" };
		control.progressBar = Child("progressbar", person.transform).AddComponent<tk2dUIProgressBar>();
		control.bloodbiter = Child("bloodbiter", person.transform);

		// The parts form a chain of local offsets: centro at y 1, pecho at 1.4, cuello at 1.7,
		// cabeza at 1.85 and sombrero at 1.97; the hips sit at 0.75, the legs at 0.3, the
		// shoulders at 1.4 and the arms at 1.1.
		control.centro = Part("centro", person.transform, new Vector3(0, 1, 0), 2, Box(0.4f, 0.35f));
		control.cadera1 = Part("cadera1", control.centro, new Vector3(-0.12f, -0.25f, 0), 4, null);
		control.cadera2 = Part("cadera2", control.centro, new Vector3(0.12f, -0.25f, 0), 4, null);
		control.pierna1 = Part("pierna1", control.cadera1, new Vector3(0, -0.45f, 0), 4, null);
		control.pierna2 = Part("pierna2", control.cadera2, new Vector3(0, -0.45f, 0), 4, null);
		control.pecho = Part("pecho", control.centro, new Vector3(0, 0.4f, 0), 3, Box(0.45f, 0.45f));
		control.cuello = Part("cuello", control.pecho, new Vector3(0, 0.3f, 0), 0, null);
		// 0.13f is a float, so Part gives the head a sphere. A double literal such as 0.13 would
		// fail the float test and fall through to the capsule branch.
		Transform head = Part("cabeza", control.cuello, new Vector3(0, 0.15f, 0), 1, 0.13f);
		control.sombrero = Child("sombrero", head);
		control.sombrero.transform.localPosition = new Vector3(0, 0.12f, 0);
		control.hombro1 = Part("hombro1", control.pecho, new Vector3(-0.3f, 0, 0), 4, null);
		control.hombro2 = Part("hombro2", control.pecho, new Vector3(0.3f, 0, 0), 4, null);
		control.brazo1 = Part("brazo1", control.hombro1, new Vector3(0, -0.3f, 0), 4, null);
		control.brazo2 = Part("brazo2", control.hombro2, new Vector3(0, -0.3f, 0), 4, null);
		return person;
	}

	/// <summary>
	/// The depth is always 0.3. A Vector3? that holds a value boxes to a plain Vector3, so Part's
	/// `is Vector3` test matches it.
	/// </summary>
	static Vector3? Box(float width, float height) { return new Vector3(width, height, 0.3f); }

	// A body part with a box (size), a sphere (radius) or, for a limb, a capsule along its bone; zone 0 has no collider.
	static Transform Part(string name, Transform parent, Vector3 local, int zone, object shape) {
		// Part chooses the collider from the runtime type of shape: a Vector3 gives a box, a float
		// gives a sphere, and anything else, null included, gives the fixed capsule.
		GameObject part = Child(name, parent);
		part.transform.localPosition = local;
		// A zero-zone part keeps no layer change, no collider and no zone components; in Person
		// this applies only to the neck.
		if (zone == 0) return part.transform;
		part.layer = cuerpo;
		if (shape is Vector3 size) part.AddComponent<BoxCollider>().size = size;
		else if (shape is float radius) part.AddComponent<SphereCollider>().radius = radius;
		else {
			CapsuleCollider limb = part.AddComponent<CapsuleCollider>();
			limb.radius = 0.08f;
			limb.height = 0.4f;
		}
		// The zone number is stored on the part together with its ZombieBodyPartControl.
		part.AddComponent<ZombieBodyParameter>().zone_body = zone;
		part.AddComponent<ZombieBodyPartControl>();
		return part.transform;
	}

	static GameObject BulletTrail() {
		GameObject trail = new GameObject("bullettrail");
		bullettrails spin = trail.AddComponent<bullettrails>();
		// The two trail children are the transforms that bullettrails receives.
		spin.trails = new[] { Child("trail1", trail.transform).transform, Child("trail2", trail.transform).transform };
		// The trail removes itself after 0.3 seconds.
		trail.AddComponent<AutoDestruction>().timetodestroy = 0.3f;
		return trail;
	}

	static GameObject Blood() {
		GameObject blood = new GameObject("sangre");
		blood.AddComponent<Renderer>();
		AutoDestruction destruction = blood.AddComponent<AutoDestruction>();
		destruction.timetodestroy = 2;
		// The blood removes itself after 2 seconds, with hidingsoftly set on its AutoDestruction.
		destruction.hidingsoftly = true;
		return blood;
	}
}
