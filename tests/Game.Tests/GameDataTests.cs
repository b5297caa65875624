/*
 * Checks the game's static data with no scene loaded: weapon upgrades and prices, mission loading
 * and unlocking, translations, the bundled mission files and the daily reward. GameTest restores
 * the statics of DeadHunter, Weapon, LoadMission and LoadLanguage to their starting values before
 * each test. Each test therefore first calls the loader it relies on, such as Load_armas,
 * carga_mision or busca_misiones_existentes. Progress is saved through SaveLoadData with false as
 * the last argument, and the loaders read it back from there.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class GameDataTests : GameTest {
	[Fact]
	public void AnUpgradeLevelSavedForAWeaponGivesItsStatsAndTheNextUpgradesPrice() {
		Weapon.Load_armas();
		Assert.True(Weapon.weapons_loaded);
		Assert.Equal(Enumerable.Range(0, Weapon.id_arma.Count), Weapon.id_arma); // ids index the tables directly
		// The primary weapon's entry in is_primary is 1, the secondary's is 0.
		Assert.Equal((1, 0), (Weapon.is_primary[Weapon.id_arma_primaria], Weapon.is_primary[Weapon.id_arma_secundaria]));
		Assert.Equal(new[] { "spankys", "bullets_hollow", "missiles", "radarcells" }, new[] { 12, 13, 14, 16 }.Select(id => Weapon.arma_prefab_name[id]));

		// Power level 2 and capacity level 4 are saved for weapon 2; zoom has nothing saved and
		// reads as 0.
		SaveLoadData.saveInt("status_weapon_2_power", 2, false);
		SaveLoadData.saveInt("status_weapon_2_capacity", 4, false);
		Weapon.id_arma_selected = 2;
		// Reads the levels for id_arma_selected back and turns them into stats: power 42, zoom 38,
		// stability 18, capacity 9.
		Weapon.update_parameters_selected();
		Assert.Equal((2, 0, 4), (Weapon.selected_status_upgrade_power, Weapon.selected_status_upgrade_zoom, Weapon.selected_status_upgrade_capacity));
		Assert.Equal((42f, 38f, 18f, 9f), (Weapon.selected_actual_power, Weapon.selected_actual_zoom, Weapon.selected_actual_stability, Weapon.selected_actual_capacity));
		// Each price is for the next level up: 800 above power 2, 200 above zoom 0, and 0 once
		// capacity is at its top.
		Assert.Equal(800, Weapon.mejora_power_selected(Weapon.selected_status_upgrade_power));
		Assert.Equal(200, Weapon.mejora_zoom_selected(Weapon.selected_status_upgrade_zoom));
		Assert.Equal(0, Weapon.mejora_capacity_selected(Weapon.selected_status_upgrade_capacity)); // at the top level

		// The shop's figures for weapon 2 equal the selected weapon's.
		Weapon.update_parameters_shop(2);
		Assert.Equal((42f, 9f), (Weapon.shop_actual_power, Weapon.shop_actual_capacity));
	}

	[Fact]
	public void TheWeakestPrimaryMeetingAMissionsRecommendationIsFound() {
		Weapon.Load_armas();
		// Region 2, type 1, mission 2 recommends power 55, stability 70, capacity 10 and zoom 30.
		// The search below takes them in that order.
		LoadMission.carga_mision("", 2, 1, 2);
		Assert.Equal((55f, 70f, 10f, 30f), (LoadMission.mission_recomended_power, LoadMission.mission_recomended_stability, LoadMission.mission_recomended_capacity, LoadMission.mission_recomended_zoom));
		int id = Weapon.idweapon_minimum_requeriments(LoadMission.mission_recomended_power, LoadMission.mission_recomended_stability, LoadMission.mission_recomended_capacity, LoadMission.mission_recomended_zoom);
		// Weapon 3 is the weakest primary that meets all four recommendations.
		Assert.Equal(3, id);

		// The upgrade levels the weapon needs for each recommendation (the yellow bars).
		Weapon.id_arma_selected = id;
		// Weapon 3 needs power level 2, stability 1, zoom 2 and capacity 2; the call order differs
		// from the recommendation order.
		Assert.Equal((2, 1, 2, 2), (Weapon.status_power_needed(), Weapon.status_stability_needed(), Weapon.status_zoom_needed(), Weapon.status_capacidad_needed()));
		Weapon.id_arma_selected = 0;
		Assert.Equal(DeadHunter.num_max_status, Weapon.status_power_needed()); // out of the weapon's reach
		Assert.Equal(0, Weapon.idweapon_minimum_requeriments(1000, 0, 0, 0)); // no weapon reaches it
	}

	[Fact]
	public void KeysAreTranslatedInTheSetLanguageAndUnknownOnesComeBackAsTheyAre() {
		LoadLanguage.check_language();
		Assert.Equal("en", LoadLanguage.language);
		// Keys are the game's source strings: a Spanish key gives English text, and an English key
		// with no other entry comes back as it is.
		Assert.Equal("BUY", LoadLanguage.gettext("COMPRAR"));
		Assert.Equal("LOADING", LoadLanguage.gettext("LOADING"));

		// The language comes from GAME_LANGUAGE; GameTest clears it before every test.
		Environment.SetEnvironmentVariable("GAME_LANGUAGE", "es");
		LoadLanguage.check_language();
		Assert.Equal("es", LoadLanguage.language);
		Assert.Equal("CARGANDO", LoadLanguage.gettext("LOADING"));
		Assert.Equal("¿Quieres comprar el arma ", LoadLanguage.gettext("Do you want to buy the weapon "));
		Assert.Equal("no such text", LoadLanguage.gettext("no such text"));

		Environment.SetEnvironmentVariable("GAME_LANGUAGE", "xx"); // no texts for it: English
		LoadLanguage.check_language();
		Assert.Equal(("en", "BUY"), (LoadLanguage.language, LoadLanguage.gettext("COMPRAR")));
	}

	[Fact]
	public void ACampaignMissionLoadsAndSavedProgressUnlocksTheNextAndFinishesTheType() {
		LoadMission.check_available_regions();
		LoadMission.load_regions_names();
		// All four regions are available on a fresh start, and the first is titled THE SUBURBS.
		Assert.Equal(new[] { 1, 2, 3, 4 }, LoadMission.available_regions);
		Assert.Equal("THE SUBURBS", LoadMission.maps_titles[0]);

		LoadMission.busca_misiones_existentes(1);
		// Region 1 has type-1 missions 1 to 3. On a fresh start only type 1 has an open mission,
		// mission 1, and special zombies 1 and 2 are listed.
		Assert.Equal(new[] { 1, 2, 3 }, LoadMission.ids_type_mission_1);
		Assert.Equal((1, 0, 0, 0), (LoadMission.last_mission_1_unblocked, LoadMission.last_mission_2_unblocked, LoadMission.last_mission_3_unblocked, LoadMission.last_mission_4_unblocked));
		Assert.Equal(new[] { 1, 2 }, LoadMission.special_zombies_ID);

		LoadMission.carga_mision("", 1, 1, LoadMission.last_mission_1_unblocked);
		Assert.Equal((1, 1, 1, "room"), (LoadMission.mission_id, LoadMission.mission_map, LoadMission.mission_type, LoadMission.scenename));
		// Mission 1 has one objective zombie, allows three human deaths, pays 100 and recommends
		// power 20. The person arrays hold one entry per person, four here.
		Assert.Equal((1, 3, 100, 20f), (LoadMission.mission_zombies_objetive, LoadMission.human_died_permitted, LoadMission.mission_reward, LoadMission.mission_recomended_power));
		Assert.Equal("A zombie walks among the neighbours.", LoadMission.mission_description);
		Assert.Equal(new[] { 2, 0, 0, 0 }, LoadMission.person_type_human);
		Assert.Equal(new[] { 1, 0, 0, 0 }, LoadMission.is_objetive);

		// Saving diary day 2 opens mission 2 of type 1.
		SaveLoadData.saveInt("last_diary_day_unblocked_1", 2, false);
		LoadMission.busca_misiones_existentes(1);
		Assert.Equal(2, LoadMission.last_mission_1_unblocked);

		// The last campaign mission opens the superzombie's days; once past it the type is finished.
		LoadMission.carga_mision("", 1, 1, 3);
		// Mission 3 is type 1's last: it opens type 2 and no new map.
		Assert.Equal((2, 0), (LoadMission.unblock_next_type, LoadMission.unblock_next_map));
		SaveLoadData.saveInt("last_diary_day_unblocked_1", 4, false);
		SaveLoadData.saveInt("last_type_mission_unblocked", 2, false);
		LoadMission.busca_misiones_existentes(1);
		// Diary day 4 is past mission 3, so type 1 reads nivel_id_completado and type 2 opens at
		// mission 1.
		Assert.Equal((DeadHunter.nivel_id_completado, 1), (LoadMission.last_mission_1_unblocked, LoadMission.last_mission_2_unblocked));
		LoadMission.carga_mision("", 1, 1, LoadMission.last_mission_1_unblocked);
		Assert.Equal(3, LoadMission.mission_id); // a finished type shows its last mission

		SaveLoadData.saveInt("last_map_unblocked", 2, false);
		LoadMission.busca_misiones_existentes(1);
		// With map 2 saved as unlocked, type 2 also reads as completed.
		Assert.Equal(DeadHunter.nivel_id_completado, LoadMission.last_mission_2_unblocked);
	}

	[Fact]
	public void ARegionWithoutMissionsOfATypeKeepsThatTypeBlocked() {
		SaveLoadData.saveInt("region_unlocked_4", 1, false);
		SaveLoadData.saveInt("last_daily_day_unblocked_4", 1, false);
		// Region 4 has no type-4 missions, so the saved day 1 leaves that type at 0 while type 1
		// opens at 1; region 5 does not exist.
		LoadMission.busca_misiones_existentes(4);
		Assert.Empty(LoadMission.ids_type_mission_4);
		Assert.Equal((1, 0), (LoadMission.last_mission_1_unblocked, LoadMission.last_mission_4_unblocked));
		Assert.False(LoadMission.existeregion(5));

		LoadMission.busca_misiones_existentes(2); // locked region
		// A locked region opens nothing, not even type 1.
		Assert.Equal(0, LoadMission.last_mission_1_unblocked);
	}

	[Fact]
	public void AMissionWithALoanedWeaponGivesThatWeaponsStats() {
		Weapon.Load_armas();
		// Region 1, type 3, mission 1 lends a weapon in place of the player's own.
		LoadMission.carga_mision("", 1, 3, 1);
		Assert.True(LoadMission.armamento_especifico && DeadHunter.es_arma_cedida);
		Weapon.update_parameters_arma_cedida();
		// The loaned weapon is id 6 at power level 2, giving power 75 and stability 10.
		Assert.Equal((6, 2, 75f, 10f), (LoadMission.temporal_arma_cedida_id, Weapon.selected_status_upgrade_power, Weapon.selected_actual_power, Weapon.selected_actual_stability));
	}

	[Fact]
	public void TheBundledMissionsAreCopiedWhereTheLocalMissionsAreRead() {
		SaveMissions.checkpath();
		// checkpath creates the downloads folder under the persistent data path that GameTest set
		// for this test.
		Assert.True(Directory.Exists(Path.Combine(dataPath, "myDownloadedScenes")));
		SaveMissions.copyResourcesToDocuments();
		ServerMaps.getFilesfromLocalFolder();
		// The copy puts 24 mission files into the local folder.
		Assert.Equal(24, ServerMaps.filesFromPath.Count);
		ServerMaps.carga_local_mision_inLoadMission("3_2_1", 3);
		// 3_2_1 loaded from there goes into map 3 with power 110 and one objective zombie, in
		// room3.
		Assert.Equal((3, 110f, 1, "room3"), (LoadMission.mission_map, LoadMission.mission_recomended_power, LoadMission.mission_zombies_objetive, LoadMission.scenename));
	}

	[Fact]
	public void TheDailyRewardIsDueOncePerDayWithThatDaysReward() {
		ConvertTime.CalculateisNextDay();
		Assert.True(DeadHunter.show_daily_reward);
		// On a fresh install day 0's reward is due: type 1 with value 100.
		Assert.Equal((0, 1, 100), (DeadHunter.actualday, DeadHunter.daily_reward_type[0], DeadHunter.daily_reward_value[0]));
		ConvertTime.CalculateisNextDay();
		// A second check on the same day finds no reward due.
		Assert.False(DeadHunter.show_daily_reward);

		// A day later (installed and last rewarded the day before).
		long now = ConvertTime.convert_seconds(DateTime.Now);
		// Installed 86400 s (one day) ago and last rewarded the day before, so day 1's reward is
		// due: type 3 with value 2.
		EncryptedPlayerPrefs.SetInt("install_date", (int)(now - 86400));
		EncryptedPlayerPrefs.SetInt("last_reward_day", (int)(now / 86400 - 1));
		ConvertTime.CalculateisNextDay();
		Assert.True(DeadHunter.show_daily_reward);
		Assert.Equal((1, 3, 2), (DeadHunter.actualday, DeadHunter.daily_reward_type[1], DeadHunter.daily_reward_value[1]));
	}
}
