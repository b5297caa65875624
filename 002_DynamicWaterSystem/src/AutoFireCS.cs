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
	// Power-ups (a later piece of work).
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
		if (Physics.Raycast(mytransform.position, mytransform.forward, out hit, distancia_disparo, capas_disparo)) {
			if (hit.transform.gameObject.layer == 13) {
				impacto_persona(hit);
			} else {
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
			endgame = true;
			CancelInvoke("disparar");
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

	// A bitten human is lost; more than the mission allows fails it.
	public void humano_atacado() {
		DeadHunter.humanos_alcanzados++;
		actualiza_paneles();
		if (DeadHunter.humanos_alcanzados > LoadMission.human_died_permitted && !endgame) {
			endgame = true;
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
		LoadMission.last_map_played = LoadMission.mission_map;
		LoadMission.last_type_mission_played = LoadMission.mission_type;
		LoadMission.last_number_mission_played = LoadMission.number_mission;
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

	public void add_dogs_from_fb() { throw new NotImplementedException("Facebook and Google Play"); }
	public void update_powers_from_secretbox() { throw new NotImplementedException("power-ups"); }
}
