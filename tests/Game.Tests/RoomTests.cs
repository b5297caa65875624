/*
 * Plays built-in missions from start to finish: StartRoom loads a mission's data as the missions
 * screen does, loads its scene and can press start. Tests then aim and fire through the HUD, step
 * fixed 1/30 s frames, and check the briefing, damage and ammunition, the result window, saved
 * money and unlocks, restarts, pause and moving scenery. State comes from the room's AutoFireCS
 * and createmutantes, which StartRoom looks up again after every load, and from DeadHunter statics
 * and saved values.
 */
using System;
using UnityEngine;
using Xunit;

// Playing a mission, run from a room scene as the start builds it, the mission loaded as the missions
// screen loads it; the player drags (FingerGestures) and presses the HUD's buttons.
public class RoomTests : GameTest {
	AutoFireCS autofire;
	createmutantes mutantes;

	public RoomTests() { MainScene.Register(); RoomScene.Register(); }

	// Loads a built-in mission as the missions screen does, opens its room and (unless not) starts it.
	void StartRoom(int region, int type, int id, bool play = true, Action<int> edit = null) {
		// Region names load first, since the title comes from maps_titles by region, which counts
		// from 1.
		LoadMission.load_regions_names();
		LoadMission.actual_map_title = LoadMission.maps_titles[region - 1];
		LoadMission.busca_misiones_existentes(region);
		LoadMission.carga_mision("", region, type, id);
		// The edit runs after the mission's data loads and before its scene does, so changes to
		// LoadMission's tables shape the room.
		if (edit != null) edit(0);
		Application.LoadLevel(LoadMission.scenename);
		EngineHost.Frames(2, 1f / 30);
		autofire = UnityEngine.Object.FindObjectOfType<AutoFireCS>();
		mutantes = UnityEngine.Object.FindObjectOfType<createmutantes>();
		if (!play) return;
		Press("UIGameInitial/btn_start");
		EngineHost.Frames(2, 1f / 30);
	}

	const string Gui = "PlayerAndCamerasPrefab/CameraGUI/";
	static void Hud(string button) { Press(Gui + button); }

	// Turns the view onto a point with one finger drag, presses fire, and waits for the weapon to be ready.
	void Shoot(Vector3 target) {
		Aim(target);
		Hud("btn_fire");
		EngineHost.Frames(1, 1f / 60);
		// Forty frames at 1/30 s, about 1.33 s, let the weapon be ready before the next shot.
		EngineHost.Frames(40, 1f / 30);
	}

