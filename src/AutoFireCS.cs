using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The player and the weapon in a room: places the player at the mission's spawn, starts the mission
/// after the briefing, turns the view by the finger's movement within the spawn's limits, zooms,
/// fires and reloads by the selected weapon's values, counts the zombies killed and the humans lost,
/// and ends the mission once, saving the progress of a completed one and opening the result window.
/// </summary>
public class AutoFireCS : MonoBehaviour {
	public Transform player;
	// The view the shots leave from (the player's camera).
	public Transform mytransform;
	public Camera cameraplayer;
	public SpawnPlayerValues[] spawnplayervalues;
	public int spawnID;
	public float move_sensibilidad;
	// Degrees turned for each unit of finger movement, at sensitivity 1 and no zoom.
	public float grados_por_unidad = 0.1f;
	public float posX;
	public float posY;
	public Vector3 initialmouseposition;
	public bool isfiring;
	public bool endgame;
	public Vector3 look_position;
	public Vector3 playerPOS;
	public Vector3 lastzombiemordiendo_pos;
	public bool login_to_fb_opened;
	// Body parts (layer 13) and the scenery that stops a bullet.
	public LayerMask capas_disparo;
	public float distancia_disparo = 1000f;
	public tk2dTextMesh ui_balas;
	public tk2dTextMesh ui_zombies;
	public tk2dTextMesh ui_humanos;
	public tk2dTextMesh ui_arma;
	public Renderer gui_zoom_mirilla;
	public GameObject ui_pausa;
	public GameObject ui_resultado;
	public GameObject bullettrail_prefab;
	public GameObject sangre_prefab;
	public fxAnimation fx_headshot;
	public float tiempo_hasta_resultado = 2f;
	// Power-ups, and what the tutorials allow.
	public bool allow_dogs;
	public bool allow_hollows;
	public bool allow_radar;
	public bool allow_spankys;
	public bool allow_swap_weapon;
	public bool open_question_powerups;
	public GameObject ui_aceptar_powerup;
	public GameObject ui_comprar_mas;
	public bool is_scroll_zooming;
	public event Action OnEndGame;

	createmutantes mutantes;
	float yaw;
	float pitch;
	bool zoom_activo;
	// The weapon in hand: 0 the primary (or the loaned one), 1 the secondary; the bullets left in each.
	int arma;
	int[] balas = { 0, -1 };
	bool recargando;
	float siguiente_disparo;
	bool finalizado;
	// Power-ups: the counters on their buttons, the dog (a prefab sent from its place), the radar window,
	// the missile's blast, the bullet camera, and what the offers open (the store, the Facebook pop-up).
	public tk2dTextMesh ui_spankys_valor;
	public tk2dTextMesh ui_hollows_valor;
	public tk2dTextMesh ui_dogs_valor;
	public tk2dTextMesh ui_radar_valor;
	public GameObject dog_prefab;
	public Transform dog_initialpos;
	public RadarControl radar;
	public GameObject misil_prefab;
	public TriggerBulletCam bulletcam;
	public GameObject ui_iap_prefab;
	public GameObject ui_facebook_ingame;
	// Hollow bullets multiply each shot's damage while they last.
	public float multiplicador_hollow = 2f;
	public float tiempo_camara_bala = 1.5f;
	// Field of view taken off at each touch of the zoom slider; metres moved at each touch of an arrow.
	public float paso_zoom = 5f;
	public float paso_movimiento = 4f;
	// The power-up asked about (1 spankys, 2 hollow bullets, 3 dogs, 4 radar, 5 missiles), its saved
	// count's key and its pack in the shop (whose price is in coins or gold); those in use.
	static readonly string[] claves_powerups = { "", "spankys", "bullets_hollow", "dogs_received", "radarcells",
		"missiles" };
	static readonly int[] packs_powerups = { 0, 12, 13, 15, 16, 14 };
	int powerup_pedido;
	bool spankys_activos;
	bool hollows_activos;
	bool radar_activo;
	List<PersonControl2> ralentizados = new List<PersonControl2>();
	List<PersonControl2> marcados_radar = new List<PersonControl2>();
	dogControl perro;
	PersonControl2 presa_perro;
	Camera camara_bala_activa;

