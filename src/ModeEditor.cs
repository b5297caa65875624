using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

/// <summary>
/// The mission editor in a room (DeadHunter.MODE_LEVEL_EDITOR, or MODE_LEVEL_LOCAL_EDITOR for a local
/// mission): the mission's people stand where LoadMission places them (createmutantes) and are listed as
/// EditorCharacter rows, one to select and delete; the mission files are listed as EditorFilename rows, one
/// to open; the test button plays the mission as it stands (MODE_LEVEL_TEST), and its result screen comes
/// back here. The game itself does not start in the editor.
/// </summary>
public class ModeEditor : MonoBehaviour {
	public Camera camara_editor;
	// Where the editor camera stands from the selected person.
	public Vector3 distancia_camara = new Vector3(0, 3, 6);
	// The rows' templates (inactive in the scene) and the lists they are copied into, a row under another.
	public GameObject fila_personaje;
	public Transform lista_personajes;
	public GameObject fila_fichero;
	public Transform lista_ficheros;
	public float alto_fila = 0.1f;
	// The uniqueID of the selected person, -1 for none.
	public int seleccionado = -1;
	public List<EditorCharacter> personajes = new List<EditorCharacter>();
	public List<EditorFilename> ficheros = new List<EditorFilename>();

	createmutantes mutantes;

	void Awake() {
		// The briefing would start the game: the editor stands in its place.
		UIGameInitialControl briefing = FindObjectOfType<UIGameInitialControl>();
		if (briefing) {
			briefing.gameObject.SetActive(false);
		}
	}

	void Start() {
		mutantes = FindObjectOfType<createmutantes>();
		listar_personajes();
		// Only the editor of the missions screen has the file list; the local editor's files are in ServerMaps.
		if (lista_ficheros) {
			listar_ficheros();
		}
	}

	// One row a person, in the mission's order: uniqueID is its line in the mission, idfromlist its
	// place among the zombies or the humans of createmutantes.
	void listar_personajes() {
		int zombies = 0;
		int humanos = 0;
		for (int i = 0; i < LoadMission.person_type_human.Count; i++) {
			EditorCharacter fila = copia(fila_personaje, lista_personajes, i).GetComponent<EditorCharacter>();
			fila.modeeditor = this;
			fila.uniqueID = i;
			fila.iszombie = LoadMission.person_type_human[i] != 0;
			if (fila.iszombie) {
				fila.idfromlist = zombies;
				zombies++;
			} else {
				fila.idfromlist = humanos;
				humanos++;
			}
			fila.update_text();
			personajes.Add(fila);
		}
	}

	// The missions in the local folder (where the missions screen copies the bundled ones), by name.
	// They are not read here: a file that does not parse is listed and fails only when opened.
	void listar_ficheros() {
		SaveMissions.checkpath();
		string[] nombres = Directory.GetFiles(ServerMaps.filepath + "myLocalScenes", "*.txt");
		Array.Sort(nombres);
		for (int i = 0; i < nombres.Length; i++) {
			EditorFilename fila = copia(fila_fichero, lista_ficheros, i).GetComponent<EditorFilename>();
			fila.modeeditor = this;
			fila.filename = Path.GetFileNameWithoutExtension(nombres[i]);
			fila.updatetext();
			ficheros.Add(fila);
		}
	}

	GameObject copia(GameObject template, Transform lista, int posicion) {
		GameObject copy = Instantiate(template) as GameObject;
		copy.transform.parent = lista;
		copy.transform.localPosition = new Vector3(0, -posicion * alto_fila, 0);
		return copy;
	}

	// Shows the person: the editor camera looks at it and its row is marked.
	public void select_character(int uniqueID, bool iszombie) {
		EditorCharacter fila = personajes[uniqueID];
		List<PersonControl2> lista = mutantes.humanPersonControl;
		if (iszombie) {
			lista = mutantes.zombiesPersonControl;
		}
		Transform persona = lista[fila.idfromlist].transform;
		seleccionado = uniqueID;
		camara_editor.transform.position = persona.position + distancia_camara;
		camara_editor.transform.LookAt(persona);
		foreach (EditorCharacter f in personajes) {
			f.texto.color = Color.white;
			if (f == fila) {
				f.texto.color = new Color(1, 1, 0, 1);
			}
			f.texto.Commit();
		}
	}

	// Removes the person's line from the mission; the room is loaded again to show the rest.
	public void delete_character(int uniqueID) {
		foreach (IList lista in listas_mision()) {
			lista.RemoveAt(uniqueID);
		}
		Application.LoadLevel(Application.loadedLevelName);
	}

	// Opens a local file into LoadMission, as ServerMaps loads a local mission, and shows it in its room.
	// A file that does not parse leaves the mission as it was, and its row turns red.
	public void select_mission_file(string filename, GameObject caller) {
		// The loader gives the mission's fields new values (new lists too), so keeping them is enough.
		FieldInfo[] campos = typeof(LoadMission).GetFields(BindingFlags.Public | BindingFlags.Static);
		object[] valores = new object[campos.Length];
		for (int i = 0; i < campos.Length; i++) {
			valores[i] = campos[i].GetValue(null);
		}
		bool abierto = true;
		try {
			ServerMaps.carga_local_mision_inLoadMission(filename, LoadMission.mission_map);
		} catch (Exception e) {
			Debug.Log("mission file " + filename + " does not parse: " + e.Message);
			abierto = false;
		}
		// A file without a header line names no map of a room.
		if (!abierto || LoadMission.mission_map < 1 || LoadMission.mission_map > DeadHunter.numero_regiones) {
			for (int i = 0; i < campos.Length; i++) {
				campos[i].SetValue(null, valores[i]);
			}
			EditorFilename fila = caller.GetComponent<EditorFilename>();
			fila.texto.color = Color.red;
			fila.texto.Commit();
			return;
		}
		Application.LoadLevel(LoadMission.scenename);
	}

	// The test button: the mission is played as it stands. It needs an objective zombie (the briefing
	// shows one).
	void test_mission() {
		if (mutantes.zombiesObjetive.Count == 0) {
			return;
		}
		DeadHunter.MODE_LEVEL_EDITOR = false;
		DeadHunter.MODE_LEVEL_TEST = true;
		Application.LoadLevel(LoadMission.scenename);
	}

	// The lists of the mission's people, a value of each person in each (createmutantes reads them).
	IList[] listas_mision() {
		return new IList[] { LoadMission.person_initial_position, LoadMission.person_objetive_position,
			LoadMission.waypoint_intermedio_1, LoadMission.waypoint_intermedio_2, LoadMission.waypoint_intermedio_3,
			LoadMission.person_initial_rotation, LoadMission.person_type_human, LoadMission.is_objetive,
			LoadMission.person_initial_animation_id, LoadMission.person_cuerpo, LoadMission.initial_speed,
			LoadMission.start_to_up, LoadMission.start_to_walk, LoadMission.waittimes0, LoadMission.waittimes1,
			LoadMission.waittimes2 };
	}
}