	static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, actual.ToString()); }

	/// <summary>
	/// TrimEnd drops the slash an empty path leaves, so Part(p, "") finds centro itself.
	/// </summary>
	static Vector3 Part(PersonControl2 person, string path) { return person.transform.Find(("centro/" + path).TrimEnd('/')).position; }
	static Vector3 Head(PersonControl2 person) { return Part(person, "pecho/cuello/cabeza"); }

	// The result window after the end: its count-up has run.
	void Result() {
		// 120 frames, four seconds, cover the count-up; Unity's object-to-bool conversion fails
		// the assertion when the window is missing.
		EngineHost.Frames(120, 1f / 30);
		Assert.True(GameObject.Find("ui_resultado"));
	}

	[Fact]
	public void AMissionStartsFromTheBriefingAndItsZombieWalksToBiteAHuman() {
		StartRoom(1, 1, 1, false);
		Assert.Equal("Kill one zombie before 3 humans die", Shown("UIGameInitial/description"));
		Assert.Equal("100", Shown("UIGameInitial/reward"));
		Assert.Equal("THE SUBURBS", Shown("UIGameInitial/title_region"));
		// The HUD appears only once the briefing is left.
		Assert.False(GameObject.Find("CameraGUI"));
		PersonControl2 zombie = mutantes.zombiesPersonControl[0];
		Assert.Same(zombie.gameObject, mutantes.zombiesObjetive[0]);
		Assert.Equal(new Vector3(4, 0, -20), zombie.transform.position);
		Assert.Equal(new[] { 2, 1, 2, 3, 12 }, zombie.spawnIDs);
		Assert.Equal(3, mutantes.humanstr.Count);
		Assert.Equal(new Vector3(6, 0, -20), mutantes.humanstr[0].position);
		Assert.Equal(3, mutantes.human_warnings.Count);
		Assert.Equal(new Vector3(5, 4, 0), autofire.player.position);

		Press("UIGameInitial/btn_start");
		EngineHost.Frames(2, 1f / 30);
		Assert.False(GameObject.Find("UIGameInitial"));
		Assert.True(GameObject.Find("CameraGUI"));
		Assert.Equal(2, DeadHunter.status_game);
		Assert.Contains(FlurryAndroid.events, e => e.parameters != null && e.parameters.ContainsValue("mission.1.1.01"));
		Assert.Equal("5/5", Shown(Gui + "ui_panelbalas/balas"));
		Assert.Equal("0/1", Shown(Gui + "ui_rightup/zombies"));

		EngineHost.Frames(60, 1f / 30);
		Assert.True(zombie.isActive);
		Assert.True(zombie.transform.position.x < 4);
		PersonControl2 human = mutantes.humanPersonControl[0];
		// After 460 frames, about 15 s, the zombie has reached waypoint 3 and bitten the first
		// human.
		EngineHost.Frames(400, 1f / 30);
		Assert.Equal(3, zombie.actual_spawnID);
		// The bite plays: the human is lost, then turns zombie.
		Assert.False(human.ishuman);
		Assert.Equal(1, DeadHunter.humanos_alcanzados);
		Assert.Equal("1/3", Shown(Gui + "ui_rightup/humanos"));
		// Ten more seconds let the bitten human join the zombies, leaving two warnings.
		EngineHost.Frames(300, 1f / 30);
		Assert.Contains(human, mutantes.zombiesPersonControl);
		Assert.Equal(2, mutantes.human_warnings.Count);
	}

	[Fact]
	public void ShotsDamageKillAndRunOutOfBullets() {
		StartRoom(1, 1, 1);
		PersonControl2 zombie = mutantes.zombiesPersonControl[0];
		Shoot(Part(zombie, "pecho"));
		Assert.Equal(15f, zombie.damage, 3); // power 20, chest 0.75: below the 20 the mission's zombies take
		// The bar shows health left: (20 - 15) / 20 = 0.25.
		Assert.Equal(0.25f, zombie.progressBar.Value, 3);
		Assert.False(zombie.isdead);
		Assert.Equal("4/5", Shown(Gui + "ui_panelbalas/balas"));
		// Three units above the chest misses, so the damage stays at 15.
		Shoot(Part(zombie, "pecho") + new Vector3(0, 3, 0));
		Assert.Equal(15f, zombie.damage, 3);
		Assert.Equal((0.5f, 0.3f), (zombie.centro.GetComponent<ZombieBodyParameter>().damage_multiplier,
			zombie.brazo1.GetComponent<ZombieBodyParameter>().damage_multiplier));
		Shoot(new Vector3(0, 100, -50));
		Shoot(new Vector3(0, 100, -50));
		Assert.Equal("1/5", Shown(Gui + "ui_panelbalas/balas"));
		Shoot(new Vector3(0, 100, -50)); // the last bullet: the rifle reloads one each 0.5 s
		// The fifth shot empties the rifle, and its 40 frames of waiting reload two bullets at one
		// per 0.5 s.
		Assert.Equal("2/5", Shown(Gui + "ui_panelbalas/balas"));
		Hud("btn_fire");
		EngineHost.Frames(3, 1f / 30);
		// A press during the reload leaves the count at 2/5; 45 more frames, 1.5 s, add three
		// bullets for 5/5.
		Assert.Equal("2/5", Shown(Gui + "ui_panelbalas/balas"));
		EngineHost.Frames(45, 1f / 30);
		Assert.Equal("5/5", Shown(Gui + "ui_panelbalas/balas"));

		Hud("btn_zoom");
		// Zoom sets the player camera's field of view to the selected weapon's zoom and shows the
		// scope overlay.
		Assert.Equal(Weapon.selected_actual_zoom, autofire.cameraplayer.fieldOfView);
		Assert.True(autofire.gui_zoom_mirilla.enabled);
		Shoot(Head(zombie));
		Assert.True(zombie.isdead);
		// The kill turns the body into a ragdoll: animator off, a rigidbody on centro, and the
		// chest joint attached to it.
		Assert.False(zombie.GetComponent<Animator>().enabled);
		Assert.True(zombie.centro.rigidbody);
		Assert.Equal(zombie.centro.rigidbody, zombie.pecho.GetComponent<CharacterJoint>().connectedBody);
		Assert.Equal((1, 1, 1), (DeadHunter.headshots, DeadHunter.zombies_died, DeadHunter.zombies_objetivo));
		Assert.Equal(1, SaveLoadData.loadInt("zombies_killed", 0));
		EngineHost.Frames(240, 1f / 30);
		// Eight seconds later the body is destroyed, which Unity's bool conversion reports as
		// false.
		Assert.False(zombie);
	}

	[Fact]
	public void KillingTheObjectiveCompletesTheMissionAndUnlocksTheNext() {
		StartRoom(1, 1, 1);
		Shoot(Head(mutantes.zombiesPersonControl[0]));
		Assert.True(autofire.endgame);
		Result();
		Assert.Equal("MISSION COMPLETED", Shown("ui_resultado/final"));
		// Objective 100, five for the kill and ten for the head shot total 115, which becomes the
		// saved money.
		Assert.Equal(("100", "5", "10", "115"), (Shown("ui_resultado/objetivo"), Shown("ui_resultado/zombiesdied"),
			Shown("ui_resultado/headshots"), Shown("ui_resultado/total")));
		Assert.Equal("115", Shown("UIUpperMenu(Clone)/money"));
		Assert.Equal("10", Shown("UIUpperMenu(Clone)/rank"));
		Assert.Equal(115, SaveLoadData.loadInt("money", 0));
		// A completed mission offers no restart: the restart button's collider is disabled.
		Assert.False(GameObject.Find("ui_resultado/btn_reiniciar").GetComponent<BoxCollider>().enabled);
		LoadMission.busca_misiones_existentes(1);
		Assert.Equal(2, LoadMission.last_mission_1_unblocked);
		Assert.Equal(2, SaveLoadData.loadInt("last_mission_number_unblocked", 0));

		Press("ui_resultado/btn_siguiente");
		EngineHost.Frames(12, 1f / 30);
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void ShootingAHumanFailsPaysOnlyKillsAndOffersARestart() {
		StartRoom(1, 1, 1);
		Shoot(Head(mutantes.humanPersonControl[1]));
		Assert.True(mutantes.humanPersonControl[1].isdead);
		Assert.True(DeadHunter.has_disparado_humano);
		Result();
		Assert.Equal("YOU SHOT A HUMAN", Shown("ui_resultado/final"));
		Assert.Equal(("0", "0"), (Shown("ui_resultado/objetivo"), Shown("ui_resultado/total")));
		Assert.True(GameObject.Find("ui_resultado/btn_reiniciar").GetComponent<BoxCollider>().enabled);
		Assert.Equal(0, SaveLoadData.loadInt("last_diary_day_unblocked_1", 0));
		Press("ui_resultado/ui_recomendacion01/btn_go");
		Assert.Equal("improveweapon", Application.loadedLevelName);

		StartRoom(2, 1, 1);
		Shoot(Head(mutantes.humanPersonControl[0]));
		Result();
		// Region 2 shows one of two advices, and either one leads to the store.
		GameObject advice = GameObject.Find("ui_resultado/ui_recomendacion02") ?? GameObject.Find("ui_resultado/ui_recomendacion03");
		advice.transform.Find("btn_go").GetComponent<tk2dUIItem>().Press();
		EngineHost.Frames(12, 1f / 30);
		Assert.Equal("tienda", Application.loadedLevelName);

		StartRoom(1, 1, 1);
		Shoot(Head(mutantes.humanPersonControl[0]));
		Result();
		HeartsControl hearts = UnityEngine.Object.FindObjectOfType<HeartsControl>();
		// Seven hearts before the restart; restarting spends one, leaving six in the encrypted
		// save, and reloads the room with a new AutoFireCS.
		Assert.Equal(7, hearts.actual_hearts);
		Press("ui_resultado/btn_reiniciar");
		EngineHost.Frames(20, 1f / 30);
		Assert.Equal(6, EncryptedPlayerPrefs.GetInt("actual_hearts"));
		Assert.Equal("room", Application.loadedLevelName);
		Assert.True(GameObject.Find("UIGameInitial"));
		Assert.NotSame(autofire, UnityEngine.Object.FindObjectOfType<AutoFireCS>());
	}

	[Fact]
	public void LosingAsManyHumansAsTheMissionNamesFailsIt() {
		StartRoom(1, 1, 1);
		PersonControl2 zombie = mutantes.zombiesPersonControl[0];
		// Two seconds of play first, so the zombie is active before it is moved.
		EngineHost.Frames(60, 1f / 30);
		foreach (PersonControl2 human in mutantes.humanPersonControl.ToArray()) {
			// The game must not end before the third human is reached.
			Assert.False(autofire.endgame);
			zombie.transform.position = human.transform.position; // its walk reaches the human
			EngineHost.Frames(30, 1f / 30);
		}
		Assert.Equal(3, DeadHunter.humanos_alcanzados);
		Assert.True(autofire.endgame);
		Result();
		Assert.Equal("MISSION FAILED", Shown("ui_resultado/final"));
	}

	[Fact]
	public void LiftingTheFingerFromTheZoomSliderLetsTheViewTurnAgain() {
		StartRoom(1, 1, 1);
		// Pressing the zoom slider and lifting the finger must release the drag, so a new Aim can
		// turn the view.
		Hud("btn_slider");
		Lift();
		Vector3 before = autofire.player.eulerAngles;
		Aim(new Vector3(0, 100, -50));
		Assert.NotEqual(before, autofire.player.eulerAngles);
	}

	[Fact]
	public void TheLastObjectiveKillEndsTheMissionOnce() {
		int ends = 0;
		StartRoom(1, 1, 2);
		// Counting OnEndGame shows that the second kill ends the mission and a later final call
		// does not end it again.
		autofire.OnEndGame += () => ends++;
		Assert.Equal(2, mutantes.zombiesObjetive.Count);
		foreach (PersonControl2 zombie in mutantes.zombiesPersonControl.ToArray()) {
			SaveLoadData.saveInt("status_weapon_0_power", 4); // power 40 kills at a head shot
			Weapon.update_parameters_selected();
			Assert.Equal(0, ends);
			Shoot(Head(zombie));
		}
		Assert.Equal(1, ends);
		autofire.final(false);
		Assert.Equal(1, ends);
		Assert.True(DeadHunter.iscompleted);
	}

	[Fact]
	public void TheLastMissionOfATypeOrRegionUnlocksTheNext() {
		// Mission 3 is the last of type 1 in region 1, so completing it unlocks type 2's first
		// mission.
		StartRoom(1, 1, 3);
		autofire.final(true);
		LoadMission.busca_misiones_existentes(1);
		Assert.Equal((DeadHunter.nivel_id_completado, 1), (LoadMission.last_mission_1_unblocked, LoadMission.last_mission_2_unblocked));
		Assert.Equal(2, SaveLoadData.loadInt("new_type_unblocked", 0));

		// Completing type 2's mission 2 unlocks region 2, whose type 1 starts at mission 1.
		StartRoom(1, 2, 2);
		autofire.final(true);
		Assert.Equal((1, 2, 2), (SaveLoadData.loadInt("region_unlocked_2", 0), SaveLoadData.loadInt("last_map_unblocked", 0),
			SaveLoadData.loadInt("new_region_unblocked", 0)));
		LoadMission.busca_misiones_existentes(2);
		Assert.Equal(1, LoadMission.last_mission_1_unblocked);
		LoadMission.busca_misiones_existentes(1);
		Assert.Equal(DeadHunter.nivel_id_completado, LoadMission.last_mission_2_unblocked);

		// The same step in region 4 turns on extreme mode.
		StartRoom(4, 2, 2);
		autofire.final(true);
		Assert.Equal(1, SaveLoadData.loadInt("mode_extreme", 0));
		Assert.True(DeadHunter.show_MODE_EXTREME);
	}

	[Fact]
	public void PauseResumeAndTheBackButton() {
		StartRoom(1, 1, 1);
		Hud("btn_pause");
		Assert.Equal(0f, Time.timeScale);
		Press("PlayerAndCamerasPrefab/CameraGUI/ui_pause/btn_reanudar");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameObject.Find("ui_pause"));

		// Back opens the pause while playing and closes it while paused.
		Back();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameObject.Find("ui_pause"));
		Back();
		Assert.Equal(1f, Time.timeScale);
		Hud("btn_pause");
		// Leaving from the pause restores time scale 1 before the missions scene loads.
		Press("PlayerAndCamerasPrefab/CameraGUI/ui_pause/btn_salir");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("missions", Application.loadedLevelName);
	}

	[Fact]
	public void MovingThingsCarryPeopleAndAShotCarBlinks() {
		StartRoom(1, 1, 1, true, _ => {
			// Initial positions 11 and 23 put the first two humans on the truck and the boat.
			LoadMission.person_initial_position[1] = 11;
			LoadMission.person_initial_position[2] = 23;
		});
		PersonControl2 onTruck = mutantes.humanPersonControl[0], onBoat = mutantes.humanPersonControl[1];
		Assert.True(onTruck.linkMovementBool);
		Assert.True(onBoat.islinktobarco);
		Assert.Equal(2f, GameObject.Find("truck").GetComponent<Animation>()["recorrido"].time);
		// Moving the vehicles by hand shows that the linked humans follow: the truck takes spawn
		// 11 and its human to x 22, z -15, and the boat takes its human to x 19.
		GameObject.Find("truck").transform.position += new Vector3(0, 0, 5);
		GameObject.Find("boat").transform.position += new Vector3(-3, 0, 0);
		EngineHost.Frames(2, 1f / 30);
		Near(new Vector3(22, onTruck.transform.position.y, -15), onTruck.transform.position);
		Near(new Vector3(22, 0, -15), GameObject.Find("spawn11").transform.position);
		Assert.Equal(19f, onBoat.transform.position.x, 3);

		car_control car = UnityEngine.Object.FindObjectOfType<car_control>();
		// A shot a unit above the car starts its sound and blinking lights, which toggle within 15
		// frames and stop within 15 seconds without ending the mission.
		Shoot(car.transform.position + new Vector3(0, 1, 0));
		Assert.True(car.GetComponent<AudioSource>().isPlaying);
		bool on = car.intermitentes.enabled;
		EngineHost.Frames(15, 1f / 30);
		Assert.NotEqual(on, car.intermitentes.enabled);
		EngineHost.Frames(450, 1f / 30);
		Assert.False(car.intermitentes.enabled);
		Assert.False(car.GetComponent<AudioSource>().isPlaying);
		Assert.False(autofire.endgame);
	}
}
