/*
 * Drives the main menu scene through simulated frames, button presses and SendMessage calls, then
 * checks what its text meshes show and what SaveLoadData, PlayerPrefs and EncryptedPlayerPrefs
 * hold. StartMenu is the usual entry point: unless a test wants the reward window, it marks
 * today's reward as taken, then loads "main" and keeps the MenuControl for later steps. Other
 * tests reach the options window, the control configurator, the daily reward, the back button's
 * quit alert, background notifications and the trailer scene. Each starts from saved values it
 * sets before loading.
 */
using System;
using UnityEngine;
using Xunit;

// The main menu, run from the "main" scene as the start builds it.
public class MainMenuTests : GameTest {
	MenuControl menu;

	public MainMenuTests() { MainScene.Register(); }

	/// <summary>
	/// Whole days taken from ConvertTime's seconds at today's midnight; this is the value stored as
	/// last_reward_day to mark today's reward as taken.
	/// </summary>
	static int Today() { return (int)(ConvertTime.convert_seconds(DateTime.Now.Date) / 86400); }

	// Opens the menu; unless the daily reward is due, today's was already taken.
	void StartMenu(bool rewardDue = false) {
		if (!rewardDue) EncryptedPlayerPrefs.SetInt("last_reward_day", Today());
		Application.LoadLevel("main");
		// Thirty frames of 1/30 s give the scene one simulated second to start.
		EngineHost.Frames(30, 1f / 30);
		menu = UnityEngine.Object.FindObjectOfType<MenuControl>();
	}


	[Fact]
	public void ShowsThePrimaryWeaponAndSwipesToTheOther() {
		StartMenu();
		Assert.Equal("Hunter Rifle", Shown("weapon_name"));
		Assert.Equal("20", Shown("power_value"));
		Assert.Equal("10.0x", Shown("maxzoom_value"));
		Assert.Equal("60%", Shown("stability_value"));
		Assert.Equal("5", Shown("capacity_value"));
		Assert.Equal("5s", Shown("infrared_value"));
		Assert.Equal("CAPACITY", Shown("capacity_label_text"));
		Assert.Equal("POWER", Shown("potencia_label"));

		// A left swipe brings in the secondary weapon: after 40 frames the pistol sits at x 0 and
		// the primary has moved to x -6. A right swipe reverses this.
		menu.gameObject.SendMessage("OnSwipe", new SwipeGesture { Direction = FingerGestures.SwipeDirection.Left }, SendMessageOptions.RequireReceiver);
		EngineHost.Frames(40, 1f / 30);
		Assert.Equal("Pistol", Shown("weapon_name"));
		Assert.Equal("10", Shown("power_value"));
		Assert.Equal(0f, menu.arma_secundaria.transform.position.x, 3);
		Assert.Equal(-6f, menu.arma_primaria.transform.position.x, 3);
		Assert.True(menu.btn_firstweapon.activeSelf);

		menu.gameObject.SendMessage("OnSwipe", new SwipeGesture { Direction = FingerGestures.SwipeDirection.Right }, SendMessageOptions.RequireReceiver);
		EngineHost.Frames(40, 1f / 30);
		Assert.Equal("Hunter Rifle", Shown("weapon_name"));
		Assert.Equal(0f, menu.arma_primaria.transform.position.x, 3);
	}