	void Awake() {
		if (!Weapon.weapons_loaded) {
			Weapon.Load_armas();
			Weapon.id_arma_primaria = SaveLoadData.loadInt("id_arma_primaria", 0);
			Weapon.id_arma_secundaria = SaveLoadData.loadInt("id_arma_secundaria", 1);
		}
		DeadHunter.status_game = 0;
		move_sensibilidad = SaveLoadData.loadFloat("move_sensibilidad", DeadHunter.move_sensibilidad_default);
		spawnID = Mathf.Min(LoadMission.SpawnPlayerID, spawnplayervalues.Length - 1);
		SpawnPlayerValues spawn = spawnplayervalues[spawnID];
		// The mission's offset moves the player along the spawn's side, within its limits.
		float offset = LoadMission.initialposXoffset * spawn.invertX;
		if (spawn.offsetX_max != 0) {
			offset = Mathf.Clamp(offset, spawn.offsetX_min, spawn.offsetX_max);
			player.position = spawn.transform.position + new Vector3(offset, 0, 0);
		} else {
			offset = Mathf.Clamp(offset, spawn.offsetZ_min, spawn.offsetZ_max);
			player.position = spawn.transform.position + new Vector3(0, 0, offset);
		}
		pitch = LoadMission.initialrotation.x;
		yaw = LoadMission.initialrotation.y;
		player.eulerAngles = new Vector3(pitch, yaw, 0);
		playerPOS = player.position;
		arma = 0;
		seleccionar_arma();
		balas[0] = capacidad();
		balas[1] = -1;
		cameraplayer.fieldOfView = DeadHunter.zoom_max_value;
		gui_zoom_mirilla.enabled = false;
	}

	void Start() {
		mutantes = FindObjectOfType<createmutantes>();
		actualiza_paneles();
	}

	public void startgame() {
		DeadHunter.zombies_died = 0;
		DeadHunter.zombies_objetivo = 0;
		DeadHunter.headshots = 0;
		DeadHunter.humanos_alcanzados = 0;
		DeadHunter.safehumans = 0;
		DeadHunter.iscompleted = false;
		DeadHunter.has_disparado_humano = false;
		DeadHunter.spankys_usados = 0;
		DeadHunter.hollowbullets_usados = 0;
		DeadHunter.status_game = 2;
		marca_mision_jugada();
		Metricas.resetall();
		Metricas.played_region = LoadMission.mission_map;
		Metricas.played_type_mission = LoadMission.mission_type;
		Metricas.played_mission_number = LoadMission.number_mission;
		Metricas.played_tiempo_inicial = Time.time;
		Metricas.played_arma_primaria_usada = Weapon.id_arma_selected;
		Metricas.played_arma_secundaria_usada = Weapon.id_arma_secundaria;
		Metricas.played_potencia_arma_primaria = Weapon.selected_actual_power;
		Metricas.played_potencia_recomendada = LoadMission.mission_recomended_power;
		Metricas.played_estabilidad_arma_primaria = Weapon.selected_actual_stability;
		Metricas.played_estabilidad_recomendada = LoadMission.mission_recomended_stability;
		Metricas.played_zoom_arma_primaria = Weapon.selected_actual_zoom;
		Metricas.played_zoom_recomendada = LoadMission.mission_recomended_zoom;
		Metricas.played_capacidad_arma_primaria = Weapon.selected_actual_capacity;
		Metricas.played_capacidad_recomendada = LoadMission.mission_recomended_capacity;
		Metricas.sendInitialMissionToFlurry();
		mutantes.activarZombies();
		actualiza_paneles();
		inicia_powerups();
	}

