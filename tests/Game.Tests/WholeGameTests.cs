using System;
using UnityEngine;
using Xunit;

// The screens as one game: every scene registered as the start registers them, each reached by the
// game's own LoadLevel from the screen before.
public class WholeGameTests : GameTest {
	public WholeGameTests() { Scenes.Register(); }


	[Fact]
	public void FromTheMenuToAMissionAndBackToTheMissions() {
		SaveLoadData.saveInt("tutorial_status", 8); // a player past the game's tutorials
		Application.LoadLevel("main");
		EngineHost.Frames(30, 1f / 30);
		Press("MenuControl/btn_play");
		EngineHost.Frames(2, 1f / 30);
		Assert.Equal("missions", Application.loadedLevelName);

		Press("MissionControl/btn_play");
		EngineHost.Frames(10, 1f / 30);
		Assert.Equal("room", Application.loadedLevelName);
		Assert.Equal(6, EncryptedPlayerPrefs.GetInt("actual_hearts"));
		Press("UIGameInitial/btn_start");
		EngineHost.Frames(2, 1f / 30);
		Assert.NotEmpty(UnityEngine.Object.FindObjectOfType<createmutantes>().zombiesPersonControl);

		Press("PlayerAndCamerasPrefab/CameraGUI/btn_pause");
		Press("PlayerAndCamerasPrefab/CameraGUI/ui_pause/btn_salir");
		EngineHost.Frames(2, 1f / 30);
		Assert.Equal("missions", Application.loadedLevelName);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<MissionControl>());
	}
}
