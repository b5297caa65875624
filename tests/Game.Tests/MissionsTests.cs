/*
 * Drives the missions screen and the local missions list through button presses and simulated
 * frames. Before each Open, tests set unlock progress, hearts and weapon status in saved data,
 * then read back titles, box states, recommended-equipment tags and the scene that loads. Hearts,
 * the next-heart time and the saved region selection carry across reopenings, so several tests
 * open the screen twice to check what a second visit shows. ServerMapsTests first writes local
 * mission files, then lists, selects, plays, edits and creates them.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The missions screen, run from the "missions" scene as the start builds it.
public class MissionsTests : GameTest {
	const string Control = "MissionControl/";
	const string Details = "MissionControl/ui_detailedmission/";
	MissionControl control;

	public MissionsTests() { MissionsScene.Register(); }

	/// <summary>
	/// Two frames of 1/30 s let the screen build before the control is looked up.
	/// </summary>
	void Open() {
		Application.LoadLevel("missions");
		EngineHost.Frames(2, 1f / 30);
		control = UnityEngine.Object.FindObjectOfType<MissionControl>();
	}

	static bool Shows(string path) { return GameObject.Find(path) != null; }
	static int Hearts() { return EncryptedPlayerPrefs.GetInt("actual_hearts"); }
	/// <summary>
	/// Seconds on ConvertTime's scale, the same scale as the saved hearts_next_time.
	/// </summary>
	static long Now() { return ConvertTime.convert_seconds(DateTime.Now); }

	// A mission type button: its number text, and whether it shows selected or blocked.
	static (string, bool, bool) Box(string name) {
		string b = Control + name + "/";
		return (Shown(b + "number"), Shows(b + "selected"), Shows(b + "blocked"));
	}

	// A recommended-equipment tag: its value, and whether it is met (green, its ok mark on).
	static (string, bool) Tag(string name) {
		Transform tag = GameObject.Find(Details + "ui_recommended/" + name).transform;
		return (tag.Find("ui_value").GetComponent<tk2dTextMesh>().shownText,
			tag.Find("ui_ok").GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void TheScreenOpensOnTheFirstRegionWithTheMissionAndItsEquipment() {
		MainScene.Register(); // reached from the main menu's play button
		Application.LoadLevel("main");
		EngineHost.Frames(2, 1f / 30);
		Press("MenuControl/btn_play");
		EngineHost.Frames(2, 1f / 30);
		Assert.Equal("THE SUBURBS", Shown(Control + "title_region"));
		// The first visit opens region 1 with only the campaign unlocked, at mission 1 of 3. Its
		// power tag of 20 is already met, so neither the improve button nor the best-weapon button
		// shows, and the player has 7 hearts.
		Assert.Equal(("1/3", true, false), Box("btn_campaign"));
		Assert.Equal(("", false, true), Box("btn_superzombie"));
		Assert.Equal(("", false, true), Box("btn_random"));
		Assert.Equal(("", false, true), Box("btn_daily"));
		Assert.Equal("CAMPAIGN", Shown(Details + "type_mission"));
		Assert.Equal("1/3", Shown(Details + "number_mission"));
		Assert.Equal("Kill one zombie before 3 humans die", Shown(Details + "description_mission"));
		Assert.Equal("100", Shown(Details + "reward_mission"));
		Assert.Equal("RECOMMENDED EQUIPMENT", Shown(Details + "ui_recommended/equipo"));
		Assert.Equal(("20", true), Tag("ui_rec_power"));
		Assert.False(Shows(Details + "btn_improve_weapon") || Shows(Details + "btn_show_best_weapon"));
		Assert.False(Shows(Control + "btn_previous_region"));
		Assert.True(Shows(Control + "btn_next_region") && Shows(Control + "btn_play"));
		Assert.Equal(7, UnityEngine.Object.FindObjectOfType<HeartsControl>().actual_hearts);
	}

	[Fact]
	public void UnmetEquipmentShowsRedWithTheImproveOrTheBestWeaponButton() {
		// Campaign day 2 asks for 25 power, which is not met, so the tag shows its "no" mark and
		// the improve button appears; the 60% stability tag is met.
		SaveLoadData.saveInt("last_diary_day_unblocked_1", 2, false);
		Open();
		Assert.Equal("2/3", Shown(Details + "number_mission"));
		Assert.Equal(("25", false), Tag("ui_rec_power"));
		Assert.True(GameObject.Find(Details + "ui_recommended/ui_rec_power/ui_no").GetComponent<Renderer>().enabled);
		Assert.Equal(("60%", true), Tag("ui_rec_stability"));
		Assert.True(Shows(Details + "btn_improve_weapon"));
		Assert.False(Shows(Details + "btn_show_best_weapon"));

		// In region 2 the 45 power tag is the only unmet one, and the best-weapon button, naming
		// the Marksman Rifle, shows instead of the improve button.
		SaveLoadData.saveInt("region_unlocked_2", 1, false);
		Press(Control + "btn_next_region");
		Assert.Equal(("45", false), Tag("ui_rec_power"));
		Assert.Single(control.ui_NOT_recomended);
		Assert.False(Shows(Details + "btn_improve_weapon"));
		Assert.Equal("Marksman Rifle", Shown(Details + "btn_show_best_weapon/recommended_weapon"));
	}

	[Fact]
	public void RegionsMoveAlongTheAvailableOnesAndALockedOneCannotBePlayed() {
		// Only region 3 is saved as unlocked, so region 2 shows as locked with its unlock
		// condition, no play button and a blocked campaign, and play() spends no heart.
		SaveLoadData.saveInt("region_unlocked_3", 1, false);
		Open();
		Press(Control + "btn_next_region");
		Assert.Equal("THE HARBOUR", Shown(Control + "title_region"));
		Assert.Equal("COMPLETE ALL SUPERZOMBIE'S MISSIONS IN THE SUBURBS", Shown(Control + "ui_locked/lock_description"));
		Assert.False(Shows(Control + "btn_play") || Shows(Details + "type_mission"));
		Assert.Equal(("", false, true), Box("btn_campaign"));
		Assert.False(SaveLoadData.exist("last_map_selected"));
		control.play();
		Assert.Equal(7, Hearts());

		// Reaching the unlocked region 3 saves it as the selection, but the locked region 2 is
		// never saved. So after stepping back to region 2 the saved value is still 3, and
		// reopening shows region 3, DOWNTOWN.
		Press(Control + "btn_next_region");
		Assert.Equal(3, SaveLoadData.loadInt("last_map_selected", 0));
		Assert.True(Shows(Control + "btn_play"));
		Press(Control + "btn_next_region");
		Assert.Equal(4, control.region);
		Assert.False(Shows(Control + "btn_next_region"));
		control.gameObject.SendMessage("next_region", SendMessageOptions.RequireReceiver); // the last region has no next one
		Assert.Equal("THE MILITARY BASE", Shown(Control + "title_region"));
		Press(Control + "btn_previous_region");
		Press(Control + "btn_previous_region");
		Assert.Equal(2, control.region);
		Assert.Equal(3, SaveLoadData.loadInt("last_map_selected", 0));

		Open();
		Assert.Equal("DOWNTOWN", Shown(Control + "title_region"));
	}

	[Fact]
	public void WithoutASavedSelectionTheLastPlayedRegionOpens() {
		SaveLoadData.saveInt("region_unlocked_2", 1, false);
		// With no saved selection, the screen opens on LoadMission.last_map_played and loads that
		// region's mission description.
		LoadMission.last_map_played = 2;
		Open();
		Assert.Equal("THE HARBOUR", Shown(Control + "title_region"));
		Assert.Equal("Zombies on the docks.", LoadMission.mission_description);
	}

	[Fact]
	public void ALockedRegionOnlyLookedAtIsNotWhereTheScreenReopens() {
		MainScene.Register();
		Application.LoadLevel("main");
		EngineHost.Frames(2, 1f / 30);
		Press("MenuControl/btn_play");
		EngineHost.Frames(2, 1f / 30);
		// Looks at the locked region 2 and goes back; returning from the menu shows region 1
		// again, with its play button.
		Press(Control + "btn_next_region");
		Assert.False(Shows(Control + "btn_play"));
		Press(Control + "btn_back");
		EngineHost.Frames(2, 1f / 30);
		Press("MenuControl/btn_play");
		EngineHost.Frames(2, 1f / 30);
		Assert.Equal("THE SUBURBS", Shown(Control + "title_region"));
		Assert.True(Shows(Control + "btn_play"));
	}

	[Fact]
	public void MissionTypesSwitchWhenOpenAndTheDailyOneAfterEnoughGames() {
		// Type 2 unlocks the superzombie box at 1 of 2, shown unselected. Its sprite is the one
		// named btn_missions_z_1 in the sprite collection of diary_btn's box.
		SaveLoadData.saveInt("last_type_mission_unblocked", 2, false);
		SaveLoadData.saveInt("last_daily_day_unblocked_1", 1, false);
		Open();
		Assert.Equal(("1/2", false, false), Box("btn_superzombie"));
		Assert.Equal(Array.IndexOf(control.diary_btn.btn_box_sprite.Collection.spriteNames, "btn_missions_z_1"),
			control.zombieday_btn.btn_box_sprite.spriteId);
		Press(Control + "btn_superzombie");
		Assert.Equal("SUPERZOMBIE'S DAY", Shown(Details + "type_mission"));
		Assert.Equal(("1/2", true, false), Box("btn_superzombie"));
		Assert.Equal("Kill one zombie before 2 humans die", Shown(Details + "description_mission"));
		// Random and daily are still blocked, so pressing them leaves type 2 selected.
		Press(Control + "btn_random");
		Assert.Equal(2, LoadMission.last_type_mission_selected);

		// The daily counter counts games played: with partidasjugadas_1 at 5 it reads "Available
		// Now". With the weapon status values also saved, the capacity tag of 6 is met.
		Assert.Equal("Available in 5 missions", Shown(Control + "btn_daily/counter"));
		Press(Control + "btn_daily");
		Assert.Equal(2, LoadMission.last_type_mission_selected);
		SaveLoadData.saveInt("partidasjugadas_1", 5, false);
		SaveLoadData.saveInt("status_weapon_0_capacity", 1, false);
		SaveLoadData.saveInt("status_weapon_0_power", 1, false);
		Open();
		Assert.Equal("Available Now", Shown(Control + "btn_daily/counter"));
		Press(Control + "btn_daily");
		Assert.Equal(("1/1", true, false), Box("btn_daily"));
		Assert.Equal("Kill 2 zombies before 3 humans die", Shown(Details + "description_mission"));
		Assert.Equal(("6", true), Tag("ui_rec_capacidad"));
		// Playing the daily uses it up: couldplay_daily_1 drops to 0 and the game count of 5 is
		// stored, so the counter restarts at 5 more and the screen falls back to the campaign.
		Press(Control + "btn_play");
		Assert.Equal(0, SaveLoadData.loadInt("couldplay_daily_1", 1));
		Assert.Equal(5, SaveLoadData.loadInt("last_partidasjugadas_1", 0));

		Open(); // used up: 5 more games to the next one
		Assert.Equal("Available in 5 missions", Shown(Control + "btn_daily/counter"));
		Assert.Equal(("1/1", false, false), Box("btn_daily"));
		Assert.Equal("CAMPAIGN", Shown(Details + "type_mission"));
	}

	[Fact]
	public void AFinishedCampaignShowsCompletedAndCannotBeChosen() {
		// Campaign day 4 is past its 3 missions, so the box reads COMPLETED, and pressing it
		// leaves the superzombie type selected at 2 of 2.
		SaveLoadData.saveInt("last_diary_day_unblocked_1", 4, false);
		SaveLoadData.saveInt("last_type_mission_unblocked", 2, false);
		SaveLoadData.saveInt("last_mission_number_unblocked", 2, false);
		Open();
		Assert.Equal(("COMPLETED", false, false), Box("btn_campaign"));
		Assert.Equal(("2/2", true, false), Box("btn_superzombie"));
		Press(Control + "btn_campaign");
		Assert.Equal("SUPERZOMBIE'S DAY", Shown(Details + "type_mission"));
	}

	[Fact]
	public void ALoanedWeaponShowsWithItsBarsAndItsBox() {
		// Special day 1 makes the random type show a loaned Heavy Sniper instead of the
		// recommended equipment. Its stats appear as values and bars, with 3 boxes lit on the
		// power bar, and its detail box opens as a window.
		SaveLoadData.saveInt("last_special_day_unblocked_1", 1, false);
		Open();
		Press(Control + "btn_random");
		EngineHost.Frames(1, 1f / 30);
		string loan = Details + "ui_armamento_cedido/";
		Assert.False(Shows(Details + "ui_recommended"));
		Assert.Equal("Heavy Sniper", Shown(loan + "arma_name"));
		Assert.Equal(new[] { "75", "80%", "14.5x", "7" }, Array.ConvertAll(new[] { "power", "stability", "zoom", "capacity" },
			stat => Shown(loan + "bar_" + stat + "/value")));
		Renderer[] powerBar = GameObject.Find(loan + "bar_power").GetComponentsInChildren<Renderer>();
		Assert.Equal(3, Array.FindAll(powerBar, r => r.enabled && r.name.StartsWith("box")).Length);
		Assert.Equal("Heavy Sniper", Shown(loan + "ui_box_arma/arma_name"));
		Assert.True(DeadHunter.is_ui_window_opened);
		Press(loan + "ui_box_arma/btn_close");
		Assert.False(Shows(loan + "ui_box_arma") || DeadHunter.is_ui_window_opened);

		Open();
		Press(Control + "btn_random");
		EngineHost.Frames(1, 1f / 30);
		// The detail box's shop button loads the shop on weapon 6 after 12 frames.
		Press(loan + "ui_box_arma/btn_shop");
		EngineHost.Frames(12, 1f / 30);
		Assert.Equal("tienda", Application.loadedLevelName);
		Assert.Equal(6, DeadHunter.shop_show_id_weapon);
	}

	[Fact]
	public void PlaySpendsAHeartAndLoadsTheMissionSceneShowingItsProgress() {
		Open();
		// The first play spends one heart and shows LOADING; further presses of play or back are
		// ignored while the mission loads.
		Press(Control + "btn_play");
		Assert.Equal(6, Hearts());
		Assert.Equal("LOADING", Shown(Control + "btn_play/btn_text"));
		Press(Control + "btn_play");
		Press(Control + "btn_back");
		Assert.Equal(6, Hearts());
		EngineHost.Frames(3, 0.06f); // the scene is asked for after 0.1 s, then loads over two frames
		Assert.Equal("LOADING... 90%", Shown(Control + "btn_play/btn_text"));
		Assert.Equal("missions", Application.loadedLevelName);
		EngineHost.Frames(1, 1f / 30);
		Assert.Equal("room", Application.loadedLevelName);
		Assert.Equal(1, DeadHunter.partidasjugadas);
		// Spending a heart sets the next one 1800 s (30 min) ahead.
		Assert.InRange(EncryptedPlayerPrefs.GetInt("hearts_next_time") - Now(), 1790, 1800);
	}

	[Fact]
	public void WithoutHeartsTheMoreEnergyWindowShowsUntilOneComesBack() {
		// With 0 hearts, play opens the more-energy window instead, and the time left matches the
		// saved 600 s.
		EncryptedPlayerPrefs.SetInt("actual_hearts", 0);
		EncryptedPlayerPrefs.SetInt("hearts_next_time", (int)Now() + 600);
		Open();
		Press(Control + "btn_play");
		Assert.True(Shows("UIUpperMenu(Clone)/btn_more_energy") && DeadHunter.is_ui_window_opened);
		Press("UIUpperMenu(Clone)/btn_more_energy/btn_close");
		Assert.False(Shows("UIUpperMenu(Clone)/btn_more_energy") || DeadHunter.is_ui_window_opened);
		Assert.InRange(DeadHunter.tempHeartsControltimeleft, 590, 600);

		EncryptedPlayerPrefs.SetInt("hearts_next_time", (int)Now() - 1810); // two hearts came back while away
		Open();
		// The first heart came due 1810 s ago and the second 1800 s after that, 10 s ago, so 2
		// hearts show and play spends one.
		Assert.Equal(2, Hearts());
		Press(Control + "btn_play");
		Assert.Equal(1, Hearts());
		EngineHost.Frames(8, 1f / 30);
		Assert.Equal("room", Application.loadedLevelName);
	}

	[Fact]
	public void RecommendedEquipmentMissingAsksToAcceptOrToImproveOrBuy() {
		// With 25 power recommended and not met, play first opens an accept box and spends no
		// heart. The box blocks the play button until it is closed or accepted, and only accepting
		// spends the heart.
		SaveLoadData.saveInt("last_diary_day_unblocked_1", 2, false);
		Open();
		Press(Control + "btn_play");
		EngineHost.Frames(2, 1f / 30);
		Assert.Equal(7, Hearts());
		Assert.Equal("25", Shown("ui_box_accept(Clone)/refpos/ui_rec_power(Clone)/ui_value"));
		Press(Control + "btn_play"); // the box blocks the screen
		Press("ui_box_accept(Clone)/btn_close");
		EngineHost.Frames(1, 1f / 30);
		Assert.False(Shows("ui_box_accept(Clone)") || DeadHunter.is_ui_window_opened);
		Press(Control + "btn_play");
		EngineHost.Frames(1, 1f / 30);
		Press("ui_box_accept(Clone)/btn_accept");
		Assert.Equal(6, Hearts());
		EngineHost.Frames(8, 1f / 30);
		Assert.Equal("room", Application.loadedLevelName);

		Open();
		Press(Control + "btn_play");
		// The box's go button leads to weapon improvement; in region 2, a box with a shop leads to
		// the shop, set to show the best weapon.
		Press("ui_box_accept(Clone)/btn_go");
		Assert.Equal("improveweapon", Application.loadedLevelName);

		SaveLoadData.saveInt("region_unlocked_2", 1, false);
		SaveLoadData.saveInt("last_map_selected", 2, false);
		Open();
		Press(Control + "btn_play");
		Press("ui_box_aceptar_con_shop(Clone)/btn_go");
		Assert.Equal("tienda", Application.loadedLevelName);
		Assert.True(DeadHunter.shop_show_best_weapon);
	}

	[Fact]
	public void MandatoryEquipmentMissingSendsToImproveOrToABetterWeapon() {
		// Superzombie mission 2 makes its equipment required. Play opens a better-weapon window
		// whose go button opens the shop without spending a heart.
		SaveLoadData.saveInt("last_type_mission_unblocked", 2, false);
		SaveLoadData.saveInt("last_mission_number_unblocked", 2, false);
		Open();
		Press(Control + "btn_superzombie");
		Assert.Equal("REQUIRED EQUIPMENT", Shown(Details + "ui_recommended/equipo"));
		Press(Control + "btn_play");
		EngineHost.Frames(1, 1f / 30);
		Assert.True(DeadHunter.is_ui_window_opened);
		Press("ui_box_obligatoriobetterweapon(Clone)/btn_close");
		Assert.False(Shows("ui_box_obligatoriobetterweapon(Clone)") || DeadHunter.is_ui_window_opened);
		Press(Control + "btn_play");
		Press("ui_box_obligatoriobetterweapon(Clone)/btn_go");
		Assert.Equal("tienda", Application.loadedLevelName);
		Assert.Equal(7, Hearts());

		SaveLoadData.saveInt("id_arma_primaria", 2, false); // its power can be improved up to the mission's
		// With the primary weapon changed and weapons_loaded cleared, the same mission opens a box
		// whose go button leads to weapon improvement.
		Weapon.weapons_loaded = false;
		Open();
		Press(Control + "btn_superzombie");
		Press(Control + "btn_play");
		Press("ui_box_recomended(Clone)/btn_go");
		Assert.Equal("improveweapon", Application.loadedLevelName);
	}

	[Fact]
	public void NotesOpenOnTheNewOneAndShowTheUnlockedTexts() {
		// Notes 1 and 3 are unlocked and note 3 is flagged as new, so the window opens on note 3
		// marked new. Note 2 shows its locked text, and note 1 has no left button.
		PlayerPrefs.SetInt("note_1_unlocked", 1);
		PlayerPrefs.SetInt("note_3_unlocked", 1);
		DeadHunter.show_note_unlocked = 3;
		Open();
		Assert.Equal("Note 3", Shown("notes(Clone)/note_title"));
		Assert.StartsWith("My new rifle arrived.", Shown("notes(Clone)/note_text"));
		Assert.True(Shows("notes(Clone)/new_unlocked") && DeadHunter.is_ui_window_opened);
		Press("notes(Clone)/btn_left");
		Assert.Equal("Complete the fifth random series mission to read this note.", Shown("notes(Clone)/locked_text"));
		Assert.False(Shows("notes(Clone)/note_text") || Shows("notes(Clone)/new_unlocked"));
		Press("notes(Clone)/btn_left");
		Assert.False(Shows("notes(Clone)/btn_left"));
		Press("notes(Clone)/btn_close");
		EngineHost.Frames(1, 1f / 30);
		Assert.False(Shows("notes(Clone)") || DeadHunter.is_ui_window_opened);
		// Closing the window clears the new-note flag.
		Assert.Equal(0, DeadHunter.show_note_unlocked);

		// Setting GAME_LANGUAGE to es and rechecking the language gives the Spanish texts. Opening
		// from the notes button starts at note 1, and eleven right presses reach note 12, which
		// has no right button.
		Environment.SetEnvironmentVariable("GAME_LANGUAGE", "es");
		LoadLanguage.check_language();
		Press(Control + "btn_notes");
		EngineHost.Frames(1, 1f / 30);
		Assert.Equal("Nota 1", Shown("notes(Clone)/note_title"));
		Assert.StartsWith("Hoy cayó el primer superzombi.", Shown("notes(Clone)/note_text"));
		for (int i = 1; i < 12; i++) Press("notes(Clone)/btn_right");
		Assert.Equal("Nota 12", Shown("notes(Clone)/note_title"));
		Assert.False(Shows("notes(Clone)/btn_right"));
	}

	[Fact]
	public void ANewRegionOrModeIsCongratulatedOnce() {
		// Each new-unlock flag shows one congratulation box, and the screen opens on region 2. The
		// flags are deleted as soon as the boxes show, so reopening shows none.
		SaveLoadData.saveInt("region_unlocked_2", 1, false);
		SaveLoadData.saveInt("new_region_unblocked", 2, false);
		SaveLoadData.saveInt("new_type_unblocked", 1, false);
		Open();
		Assert.Equal("THE HARBOUR", Shown(Control + "title_region"));
		UnityEngine.Object[] boxes = UnityEngine.Object.FindObjectsOfType<ui_box_changetext>();
		Assert.Equal(new[] { "NEW PLACE UNLOCKED!", "NEW MODE UNLOCKED!" },
			Array.ConvertAll(boxes, b => ((ui_box_changetext)b).texto2.shownText));
		Assert.Equal("CONGRATULATIONS", Shown("ui_box_changetext(Clone)/texto"));
		Assert.False(SaveLoadData.exist("new_region_unblocked") || SaveLoadData.exist("new_type_unblocked"));
		Press("ui_box_changetext(Clone)/btn_close");
		Press("ui_box_changetext(Clone)/btn_close");
		Assert.False(Shows("ui_box_changetext(Clone)") || DeadHunter.is_ui_window_opened);

		Open();
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<ui_box_changetext>());
	}

	[Fact]
	public void TheScreensButtonsLeadToTheOtherScreens() {
		// Each row is a button under MissionControl and the scene it loads; campaign day 2 is
		// saved so that the improve button exists.
		string[,] buttons = { { "btn_back", "main" }, { "btn_mymissions", "ServerMaps" },
			{ "ui_detailedmission/btn_improve_weapon", "improveweapon" } };
		SaveLoadData.saveInt("last_diary_day_unblocked_1", 2, false);
		for (int i = 0; i < buttons.GetLength(0); i++) {
			Open();
			Press(Control + buttons[i, 0]);
			Assert.Equal(buttons[i, 1], Application.loadedLevelName);
		}
		SaveLoadData.saveInt("region_unlocked_2", 1, false);
		SaveLoadData.saveInt("last_map_selected", 2, false);
		Open();
		Press(Details + "btn_show_best_weapon");
		Assert.Equal("tienda", Application.loadedLevelName);
		Assert.True(DeadHunter.shop_show_best_weapon);

		SaveLoadData.saveInt("last_map_selected", 1, false);
		Open(); // a box open or a mission loading keeps the screen
		Press(Control + "btn_play");
		EngineHost.Frames(1, 1f / 30);
		Press(Control + "btn_back");
		// Accepting starts loading without running a frame, so the improve and back presses after
		// it change nothing.
		Press("ui_box_accept(Clone)/btn_accept");
		Press(Details + "btn_improve_weapon");
		Press(Control + "btn_back");
		Assert.Equal("missions", Application.loadedLevelName);
	}
}

// The local missions list, run from the "ServerMaps" scene; its request for the server's list goes to the stand-in.
public class ServerMapsTests : GameTest, IClassFixture<NetworkTests.StandIn> {
	ServerMapsRequest request;

	public ServerMapsTests(NetworkTests.StandIn standIn) { ServerMapsScene.Register(); }

	void Open() {
		Application.LoadLevel("ServerMaps");
		EngineHost.Frames(2, 1f / 30);
		request = UnityEngine.Object.FindObjectOfType<ServerMapsRequest>();
	}


	/// <summary>
	/// Each call resets the builder lines, so every file holds only its own mission with one zombie
	/// line.
	/// </summary>
	static void SaveMission(string name, string description, int region) {
		SaveMissions.checkpath();
		ServerMaps.reset_local_lines();
		ServerMaps.local_add_line_1("7", "3", description, name, region, 40, 5, 1, "rain", 1);
		ServerMaps.local_add_line_2(1.5f, new Vector3(0, 90, 0), 2);
		ServerMaps.local_add_line_zombie(1, 4, 5, 6, 7, 45f, 1, 1, 2, 3, 1.5f, 0.5f, 2f, 1f, 2f, 3f);
		ServerMaps.save_local_mission(name);
	}

	localmission_info Row(string description) {
		// Rows are matched by their shown description, so missions saved here need different
		// descriptions.
		return request.localmission_infos.Find(i => i.ui_description.shownText == description);
	}

	[Fact]
	public void TheLocalMissionsAreListedAndTheSelectedOnePlaysOrIsEdited() {
		SaveMission("bridge", "Bridge", 2);
		SaveMission("tower", "Tower", 1);
		Open();
		localmission_info bridge = Row("Bridge");
		Assert.Equal(("THE HARBOUR", "40", "5"),
			(bridge.ui_region.shownText, bridge.ui_difficult.shownText, bridge.ui_zombies.shownText));
		// The content length is 11 per listed mission plus 25: 2 × 11 + 25 = 47.
		Assert.Equal(2 * 11 + 25, request.scrollableArea.ContentLength);
		Assert.False(request.mission_template.activeSelf || bridge.bgbt.activeSelf);
		// With no row selected, play stays on the list.
		Press("ServerMapsRequest/btn_play"); // none selected yet
		Assert.Equal("ServerMaps", Application.loadedLevelName);

		// Selecting one row clears the other row's highlight. The bridge mission, in region 2,
		// then plays in room2 as a local test.
		bridge.GetComponent<tk2dUIItem>().Press();
		Row("Tower").GetComponent<tk2dUIItem>().Press();
		Assert.False(bridge.bgbt.activeSelf);
		Assert.True(Row("Tower").bgbt.activeSelf);
		bridge.GetComponent<tk2dUIItem>().Press();
		Press("ServerMapsRequest/btn_play");
		Assert.True(DeadHunter.MODE_TEST_LOCALMISSION);
		Assert.Equal(("room2", "Bridge", 5),
			(Application.loadedLevelName, LoadMission.mission_description, LoadMission.mission_zombies_objetive));

		Open();
		Row("Tower").GetComponent<tk2dUIItem>().Press();
		// Editing the region 1 mission opens scene "room" in local editor mode.
		Press("ServerMapsRequest/btn_edit");
		Assert.True(DeadHunter.MODE_LEVEL_LOCAL_EDITOR);
		Assert.Equal(("room", "Tower"), (Application.loadedLevelName, LoadMission.mission_description));

		Open();
		Press("ServerMapsRequest/btn_back");
		Assert.Equal("missions", Application.loadedLevelName);
	}

	[Fact]
	public void ANewLocalMissionNeedsANameAModeAndAnUnlockedMap() {
		// With region 3 unlocked, maps 1 and 3 accept presses and maps 2 and 4 show locks.
		SaveLoadData.saveInt("region_unlocked_3", 1, false);
		Open();
		Press("ServerMapsRequest/btn_create");
		EngineHost.Frames(1, 1f / 30);
		ui_create_level create = UnityEngine.Object.FindObjectOfType<ui_create_level>();
		Assert.False(create.btn_save.activeSelf || create.btn_share.activeSelf);
		Assert.Equal(new[] { true, false, true, false }, Array.ConvertAll(create.colliders_button_maps, c => c.enabled));
		Assert.Equal(new[] { false, true, false, true }, Array.ConvertAll(create.candados, c => c.activeSelf));
		Collider button = create.btn_create.GetComponent<Collider>();
		Assert.False(button.enabled);

		// Create stays disabled, with its sprite at alpha 0.25, until a name, a mode and an
		// unlocked map are all chosen; then it is enabled at alpha 1.
		create.textinput.Text = "Mine";
		create.mode_toggle.SelectedIndex = 2;
		Assert.False(button.enabled);
		Assert.Equal(0.25f, create.bnt_create_sprite.color.a);
		create.map_toggle.SelectedIndex = 2;
		Assert.True(button.enabled);
		Assert.Equal(1f, create.bnt_create_sprite.color.a);

		// Map index 2 is the third map, so the new empty mission opens in room3 with no people and
		// recommended power 100.
		Press("ui_create_level(Clone)/btn_create");
		Assert.True(ServerMaps.newemptymission && DeadHunter.MODE_LEVEL_LOCAL_EDITOR);
		Assert.Equal(("room3", "Mine", 100f),
			(Application.loadedLevelName, LoadMission.mission_description, LoadMission.mission_recomended_power));
		Assert.Empty(LoadMission.person_initial_position);
	}
}
