/*
 * Exercises the local mission files: a helper writes one mission through ServerMaps' line
 * builders, and the tests check that listing the folder reads it back, that loading it fills
 * LoadMission's static fields, and that an empty mission replaces them. The last test drives the
 * real screens with button presses and simulated frames, from the main menu through the local
 * editor, sharing into the fixture's folder, and back out to play. ServerMaps and LoadMission keep
 * their state in statics, so each test calls them in the order the screens do: list the folder,
 * write, then load.
 */
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class LocalMissionTests : GameTest, IClassFixture<NetworkTests.StandIn> {
	readonly NetworkTests.StandIn standIn;

	public LocalMissionTests(NetworkTests.StandIn standIn) { this.standIn = standIn; }

	/// <summary>
	/// Starts with reset_local_lines so lines from an earlier mission don't end up in this file;
	/// the two zombie lines come back as two-entry arrays in LoadMission, in the order they were
	/// added.
	/// </summary>
	static void WriteMission(string name) {
		ServerMaps.reset_local_lines();
		ServerMaps.local_add_line_1("7", "3", "Bridge", name, 2, 40, 5, 1, "rain", 1);
		ServerMaps.local_add_line_2(1.5f, new Vector3(0, 90, 0), 2);
		ServerMaps.local_add_line_zombie(1, 4, 5, 6, 7, 45f, 1, 1, 2, 3, 1.5f, 0.5f, 2f, 1f, 2f, 3f);
		ServerMaps.local_add_line_zombie(2, 8, 0, 0, 0, 90f, 0, 0, 1, 1, 1f, 0f, 0f, 0f, 0f, 0f);
		ServerMaps.save_local_mission(name);
	}

	[Fact]
	public void AMissionWrittenLocallyIsListedAndLoadedIntoLoadMission() {
		ServerMaps.getFilesfromLocalFolder(); // creates the folder, as the missions screen does
		WriteMission("bridge");

		ServerMaps.getFilesfromLocalFolder();
		Assert.Equal(new[] { "bridge.txt" }, ServerMaps.filesFromPath);
		ServerMaps.mapainfo info = ServerMaps.local_maps[0];
		// The first seven arguments given to local_add_line_1 come back as the listed entry's
		// fields, in that order.
		Assert.Equal(("7", "3", "Bridge", "bridge", 2, 40, 5), (info.id, info.id_user, info.description, info.path, info.region, info.difficult, info.zombies));

		// The listed region is passed back in, and map 2 gives the scene "room2".
		ServerMaps.carga_local_mision_inLoadMission("bridge", info.region);
		Assert.Equal(2, LoadMission.mission_map);
		Assert.Equal("room2", LoadMission.scenename);
		Assert.Equal(5, LoadMission.mission_type);
		Assert.Equal(40f, LoadMission.mission_recomended_power);
		Assert.Equal(5, LoadMission.mission_zombies_objetive);
		Assert.Equal(1, LoadMission.human_died_permitted);
		Assert.Equal("rain", LoadMission.weather);
		Assert.Equal(new Vector3(0, 90, 0), LoadMission.initialrotation);
		Assert.Equal(2, LoadMission.SpawnPlayerID);
		// Each array has one entry per zombie line, in order: the first argument of each line
		// gives 1 then 2, and the last argument gives 3f then 0f.
		Assert.Equal(new[] { 1, 2 }, LoadMission.person_initial_position);
		Assert.Equal(new[] { 5, 0 }, LoadMission.waypoint_intermedio_1);
		Assert.Equal(new[] { 3, 1 }, LoadMission.person_cuerpo);
		Assert.Equal(new[] { 3f, 0f }, LoadMission.waittimes2);
	}

	[Fact]
	public void AnEmptyMissionFolderListsNothing() {
		ServerMaps.getFilesfromLocalFolder();
		Assert.Empty(ServerMaps.filesFromPath);
		Assert.Empty(ServerMaps.local_maps);
		Assert.True(Directory.Exists(Path.Combine(dataPath, "myLocalScenes")));
	}

	[Fact]
	public void AnEmptyLocalMissionHasNoPeopleAndSunnyWeather() {
		ServerMaps.getFilesfromLocalFolder();
		WriteMission("bridge");
		// Loading a full mission first puts rain and two people into LoadMission. The asserts
		// below therefore show that the empty mission overwrites those values, not that it finds
		// them unset.
		ServerMaps.carga_local_mision_inLoadMission("bridge", 2);
		ServerMaps.create_empty_local_mision("Mine", 3, 25);
		Assert.True(ServerMaps.newemptymission);
		Assert.Equal(("Mine", 3, "room3", 25f, "sunny"), (LoadMission.mission_description, LoadMission.mission_map, LoadMission.scenename, LoadMission.mission_recomended_power, LoadMission.weather));
		Assert.Empty(LoadMission.person_initial_position);
	}

	static void Frames(int count) { EngineHost.Frames(count, 1f / 30); }

	// The pause menu's exit, reached with back.
	static void Leave() {
		Back();
		Press("PlayerAndCamerasPrefab/CameraGUI/ui_pause/btn_salir");
		Frames(2);
	}

	static void Edit(string path) {
		ServerMapsRequest request = Object.FindObjectOfType<ServerMapsRequest>();
		// Selects the row whose listed path matches, then opens it in the editor.
		request.localmission_infos.Find(i => i.mymapainfo.path == path).GetComponent<tk2dUIItem>().Press();
		Press("ServerMapsRequest/btn_edit");
		Frames(2);
	}

	[Fact]
	public void TheLocalEditorSavesSharesClosesAndLeavesForServerMaps() {
		Scenes.Register();
		SaveMissions.copyResourcesToDocuments(); // as the missions screen's editor button does
		SaveLoadData.saveInt("tutorial_status", 8);
		Application.LoadLevel("main");
		Frames(30);
		Press("MenuControl/btn_play");
		Frames(2);
		Press("MissionControl/btn_mymissions");
		Frames(2);
		Press("ServerMapsRequest/btn_create");
		Frames(1);
		ui_create_level form = Object.FindObjectOfType<ui_create_level>();
		form.textinput.Text = "Mine";
		// Mode 1 on map 0 opens the editor in scene "room". Saving and then leaving keeps the
		// mission in the list as "Mine", with recommended power 50.
		form.mode_toggle.SelectedIndex = 1;
		form.map_toggle.SelectedIndex = 0;
		Press("ui_create_level(Clone)/btn_create");
		Frames(2);
		Press("ModeEditorLocal/ui_create_level/btn_save");
		Leave();
		Assert.False(DeadHunter.MODE_LEVEL_LOCAL_EDITOR);
		Edit("Mine");
		Assert.Equal(("room", "Mine", 50f), (Application.loadedLevelName, LoadMission.mission_description,
			LoadMission.mission_recomended_power));

		Leave();
		// Opens a mission that copyResourcesToDocuments put in the folder. Deleting the second
		// character before sharing changes the saved file, and that text must then reach the
		// fixture's levels folder unchanged.
		Edit("1_1_1");
		ModeEditor editor = Object.FindObjectOfType<ModeEditor>();
		editor.personajes[1].transform.Find("btn_delete").GetComponent<tk2dUIItem>().Press();
		Frames(2);
		Press("ModeEditorLocal/ui_create_level/btn_share");
		string file = File.ReadAllText(Path.Combine(dataPath, "myLocalScenes", "1_1_1.txt"));
		Assert.Equal(5, file.Split('\n').Length);
		string shared = Path.Combine(standIn.folder, "levels", "1_1_1.txt");
		// Polls up to 1000 times, sleeping 5 ms and running one half-second frame each time, until
		// the uploaded copy exists and matches the local text; at i = 1000 the assert fails.
		for (int i = 0; !File.Exists(shared) || File.ReadAllText(shared) != file; i++) {
			Assert.True(i < 1000, "the level was not uploaded");
			Thread.Sleep(5);
			EngineHost.Frames(1, 0.5f);
		}
		Press("ModeEditorLocal/ui_create_level/btn_close");
		Frames(1);
		Assert.False(DeadHunter.is_ui_window_opened || Object.FindObjectOfType<ui_create_level>());

		// Leaving an editor opened on an existing mission returns to the ServerMaps list. The play
		// below checks that no ModeEditor is carried into a normal mission start.
		Leave();
		Assert.Equal("ServerMaps", Application.loadedLevelName);
		Press("ServerMapsRequest/btn_back");
		Frames(2);
		Press("MissionControl/btn_play");
		Frames(10);
		Assert.True(GameObject.Find("UIGameInitial"));
		Assert.False(Object.FindObjectOfType<ModeEditor>());
	}
}