	[Fact]
	public void CountersShowTheSavedAmountsAndCount() {
		SaveLoadData.saveInt("money", 500);
		SaveLoadData.saveInt("gold", 20);
		SaveLoadData.saveInt("spankys", 3);
		SaveLoadData.saveInt("radarcells", 2, true);
		StartMenu();
		Assert.Equal("500", Shown("money"));
		Assert.Equal("20", Shown("gold"));
		Assert.Equal("3", Shown("spankys_value"));
		Assert.Equal("2", Shown("radarcells_value"));
		Assert.Null(GameObject.Find("missiles"));

		// Starting from 500, the gain counts up over frames: it shows 520 after three frames and
		// the full 700 after thirty more.
		menu.moneycontroller.sumacoins(200, true);
		EngineHost.Frames(3, 1f / 30);
		Assert.Equal("520", Shown("money"));
		EngineHost.Frames(30, 1f / 30);
		Assert.Equal("700", Shown("money"));
		menu.moneycontroller.restacoins(100);
		EngineHost.Frames(40, 1f / 30);
		Assert.Equal("600", Shown("money"));
		// Spent while a gain still counts up: the count-down ends on the new total.
		menu.moneycontroller.sumacoins(200, true);
		EngineHost.Frames(3, 1f / 30);
		menu.moneycontroller.restacoins(200);
		EngineHost.Frames(40, 1f / 30);
		Assert.Equal("600", Shown("money"));
		// Gold gains with false as the second argument and still shows 25 after 40 frames. The
		// loads below show that both totals are saved, not only displayed.
		UnityEngine.Object.FindObjectOfType<goldcontrol>().sumacoins(5, false);
		EngineHost.Frames(40, 1f / 30);
		Assert.Equal("25", Shown("gold"));
		Assert.Equal(600, SaveLoadData.loadInt("money"));
		Assert.Equal(25, SaveLoadData.loadInt("gold"));
	}