	// Aiming: each finger movement (FingerManager's posX/posY) turns the view once, slower when zoomed.
	void Update() {
		if (DeadHunter.status_game != 2 || endgame) {
			return;
		}
		if (posX != 0 || posY != 0) {
			SpawnPlayerValues spawn = spawnplayervalues[spawnID];
			float grados = grados_por_unidad * move_sensibilidad * cameraplayer.fieldOfView / DeadHunter.zoom_max_value;
			yaw = Mathf.Clamp(yaw + posX * grados, spawn.yaw_min, spawn.yaw_max);
			// The pitch limits are angles: pitch_max 350 is 10 degrees up, pitch_min 43 down.
			pitch = Mathf.Clamp(pitch - posY * grados * DeadHunter.ejes, spawn.pitch_max - 360, spawn.pitch_min);
			player.eulerAngles = new Vector3(pitch, yaw, 0);
			posX = 0;
			posY = 0;
		}
		playerPOS = player.position;
		look_position = mytransform.position + mytransform.forward * 20f;
	}

	// The fire button: a shot when the weapon is ready, a reload when it is empty.
	void fire() {
		if (endgame || isfiring || DeadHunter.status_game != 2 || recargando || Time.time < siguiente_disparo) {
			return;
		}
		if (balas[arma] <= 0) {
			action_recarga();
			return;
		}
		if (!hay_misil()) {
			return;
		}
		siguiente_disparo = Time.time + Weapon.time_next_fire[Weapon.id_arma_selected];
		Invoke("disparar", 0f);
	}

	void disparar() {
		balas[arma]--;
		if (arma == 0) {
			Metricas.played_balas_primarias_gastadas++;
		} else {
			Metricas.played_balas_secundarias_gastadas++;
		}
		if (bullettrail_prefab) {
			Instantiate(bullettrail_prefab, mytransform.position, mytransform.rotation);
		}
		RaycastHit hit;
		Vector3 origen = mytransform.position;
		bool alcanza = Physics.Raycast(origen, mytransform.forward, out hit, distancia_disparo, capas_disparo);
		if (Weapon.id_arma_selected == 5) {
			lanza_misil(alcanza, hit);
		} else if (alcanza) {
			if (hit.transform.gameObject.layer == 13) {
				impacto_persona(hit);
			} else {
				impacto_caja(hit);
				car_control car = hit.transform.root.GetComponent<car_control>();
				if (car) {
					car.activa_alarma();
				}
			}
		}
		if (balas[arma] <= 0 && !endgame) {
			action_recarga();
		}
		actualiza_paneles();
	}

	void impacto_persona(RaycastHit hit) {
		PersonControl2 person = hit.transform.root.GetComponent<PersonControl2>();
		if (!person || person.isRigidbodyActivated) {
			return;
		}
		ZombieBodyParameter part = hit.transform.GetComponent<ZombieBodyParameter>();
		float multiplier = part ? part.damage_multiplier : 1f;
		int zone = part ? part.zone_body : 0;
		bool human = person.ishuman;
		if (sangre_prefab) {
			Instantiate(sangre_prefab, hit.point, mytransform.rotation);
		}
		if (arma == 0) {
			Metricas.played_disparos_alcanzados_primaria++;
		} else {
			Metricas.played_disparos_alcanzados_secundaria++;
		}
		multiplier *= multiplicador_disparo();
		Vector3 fuerza = mytransform.forward * Weapon.forceShoot[Weapon.id_arma_selected];
		person.activaBody(Weapon.selected_actual_power, multiplier, fuerza, hit.transform, hit.point, zone);
		if (human) {
			DeadHunter.has_disparado_humano = true;
			final(false);
			return;
		}
		if (zone == 1) {
			DeadHunter.headshots++;
			if (arma == 0) {
				Metricas.played_headshots_primaria++;
			} else {
				Metricas.played_headshots_secundaria++;
			}
			if (fx_headshot) {
				fx_headshot.animar(hit.point + Vector3.up * 0.5f, mytransform.position, 1f);
			}
		}
		if (person.isRigidbodyActivated) {
			camara_bala(person, hit.point);
			zombie_muerto();
		}
	}

