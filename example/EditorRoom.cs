using UnityEngine;
using static MainScene;

// The editor's part of a room scene, built by RoomScene when an editor mode is on: the mission editor
// (ModeEditor with its camera, the list of the people with its row template, and for the editor of the
// missions screen the list of the mission files and the test button) and, for a local mission, the local
// editor's object with the form of the ServerMaps scene (ui_create_level).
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
			Clickable(file.gameObject, file.gameObject, "OpenFile");
			editor.fila_fichero = file.gameObject;
			Clickable(Child("btn_test", ui), editor.gameObject, "test_mission");
		}
		if (DeadHunter.MODE_LEVEL_LOCAL_EDITOR) {
			GameObject local = new GameObject("ModeEditorLocal");
			local.AddComponent<ModeEditorLocal>();
			// The same form as the ServerMaps scene's; its Start shows save and share here.
			ServerMapsScene.CreateLevel().transform.parent = local.transform;
		}
	}

	// A button made of an object that is already there.
	static void Clickable(GameObject go, GameObject target, string message) {
		tk2dUIItem item = go.AddComponent<tk2dUIItem>();
		item.sendMessageTarget = target;
		item.SendMessageOnClickMethodName = message;
	}
}
