using System;
using UnityEngine;
using Xunit;

// Playing a mission, run from a room scene as the start builds it, the mission loaded as the missions screen loads it.
public class RoomTests : GameTest {
	AutoFireCS autofire;
	createmutantes mutantes;

	public RoomTests() { MainScene.Register(); RoomScene.Register(); }

	void StartRoom(int region, int type, int id, bool play = true) {
		LoadMission.load_regions_names();
		LoadMission.actual_map_title = LoadMission.maps_titles[region - 1];
		LoadMission.busca_misiones_existentes(region);
		LoadMission.carga_mision("", region, type, id);
		Application.LoadLevel(LoadMission.scenename);
		EngineHost.Frames(2, 1f / 30);
		autofire = UnityEngine.Object.FindObjectOfType<AutoFireCS>();
		mutantes = UnityEngine.Object.FindObjectOfType<createmutantes>();
		if (!play) return;
		Press("UIGameInitial/btn_start");
		EngineHost.Frames(2, 1f / 30);
	}

	static string Shown(string name) { return GameObject.Find(name).GetComponent<tk2dTextMesh>().shownText; }
	static void Press(string name) { GameObject.Find(name).GetComponent<tk2dUIItem>().Press(); }
	static void Hud(string button) { Press("PlayerAndCamerasPrefab/CameraGUI/" + button); }

	// Turns the view onto a point as a finger drag does (one FingerGestures movement), then fires.
	void Shoot(Vector3 target) {
		Vector3 d = target - autofire.mytransform.position;
		float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
		float pitch = -(float)(Math.Asin(d.y / d.magnitude) * 180 / Math.PI);
		Vector3 now = autofire.player.eulerAngles;
		float grados = autofire.grados_por_unidad * autofire.move_sensibilidad * autofire.cameraplayer.fieldOfView / 60;
		float dx = Mathf.Repeat(yaw - now.x * 0 - now.y + 180, 360) - 180;
		float dy = Mathf.Repeat(now.x - pitch + 180, 360) - 180;
		var move = new FingerMotionEvent { Phase = FingerMotionPhase.Updated,
			Finger = new FingerGestures.Finger { DeltaPosition = new Vector2(dx / grados, dy / grados) } };
		autofire.gameObject.SendMessage("OnFingerMove", move, SendMessageOptions.RequireReceiver);
		EngineHost.Frames(1, 1f / 60);
		Hud("btn_fire");
		EngineHost.Frames(1, 1f / 60);
	}

	static Vector3 Head(PersonControl2 person) { return person.transform.Find("centro/pecho/cuello/cabeza").position; }

	[Fact]
	public void Scratch() {
		StartRoom(1, 1, 1);
		Assert.Equal(1, mutantes.zombiesPersonControl.Count);
		Assert.Equal(3, mutantes.humanPersonControl.Count);
		PersonControl2 zombie = mutantes.zombiesPersonControl[0];
		Shoot(Head(zombie));
		Assert.Equal(1, DeadHunter.headshots);
		Assert.True(zombie.isdead);
		EngineHost.Frames(90, 1f / 30);
		Assert.True(GameObject.Find("ui_resultado"));
		EngineHost.Frames(30, 1f / 30);
		Assert.Equal("MISSION COMPLETED", Shown("ui_resultado/final"));
	}
}