	// A zombie killed counts once, as MisilTrigger counts the missile's; the last one needed ends the mission.
	void zombie_muerto() {
		DeadHunter.zombies_died++;
		DeadHunter.zombies_objetivo = Mathf.Min(DeadHunter.zombies_objetivo + 1, LoadMission.mission_zombies_objetive);
		if (arma == 0) {
			Metricas.played_zombies_matados_primaria++;
		} else {
			Metricas.played_zombies_matados_secundaria++;
		}
		Metricas.estadisticas_saveIntIncremental("zombies_killed", 1);
		SaveLoadData.saveIntIncremental("zombies_killed", 1);
		alerta_panel_zombies();
		if (DeadHunter.zombies_objetivo >= LoadMission.mission_zombies_objetive && !endgame) {
			final(true);
		}
	}

	// Reloads by the weapon's rule: one bullet at a time (tipo_recarga 1) or all at once, each after
	// the weapon's reload time.
	public void action_recarga() {
		if (recargando || balas[arma] >= capacidad()) {
			return;
		}
		recargando = true;
		float tiempo = Weapon.time_next_recarga[Weapon.id_arma_selected];
		if (Weapon.tipo_recarga[Weapon.id_arma_selected] == 1) {
			InvokeRepeating("recarga_bala", tiempo, tiempo);
		} else {
			Invoke("recarga_completa", tiempo);
		}
		actualiza_paneles();
	}

	void recarga_bala() {
		balas[arma]++;
		if (balas[arma] >= capacidad()) {
			CancelInvoke("recarga_bala");
			recargando = false;
		}
		actualiza_paneles();
	}

	void recarga_completa() {
		balas[arma] = capacidad();
		recargando = false;
		actualiza_paneles();
	}

	// The swap button: the other weapon, with the bullets it was left with (full the first time).
	void swap_weapon() {
		if (!allow_swap_weapon || endgame || recargando) {
			return;
		}
		arma = 1 - arma;
		seleccionar_arma();
		if (balas[arma] < 0) {
			balas[arma] = capacidad();
		}
		if (zoom_activo) {
			cameraplayer.fieldOfView = Weapon.selected_actual_zoom;
		}
		actualiza_paneles();
	}

	void seleccionar_arma() {
		if (arma == 0 && DeadHunter.es_arma_cedida) {
			Weapon.id_arma_selected = LoadMission.temporal_arma_cedida_id;
			Weapon.update_parameters_arma_cedida();
		} else {
			Weapon.id_arma_selected = arma == 0 ? Weapon.id_arma_primaria : Weapon.id_arma_secundaria;
			Weapon.update_parameters_selected();
		}
	}

	int capacidad() { return (int)Mathf.Round(Weapon.selected_actual_capacity); }

	// The zoom button: the weapon's field of view and the scope, or back to the normal view.
	void zoom() {
		if (endgame) {
			return;
		}
		zoom_activo = !zoom_activo;
		cameraplayer.fieldOfView = zoom_activo ? Weapon.selected_actual_zoom : DeadHunter.zoom_max_value;
		gui_zoom_mirilla.enabled = zoom_activo;
	}

	void pause() {
		if (endgame) {
			return;
		}
		Time.timeScale = 0;
		ui_pausa.SetActive(true);
	}

	// A bitten human is lost; losing as many as the mission names fails it.
	public void humano_atacado() {
		DeadHunter.humanos_alcanzados++;
		actualiza_paneles();
		if (DeadHunter.humanos_alcanzados >= LoadMission.human_died_permitted && !endgame) {
			final(false);
		}
	}

	// A human turned zombie: one more to kill on the panels.
	public void add_zombie_panels_zombies() {
		actualiza_paneles();
	}

	public void alerta_panel_zombies() {
		actualiza_paneles();
	}

	// The mission being played, when it starts and when it ends (the missions screen opens on its region).
	void marca_mision_jugada() {
		LoadMission.last_map_played = LoadMission.mission_map;
		LoadMission.last_type_mission_played = LoadMission.mission_type;
		LoadMission.last_number_mission_played = LoadMission.number_mission;
	}

