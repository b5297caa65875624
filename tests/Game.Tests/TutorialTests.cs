/*
 * Drives the tutorials through the game's own scenes: each test registers the main, tutorial, room
 * and improve scenes, stores saved progress with SaveLoadData, loads a scene, advances the engine
 * clock frame by frame, presses UI items by scene path and checks which MODE_TUTORIAL step objects
 * exist. StartRoom stores tutorial_status, then loads region 1's first diary mission and keeps the
 * room's AutoFireCS for aiming.
 */
using UnityEngine;
using Xunit;

// The tutorials: a room's game tutorials (the missions played in order), the menu's and the improve screen's.
public class TutorialTests : GameTest {
	/// <summary>
	/// Path of the in-game GUI under the player prefab; button names are appended to it for Press
	/// and Showing.
	/// </summary>
	const string Gui = "PlayerAndCamerasPrefab/CameraGUI/";
	/// <summary>
	/// Looked up again on every StartRoom, because each call loads the room anew.
	/// </summary>
	AutoFireCS autofire;

	public TutorialTests() {
		MainScene.Register();
		TutorialPrefab.Register();
		RoomScene.Register();
		ImproveScene.Register();
	}

	// The first diary mission, after the tutorials up to the given one were seen.
	void StartRoom(int seen) {
		// Zero writes nothing, so any status already saved stays as it was.
		if (seen > 0) SaveLoadData.saveInt("tutorial_status", seen, false);
		LoadRoom(1, 1, 1);
		EngineHost.Frames(2, 1f / 30);
		autofire = Object.FindObjectOfType<AutoFireCS>();
		Press("UIGameInitial/btn_start");
		EngineHost.Frames(2, 1f / 30);
	}

	static bool Showing(string name) { return GameObject.Find(name) != null; }
	/// <summary>
	/// Seconds become whole 30 fps frames, truncated: 1.2 s gives 36 frames of 1/30 s.
	/// </summary>
	static void Frames(float seconds) { EngineHost.Frames((int)(seconds * 30), 1f / 30); }

	[Fact]
	public void TheFirstMissionTeachesAimingZoomAndFiringStepByStepButNotInExtremeMode() {
		// In extreme mode the fire button shows at once and no tutorial_status is saved.
		DeadHunter.MODE_EXTREME = true;
		StartRoom(0);
		Assert.True(Showing(Gui + "btn_fire"));
		Assert.False(SaveLoadData.exist("tutorial_status"));

		DeadHunter.MODE_EXTREME = false;
		StartRoom(0);
		Assert.Equal(1, SaveLoadData.loadInt("tutorial_status", 0));
		Assert.False(Showing(Gui + "btn_fire"));
		Assert.False(Showing(Gui + "btn_zoom"));
		Assert.True(Showing("MODE_TUTORIAL/step_game0"));
		// Looking at the zombie (a finger drag) freezes everyone and shows the zoom button.
		PersonControl2 zombie = Object.FindObjectOfType<createmutantes>().zombiesPersonControl[0];
		// The same turn Aim computes, aimed one unit above the zombie, but without the
		// field-of-view factor and with nine frames (0.3 s) before the finger lifts.
		Vector3 d = zombie.transform.position + Vector3.up - autofire.mytransform.position;
		float grados = autofire.grados_por_unidad * autofire.move_sensibilidad;
		float yaw = (float)(System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI);
		float pitch = (float)(System.Math.Asin(d.y / d.magnitude) * 180 / System.Math.PI);
		// Repeat(x + 180, 360) - 180 takes the short way round: a yaw of 350 from 10 gives 520 mod
		// 360 = 160, minus 180 = -20 degrees.
		float dx = Mathf.Repeat(yaw - autofire.player.eulerAngles.y + 180, 360) - 180;
		float dy = Mathf.Repeat(autofire.player.eulerAngles.x + pitch + 180, 360) - 180;
		var move = new FingerMotionEvent { Phase = FingerMotionPhase.Updated,
			Finger = new FingerGestures.Finger { DeltaPosition = new Vector2(dx / grados, dy / grados) } };
		autofire.gameObject.SendMessage("OnFingerMove", move, SendMessageOptions.RequireReceiver);
		Frames(0.3f);
		Lift();
		Assert.True(Showing("MODE_TUTORIAL/step_game1"));
		// An Animator speed of zero is the freeze.
		Assert.Equal(0f, zombie.GetComponent<Animator>().speed);
		Press(Gui + "btn_zoom");
		Assert.True(Showing("MODE_TUTORIAL/step_game2"));
		Press(Gui + "btn_slider");
		Frames(1.2f);
		Assert.True(Showing("MODE_TUTORIAL/step_game3"));
		Assert.Equal(1f, zombie.GetComponent<Animator>().speed);
		Press(Gui + "btn_fire");
		Assert.False(Showing("MODE_TUTORIAL/step_game3"));
	}

