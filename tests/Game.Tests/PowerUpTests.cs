using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Power-ups, secret boxes, tutorials and cameras, run from a room scene as the start builds it.
public class PowerUpTests : GameTest {
	AutoFireCS autofire;
	createmutantes mutantes;
	const string Gui = "PlayerAndCamerasPrefab/CameraGUI/";

	public PowerUpTests() {
		MainScene.Register();
		TutorialPrefab.Register();
		RoomScene.Register();
		ShopScene.Register();
		ImproveScene.Register();
	}

	// A mission of the suburbs' diary, its tutorial already seen unless asked for.
	void StartRoom(int type, int id, bool tutorial = false) {
		if (!tutorial) SaveLoadData.saveInt("tutorial_status", 8, false);
		LoadMission.load_regions_names();
		LoadMission.actual_map_title = LoadMission.maps_titles[0];
		LoadMission.busca_misiones_existentes(1);
		LoadMission.carga_mision("", 1, type, id);
		Application.LoadLevel(LoadMission.scenename);
		EngineHost.Frames(2, 1f / 30);
		autofire = UnityEngine.Object.FindObjectOfType<AutoFireCS>();
		mutantes = UnityEngine.Object.FindObjectOfType<createmutantes>();
		Press("UIGameInitial/btn_start");
		EngineHost.Frames(2, 1f / 30);
	}

	static GameObject Find(string name) { return GameObject.Find(name); }
	static void Press(string name) { Find(name).GetComponent<tk2dUIItem>().Press(); }
	static string Shown(string name) { return Find(name).GetComponent<tk2dTextMesh>().shownText; }
	static bool Showing(string name) { return Find(name) != null; }
	static int Saved(string key) { return SaveLoadData.loadInt(key, 0); }
	static void Frames(float seconds) { EngineHost.Frames((int)(seconds * 30), 1f / 30); }

	static void Back() {
		Input.SetKey(KeyCode.Escape, true);
		EngineHost.Frames(1, 0.1f);
		Input.SetKey(KeyCode.Escape, false);
		EngineHost.Frames(4, 0.1f);
	}

	// Turns the view onto a point as a finger drag does (one FingerGestures movement).
	void Aim(Vector3 target) {
		Vector3 d = target - autofire.mytransform.position;
		float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
		float pitch = -(float)(Math.Asin(d.y / d.magnitude) * 180 / Math.PI);
		Vector3 now = autofire.player.eulerAngles;
		float grados = autofire.grados_por_unidad * autofire.move_sensibilidad * autofire.cameraplayer.fieldOfView / 60;
		float dx = Mathf.Repeat(yaw - now.y + 180, 360) - 180;
		float dy = Mathf.Repeat(now.x - pitch + 180, 360) - 180;
		var move = new FingerMotionEvent { Phase = FingerMotionPhase.Updated,
			Finger = new FingerGestures.Finger { DeltaPosition = new Vector2(dx / grados, dy / grados) } };
		autofire.gameObject.SendMessage("OnFingerMove", move, SendMessageOptions.RequireReceiver);
		EngineHost.Frames(1, 1f / 60);
	}

	void Shoot(Vector3 target) {
		Aim(target);
		Press(Gui + "btn_fire");
		EngineHost.Frames(1, 1f / 60);
	}

	static Vector3 Head(PersonControl2 person) { return person.transform.Find("centro/pecho/cuello/cabeza").position; }
	static string[] Materials(PersonControl2 person) {
		return person.bodyrenderer.sharedMaterials.Select(m => m.name).ToArray();
	}

	[Fact]
	public void SpankysSlowEveryoneDownForAWhileAndOneIsSpent() {
		SaveLoadData.saveInt("spankys", 2, false);
		StartRoom(1, 1);
		Assert.Equal("2", Shown(Gui + "btn_extras/btn_slowmotion/value"));
		PersonControl2 zombie = mutantes.zombiesPersonControl[0];
		Press(Gui + "btn_extras/btn_slowmotion");
		Assert.True(Showing(Gui + "ui_aceptar_powerup"));
		Assert.Equal(0f, Time.timeScale);
		Press(Gui + "ui_aceptar_powerup/btn_si");
		Assert.False(Showing(Gui + "ui_aceptar_powerup"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(DeadHunter.SpeedSlowMotions, zombie.GetComponent<Animator>().speed);
		Assert.Equal(DeadHunter.SpeedSlowMotions, mutantes.humanPersonControl[0].GetComponent<Animator>().speed);
		Assert.Equal("thinRadarWhite", Materials(zombie).Last());
		Assert.Equal(1, Saved("spankys"));
		Assert.Equal("1", Shown(Gui + "btn_extras/btn_slowmotion/value"));
		Assert.Equal(1, DeadHunter.spankys_usados);
		Assert.Equal(1, Metricas.played_spankys_consumidos);
		// In use: the button asks nothing more until they wear off.
		Press(Gui + "btn_extras/btn_slowmotion");
		Assert.False(Showing(Gui + "ui_aceptar_powerup"));

		Frames(DeadHunter.tiempo_para_consumibles + 0.5f);
		Assert.Equal(1f, zombie.GetComponent<Animator>().speed);
		Assert.DoesNotContain("thinRadarWhite", Materials(zombie));
	}

	[Fact]
	public void HollowBulletsDoubleTheDamageWhileTheyLast() {
		SaveLoadData.saveInt("bullets_hollow", 1, false);
		DeadHunter.tiempo_para_consumibles = 3;
		StartRoom(1, 3);
		PersonControl2[] zombies = mutantes.zombiesPersonControl.ToArray();
		// Head shots of 20 against zombies of 30: only the hollow one kills.
		Shoot(Head(zombies[0]));
		Assert.Equal(20, zombies[0].damage, 3);

		Press(Gui + "btn_extras/btn_bullethollow");
		Press(Gui + "ui_aceptar_powerup/btn_si");
		Assert.Equal(0, Saved("bullets_hollow"));
		Assert.Equal(1, DeadHunter.hollowbullets_usados);
		Assert.Equal(1, Metricas.played_bulletshollows_consumidos);
		Frames(1.5f);
		Shoot(Head(zombies[1]));
		Assert.True(zombies[1].isdead);

		Frames(2);
		Shoot(Head(zombies[2]));
		Assert.Equal(20, zombies[2].damage, 3);
	}
}