	void actualiza_paneles() {
		ui_balas.text = balas[arma] + "/" + capacidad();
		ui_balas.Commit();
		ui_zombies.text = DeadHunter.zombies_objetivo + "/" + LoadMission.mission_zombies_objetive;
		ui_zombies.Commit();
		ui_humanos.text = DeadHunter.humanos_alcanzados + "/" + LoadMission.human_died_permitted;
		ui_humanos.Commit();
		ui_arma.text = Weapon.arma_name[Weapon.id_arma_selected];
		ui_arma.Commit();
	}

	/// <summary>
	/// Ends the mission, once: stops firing and the people, saves the progress of a completed mission and
	/// opens the result window a moment later.
	/// </summary>
	public void final(bool completed) {
		if (finalizado) {
			return;
		}
		finalizado = true;
		endgame = true;
		DeadHunter.iscompleted = completed;
		DeadHunter.status_game = 3;
		CancelInvoke("disparar");
		CancelInvoke("recarga_bala");
		CancelInvoke("recarga_completa");
		if (OnEndGame != null) {
			OnEndGame();
		}
		DeadHunter.safehumans = 0;
		foreach (PersonControl2 human in mutantes.humanPersonControl) {
			if (human && !human.isdead && !human.ishumanatacado) DeadHunter.safehumans++;
		}
		foreach (PersonControl2 person in mutantes.zombiesPersonControl) {
			if (person) person.findejuego = true;
		}
		if (completed) {
			guarda_progreso();
		}
		marca_mision_jugada();
		zoom_activo = false;
		gui_zoom_mirilla.enabled = false;
		cameraplayer.fieldOfView = DeadHunter.zoom_max_value;
		Invoke("muestra_resultado", tiempo_hasta_resultado);
	}

	void muestra_resultado() {
		ui_resultado.SetActive(true);
	}

	// The next mission of the type; then what the mission unlocks (a type, a region, extreme mode), with
	// the keys the missions screen shows as news. The keys are those LoadMission.busca_misiones_existentes reads.
	void guarda_progreso() {
		// A mission tried from the editor, or a local one (type 5), is no step of the campaign.
		if (DeadHunter.MODE_LEVEL_TEST || LoadMission.mission_type > 4) {
			return;
		}
		int region = LoadMission.mission_map;
		int type = LoadMission.mission_type;
		int next = LoadMission.number_mission + 1;
		string[] keys = { "", "last_diary_day_unblocked_", "", "last_special_day_unblocked_", "last_daily_day_unblocked_" };
		if (type != 2) {
			sube(keys[type] + region, next);
		}
		int last_map = SaveLoadData.loadInt("last_map_unblocked", 1);
		int last_type = SaveLoadData.loadInt("last_type_mission_unblocked", 1);
		if (region == last_map && type == last_type) {
			sube("last_mission_number_unblocked", next);
		}
		int unblock = LoadMission.unblock_next_type;
		if (unblock == 99 && SaveLoadData.loadInt("mode_extreme", 0) != 1) {
			SaveLoadData.saveInt("mode_extreme", 1, false);
			DeadHunter.show_MODE_EXTREME = true;
		} else if (unblock == 2 && region == last_map && last_type < 2) {
			SaveLoadData.saveInt("last_type_mission_unblocked", 2, false);
			SaveLoadData.saveInt("last_mission_number_unblocked", 1, false);
			SaveLoadData.saveInt("new_type_unblocked", 2, false);
		} else if ((unblock == 3 || unblock == 4) && SaveLoadData.loadInt(keys[unblock] + region, 0) == 0) {
			SaveLoadData.saveInt(keys[unblock] + region, 1, false);
			SaveLoadData.saveInt("new_type_unblocked", unblock, false);
		}
		int map = LoadMission.unblock_next_map;
		if (map != 0 && SaveLoadData.loadInt("region_unlocked_" + map, 0) != 1) {
			SaveLoadData.saveInt("region_unlocked_" + map, 1, false);
			SaveLoadData.saveInt("last_map_unblocked", map, false);
			SaveLoadData.saveInt("last_type_mission_unblocked", 1, false);
			SaveLoadData.saveInt("last_mission_number_unblocked", 1, false);
			SaveLoadData.saveInt("new_region_unblocked", map, false);
		}
	}

