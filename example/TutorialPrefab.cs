using UnityEngine;

// The MODE_TUTORIAL prefab that the main menu, the missions screen, the improve screen and a room make
// for their tutorials: ModeTutorial with its steps (hidden until a step shows one) and the buttons in
// the steps that move them on, the human warning and the zoom reminder of the game's tutorials.
public static class TutorialPrefab {
	public static void Register() {
		EngineHost.RegisterPrefab("Prefabs/MODE_TUTORIAL", Build);
	}

	static GameObject Build() {
		GameObject root = new GameObject("MODE_TUTORIAL");
		ModeTutorial tutorial = root.AddComponent<ModeTutorial>();
		// The people's capsules are on layer 8.
		tutorial.HitLayers = 1 << 8;
		tutorial.steps_games = Steps(root, "step_game", 10, null);
		tutorial.steps_menu_main = Steps(root, "step_main", 3, new[] { "press_tutorial_main_screen_1_1" });
		tutorial.steps_menu_improve = Steps(root, "step_improve", 4, new[] { "tutorial_improve_screen_1_2",
			"tutorial_improve_screen_1_3", "tutorial_improve_screen_1_4", "tutorial_improve_screen_1_5" });
		tutorial.steps_menu_missions = Steps(root, "step_missions", 2, new[] { "press_tutorial_missions_screen_1_1" });
		tutorial.ishuman = Hidden("ishuman", root.transform);
		tutorial.remember_zoom = Hidden("remember_zoom", root.transform);
		return root;
	}

	// The steps, each a hidden hint; those given a message have an OK button that sends it.
	static GameObject[] Steps(GameObject root, string name, int count, string[] messages) {
		GameObject[] steps = new GameObject[count];
		for (int i = 0; i < count; i++) {
			steps[i] = Hidden(name + i, root.transform);
			if (messages != null && i < messages.Length) {
				tk2dUIItem ok = new GameObject("btn_ok").AddComponent<tk2dUIItem>();
				ok.transform.parent = steps[i].transform;
				ok.sendMessageTarget = root;
				ok.SendMessageOnClickMethodName = messages[i];
			}
		}
		return steps;
	}

	static GameObject Hidden(string name, Transform parent) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.SetActive(false);
		return go;
	}
}
