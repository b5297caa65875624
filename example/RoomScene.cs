using UnityEngine;

// The room scenes ("room", "room2", "room3", "room4", one a map) as their scene files would build them:
// a street with its spawn points (the mission file numbers them 0 to 23), the player's spawns, the
// player and its cameras with the HUD, the briefing, the result window, a car, a truck and a boat that
// carry people; and the prefabs they use: the person with its body parts (layer 13), the shot's trail
// and blood, the upper menu of the result window.
public static class RoomScene {
	const int suelo = 8, cuerpo = 13;

	public static void Register() {
		foreach (string room in new[] { "room", "room2", "room3", "room4" })
			EngineHost.RegisterScene(room, Build);
		EngineHost.RegisterPrefab("Prefabs/person", Person);
		EngineHost.RegisterPrefab("Prefabs/bullettrail", BulletTrail);
		EngineHost.RegisterPrefab("Prefabs/sangre", Blood);
		EngineHost.RegisterPrefab("Prefabs/UIUpperMenu", MissionsScene.UpperMenu);
		EngineHost.RegisterPrefab("Prefabs/ui_arma_cedida", () => new GameObject("ui_arma_cedida"));
	}

	static void Build() {
		GameObject ground = new GameObject("ground");
		ground.layer = suelo;
		BoxCollider groundCollider = ground.AddComponent<BoxCollider>();
		groundCollider.center = new Vector3(0, -0.5f, 0);
		groundCollider.size = new Vector3(200, 1, 200);

		// Spawn points 0-11 on the near side of the street, 12-23 on the far side.
		Transform[] spawns = new Transform[24];
		Transform spawnRoot = new GameObject("spawnpoints").transform;
		for (int i = 0; i < spawns.Length; i++) {
			spawns[i] = Child("spawn" + i, spawnRoot).transform;
			spawns[i].position = new Vector3(i % 12 * 2, 0, i < 12 ? -20 : -26);
			spawns[i].gameObject.AddComponent<drawgizmo>();
		}
		Vehicles(spawns);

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
			spawn.transform.position = new Vector3(5 + 6 * i, 4, 0);
			autofire.spawnplayervalues[i] = spawn.AddComponent<SpawnPlayerValues>();
		}
		autofire.capas_disparo = (1 << 0) | (1 << suelo) | (1 << cuerpo);
		autofire.allow_swap_weapon = true;
		autofire.bullettrail_prefab = (GameObject)Resources.Load("Prefabs/bullettrail");
		autofire.sangre_prefab = (GameObject)Resources.Load("Prefabs/sangre");
		Hud(prefab, autofire);
		autofire.ui_resultado = Result();

		createmutantes mutantes = new GameObject("createmutantes").AddComponent<createmutantes>();
		mutantes.person_prefab = (GameObject)Resources.Load("Prefabs/person");
		mutantes.spawnpoints = spawns;
		GameObject templates = new GameObject("templates");
		templates.SetActive(false);
		warning warning = Child("warning", templates.transform).AddComponent<warning>();
		warning.transform.localPosition = new Vector3(0, 2.3f, 0);
		warning.alert = Child("alert", warning.transform).AddComponent<tk2dSprite>();
		warning.alert.gameObject.AddComponent<Renderer>();
		mutantes.warning_template = warning.gameObject;
		Transform gui = GameObject.Find("PlayerAndCamerasPrefab/CameraGUI").transform;
		mutantes.warning_orientation_template = Child("warning_orientation", gui);
		mutantes.warning_orientation_template.SetActive(false);
		mutantes.warning_orientation_w_template = Child("warning_orientation_w", gui);
		mutantes.warning_orientation_w_template.SetActive(false);