	// Saves a progress key only when it goes forward (a mission played again unlocks nothing).
	void sube(string key, int value) {
		if (SaveLoadData.loadInt(key, 0) < value) {
			SaveLoadData.saveInt(key, value, false);
		}
	}

	// The counters on the power-up buttons, read again after a secret box or the Facebook login paid some.
	public void update_powers_from_secretbox() {
		tk2dTextMesh[] textos = { null, ui_spankys_valor, ui_hollows_valor, ui_dogs_valor, ui_radar_valor };
		for (int i = 1; i < textos.Length; i++) {
			if (textos[i]) {
				textos[i].text = SaveLoadData.loadInt(claves_powerups[i], 0) + "";
				textos[i].Commit();
			}
		}
	}

	public void add_dogs_from_fb() {
		update_powers_from_secretbox();
	}

	// Play starts: the power-ups' counters, and the campaign's next tutorial.
	void inicia_powerups() {
		update_powers_from_secretbox();
		int tutorial = siguiente_tutorial();
		if (tutorial > 0) {
			GameObject tuto = Instantiate(Resources.Load("Prefabs/MODE_TUTORIAL")) as GameObject;
			tuto.name = "MODE_TUTORIAL";
			ModeTutorial mode = tuto.GetComponent<ModeTutorial>();
			if (mode) {
				mode.ActivarTutorialGame(tutorial);
			}
		}
	}

	// The first eight missions played each teach one thing, in order (ModeTutorial saves the last one shown
	// as tutorial_status); a local or test mission teaches nothing.
	int siguiente_tutorial() {
		int tutorial = SaveLoadData.loadInt("tutorial_status", 0) + 1;
		if (DeadHunter.MODE_TEST_LOCALMISSION || DeadHunter.MODE_LEVEL_TEST || tutorial > 8) {
			return 0;
		}
		return tutorial;
	}

	// The power-up buttons.
	void press_spankys() { pide_powerup(1, allow_spankys && !spankys_activos); }
	void press_hollows() { pide_powerup(2, allow_hollows && !hollows_activos); }
	void press_dogs() { pide_powerup(3, allow_dogs && !presa_perro); }
	void press_radar() { pide_powerup(4, allow_radar && !radar_activo); }

	// A power-up is asked about first (unless open_question_powerups is off), with play stopped; with none
	// left the offer to buy more opens instead, or for dogs, before any Facebook login, the Facebook pop-up.
	void pide_powerup(int tipo, bool permitido) {
		if (!permitido || endgame || ui_aceptar_powerup.activeSelf || ui_comprar_mas.activeSelf) {
			return;
		}
		powerup_pedido = tipo;
		if (SaveLoadData.loadInt(claves_powerups[tipo], 0) <= 0) {
			if (tipo == 3 && ui_facebook_ingame && PlayerPrefs.GetInt("fblogged") == 0) {
				login_to_fb_opened = true;
				ui_facebook_ingame.SetActive(true);
				return;
			}
			Time.timeScale = 0;
			ui_comprar_mas.SetActive(true);
			return;
		}
		if (open_question_powerups) {
			Time.timeScale = 0;
			ui_aceptar_powerup.SetActive(true);
		} else {
			activa_powerup(tipo);
		}
	}

	void aceptar_powerup() {
		ui_aceptar_powerup.SetActive(false);
		Time.timeScale = 1;
		activa_powerup(powerup_pedido);
	}

	// Closes the question or the offer and play goes on.
	void no_activate_powerup() {
		ui_aceptar_powerup.SetActive(false);
		ui_comprar_mas.SetActive(false);
		Time.timeScale = 1;
	}

	// The offer opens the store on the currency of the power-up's pack.
	void comprar_mas() {
		GameObject tienda = Instantiate(ui_iap_prefab) as GameObject;
		DHStorekit store = tienda.GetComponent<DHStorekit>();
		if (store) {
			int moneda = Weapon.ismoneyorgold[packs_powerups[powerup_pedido]] == 1 ? 2 : 1;
			store.pre_load_store(moneda, gameObject);
		}
	}

