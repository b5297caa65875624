using UnityEngine;

// The editor's part of a room scene, built by RoomScene when an editor mode is on: the mission editor
// (ModeEditor with its camera, the list of the people with its row template, and for the editor of the
// missions screen the list of the mission files and the test button) and, for a local mission, the local
// editor's object with its form (ui_create_level: name, mode, map; create, save, share).
public static class EditorRoom {
	public static void Build() {
		ModeEditor editor = new GameObject("ModeEditor").AddComponent<ModeEditor>();
		editor.camara_editor = Child("CameraEditor", editor.transform).AddComponent<Camera>();
		Transform ui = Child("ui_editor", editor.transform).transform;
		editor.lista_personajes = Child("personajes", ui).transform;
		GameObject templates = Child("templates", editor.transform);
		templates.SetActive(false);

		// A person's row: its name, select and delete.
		EditorCharacter character = Child("fila_personaje", templates.transform).AddComponent<EditorCharacter>();
		character.texto = Text("texto", character.transform);
		Button("btn_select", character.transform, character.gameObject, "select");
		Button("btn_delete", character.transform, character.gameObject, "delete");
		editor.fila_personaje = character.gameObject;

		if (DeadHunter.MODE_LEVEL_EDITOR) {
			editor.lista_ficheros = Child("ficheros", ui).transform;
			// A file's row is its button.
			EditorFilename file = Child("fila_fichero", templates.transform).AddComponent<EditorFilename>();
			file.texto = Text("texto", file.transform);
			Button(file.gameObject, file.gameObject, "OpenFile");
			editor.fila_fichero = file.gameObject;
			Button(Child("btn_test", ui), editor.gameObject, "test_mission");
		}
		if (DeadHunter.MODE_LEVEL_LOCAL_EDITOR) {
			GameObject local = new GameObject("ModeEditorLocal");
			local.AddComponent<ModeEditorLocal>();
			CreateLevelForm(local.transform);
		}
	}

	// The form of a local mission; its Start shows save and share outside the ServerMaps scene.
	public static ui_create_level CreateLevelForm(Transform parent) {
		ui_create_level form = Child("ui_create_level", parent).AddComponent<ui_create_level>();
		Transform f = form.transform;
		form.levelname = "";
		form.textinput = Child("textinput", f).AddComponent<tk2dUITextInput>();
		form.mode_toggle = Child("mode_toggle", f).AddComponent<tk2dUIToggleButtonGroup>();
		form.map_toggle = Child("map_toggle", f).AddComponent<tk2dUIToggleButtonGroup>();
		form.colliders_button_maps = new Collider[DeadHunter.numero_regiones];
		form.candados = new GameObject[DeadHunter.numero_regiones];
		for (int i = 0; i < DeadHunter.numero_regiones; i++) {
			GameObject map = Child("btn_map" + (i + 1), form.map_toggle.transform);
			form.colliders_button_maps[i] = map.AddComponent<BoxCollider>();
			form.candados[i] = Child("candado", map.transform);
		}
		form.btn_create = Child("btn_create", f);
		form.bnt_create_sprite = form.btn_create.AddComponent<tk2dSlicedSprite>();
		form.btn_create.AddComponent<BoxCollider>();
		Button(form.btn_create, form.gameObject, "create_level");
		form.btn_save = Child("btn_save", f);
		Button(form.btn_save, form.gameObject, "save_level");
		form.btn_share = Child("btn_share", f);
		Button(form.btn_share, form.gameObject, "share_level");
		Button(Child("btn_close", f), form.gameObject, "close_ui");
		return form;
	}

	static GameObject Child(string name, Transform parent) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static tk2dTextMesh Text(string name, Transform parent) {
		GameObject go = Child(name, parent);
		go.AddComponent<Renderer>();
		return go.AddComponent<tk2dTextMesh>();
	}

	static void Button(string name, Transform parent, GameObject target, string message) {
		Button(Child(name, parent), target, message);
	}

	static void Button(GameObject go, GameObject target, string message) {
		tk2dUIItem item = go.AddComponent<tk2dUIItem>();
		item.sendMessageTarget = target;
		item.SendMessageOnClickMethodName = message;
	}
}
