/*
 * Exercises the in-mission consumables (slow motion, hollow bullets, dogs, radar, missiles), the
 * purchase offer shown when one is used up, secret boxes, the briefing camera path, the bullet
 * camera and the login pop-up. The constructor registers the scenes a room and its stores need.
 * Each test seeds saved counts with SaveLoadData, opens a suburbs mission through StartRoom, and
 * drives it with HUD presses and fixed-step frames. Assertions read saved counts, DeadHunter and
 * Metricas statics, the time scale, animator speeds and the last body material, which the effects
 * swap in while active.
 */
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
	void StartRoom(int type, int id, bool tutorial = false, bool play = true) {
		// A saved tutorial status of 8 skips the tutorial; when a test asks for the tutorial, the
		// saved status is left as it is.
		if (!tutorial) SaveLoadData.saveInt("tutorial_status", 8, false);
		// Region 1 is the suburbs; two 1/30 s frames let the room build before its objects are
		// looked up.
		LoadRoom(1, type, id);
		EngineHost.Frames(2, 1f / 30);
		autofire = UnityEngine.Object.FindObjectOfType<AutoFireCS>();
		mutantes = UnityEngine.Object.FindObjectOfType<createmutantes>();
		// With play false the test stays on the briefing, as the intro-path test needs.
		if (!play) return;
		Press("UIGameInitial/btn_start");
		EngineHost.Frames(2, 1f / 30);
	}

	static GameObject Find(string name) { return GameObject.Find(name); }
	static bool Showing(string name) { return Find(name) != null; }
	static int Saved(string key) { return SaveLoadData.loadInt(key, 0); }
	/// <summary>
	/// Seconds become whole frames at 30 fps, truncated: 1.5 s gives 45 frames, 0.1 s gives 3.
	/// </summary>
	static void Frames(float seconds) { EngineHost.Frames((int)(seconds * 30), 1f / 30); }

	/// <summary>
	/// Unlike RoomTests' Shoot, this waits only one 1/60 s frame after firing, so timed effects
	/// keep nearly all of their time.
	/// </summary>
	void Shoot(Vector3 target) {
		Aim(target);
		Press(Gui + "btn_fire");
		EngineHost.Frames(1, 1f / 60);
	}

	static Vector3 Head(PersonControl2 person) { return person.transform.Find("centro/pecho/cuello/cabeza").position; }
	static string[] Materials(PersonControl2 person) {
		// The last shared material is where the tests look for the radar and slow-motion outlines.
		return person.bodyrenderer.sharedMaterials.Select(m => m.name).ToArray();
	}

	[Fact]
	public void SpankysSlowEveryoneDownForAWhileAndOneIsSpent() {
		SaveLoadData.saveInt("spankys", 2, false);
		StartRoom(1, 1);
		Assert.Equal("2", Shown(Gui + "btn_extras/btn_slowmotion/value"));
		PersonControl2 zombie = mutantes.zombiesPersonControl[0];
		Press(Gui + "btn_extras/btn_slowmotion");
		// The confirmation pauses play at time scale 0 until it is answered.
		Assert.True(Showing(Gui + "ui_aceptar_powerup"));
		Assert.Equal(0f, Time.timeScale);
		Press(Gui + "ui_aceptar_powerup/btn_si");
		Assert.False(Showing(Gui + "ui_aceptar_powerup"));
		Assert.Equal(1f, Time.timeScale);
		// Zombies and humans alike slow to the same animator speed.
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

		// Half a second past the consumables' duration, the speed and the outline are both back to
		// normal.
		Frames(DeadHunter.tiempo_para_consumibles + 0.5f);
		Assert.Equal(1f, zombie.GetComponent<Animator>().speed);
		Assert.DoesNotContain("thinRadarWhite", Materials(zombie));
	}

	[Fact]
	public void HollowBulletsDoubleTheDamageWhileTheyLast() {
		SaveLoadData.saveInt("bullets_hollow", 1, false);
		// Set before the room starts so the hollow bullets last 3 s: the shot after 1.5 s falls
		// inside that time, the shot after a further 2 s falls outside it.
		DeadHunter.tiempo_para_consumibles = 3;
		StartRoom(1, 3);
		PersonControl2[] zombies = mutantes.zombiesPersonControl.ToArray();
		// Head shots of 20 against zombies of 30: only the hollow one kills.
		Shoot(Head(zombies[0]));
		// Precision 3 compares to three decimals; 20 means the plain shot was not doubled.
		Assert.Equal(20, zombies[0].damage, 3);

		Press(Gui + "btn_extras/btn_bullethollow");
		Press(Gui + "ui_aceptar_powerup/btn_si");
		Assert.Equal(0, Saved("bullets_hollow"));
		Assert.Equal(1, DeadHunter.hollowbullets_usados);
		Assert.Equal(1, Metricas.played_bulletshollows_consumidos);
		Frames(1.5f);
		Shoot(Head(zombies[1]));
		// Doubled to 40, the head shot goes past the zombie's 30 and kills it.
		Assert.True(zombies[1].isdead);

		Frames(2);
		Shoot(Head(zombies[2]));
		Assert.Equal(20, zombies[2].damage, 3);
	}

	// A mission with one dog, which the player sends.
	dogControl SendDog() {
		// With one dog saved, the button asks for confirmation instead of offering a purchase, and
		// using the dog leaves 0.
		SaveLoadData.saveInt("dogs_received", 1, false);
		StartRoom(1, 1);
		Press(Gui + "btn_extras/btn_dogs");
		Press(Gui + "ui_aceptar_powerup/btn_si");
		return UnityEngine.Object.FindObjectOfType<dogControl>();
	}

	[Fact]
	public void TheDogRunsToAZombieBitesAndHoldsItThenLeaves() {
		dogControl dog = SendDog();
		PersonControl2 zombie = mutantes.zombiesPersonControl[0];
		Assert.Equal(0, Saved("dogs_received"));
		Assert.Equal(1, Metricas.played_dogs_consumidos);
		// Waits up to 300 frames, ten seconds, for the dog to reach the zombie and start its bite.
		for (int i = 0; i < 300 && !zombie.GetComponent<Animator>().GetBool("ataca"); i++) EngineHost.Frames(1, 1f / 30);
		Assert.True(zombie.GetComponent<Animator>().GetBool("ataca"));
		Assert.True((dog.transform.position - zombie.transform.position).magnitude < 1);
		// While the dog holds it, the zombie shows 15% of its objective damage.
		Assert.Equal(0.15f * zombie.damage_objetive, zombie.damage, 3);

		// After the dog's action time plus half a second the zombie is released and the dog sets
		// off; three seconds later the dog is deactivated.
		Frames(DeadHunter.action_dog_time + 0.5f);
		Assert.False(zombie.GetComponent<Animator>().GetBool("ataca"));
		Assert.True(dog.irse);
		Frames(3);
		Assert.False(dog.gameObject.activeSelf);

		// At a slow frame rate the dog reaches its zombie's spot exactly, and still faces it.
		dog = SendDog();
		// SendDog reloads the room, so the zombie is fetched again.
		zombie = mutantes.zombiesPersonControl[0];
		// The way is taken before the dog moves; frames of 0.2 s make the dog arrive in large
		// steps.
		Vector3 way = zombie.transform.position - dog.transform.position;
		for (int i = 0; i < 100 && !zombie.GetComponent<Animator>().GetBool("ataca"); i++) EngineHost.Frames(1, 0.2f);
		Vector3 facing = dog.transform.forward;
		// The facing vector has unit length, so a horizontal dot product above 0.9 times the way's
		// length means an angle under about 26 degrees on the ground, and the way's height makes
		// the test stricter.
		Assert.True(facing.x * way.x + facing.z * way.z > 0.9f * way.magnitude, facing.ToString());
	}

	[Fact]
	public void TheRadarMarksEveryoneAndTheBoxesWhileItLasts() {
		SaveLoadData.saveInt("radarcells", 1, false);
		StartRoom(1, 1);
		Press(Gui + "btn_extras/btn_radar");
		Press(Gui + "ui_aceptar_powerup/btn_si");
		Assert.Equal(0, Saved("radarcells"));
		Assert.Equal(1, Metricas.played_radar_consumidos);
		Assert.Equal("thinRadarRed", Materials(mutantes.zombiesPersonControl[0]).Last());
		Assert.Equal("thinRadarGreen", Materials(mutantes.humanPersonControl[0]).Last());
		// One frame lets the radar window lay out its marks.
		Frames(1);
		Transform marks = Find(Gui + "ui_radar/player_mark").transform;
		// The zombie, the three humans and the two boxes; the zombies' spare marks hidden.
		int shown = 0;
		foreach (Transform mark in marks) if (mark.gameObject.activeSelf) shown++;
		Assert.Equal(6, shown);
		Assert.True(Find(Gui + "ui_radar/map/map1").activeSelf);
		Vector3 zombie = mutantes.zombiestr[0].position, player = autofire.player.position;
		// Marks sit at 0.0025 per world unit, x from the player minus the zombie and y from the
		// zombie minus the player in z; a zombie one unit left of the player in x gives x 0.0025.
		Vector3 expected = new Vector3(player.x - zombie.x, zombie.z - player.z, 0) * 0.0025f;
		Frames(1);
		// Two decimals absorb the zombie's walk during the frame before this check.
		Assert.Equal(expected.x, Find(Gui + "ui_radar/player_mark/zombie_mark(Clone)").transform.localPosition.x, 2);

		// The two single frames above plus the full duration run past the radar's end.
		Frames(DeadHunter.tiempo_para_consumibles);
		Assert.False(Showing(Gui + "ui_radar"));
		Assert.DoesNotContain("thinRadarRed", Materials(mutantes.zombiesPersonControl[0]));
	}

	// The rocket launcher as the secondary weapon, with missiles.
	void StartWithLauncher(int missiles) {
		// Secondary weapon 5 is the rocket launcher; btn_swap switches to it once play has
		// started.
		SaveLoadData.saveInt("id_arma_secundaria", 5, false);
		SaveLoadData.saveInt("missiles", missiles, false);
		StartRoom(1, 1);
		Press(Gui + "btn_swap");
	}

	[Fact]
	public void AMissileKillsTheZombiesItsBlastReachesAndFailsTheMissionIfItCatchesAHuman() {
		StartWithLauncher(2);
		PersonControl2 zombie = mutantes.zombiesPersonControl[0];
		// Away from the human beside its start (at x 6), a blast on the street beside it takes only the zombie.
		for (int i = 0; i < 300 && zombie.transform.position.x > 3; i++) EngineHost.Frames(1, 1f / 30);
		// After waiting up to 300 frames for the zombie to pass left of x 3, aiming 1.5 units
		// short of it along x hits the street, so the blast reaches the zombie but not the human.
		Shoot(zombie.transform.position - new Vector3(1.5f, 0, 0));
		Frames(0.5f);
		Assert.True(zombie.isdead);
		Assert.Equal(1, DeadHunter.zombies_died);
		Assert.Equal(1, Metricas.estadisticas_loadInt("zombies_killed_bymissiles", 0));
		// One of the two missiles is spent.
		Assert.Equal(1, Saved("missiles"));
		Assert.True(DeadHunter.iscompleted);

		// Restarted with one missile, a head shot at the zombie still beside its human catches the
		// human: the mission ends failed with no kill counted.
		StartWithLauncher(1);
		Shoot(Head(mutantes.zombiesPersonControl[0]));
		Frames(0.5f);
		Assert.True(DeadHunter.has_disparado_humano);
		Assert.False(DeadHunter.iscompleted);
		Assert.True(autofire.endgame);
		Assert.Equal(0, DeadHunter.zombies_died);
	}

	[Fact]
	public void WithNoneLeftTheOfferOpensTheStoreAndTheBackButtonClosesEach() {
		StartRoom(1, 1);
		Press(Gui + "btn_extras/btn_radar");
		// With no radar cells the button opens the purchase offer instead of the confirmation,
		// also at time scale 0.
		Assert.False(Showing(Gui + "ui_aceptar_powerup"));
		Assert.True(Showing(Gui + "ui_comprar_mas"));
		Assert.Equal(0f, Time.timeScale);
		Press(Gui + "ui_comprar_mas/btn_comprar");
		// Radar cells are bought with coins.
		Assert.True(Showing("ui_iap(Clone)/coins"));
		Assert.False(Showing("ui_iap(Clone)/gold"));
		InAppBilling.payNextPurchase(); // a room shows no money counter: the coins are saved all the same
		Press("ui_iap(Clone)/coins/coins_1/btn_buy");
		// coins_1 adds 1000 to the saved money, which starts at 0.
		Assert.Equal(1000, Saved("money"));
		// The first two Back presses close the store and leave the offer open; the third closes
		// the offer and brings back time scale 1.
		Back();
		Back();
		Assert.False(Showing("ui_iap(Clone)"));
		Assert.True(Showing(Gui + "ui_comprar_mas"));
		Back();
		Assert.False(Showing(Gui + "ui_comprar_mas"));
		Assert.Equal(1f, Time.timeScale);

		// The question's "no" spends nothing; a missile with none left offers more (in gold).
		SaveLoadData.saveInt("spankys", 1, false);
		Press(Gui + "btn_extras/btn_slowmotion");
		Press(Gui + "ui_aceptar_powerup/btn_no");
		Assert.Equal(1, Saved("spankys"));
		Assert.Equal(1f, Time.timeScale);
		// The room is already running, so the launcher is set both in the save and in Weapon's
		// static before the swap.
		SaveLoadData.saveInt("id_arma_secundaria", 5, false);
		Weapon.id_arma_secundaria = 5;
		Press(Gui + "btn_swap");
		Press(Gui + "btn_fire");
		Assert.True(Showing(Gui + "ui_comprar_mas"));
		Press(Gui + "ui_comprar_mas/btn_comprar");
		Assert.True(Showing("ui_iap(Clone)/gold"));
		// The refused shot spends no secondary ammunition.
		Assert.Equal(0, Metricas.played_balas_secundarias_gastadas);
	}

	[Fact]
	public void AShotSecretBoxOpensItsWindowWhichPausesPlayAndPaysThePrize() {
		// Spankys (type 2) of 2, doubled by the secret boxes' multiplier.
		DeadHunter.secretbox_master_types_series = new[] { 2, 2 };
		// With none saved before, the 4 spankys appear alike in the save, the window's value and
		// the HUD button.
		DeadHunter.secretbox_max_other = new[] { 2 };
		DeadHunter.multiplier_secretbox = 2;
		StartRoom(1, 1);
		Shoot(Find("secretbox").transform.position);
		Frames(1);
		Assert.True(Showing("boxhelp_ui(Clone)"));
		// Status 99 holds the game while the window is open, and the zombie's animator stops at
		// speed 0.
		Assert.Equal(99, DeadHunter.status_game);
		Assert.Equal(0f, mutantes.zombiesPersonControl[0].GetComponent<Animator>().speed);
		Assert.Equal(1, Metricas.played_secretbox_encontrados);
		Press("boxhelp_ui(Clone)/btn_open");
		Frames(1.5f);
		Assert.Equal(4, Saved("spankys"));
		Assert.Equal("4", Shown("boxhelp_ui(Clone)/valor"));
		Assert.Equal("4", Shown(Gui + "btn_extras/btn_slowmotion/value"));
		Assert.True(Showing("boxhelp_ui(Clone)/icon_spankys"));
		Assert.Equal(1, Metricas.estadisticas_loadInt("secret_box_opened", 0));
		Press("boxhelp_ui(Clone)/btn_ok");
		Frames(0.1f);
		Assert.False(Showing("boxhelp_ui(Clone)"));
		// Closing the window returns to status 2 and restarts the animators.
		Assert.Equal(2, DeadHunter.status_game);
		Assert.Equal(1f, mutantes.zombiesPersonControl[0].GetComponent<Animator>().speed);
		// Shot again, the open box pays nothing more.
		Frames(1.5f);
		Shoot(Find("secretbox").transform.position);
		Frames(1);
		Assert.False(Showing("boxhelp_ui(Clone)"));

		// Each prize type: money (never below 0), gold, hollow bullets.
		SaveLoadData.saveInt("money", 30, false);
		// Indexed by prize type; the loop skips type 2, covered above, so its entries are not
		// read.
		string[] keys = { "money", "gold", "", "bullets_hollow" };
		// Money starts at 30: a prize of -50 would give -20, which is held at 0.
		int[] values = { -50, 3, 0, 2 }, expected = { 0, 3, 0, 2 };
		foreach (int type in new[] { 0, 1, 3 }) {
			GameObject window = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/boxhelp_ui"));
			window.GetComponent<boxhelp_ui>().tipo_premio = type;
			window.GetComponent<boxhelp_ui>().premio_valor = values[type];
			window.GetComponent<boxhelp_ui>().oldstatus = 2;
			// One frame lets the window start with these fields before open is pressed.
			EngineHost.Frames(1, 1f / 30);
			window.transform.Find("btn_open").GetComponent<tk2dUIItem>().Press();
			Frames(1.5f);
			Assert.Equal(expected[type], Saved(keys[type]));
			window.transform.Find("btn_ok").GetComponent<tk2dUIItem>().Press();
		}
	}

	[Fact]
	public void TheIntroPathOverAZombiesWayAndTheKilledZombiesBulletCamera() {
		StartRoom(1, 1, false, false);
		// During the briefing the zombie camera goes from the zombie's objective (spawn 12) back along its
		// waypoints (3, 2, 1) to the zombie (spawn 2).
		CameraPathBezier path = UnityEngine.Object.FindObjectOfType<CameraPathBezier>();
		// Five points: the objective, the three waypoints in reverse and the zombie, each raised
		// one unit.
		Assert.Equal(5, path.points.Count);
		Assert.Equal(Find("spawnpoints/spawn12").transform.position + Vector3.up, path.points[0]);
		Assert.Equal(Find("spawnpoints/spawn2").transform.position + Vector3.up, path.points[4]);
		Transform camera = Find("UIGameInitial/camerarender").transform;
		// Played half a second after the start, halfway through its ten seconds: at the third point.
		Frames(5.5f);
		Assert.True((camera.position - path.points[2]).magnitude < 0.1f);
		// At 11.5 s the path, which ends at 10.5 s, rests exactly on its last point.
		Frames(6);
		Assert.Equal(path.points[4], camera.position);
		Press("UIGameInitial/btn_start");
		EngineHost.Frames(2, 1f / 30);

		PersonControl2 zombie = mutantes.zombiesPersonControl[0];
		Camera bullet = Find("TriggerBulletCam/BulletCam2").GetComponent<Camera>();
		Shoot(Head(zombie));
		Assert.True(zombie.isdead);
		// The kill hands the view from the player camera to the bullet camera for
		// tiempo_camara_bala seconds, by then within 2 units of the head; a second later the
		// player camera is back.
		Assert.True(bullet.enabled);
		Assert.False(autofire.cameraplayer.enabled);
		Frames(autofire.tiempo_camara_bala);
		Assert.True((bullet.transform.position - Head(zombie)).magnitude < 2);
		Frames(1);
		Assert.False(bullet.enabled);
		Assert.True(autofire.cameraplayer.enabled);
	}

	[Fact]
	public void WithNoDogsBeforeAnyFacebookLoginThePopUpsLoginAddsTheDogs() {
		StartRoom(1, 1);
		Press(Gui + "btn_extras/btn_dogs");
		EngineHost.Frames(1, 1f / 30);
		Assert.False(Showing(Gui + "ui_comprar_mas"));
		// Without dogs and before any login, the game offers the login pop-up instead of the
		// store, paused at time scale 0.
		Assert.True(autofire.login_to_fb_opened);
		Assert.Equal(0f, Time.timeScale);
		// RequireReceiver makes the message report an error if nothing on the pop-up handles
		// FacebookInit; the login grants 3 dogs and closes the pop-up.
		Find("ui_facebook_ingame").SendMessage("FacebookInit", SendMessageOptions.RequireReceiver);
		Assert.Equal("3", Shown(Gui + "btn_extras/btn_dogs/value"));
		Assert.False(Showing("ui_facebook_ingame"));
		Assert.False(autofire.login_to_fb_opened);
		Assert.Equal(1f, Time.timeScale);
	}
}