	// Spends one of the power-up and sets it going for DeadHunter.tiempo_para_consumibles (the dog for its bite).
	void activa_powerup(int tipo) {
		int quedan = SaveLoadData.loadInt(claves_powerups[tipo], 0);
		if (quedan <= 0 || (tipo == 3 && !envia_perro())) {
			return;
		}
		SaveLoadData.saveInt(claves_powerups[tipo], quedan - 1, false);
		float tiempo = DeadHunter.tiempo_para_consumibles;
		if (tipo == 1) {
			spankys_activos = true;
			DeadHunter.spankys_usados++;
			Metricas.played_spankys_consumidos++;
			Metricas.estadisticas_saveIntIncremental("spankys_usados", 1);
			ralentizados = personas_vivas();
			foreach (PersonControl2 person in ralentizados) {
				person.updateSpeedAnimation(true);
				person.AddSpankyMaterial();
			}
			Invoke("fin_spankys", tiempo);
		} else if (tipo == 2) {
			hollows_activos = true;
			DeadHunter.hollowbullets_usados++;
			Metricas.played_bulletshollows_consumidos++;
			Invoke("fin_hollows", tiempo);
		} else if (tipo == 3) {
			Metricas.played_dogs_consumidos++;
			Metricas.estadisticas_saveIntIncremental("dogs_usados", 1);
		} else if (tipo == 4) {
			radar_activo = true;
			Metricas.played_radar_consumidos++;
			radar.gameObject.SetActive(true);
			radar.activarRadar();
			marcados_radar = personas_vivas();
			foreach (PersonControl2 person in marcados_radar) {
				person.AddRadarMaterial();
			}
			Invoke("fin_radar", tiempo);
		}
		update_powers_from_secretbox();
	}

	List<PersonControl2> personas_vivas() {
		List<PersonControl2> people = new List<PersonControl2>();
		foreach (PersonControl2 person in mutantes.todos()) {
			if (!person.isdead) people.Add(person);
		}
		return people;
	}

	void fin_spankys() {
		spankys_activos = false;
		foreach (PersonControl2 person in ralentizados) {
			if (person) {
				person.updateSpeedAnimation(false);
				person.RemoveSpankysMaterial();
			}
		}
	}

	void fin_hollows() {
		hollows_activos = false;
	}

	void fin_radar() {
		radar_activo = false;
		radar.desactivarRadar();
		radar.gameObject.SetActive(false);
		foreach (PersonControl2 person in marcados_radar) {
			if (person) person.RemoveRadarMaterial();
		}
	}

	// The dog runs from its place to the living zombie nearest to it; false when there is none.
	bool envia_perro() {
		PersonControl2 presa = null;
		float distancia = float.MaxValue;
		foreach (PersonControl2 zombie in mutantes.zombiesPersonControl) {
			if (!zombie || zombie.isdead || zombie.ishuman) continue;
			float d = (zombie.transform.position - dog_initialpos.position).sqrMagnitude;
			if (d < distancia) {
				distancia = d;
				presa = zombie;
			}
		}
		if (!presa) {
			return false;
		}
		presa_perro = presa;
		GameObject dog = Instantiate(dog_prefab, dog_initialpos.position, dog_initialpos.rotation) as GameObject;
		perro = dog.GetComponent<dogControl>();
		perro.initialpos = dog_initialpos;
		perro.targetOfthePerson = presa.transform;
		perro.waypoints_intermedios = new List<Transform>();
		perro.isActive = true;
		InvokeRepeating("vigila_perro", 0.1f, 0.1f);
		return true;
	}

	// Once the dog reaches its zombie it bites and holds it for DeadHunter.action_dog_time, then goes; a
	// zombie killed before that sends it away.
	void vigila_perro() {
		if (!presa_perro || presa_perro.isdead) {
			CancelInvoke("vigila_perro");
			perro.gameObject.SetActive(false);
			presa_perro = null;
		} else if (perro.targetOfthePerson == null) {
			CancelInvoke("vigila_perro");
			perro.activatedog();
			presa_perro.action_dog_on();
			Invoke("fin_perro", DeadHunter.action_dog_time);
		}
	}