	[Fact]
	public void EachNextMissionRunsTheNextTutorial() {
		// The fifth: play stops on the spankys' button, which then works without a question.
		StartRoom(4);
		Assert.Equal(1, SaveLoadData.loadInt("spankys", 0));
		Frames(2.1f);
		// A time scale of zero is the stop; pressing the button restores it and spends the spanky.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Showing("MODE_TUTORIAL/step_game7"));
		Press(Gui + "btn_extras/btn_slowmotion");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, SaveLoadData.loadInt("spankys", 0));
		Assert.Equal(1, DeadHunter.spankys_usados);

		// The seventh: the arrows, until the player has moved far enough.
		StartRoom(6);
		Frames(1.2f);
		Assert.True(Showing("MODE_TUTORIAL/step_game5"));
		// Four presses of the right arrow move the player far enough to close the step.
		for (int i = 0; i < 4; i++) Press(Gui + "btn_right");
		Frames(0.2f);
		Assert.False(Showing("MODE_TUTORIAL/step_game5"));

		// The eighth: the radar; and none after it.
		StartRoom(7);
		Frames(2.1f);
		Assert.True(Showing("MODE_TUTORIAL/step_game9"));
		Press(Gui + "btn_extras/btn_radar");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Showing(Gui + "ui_radar"));
		// The eighth mission left its status saved, so a room started without writing one shows no
		// tutorial.
		StartRoom(0);
		Assert.False(Showing("MODE_TUTORIAL"));
		// Each of these missions raises the status by one.
		foreach (int seen in new[] { 1, 2, 3, 5 }) {
			StartRoom(seen);
			Frames(2.1f);
			Assert.Equal(seen + 1, SaveLoadData.loadInt("tutorial_status", 0));
		}
	}

	[Fact]
	public void TheMenuAndImproveTutorialsMoveOnWithTheirButtons() {
		// Two unblocked missions lead to the menu's first step; eight lead to step_main2.
		SaveLoadData.saveInt("last_mission_number_unblocked", 2, false);
		Application.LoadLevel("main");
		EngineHost.Frames(5, 1f / 30);
		Assert.True(Showing("MODE_TUTORIAL/step_main0"));
		Assert.True(DeadHunter.is_ui_window_opened);
		Press("MODE_TUTORIAL/step_main0/btn_ok");
		Assert.True(Showing("MODE_TUTORIAL/step_main1"));
		Assert.False(Showing("MODE_TUTORIAL/step_main0"));

		// The step that leaves only the improve button working leads to the improve screen's tutorial, once.
		SaveLoadData.saveInt("last_mission_number_unblocked", 8, false);
		Application.LoadLevel("main");
		EngineHost.Frames(5, 1f / 30);
		Assert.True(Showing("MODE_TUTORIAL/step_main2"));
		Press("UI/ui_downcenter/button_mejorarweapon");
		EngineHost.Frames(5, 1f / 30);
		// Four improve steps, each closed by its OK button; afterwards the window flag is clear
		// and a later visit shows no tutorial.
		for (int i = 0; i < 4; i++) {
			Assert.True(Showing("MODE_TUTORIAL/step_improve" + i));
			Press("MODE_TUTORIAL/step_improve" + i + "/btn_ok");
		}
		Assert.False(Showing("MODE_TUTORIAL/step_improve3"));
		Assert.False(DeadHunter.is_ui_window_opened);
		Application.LoadLevel("improveweapon");
		EngineHost.Frames(5, 1f / 30);
		Assert.False(Showing("MODE_TUTORIAL"));
	}
}
