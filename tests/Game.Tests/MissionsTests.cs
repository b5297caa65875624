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

	void Open() {
		Application.LoadLevel("missions");
		EngineHost.Frames(2, 1f / 30);
		control = UnityEngine.Object.FindObjectOfType<MissionControl>();
	}

	static string Shown(string path) { return GameObject.Find(path).GetComponent<tk2dTextMesh>().shownText; }
	static void Press(string path) { GameObject.Find(path).GetComponent<tk2dUIItem>().Press(); }
	static bool Shows(string path) { return GameObject.Find(path) != null; }
	static int Hearts() { return EncryptedPlayerPrefs.GetInt("actual_hearts"); }
	static long Now() { return ConvertTime.convert_seconds(DateTime.Now); }

	// A mission type button: its number text, and whether it shows selected or blocked.
	static (string, bool, bool) Box(string name) {
		string b = Control + name + "/";
		return (Shown(b + "number"), Shows(b + "selected"), Shows(b + "blocked"));
	}

	// A recommended-equipment tag: its value, and whether it is met (green, its ok mark on).
	static (string, bool) Tag(string name) {
		Transform tag = GameObject.Find(Details + "ui_recommended/" + name).transform;
		return (tag.Find("ui_value").GetComponent<tk2dTextMesh>().shownText, tag.Find("ui_ok").GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void TheScreenOpensOnTheFirstRegionWithTheMissionAndItsEquipment() {
		Open();
		Assert.Equal("THE SUBURBS", Shown(Control + "title_region"));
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
		SaveLoadData.saveInt("last_diary_day_unblocked_1", 2, false);
		Open();
		Assert.Equal("2/3", Shown(Details + "number_mission"));
		Assert.Equal(("25", false), Tag("ui_rec_power"));
		Assert.True(GameObject.Find(Details + "ui_recommended/ui_rec_power/ui_no").GetComponent<Renderer>().enabled);
		Assert.Equal(("60%", true), Tag("ui_rec_stability"));
		Assert.True(Shows(Details + "btn_improve_weapon"));
		Assert.False(Shows(Details + "btn_show_best_weapon"));

		SaveLoadData.saveInt("region_unlocked_2", 1, false);
		Press(Control + "btn_next_region");
		Assert.Equal(("45", false), Tag("ui_rec_power"));
		Assert.Single(control.ui_NOT_recomended);
		Assert.False(Shows(Details + "btn_improve_weapon"));
		Assert.Equal("Marksman Rifle", Shown(Details + "btn_show_best_weapon/recommended_weapon"));
	}
}
