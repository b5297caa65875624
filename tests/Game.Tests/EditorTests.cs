/*
 * Drives the mission editor through its buttons in a stepped engine. Each test opens a bundled
 * mission with the editor flag set, presses tk2d buttons, and checks three things: the editor's
 * character rows, the createmutantes lists and LoadMission's static mission data. Every press is
 * followed by Frames, which steps the engine and looks up the editor and spawner again, because
 * loading a scene or leaving the editor replaces them. A null editor after a step means no
 * ModeEditor is left in the scene. GameTest gives each test a fresh data folder, so mission files
 * written in one test never reach another.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The mission editor, run from a room scene as the start builds it, opened as the missions screen
// (MissionControl.mode_editor) and the ServerMaps scene (ServerMapsRequest) open it.
public class EditorTests : GameTest {
	/// <summary>
	/// Looked up again after every step, so it is null once no ModeEditor exists in the loaded
	/// scene.
	/// </summary>
	ModeEditor editor;
	createmutantes mutantes;

	/// <summary>
	/// Base constructors run first, so this registration comes after GameTest has reset the engine
	/// and the static game data.
	/// </summary>
	public EditorTests() { RoomScene.Register(); }

	// The missions screen's editor button on a bundled mission: the missions go to the local folder.
	void OpenEditor(int region, int type, int id) {
		// The flag is set before the room loads so the scene's start code finds it. Copying first
		// puts the bundled mission files into the local folder that the editor's file list and
		// LocalFile read.
		DeadHunter.MODE_LEVEL_EDITOR = true;
		SaveMissions.copyResourcesToDocuments();
		LoadRoom(region, type, id);
		// LoadRoom only asks for the scene; this frame lets the load happen so the editor and
		// spawner can be found.
		Frames(1);
	}

	void Frames(int count) {
		// Fixed 30 fps steps. The lookups come after the steps so they see the objects of any
		// scene loaded during them.
		EngineHost.Frames(count, 1f / 30);
		editor = UnityEngine.Object.FindObjectOfType<ModeEditor>();
		mutantes = UnityEngine.Object.FindObjectOfType<createmutantes>();
	}

	void PressRow(int row, string button) {
		// Buttons are child objects found by name under the row at that index; rows below a
		// deleted one move up by one.
		editor.personajes[row].transform.Find(button).GetComponent<tk2dUIItem>().Press();
		Frames(1);
	}

	void OpenFile(string name) {
		// List.Find gives null when no entry has that filename, and the press then throws a
		// NullReferenceException.
		editor.ficheros.Find(f => f.filename == name).GetComponent<tk2dUIItem>().Press();
		Frames(1);
	}


	/// <summary>
	/// The name is given without the .txt extension, the same form the file entries keep in
	/// filename.
	/// </summary>
	static string LocalFile(string name) { return ServerMaps.filepath + "myLocalScenes/" + name + ".txt"; }

	[Fact]
	public void EditorListsTheMissionsPeopleSelectsAndDeletesOne() {
		// Mission 1_1_1 has one zombie and three humans, which the first assertions check.
		OpenEditor(1, 1, 1);
		Assert.False(GameObject.Find("UIGameInitial"));
		Assert.Single(mutantes.zombiesPersonControl);
		Assert.Equal(3, mutantes.humanPersonControl.Count);
		Transform zombie = mutantes.zombiesPersonControl[0].transform;
		Vector3 spawn = GameObject.Find("spawnpoints/spawn2").transform.position;
		// 150 frames at 1/30 s is five seconds of simulated time in which the zombie has to stay
		// at spawn2.
		EngineHost.Frames(150, 1f / 30);
		// Placed, standing: the game does not start in the editor.
		Assert.Equal(0, DeadHunter.status_game);
		// Only x and z are compared, to three decimal places; height is not checked.
		Assert.Equal(spawn.x, zombie.position.x, 3);
		Assert.Equal(spawn.z, zombie.position.z, 3);

		// Four rows: the zombie first, then the three humans. Each row's label is the translated
		// key for its index, so row 2 reads HUMAN_2.
		Assert.Equal(4, editor.personajes.Count);
		Assert.Equal(LoadLanguage.gettext("ZOMBIE_0"), editor.personajes[0].texto.shownText);
		Assert.Equal(LoadLanguage.gettext("HUMAN_2"), editor.personajes[2].texto.shownText);

		PressRow(2, "btn_select");
		Assert.Equal(2, editor.seleccionado);
		// Row 2 is the second human, humanPersonControl[1], because row 0 is the zombie.
		Transform human = mutantes.humanPersonControl[1].transform;
		Vector3 toHuman = (human.position - editor.camara_editor.transform.position).normalized;
		// The camera's forward vector and the unit vector towards that human must differ by less
		// than 0.001, so the camera looks straight at the human.
		Assert.True((editor.camara_editor.transform.forward - toHuman).magnitude < 0.001f);

		// Deleting row 1 removes the first human. LoadMission's per-person arrays drop to three
		// entries, and the row below takes index 1 with the label HUMAN_1.
		PressRow(1, "btn_delete");
		Assert.Equal(new[] { 2, 6, 9 }, LoadMission.person_initial_position);
		Assert.Equal(new[] { 0, 1, 2 }, LoadMission.person_cuerpo);
		Assert.Equal(3, editor.personajes.Count);
		Assert.Equal(2, mutantes.humanPersonControl.Count);
		Assert.Equal(LoadLanguage.gettext("HUMAN_1"), editor.personajes[1].texto.shownText);
	}

	[Fact]
	public void EditorListsTheMissionFilesAndOpensOne() {
		OpenEditor(1, 1, 1);
		// An entry's text shows its filename. 4_3_1 shows that the list holds other missions'
		// files, not just the open one.
		Assert.Contains(editor.ficheros, f => f.filename == "1_1_1" && f.texto.shownText == "1_1_1");
		Assert.Contains(editor.ficheros, f => f.filename == "4_3_1");

		// Opening a file loads that mission's own scene (room2 here) and replaces the mission
		// data. It has two zombies and three humans, so the editor rebuilds five rows.
		OpenFile("2_1_1");
		Assert.Equal("room2", Application.loadedLevelName);
		Assert.Equal(5, LoadMission.mission_type);
		Assert.Equal("Zombies on the docks.", LoadMission.mission_description);
		Assert.Equal(2, mutantes.zombiesPersonControl.Count);
		Assert.Equal(3, mutantes.humanPersonControl.Count);
		Assert.Equal(5, editor.personajes.Count);
	}

	[Fact]
	public void TestingFromTheEditorPlaysWithoutSavingAndReturnsToTheEditor() {
		OpenEditor(1, 1, 1);
		PressRow(1, "btn_delete");
		// The test run starts from the mission as edited in memory, without the deleted human; the
		// editor object is gone while it runs.
		Press("ModeEditor/ui_editor/btn_test");
		Frames(1);
		Assert.True(DeadHunter.MODE_LEVEL_TEST);
		Assert.Null(editor);
		// The mission as edited: the deleted human is not there.
		Assert.Equal(2, mutantes.humanPersonControl.Count);
		Press("UIGameInitial/btn_start");
		Frames(2);
		// status_game is 0 in the editor and 2 once the start button and two frames have run.
		Assert.Equal(2, DeadHunter.status_game);

		// One head shot on the only zombie, the mission's objective. The 150 frames leave time for
		// the result screen to appear.
		Shoot(mutantes.zombiesPersonControl[0].transform.Find("centro/pecho/cuello/cabeza").position);
		Frames(150);
		Assert.True(DeadHunter.iscompleted);
		Assert.Equal(LoadLanguage.gettext("MISION COMPLETADA"),
			GameObject.Find("ui_resultado/final").GetComponent<tk2dTextMesh>().shownText);
		// A non-zero total is shown, yet money and the unlocked diary day stay at 0: a test run
		// pays and unlocks nothing.
		Assert.NotEqual("0", GameObject.Find("ui_resultado/total").GetComponent<tk2dTextMesh>().shownText);
		Assert.Equal(0, SaveLoadData.loadInt("money", 0));
		Assert.Equal(0, SaveLoadData.loadInt("last_diary_day_unblocked_1", 0));

		// Next clears the test flag and returns to the editor, which still holds the three
		// characters left after the delete.
		Press("ui_resultado/btn_siguiente");
		Frames(1);
		Assert.False(DeadHunter.MODE_LEVEL_TEST);
		Assert.True(DeadHunter.MODE_LEVEL_EDITOR);
		Assert.Equal(3, editor.personajes.Count);

		// Leaving a second try through the pause menu also goes back to the editor.
		Press("ModeEditor/ui_editor/btn_test");
		Frames(1);
		Press("UIGameInitial/btn_start");
		Frames(2);
		// Pause and exit are both pressed before the next frame step.
		Press("PlayerAndCamerasPrefab/CameraGUI/btn_pause");
		Press("PlayerAndCamerasPrefab/CameraGUI/ui_pause/btn_salir");
		Frames(1);
		Assert.False(DeadHunter.MODE_LEVEL_TEST);
		Assert.NotNull(editor);
	}

	// Turns the view onto a point with one finger movement, then fires.
	void Shoot(Vector3 target) {
		// Aim already steps one frame and lifts the finger; the fire press is handled in one more
		// 1/60 s frame.
		Aim(target);
		Press("PlayerAndCamerasPrefab/CameraGUI/btn_fire");
		EngineHost.Frames(1, 1f / 60);
	}

	[Fact]
	public void LocalEditorOpensOnTheLocalMissionWithSaveAndShare() {
		// As the ServerMaps scene's create_new_local_mission does after the form's create.
		ServerMaps.create_empty_local_mision("my mission", 3, 50);
		// The local editor flag, not MODE_LEVEL_EDITOR, is what brings up ModeEditorLocal and the
		// create form; the mission made above loads in room3.
		DeadHunter.MODE_LEVEL_LOCAL_EDITOR = true;
		Application.LoadLevelAsync(LoadMission.scenename);
		// LoadLevelAsync is only a request; this frame finishes the load.
		Frames(1);
		Assert.Equal("room3", Application.loadedLevelName);
		Assert.True(UnityEngine.Object.FindObjectOfType<ModeEditorLocal>());
		ui_create_level form = UnityEngine.Object.FindObjectOfType<ui_create_level>();
		// The form is wired to the same ModeEditorLocal instance the scene holds.
		Assert.Same(UnityEngine.Object.FindObjectOfType<ModeEditorLocal>(), form.modeeditorlocal);
		Assert.True(form.btn_save.activeSelf);
		Assert.True(form.btn_share.activeSelf);
		Assert.False(form.btn_create.activeSelf);
		// The new mission is empty: it has no character rows, and lista_ficheros stays null here,
		// unlike in the bundled-mission editor.
		Assert.Empty(editor.personajes);
		Assert.Null(editor.lista_ficheros);
		Assert.False(GameObject.Find("UIGameInitial"));
	}

	[Fact]
	public void DeletingTheLastCharacterLeavesAnEmptyMissionThatCannotBeTested() {
		OpenEditor(1, 1, 1);
		// Row 0 is pressed four times because each delete moves the next character up into row 0.
		for (int i = 0; i < 4; i++) PressRow(0, "btn_delete");
		Assert.Empty(editor.personajes);
		Assert.Empty(mutantes.zombiesPersonControl);
		Assert.Empty(LoadMission.person_initial_position);
		// waittimes2 empties along with the positions, one entry per character.
		Assert.Empty(LoadMission.waittimes2);
		// No objective zombie: the test does not start.
		Press("ModeEditor/ui_editor/btn_test");
		Frames(1);
		Assert.False(DeadHunter.MODE_LEVEL_TEST);
		// Unity's bool conversion on the editor: it still exists, so the empty mission never left
		// the editor.
		Assert.True(editor);
	}

	[Fact]
	public void AMissionFileThatDoesNotParseLeavesTheMissionAsItWas() {
		OpenEditor(1, 1, 1);
		string good = File.ReadAllText(LocalFile("2_1_1"));
		// bad is 2_1_1 with one number, initial_speed, replaced by a word, so only that value
		// fails to parse; empty is a zero-length file.
		File.WriteAllText(LocalFile("bad"), good.Replace("initial_speed;1.5;", "initial_speed;fast;"));
		File.WriteAllText(LocalFile("empty"), "");
		// Both files are written after the editor opened; after this delete and its frame the file
		// list contains them.
		PressRow(1, "btn_delete");
		Assert.Contains(editor.ficheros, f => f.filename == "bad");

		// Neither file may change anything. The scene stays room and the mission keeps its state
		// after the delete: positions 2, 6, 9 and three wait times. The failed entry's text turns
		// red.
		foreach (string name in new[] { "bad", "empty" }) {
			OpenFile(name);
			Assert.Equal("room", Application.loadedLevelName);
			Assert.Equal(1, LoadMission.mission_type);
			Assert.Equal("A zombie walks among the neighbours.", LoadMission.mission_description);
			Assert.Equal(new[] { 2, 6, 9 }, LoadMission.person_initial_position);
			Assert.Equal(3, LoadMission.waittimes2.Count);
			Assert.Equal(Color.red, editor.ficheros.Find(f => f.filename == name).texto.color);
		}
	}
}