	[Fact]
	public void OptionsToggleAndSaveTheSettings() {
		StartMenu();
		Press("MenuControl/btn_options");
		EngineHost.Frames(2, 1f / 30);
		Assert.True(menu.ui_options.activeSelf);
		Assert.True(DeadHunter.is_ui_window_opened);
		Assert.Equal(0.15f, GameObject.Find("MusicMenu").GetComponent<AudioSource>().volume);

		// Each setting button flips its "ok" mark from whatever state it starts in. After one
		// press each, music and sound are 0, notifications are off, shadows are on and the axis is
		// inverted to -1.
		foreach (string setting in new[] { "music", "soundfx", "notifications", "shadows", "invertireje" }) {
			bool wasOn = GameObject.Find("ui_options/btn_" + setting + "/ok") != null;
			Press("ui_options/btn_" + setting);
			Assert.Equal(!wasOn, GameObject.Find("ui_options/btn_" + setting + "/ok") != null);
		}
		Assert.Equal(0f, PlayerPrefs.GetFloat("music", 1));
		Assert.Equal(0f, GameObject.Find("MusicMenu").GetComponent<AudioSource>().volume);
		Assert.Equal(0f, PlayerPrefs.GetFloat("soundfx", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("allow_notifications", 1));
		Assert.Equal(1, PlayerPrefs.GetInt("allow_shadows", 0));
		Assert.Equal(-1, PlayerPrefs.GetInt("axis", 0));

		// Each press moves move_sensibilidad by 0.1. Two presses go from 1.0 to 1.1 to 1.2, which
		// lights 8 bars, and one press of less goes back to 1.1.
		Press("ui_options/sensitivity/btn_more");
		Press("ui_options/sensitivity/btn_more");
		Assert.Equal(1.2f, SaveLoadData.loadFloat("move_sensibilidad", 0), 3);
		Assert.Equal(8, Array.FindAll(GameObject.Find("ui_options/sensitivity/bars").GetComponentsInChildren<Renderer>(), r => r.enabled).Length);
		Press("ui_options/sensitivity/btn_less");
		Assert.Equal(1.1f, SaveLoadData.loadFloat("move_sensibilidad", 0), 3);

		Press("ui_options/btn_close");
		Assert.False(menu.ui_options.activeSelf);
		Assert.False(DeadHunter.is_ui_window_opened);
	}

	[Fact]
	public void ControlPositionsAreSavedReadBackAndReset() {
		StartMenu();
		GameObject fire = OpenConfigurator();
		Assert.False(GameObject.Find("CameraMenu"));
		// With no saved position, the fire button sits at the viewport corner (1, 0).
		Assert.Equal(1f, Viewport(fire).x, 3);
		Assert.Equal(0f, Viewport(fire).y, 3);

		// Places the button at viewport (0.25, 0.75), 10 units in front of the UI camera.
		// updatePos saves the position, and reloading "main" reads it back.
		fire.transform.position = fire.GetComponent<AdjustPos>().CameraUI.ViewportToWorldPoint(new Vector3(0.25f, 0.75f, 10));
		fire.SendMessage("updatePos", SendMessageOptions.RequireReceiver);
		Assert.Equal(0.25f, SaveLoadData.loadFloat("btn_fire_x", 0), 3);
		Application.LoadLevel("main");
		fire = OpenConfigurator();
		Assert.Equal(0.25f, Viewport(fire).x, 3);
		Assert.Equal(0.75f, Viewport(fire).y, 3);

		// Reset deletes the saved position and returns to the options window, and reopening shows
		// the default x of 1 again. The menu camera is gone while the configurator is open and
		// comes back when it closes.
		Press("MenuControl/UICONFIGURATOR/btn_reset");
		EngineHost.Frames(2, 1f / 30);
		Assert.False(SaveLoadData.exist("btn_fire_x"));
		Assert.True(UnityEngine.Object.FindObjectOfType<MenuControl>().ui_options.activeSelf);
		fire = OpenConfigurator();
		Assert.Equal(1f, Viewport(fire).x, 3);
		Press("MenuControl/UICONFIGURATOR/btn_close");
		Assert.True(GameObject.Find("CameraMenu"));
	}

	// Opens the screen that places the in-game controls, as the options screen does; returns the fire button.
	static GameObject OpenConfigurator() {
		// UICONFIGURATOR is reached through its parent's transform because GameObject.Find returns
		// only active objects.
		GameObject.Find("MenuControl").transform.Find("UICONFIGURATOR").gameObject.SetActive(true);
		EngineHost.Frames(2, 1f / 30);
		return GameObject.Find("MenuControl/UICONFIGURATOR/btn_fire");
	}

	static Vector3 Viewport(GameObject control) { return control.GetComponent<AdjustPos>().CameraUI.WorldToViewportPoint(control.transform.position); }

	[Fact]
	public void DailyRewardShowsTheDaysAndGrantsToday() {
		// Leaves last_reward_day unset, so the reward window opens with the menu. Days 1 to 4 show
		// 100, 2, 200 and 5, and the icon under each day shows which item it gives.
		StartMenu(true);
		Assert.True(DeadHunter.is_ui_window_opened);
		Assert.Equal(new[] { "100", "2", "200", "5" }, Array.ConvertAll(new[] { 1, 2, 3, 4 }, d => Shown("DAILY REWARD/day" + d + "/day" + d + "_value")));
		Assert.True(GameObject.Find("DAILY REWARD/day1/money_icon"));
		Assert.True(GameObject.Find("DAILY REWARD/day2/spanky_icon"));
		Assert.Null(GameObject.Find("DAILY REWARD/day2/money_icon"));

		// Taking the reward closes the window, adds 100 money and records the day, so reloading
		// "main" shows no window.
		Press("DAILY REWARD/btn_get");
		EngineHost.Frames(40, 1f / 30);
		Assert.Null(GameObject.Find("DAILY REWARD"));
		Assert.False(DeadHunter.is_ui_window_opened);
		Assert.Equal("100", Shown("money"));
		Assert.Equal(100, SaveLoadData.loadInt("money"));

		Application.LoadLevel("main");
		EngineHost.Frames(2, 1f / 30);
		Assert.Null(GameObject.Find("DAILY REWARD"));
	}

	[Fact]
	public void DailyRewardPastTheEndOfTheTableGivesItsLastEntry() {
		// An install date 30 days back puts today past the end of the table, so every shown day
		// repeats the table's last entry: one dog.
		EncryptedPlayerPrefs.SetInt("install_date", (int)ConvertTime.convert_seconds(DateTime.Now.AddDays(-30)));
		StartMenu(true);
		for (int d = 1; d <= 4; d++) {
			Assert.Equal("1", Shown("DAILY REWARD/day" + d + "/day" + d + "_value"));
			Assert.True(GameObject.Find("DAILY REWARD/day" + d + "/dogs_icon"));
		}
		Press("DAILY REWARD/btn_get");
		Assert.Equal("1", Shown("dogs_value"));
		Assert.Equal(1, SaveLoadData.loadInt("dogs_received"));
	}

	[Fact]
	public void LeavingTheMenuLoadsTheNextScreen() {
		StartMenu();
		menu.gameObject.SendMessage("OnSwipe", new SwipeGesture { Direction = FingerGestures.SwipeDirection.Left }, SendMessageOptions.RequireReceiver);
		Press("MenuControl/btn_play");
		Assert.Equal("missions", Application.loadedLevelName);
		Assert.Equal(0, Weapon.id_arma_selected);
		Assert.Equal(0, SaveLoadData.loadInt("id_arma_primaria", -1));
		Assert.Equal(1, SaveLoadData.loadInt("id_arma_secundaria", -1));
		Assert.Equal(0, SaveLoadData.loadInt("id_arma_selected", -1));

		// Each row holds a button path, the scene it loads and the shop weapon id it leaves in
		// shop_show_id_weapon. The id is reset to 0 before every press so an old value can't make
		// the check pass.
		string[,] buttons = { { "MenuControl/btn_improve", "improveweapon", "0" }, { "MenuControl/btn_shop", "tienda", "0" },
			{ "spankys", "tienda", "12" }, { "hollow_bullets", "tienda", "13" }, { "radarcells", "tienda", "16" } };
		for (int i = 0; i < buttons.GetLength(0); i++) {
			DeadHunter.shop_show_id_weapon = 0;
			StartMenu();
			Press(buttons[i, 0]);
			Assert.Equal(buttons[i, 1], Application.loadedLevelName);
			Assert.Equal(int.Parse(buttons[i, 2]), DeadHunter.shop_show_id_weapon);
		}
	}

	[Fact]
	public void BackButtonClosesTheOpenWindowsThenAsksToQuit() {
		// The reward window and the options window are both open here. One back closes both, still
		// grants the reward's 100 money, and raises no alert.
		StartMenu(true);
		Press("MenuControl/btn_options");
		EngineHost.Frames(2, 1f / 30);
		Back();
		Assert.False(menu.ui_options.activeSelf);
		Assert.Null(GameObject.Find("DAILY REWARD"));
		Assert.Equal(100, SaveLoadData.loadInt("money"));
		Assert.Null(EtceteraAndroid.alert);

		// With nothing left open, back raises the exit alert; answering with its third entry asks
		// the engine to quit.
		Back();
		Assert.Equal("Would you like to exit?", EtceteraAndroid.alert[1]);
		EtceteraAndroidManager.answerAlert(EtceteraAndroid.alert[2]);
		Assert.True(EngineHost.quitRequested);
	}

	[Fact]
	public void BackButtonWithNothingOpenAsksAgainAfterNo() {
		StartMenu();
		Back();
		// Dismissing the alert without an answer lets the next back raise it again. Answering with
		// the fourth entry keeps the game running on "main".
		EtceteraAndroidManager.answerAlert(null);
		Back();
		Assert.NotNull(EtceteraAndroid.alert);
		EtceteraAndroidManager.answerAlert(EtceteraAndroid.alert[3]);
		EngineHost.Frames(2, 1f / 30);
		Assert.False(EngineHost.quitRequested);
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void GoingToTheBackgroundSchedulesTheReminders() {
		StartMenu();
		DeadHunter.notif_id.Add("1");
		DeadHunter.notif_upgrade_weapon.Add((int)Time.realtimeSinceStartup + 600);
		DeadHunter.notif_upgrade_mejoraname.Add("power");
		DeadHunter.notif_upgrade_mejoraarmaname.Add("Hunter Rifle");
		// Pausing schedules five notifications. The first is 6 × 30 × 60 = 10800 s ahead. The
		// weapon upgrade comes 600 s ahead, titled with its weapon and improvement. A daily one
		// falls within two days, and another comes 604800 s (one week) after the daily one.
		EngineHost.Broadcast("OnApplicationPause", true);
		Assert.Equal(5, EtceteraAndroid.notifications.Count);
		Assert.Equal(6 * 30 * 60, EtceteraAndroid.notifications[0].secondsFromNow);
		Assert.InRange(EtceteraAndroid.notifications[1].secondsFromNow, 599, 600);
		Assert.StartsWith("Hunter Rifle ( power )", EtceteraAndroid.notifications[1].title);
		long daily = EtceteraAndroid.notifications[2].secondsFromNow;
		Assert.InRange(daily, 1, 2 * 86400);
		Assert.Equal(daily + 604800, EtceteraAndroid.notifications[4].secondsFromNow);

		Press("MenuControl/btn_options");
		EngineHost.Frames(2, 1f / 30);
		// Turning notifications off cancels the scheduled ones, and later pauses schedule nothing.
		Press("ui_options/btn_notifications");
		Assert.Empty(EtceteraAndroid.notifications);
		EngineHost.Broadcast("OnApplicationPause", true);
		Assert.Empty(EtceteraAndroid.notifications);
	}

	[Fact]
	public void SavedProgressBringsTheTutorialAndExtremeMode() {
		// With mission 3 as the last unlocked, the tutorial shows. With mission 9, a saved extreme
		// mode and the show flag set, the extreme mode and its unlock box show instead, and the
		// flag is cleared.
		SaveLoadData.saveInt("last_mission_number_unblocked", 3);
		StartMenu();
		Assert.True(GameObject.Find("MODE_TUTORIAL"));
		Assert.Null(GameObject.Find("modeextreme(Clone)"));

		SaveLoadData.saveInt("last_mission_number_unblocked", 9);
		SaveLoadData.saveInt("mode_extreme", 1);
		DeadHunter.show_MODE_EXTREME = true;
		StartMenu();
		Assert.Null(GameObject.Find("MODE_TUTORIAL"));
		Assert.True(GameObject.Find("modeextreme(Clone)"));
		Assert.True(GameObject.Find("ui_box_unlockEXTREME(Clone)"));
		Assert.False(DeadHunter.show_MODE_EXTREME);
	}

	[Fact]
	public void TrailerEndsOnTheMainMenu() {
		// Registers a "trailer" scene holding a MODETRAILER with its music source, final screen
		// and material, plus a CameraBlack object.
		EngineHost.RegisterScene("trailer", () => {
			MODETRAILER trailer = new GameObject("MODETRAILER").AddComponent<MODETRAILER>();
			trailer.mymusic = trailer.gameObject.AddComponent<AudioSource>();
			trailer.finalscreen = new GameObject("finalscreen");
			trailer.finalscreen_material = new Material();
			new GameObject("CameraBlack");
		});
		DeadHunter.MODE_TRAILER = true;
		Application.LoadLevel("trailer");
		// After 90 simulated seconds (900 frames of 0.1 s) the trailer is still running with its
		// final screen up. Ten more seconds end it on the main menu with MODE_TRAILER cleared.
		EngineHost.Frames(900, 0.1f);
		Assert.Equal("trailer", Application.loadedLevelName);
		Assert.True(GameObject.Find("finalscreen"));
		EngineHost.Frames(100, 0.1f);
		Assert.Equal("main", Application.loadedLevelName);
		Assert.False(DeadHunter.MODE_TRAILER);
		Assert.True(GameObject.Find("MenuControl"));
	}
}