		Briefing();
		if (DeadHunter.MODE_LEVEL_EDITOR || DeadHunter.MODE_LEVEL_LOCAL_EDITOR) EditorRoom.Build();
		new GameObject("AppExitCreator").AddComponent<AppExitCreator>().AppExitPrefab = (GameObject)Resources.Load("Prefabs/AppExit");
	}

	// A parked car (its lights blink when shot), a truck whose trigger carries the people on its spawn
	// (11), and a boat whose trigger carries those on its spawn (23); the engine's animation moves them.
	static void Vehicles(Transform[] spawns) {
		GameObject car = new GameObject("car");
		car.transform.position = new Vector3(9, 0, -23);
		BoxCollider body = car.AddComponent<BoxCollider>();
		body.center = new Vector3(0, 0.75f, 0);
		body.size = new Vector3(2, 1.5f, 4);
		car.AddComponent<AudioSource>();
		car.AddComponent<car_control>().intermitentes = Child("intermitentes", car.transform).AddComponent<Renderer>();

		GameObject truck = new GameObject("truck");
		truck.transform.position = spawns[11].position;
		Animation route = truck.AddComponent<Animation>();
		route.AddClip(new AnimationClip { name = "recorrido" }, "recorrido");
		truck.AddComponent<animationTime>().pointToStart = 2;
		TriggerLinkMove link = Trigger("trigger", truck.transform).AddComponent<TriggerLinkMove>();
		link.linkTransform = truck.transform;
		link.linkRotation = true;
		spawns[11].gameObject.AddComponent<SpawnLinkMove>().linkTransform = truck.transform;

		GameObject boat = new GameObject("boat");
		boat.transform.position = spawns[23].position;
		Trigger("trigger", boat.transform).AddComponent<TriggerLinkBarco>().linkTransform = boat.transform;
	}

	static GameObject Trigger(string name, Transform parent) {
		GameObject go = Child(name, parent);
		go.transform.localPosition = new Vector3(0, 1, 0);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(2, 2, 2);
		return go;
	}

	// The HUD the game's scripts find under "PlayerAndCamerasPrefab/CameraGUI", with the pause menu.
	static void Hud(GameObject prefab, AutoFireCS autofire) {
		GameObject gui = Child("CameraGUI", prefab.transform);
		gui.AddComponent<Camera>();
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
		Button("btn_reanudar", autofire.ui_pausa.transform, autofire.ui_pausa, "reanudar");
		Button("btn_salir", autofire.ui_pausa.transform, autofire.ui_pausa, "salir");
		autofire.ui_pausa.SetActive(false);
	}

	// The briefing: the mission's text and reward, the objective zombie's camera, the start button.
	static void Briefing() {
		GameObject root = new GameObject("UIGameInitial");
		UIGameInitialControl briefing = root.AddComponent<UIGameInitialControl>();
		briefing.description_mission_text = Text("description", root.transform);
		briefing.reward_mission_text = Text("reward", root.transform);
		briefing.title_region = Text("title_region", root.transform);
		briefing.camerarenderreference = Child("camerarender", root.transform).transform;
		briefing.cameraZombie = Child("CameraZombie", briefing.camerarenderreference);
		briefing.cameraZombie.AddComponent<Camera>();
		briefing.BrokenScreen = Child("BrokenScreen", root.transform);
		briefing.BrokenScreen.SetActive(false);
		tk2dUIItem start = Button("btn_start", root.transform, root, "startGame");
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
		restart.gameObject.AddComponent<BoxCollider>();
		result.txt_reiniciar = Text("txt_reiniciar", restart.transform);
		tk2dUIItem next = Button("btn_siguiente", r, root, "go_to_main_menu");
		result.btn_siguiente = next.gameObject.AddComponent<tk2dSlicedSprite>();
		next.gameObject.AddComponent<BoxCollider>();
		result.txt_siguiente = Text("txt_siguiente", next.transform);
		result.ui_recomendacion01 = Recommendation("ui_recomendacion01", r, root, "go_to_improve_weapon");
		result.ui_recomendacion02 = Recommendation("ui_recomendacion02", r, root, "go_to_weapon_shop");
		result.ui_recomendacion03 = Recommendation("ui_recomendacion03", r, root, "go_to_weapon_shop");
		result.ui_recomendacion04 = Recommendation("ui_recomendacion04", r, root, "go_to_weapon_shop");
		result.ui_doble_coins = Child("ui_doble_coins", r);
		result.ui_doble_coins.SetActive(false);
		root.SetActive(false);
		return root;
	}

	static GameObject Recommendation(string name, Transform parent, GameObject target, string message) {
		GameObject box = Child(name, parent);
		Button("btn_go", box.transform, target, message);
		box.SetActive(false);
		return box;
	}

	// The money, gold, rank and hearts shown over the result window.
	// A person: the body parts of its ragdoll with their colliders on layer 13 and their damage zone
	// (1 head, 3 chest, 2 hips, 4 limbs), its mesh and materials, its health bar.
	static GameObject Person() {
		GameObject person = new GameObject("person");
		person.AddComponent<Animator>();
		PersonControl2 control = person.AddComponent<PersonControl2>();
		control.onlyRaycast = 1 << suelo;
		SkinnedMeshRenderer mesh = Child("body", person.transform).AddComponent<SkinnedMeshRenderer>();
		mesh.sharedMaterials = new[] { new Material { name = "body" } };
		control.meshrenderer = mesh;
		control.bodyrenderer = mesh;
		control.human_bodies = new[] { new Mesh(), new Mesh(), new Mesh() };
		control.human_maintextures = new[] { new Texture(), new Texture(), new Texture() };
		control.zombie_maintextures = new[] { new Texture(), new Texture(), new Texture() };
		control.neckbloodTexture = new Texture();
		control.zombieTexture = new Texture();
		control.DecalMaterial = new Material { name = "decal" };
		control.progressBar = Child("progressbar", person.transform).AddComponent<tk2dUIProgressBar>();
		control.bloodbiter = Child("bloodbiter", person.transform);

		control.centro = Part("centro", person.transform, new Vector3(0, 1, 0), 2, Box(0.4f, 0.35f));
		control.cadera1 = Part("cadera1", control.centro, new Vector3(-0.12f, -0.25f, 0), 4, null);
		control.cadera2 = Part("cadera2", control.centro, new Vector3(0.12f, -0.25f, 0), 4, null);
		control.pierna1 = Part("pierna1", control.cadera1, new Vector3(0, -0.45f, 0), 4, null);
		control.pierna2 = Part("pierna2", control.cadera2, new Vector3(0, -0.45f, 0), 4, null);
		control.pecho = Part("pecho", control.centro, new Vector3(0, 0.4f, 0), 3, Box(0.45f, 0.45f));
		control.cuello = Part("cuello", control.pecho, new Vector3(0, 0.3f, 0), 0, null);
		Transform head = Part("cabeza", control.cuello, new Vector3(0, 0.15f, 0), 1, 0.13f);
		control.sombrero = Child("sombrero", head);
		control.sombrero.transform.localPosition = new Vector3(0, 0.12f, 0);
		control.hombro1 = Part("hombro1", control.pecho, new Vector3(-0.3f, 0, 0), 4, null);
		control.hombro2 = Part("hombro2", control.pecho, new Vector3(0.3f, 0, 0), 4, null);
		control.brazo1 = Part("brazo1", control.hombro1, new Vector3(0, -0.3f, 0), 4, null);
		control.brazo2 = Part("brazo2", control.hombro2, new Vector3(0, -0.3f, 0), 4, null);
		return person;
	}

	static Vector3? Box(float width, float height) { return new Vector3(width, height, 0.3f); }

	// A body part with a box (size), a sphere (radius) or, for a limb, a capsule along its bone; zone 0 has no collider.
	static Transform Part(string name, Transform parent, Vector3 local, int zone, object shape) {
		GameObject part = Child(name, parent);
		part.transform.localPosition = local;
		if (zone == 0) return part.transform;
		part.layer = cuerpo;
		if (shape is Vector3 size) part.AddComponent<BoxCollider>().size = size;
		else if (shape is float radius) part.AddComponent<SphereCollider>().radius = radius;
		else {
			CapsuleCollider limb = part.AddComponent<CapsuleCollider>();
			limb.radius = 0.08f;
			limb.height = 0.4f;
		}
		part.AddComponent<ZombieBodyParameter>().zone_body = zone;
		part.AddComponent<ZombieBodyPartControl>();
		return part.transform;
	}

	static GameObject BulletTrail() {
		GameObject trail = new GameObject("bullettrail");
		bullettrails spin = trail.AddComponent<bullettrails>();
		spin.trails = new[] { Child("trail1", trail.transform).transform, Child("trail2", trail.transform).transform };
		trail.AddComponent<AutoDestruction>().timetodestroy = 0.3f;
		return trail;
	}

	static GameObject Blood() {
		GameObject blood = new GameObject("sangre");
		blood.AddComponent<Renderer>();
		AutoDestruction destruction = blood.AddComponent<AutoDestruction>();
		destruction.timetodestroy = 2;
		destruction.hidingsoftly = true;
		return blood;
	}

	static GameObject Child(string name, Transform parent) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	static tk2dTextMesh Text(string name, Transform parent) {
		GameObject go = Child(name, parent);
		go.AddComponent<Renderer>();
		return go.AddComponent<tk2dTextMesh>();
	}

	static tk2dUIItem Button(string name, Transform parent, GameObject target, string message) {
		tk2dUIItem item = Child(name, parent).AddComponent<tk2dUIItem>();
		item.sendMessageTarget = target;
		item.SendMessageOnClickMethodName = message;
		return item;
	}
}