	void fin_perro() {
		presa_perro = null;
	}

	// Hollow bullets multiply a shot's damage while they last.
	float multiplicador_disparo() {
		return hollows_activos ? multiplicador_hollow : 1f;
	}

	// With the rocket launcher (weapon 5) a shot spends a missile; with none left the offer opens instead.
	bool hay_misil() {
		if (Weapon.id_arma_selected != 5 || SaveLoadData.loadInt("missiles", 0) > 0) {
			return true;
		}
		powerup_pedido = 5;
		Time.timeScale = 0;
		ui_comprar_mas.SetActive(true);
		return false;
	}

	// The missile sets off the growing blast (MisilTrigger) where the shot meets the street or a body.
	void lanza_misil(bool alcanza, RaycastHit hit) {
		SaveLoadData.saveInt("missiles", SaveLoadData.loadInt("missiles", 0) - 1, false);
		Vector3 punto = mytransform.position + mytransform.forward * distancia_disparo;
		if (alcanza) {
			punto = hit.point;
		}
		Instantiate(misil_prefab, punto, Quaternion.identity);
	}

	// A shot secret box opens its window (the reload waits for it to close when the shot emptied the weapon).
	void impacto_caja(RaycastHit hit) {
		boxhelp caja = hit.transform.GetComponent<boxhelp>();
		if (caja) {
			caja.oldstatus = DeadHunter.status_game;
			caja.desactivarCaja(mytransform.forward, hit.point, balas[arma] <= 0);
		}
	}

	// A zombie killed on a spawn with a bullet camera, while it is in that camera's view: the camera
	// follows the shot into it, then the player's view comes back.
	void camara_bala(PersonControl2 person, Vector3 punto) {
		if (!bulletcam || !person.activar_cam_muerte || camara_bala_activa) {
			return;
		}
		Camera cam = bulletcam.CameraFromSpawn(person.actual_spawnID);
		if (!cam) {
			return;
		}
		camara_bala_activa = cam;
		cam.transform.position = mytransform.position;
		cam.transform.LookAt(punto);
		cam.enabled = true;
		cameraplayer.enabled = false;
		Vector3 fin = punto - mytransform.forward * 1.5f;
		iTween.MoveTo(cam.gameObject, iTween.Hash("x", fin.x, "y", fin.y, "z", fin.z, "time", tiempo_camara_bala));
		Invoke("fin_camara_bala", tiempo_camara_bala + 0.5f);
	}

	void fin_camara_bala() {
		camara_bala_activa.enabled = false;
		camara_bala_activa = null;
		cameraplayer.enabled = true;
	}

	// The zoom slider: each touch zooms one step further in, with the scope, while the view does not turn.
	void zoom_slider() {
		if (endgame) {
			return;
		}
		is_scroll_zooming = true;
		zoom_activo = true;
		gui_zoom_mirilla.enabled = true;
		cameraplayer.fieldOfView = Mathf.Max(Weapon.selected_actual_zoom, cameraplayer.fieldOfView - paso_zoom);
	}

	// The arrows move the player along its spawn's side, within its limits.
	void move_left() { mueve_jugador(-paso_movimiento); }
	void move_right() { mueve_jugador(paso_movimiento); }

	void mueve_jugador(float paso) {
		if (endgame || DeadHunter.status_game != 2) {
			return;
		}
		SpawnPlayerValues spawn = spawnplayervalues[spawnID];
		Vector3 offset = player.position - spawn.transform.position;
		if (spawn.offsetX_max != 0) {
			offset.x = Mathf.Clamp(offset.x + paso, spawn.offsetX_min, spawn.offsetX_max);
		} else {
			offset.z = Mathf.Clamp(offset.z + paso, spawn.offsetZ_min, spawn.offsetZ_max);
		}
		player.position = spawn.transform.position + offset;
		playerPOS = player.position;
	}
}
