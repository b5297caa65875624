using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The people of the mission: made from the person prefab at the room's spawn points as the loaded
/// mission (LoadMission.person_*) places them, each with its PersonControl2 and waypoints. Keeps the
/// lists of zombies and humans the other scripts read, and makes a zombie that reaches a human bite it.
/// </summary>
public class createmutantes : MonoBehaviour {
	public GameObject person_prefab;
	public Transform[] spawnpoints;
	// Per human: the warning over its head and the two screen-edge arrows that point to it.
	public GameObject warning_template;
	public GameObject warning_orientation_template;
	public GameObject warning_orientation_w_template;
	// A zombie this close to a human (on the ground) bites it.
	public float distancia_mordisco = 1f;
	public List<GameObject> human_warnings = new List<GameObject>();
	public List<PersonControl2> humanPersonControl = new List<PersonControl2>();
	public List<Transform> humanstr = new List<Transform>();
	public List<GameObject> warnings_orientations = new List<GameObject>();
	public List<GameObject> warnings_orientations_w = new List<GameObject>();
	public List<GameObject> zombiesObjetive = new List<GameObject>();
	public List<PersonControl2> zombiesPersonControl = new List<PersonControl2>();
	public List<Transform> zombiestr = new List<Transform>();
	List<PersonControl2> mordidos = new List<PersonControl2>();

	// The people exist before any script starts: the briefing shows an objective zombie at its Start.
	void Awake() {
		AutoFireCS autofire = FindObjectOfType<AutoFireCS>();
		for (int i = 0; i < LoadMission.person_initial_position.Count; i++) {
			crear_persona(i, autofire);
		}
	}

	void crear_persona(int i, AutoFireCS autofire) {
		Transform spawn = spawnpoints[LoadMission.person_initial_position[i]];
		Quaternion rotation = Quaternion.Euler(0, LoadMission.person_initial_rotation[i], 0);
		GameObject person = Instantiate(person_prefab, spawn.position, rotation) as GameObject;
		PersonControl2 control = person.GetComponent<PersonControl2>();
		control.autofirecs = autofire;
		control.person_actual_type = LoadMission.person_type_human[i];
		control.isobjetive = LoadMission.is_objetive[i];
		control.cuerpo_id = LoadMission.person_cuerpo[i];
		control.startspeed = LoadMission.initial_speed[i];
		control.start_to_up = LoadMission.start_to_up[i];
		control.start_to_walk = LoadMission.start_to_walk[i];
		control.initialpos = spawn;
		control.targetOfthePerson = spawnpoints[LoadMission.person_objetive_position[i]];
		control.initial_spawnID = LoadMission.person_initial_position[i];
		control.actual_spawnID = control.initial_spawnID;
		control.GetComponent<Animator>().SetInteger("initial_animation", LoadMission.person_initial_animation_id[i]);

		// The spawn ids run from where it starts, through each waypoint (0: none), to its objective.
		int[] waypoints = { LoadMission.waypoint_intermedio_1[i], LoadMission.waypoint_intermedio_2[i],
			LoadMission.waypoint_intermedio_3[i] };
		float[] waits = { LoadMission.waittimes0[i], LoadMission.waittimes1[i], LoadMission.waittimes2[i] };
		control.waypoints_intermedios = new List<Transform>();
		control.waittimes = new List<float>();
		control.spawnIDs = new List<int>();
		control.spawnIDs.Add(control.initial_spawnID);
		for (int w = 0; w < waypoints.Length; w++) {
			if (waypoints[w] == 0) continue;
			control.waypoints_intermedios.Add(spawnpoints[waypoints[w]]);
			control.waittimes.Add(waits[w]);
			control.spawnIDs.Add(waypoints[w]);
		}
		control.spawnIDs.Add(LoadMission.person_objetive_position[i]);

		if (control.person_actual_type == 0) {
			person.name = "human" + i;
			humanPersonControl.Add(control);
			humanstr.Add(person.transform);
			human_warnings.Add(copia(warning_template, person.transform));
			warnings_orientations.Add(copia(warning_orientation_template, warning_orientation_template.transform.parent));
			warnings_orientations_w.Add(copia(warning_orientation_w_template, warning_orientation_w_template.transform.parent));
		} else {
			person.name = "zombie" + i;
			// A zombie takes the mission's recommended power to kill with a head shot.
			if (LoadMission.mission_recomended_power > 0) {
				control.damage_objetive = LoadMission.mission_recomended_power;
			}
			zombiesPersonControl.Add(control);
			zombiestr.Add(person.transform);
			if (control.isobjetive == 1) {
				zombiesObjetive.Add(person);
			}
		}
	}

	GameObject copia(GameObject template, Transform parent) {
		GameObject copy = Instantiate(template) as GameObject;
		copy.transform.parent = parent;
		copy.transform.localPosition = template.transform.localPosition;
		return copy;
	}

	// A walking zombie that reaches a human it has not bitten yet attacks it, while the game runs.
	void Update() {
		if (DeadHunter.status_game != 2) {
			return;
		}
		foreach (PersonControl2 zombie in zombiesPersonControl.ToArray()) {
			if (!zombie || zombie.isdead || zombie.ishuman || !zombie.isActive) {
				continue;
			}
			for (int h = 0; h < humanPersonControl.Count; h++) {
				PersonControl2 human = humanPersonControl[h];
				if (!human || human.isdead || mordidos.Contains(human)) {
					continue;
				}
				Vector3 distance = human.transform.position - zombie.transform.position;
				distance.y = 0;
				if (distance.sqrMagnitude > distancia_mordisco * distancia_mordisco) {
					continue;
				}
				mordidos.Add(human);
				zombie.action_attack();
				human.atacado(zombie.transform.position);
				human_warnings[h].SendMessage("activate", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void activarZombies() {
		foreach (PersonControl2 zombie in zombiesPersonControl) {
			zombie.activarzombie();
		}
		foreach (PersonControl2 human in humanPersonControl) {
			human.activarhumano();
		}
	}

	public void freezeAllanimations() {
		foreach (PersonControl2 person in todos()) {
			person.freeze_animation();
		}
	}

	public void UnfreezeAllanimations() {
		foreach (PersonControl2 person in todos()) {
			person.unfreeze_animation();
		}
	}

	// The people still in the room (a dead one is destroyed a while after it falls).
	internal List<PersonControl2> todos() {
		List<PersonControl2> people = new List<PersonControl2>();
		foreach (PersonControl2 person in zombiesPersonControl) {
			if (person) people.Add(person);
		}
		foreach (PersonControl2 person in humanPersonControl) {
			if (person) people.Add(person);
		}
		return people;
	}
}
