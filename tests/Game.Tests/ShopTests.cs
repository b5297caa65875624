/*
 * Drives the shop, upgrade and store screens through their UI objects. Each test opens the menu,
 * presses objects found by scene path, runs a few frames, then checks shown texts, visible
 * objects, saved values, the metrics file and logged events. Swipes reach the shop root as OnSwipe
 * messages. Timed upgrades are driven by writing due timestamps into the save, and store purchases
 * succeed only after InAppBilling.payNextPurchase.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The weapon shop ("tienda"), the weapon upgrades ("improveweapon") and the store window, reached from
// the main menu as the start builds them.
public class ShopTests : GameTest {
	/// <summary>
	/// Path prefixes under each screen's root object; the store prefix names the instantiated clone
	/// of its prefab.
	/// </summary>
	const string Shop = "WeaponShopControl/";
	const string Desc = "WeaponShopControl/ui_weapon_description/";
	const string Improve = "MejoraArmaMenuControl/";
	const string Store = "ui_iap(Clone)/";

	/// <summary>
	/// Registers the scenes the tests load by name, before any Application.LoadLevel call.
	/// </summary>
	public ShopTests() {
		MainScene.Register();
		ShopScene.Register();
		ImproveScene.Register();
	}

	// Opens the menu (today's reward already taken), then the screen behind one of its buttons.
	static void Open(string button) {
		// DateTime.Now.Date is today's midnight, so dividing its seconds by 86400 gives a whole
		// day number; for example 1,728,000 seconds is day 20.
		EncryptedPlayerPrefs.SetInt("last_reward_day", (int)(ConvertTime.convert_seconds(DateTime.Now.Date) / 86400));
		Application.LoadLevel("main");
		// Five frames at 30 per second let the scene's start code build the menu before a button
		// is looked up.
		EngineHost.Frames(5, 1f / 30);
		Press("MenuControl/" + button);
		EngineHost.Frames(5, 1f / 30);
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so this also tells whether a piece of UI is
	/// shown.
	/// </summary>
	static bool Showing(string path) { return GameObject.Find(path) != null; }

	/// <summary>
	/// Hides the base Press and runs two frames after the press so the screen reacts before the
	/// next check. A path that is not showing makes Find return null and the call throw.
	/// </summary>
	static new void Press(string path) {
		GameObject.Find(path).GetComponent<tk2dUIItem>().Press();
		EngineHost.Frames(2, 1f / 30);
	}

	static void Swipe(FingerGestures.SwipeDirection direction) {
		SwipeGesture gesture = new SwipeGesture { Direction = direction };
		// RequireReceiver turns a missing OnSwipe handler on the shop root into an error instead
		// of a silent no-op.
		GameObject.Find("WeaponShopControl").SendMessage("OnSwipe", gesture, SendMessageOptions.RequireReceiver);
	}

	/// <summary>
	/// Keeps the order of the given names, so the result compares directly with an expected array.
	/// </summary>
	static string[] Stats(string[] names) { return Array.ConvertAll(names, n => Shown(Desc + "weapon/" + n)); }

	[Fact]
	public void ShopMovesThroughEachGroupInListingOrder() {
		Open("btn_shop");
		Assert.True(Showing(Shop + "ui_select_category"));
		Assert.False(Showing(Desc + "weapon_name"));

		Press(Shop + "ui_select_category/btn_primary");
		Assert.Equal("Hunter Rifle", Shown(Desc + "weapon_name"));
		Assert.Equal("A light hunting rifle, easy to handle.", Shown(Desc + "weapon_description"));
		Assert.True(Showing(Desc + "selected"));
		// The starting weapon is owned and equipped, so it shows as selected with no buy button.
		// Being first in the group, it has no previous button.
		Assert.False(Showing(Desc + "btn_buy"));
		Assert.False(Showing(Desc + "btn_previous"));
		// Stats come as value, min and max triples; for example, power is 20 within 20..40.
		// Infrared shows a value and a max, and reload and fire rate show only a value.
		Assert.Equal(new[] { "20", "20", "40", "10x", "10x", "14x", "60%", "60%", "76%", "5", "5", "9", "3s", "5s", "2.5",
			"1.2" },
			Stats(new[] { "power_value", "power_min", "power_max", "zoom_value", "zoom_min", "zoom_max", "stability_value",
				"stability_min", "stability_max", "capacity_value", "capacity_min", "capacity_max", "infrared_value",
				"infrared_max", "reload_time_value", "fire_rate_value" }));

		Swipe(FingerGestures.SwipeDirection.Left);
		Assert.Equal("Marksman Rifle", Shown(Desc + "weapon_name"));
		Assert.Equal("2000", Shown(Desc + "btn_buy/price"));
		Assert.Equal("BUY", Shown(Desc + "btn_buy/buy_text"));
		Assert.True(Showing(Desc + "btn_buy/money_icon"));
		Assert.False(Showing(Desc + "btn_buy/gold_icon"));
		// An unowned weapon shows "-" for its current values but keeps its ranges.
		Assert.Equal(new[] { "-", "30", "54", "-", "-", "5", "9" },
			Stats(new[] { "power_value", "power_min", "power_max", "zoom_value", "stability_value", "capacity_min",
				"capacity_max" }));
		string[] order = { "Assault Sniper", "Heavy Sniper", "Tactical Sniper", "Anti-Materiel Rifle", "Railgun" };
		foreach (string name in order) {
			Press(Desc + "btn_next");
			Assert.Equal(name, Shown(Desc + "weapon_name"));
		}
		// At the last weapon the next button is hidden, and a further left swipe stays on it.
		Assert.False(Showing(Desc + "btn_next"));
		Swipe(FingerGestures.SwipeDirection.Left);
		Assert.Equal("Railgun", Shown(Desc + "weapon_name"));
		Assert.True(Showing(Desc + "btn_buy/gold_icon"));
		// The gold-priced Railgun shows the gold icon, and its price text uses textureGradient 2.
		Assert.Equal(2, GameObject.Find(Desc + "btn_buy/price").GetComponent<tk2dTextMesh>().textureGradient);
		Swipe(FingerGestures.SwipeDirection.Right);
		Assert.Equal("Anti-Materiel Rifle", Shown(Desc + "weapon_name"));

		Press(Shop + "btn_back");
		Assert.True(Showing(Shop + "ui_select_category"));
		Press(Shop + "ui_select_category/btn_secondary");
		Assert.Equal("Pistol", Shown(Desc + "weapon_name"));
		Press(Desc + "btn_next");
		Assert.Equal("Revolver", Shown(Desc + "weapon_name"));
		Assert.Equal("CAPACITY", Shown(Desc + "weapon/capacity_label/capacity_label_text"));

		Press(Shop + "btn_back");
		Press(Shop + "ui_select_category/btn_consumables");
		// Consumables hide the weapon stat panel. They show instead the pack's price, the owned
		// count from the save (0 here) and its description.
		Assert.False(Showing(Desc + "weapon"));
		Assert.Equal("Spankys", Shown(Desc + "weapon_name"));
		Assert.Equal("BUY 5 ITEMS", Shown(Desc + "consumables/buy_text"));
		Assert.Equal("500", Shown(Desc + "consumables/price"));
		Assert.Equal("0", Shown(Desc + "consumables/actual_value"));
		Assert.Equal("Slow down time for a few seconds.", Shown(Desc + "consumables/description"));
		Assert.True(Showing(Desc + "consumables/icon_spankys"));
	}

	[Fact]
	public void APacksDescriptionIsTheLanguagesText() {
		// Set before Open, so the scene builds its texts in that language.
		Environment.SetEnvironmentVariable("GAME_LANGUAGE", "es");
		Open("btn_shop");
		Press(Shop + "ui_select_category/btn_consumables");
		Assert.Equal("Un paquete de spankys que ralentizan el tiempo.", Shown(Desc + "weapon_description"));
	}

	[Fact]
	public void ShopOpensOnTheAskedProductOrTheBestWeaponForTheMission() {
		// Product 14 is a gold-priced consumable. The shop opens straight on it and resets the
		// request to 0, so the next visit opens normally.
		DeadHunter.shop_show_id_weapon = 14;
		Open("btn_shop");
		Assert.Equal("Missiles", Shown(Desc + "weapon_name"));
		Assert.True(Showing(Desc + "consumables/icon_missiles"));
		Assert.True(Showing(Desc + "consumables/gold_icon"));
		Assert.Equal(0, DeadHunter.shop_show_id_weapon);

		// A recommended power of 50 is above the Hunter Rifle's power maximum of 40 and below the
		// Marksman Rifle's 54. The best-weapon flag is cleared once used.
		LoadMission.mission_recomended_power = 50;
		DeadHunter.shop_show_best_weapon = true;
		Open("btn_shop");
		Assert.Equal("Marksman Rifle", Shown(Desc + "weapon_name"));
		Assert.False(DeadHunter.shop_show_best_weapon);

		// Both asked: the best weapon is shown, and the asked product's model is gone.
		DeadHunter.shop_show_id_weapon = 14;
		DeadHunter.shop_show_best_weapon = true;
		Open("btn_shop");
		Assert.Equal("Marksman Rifle", Shown(Desc + "weapon_name"));
		Assert.Null(GameObject.Find("missiles_menu(Clone)"));
	}

	[Fact]
	public void BuyingAWeaponEquipsSavesAndLogsItAndLeavingUnlocksItsNote() {
		// 2500 covers the 2000 price, leaving 500 after the purchase.
		SaveLoadData.saveInt("money", 2500);
		Open("btn_shop");
		Press(Shop + "ui_select_category/btn_primary");
		Press(Desc + "btn_next");
		Press(Desc + "btn_buy");
		// The expected question keeps two spaces before the weapon name, exactly as the screen
		// builds it.
		Assert.Equal("Do you want to buy the weapon  Marksman Rifle?", Shown(Shop + "ui_confirmar_compra/question"));
		Assert.True(DeadHunter.is_ui_window_opened);
		Press(Shop + "ui_confirmar_compra/btn_yes");

		Assert.False(Showing(Shop + "ui_confirmar_compra"));
		Assert.Equal(500, SaveLoadData.loadInt("money"));
		Assert.Equal(1, SaveLoadData.loadInt("weapon_2_unlocked"));
		Assert.Equal(2, Weapon.id_arma_primaria);
		Assert.Equal(2, SaveLoadData.loadInt("id_arma_primaria"));
		Assert.Equal(2, SaveLoadData.loadInt("id_arma_selected"));
		Assert.True(Showing(Desc + "selected"));
		Assert.Equal("30", Shown(Desc + "weapon/power_value"));
		// Metrics are written as semicolon-separated name;value lines, one per event.
		Assert.Contains("arma_comprada;Marksman Rifle;coste;2000", MetricsLines());
		Assert.Equal("Marksman Rifle", FlurryAndroid.events.Find(e => e.name == "ArmaComprada").parameters["arma_comprada"]);
		Assert.True(Showing("fireExplosionFX(Clone)"));

		// The first Back closes the group back to the category list; the second leaves the shop
		// for the menu.
		Back();
		Assert.True(Showing(Shop + "ui_select_category"));
		Back();
		Assert.Equal("main", Application.loadedLevelName);
		// Leaving after the purchase unlocks note 3 and marks it for the menu to show.
		Assert.Equal(1, PlayerPrefs.GetInt("note_3_unlocked"));
		Assert.Equal(3, DeadHunter.show_note_unlocked);
		Assert.Equal("Marksman Rifle", Shown("weapon_name"));
	}

	[Fact]
	public void OwnedWeaponsAreSelectedNotSoldAndPacksAddItems() {
		// Weapon 4 is owned in advance, so the second secondary weapon offers select instead of
		// buy, and selecting costs nothing.
		SaveLoadData.saveInt("weapon_4_unlocked", 1);
		SaveLoadData.saveInt("money", 600);
		SaveLoadData.saveInt("gold", 100);
		Open("btn_shop");
		Press(Shop + "ui_select_category/btn_secondary");
		Assert.True(Showing(Desc + "selected"));
		Press(Desc + "btn_next");
		Assert.False(Showing(Desc + "btn_buy"));
		Press(Desc + "btn_select");
		Assert.Equal(4, Weapon.id_arma_secundaria);
		Assert.Equal(4, SaveLoadData.loadInt("id_arma_secundaria"));
		Assert.True(Showing(Desc + "selected"));
		Assert.Equal(600, SaveLoadData.loadInt("money"));

		// Three more steps reach the gold-priced Rocket Launcher. Buying it takes 80 of the 100
		// gold, leaving 20, and adds 5 missiles.
		Press(Desc + "btn_next");
		Press(Desc + "btn_next");
		Press(Desc + "btn_next");
		Assert.Equal("Rocket Launcher", Shown(Desc + "weapon_name"));
		Press(Desc + "btn_buy");
		Press(Shop + "ui_confirmar_compra/btn_yes");
		Assert.Equal(20, SaveLoadData.loadInt("gold"));
		Assert.Equal(5, SaveLoadData.loadInt("missiles"));
		Assert.Equal(1, SaveLoadData.loadInt("weapon_5_unlocked"));

		Press(Shop + "btn_back");
		Press(Shop + "ui_select_category/btn_consumables");
		Press(Desc + "btn_buy");
		Assert.Equal("Do you want to buy 5 items of Spankys?", Shown(Shop + "ui_confirmar_compra/question"));
		Press(Shop + "ui_confirmar_compra/btn_yes");
		// A pack adds 5 items for 500 money, so 600 becomes 100.
		Assert.Equal(5, SaveLoadData.loadInt("spankys"));
		Assert.Equal("5", Shown(Desc + "consumables/actual_value"));
		Assert.Equal(100, SaveLoadData.loadInt("money"));

		// Not enough money for another pack: the store opens on the coin packs.
		Press(Desc + "btn_buy");
		Press(Shop + "ui_confirmar_compra/btn_yes");
		// The failed purchase adds nothing, and the store shows only the coin packs, matching the
		// currency that ran short.
		Assert.Equal(5, SaveLoadData.loadInt("spankys"));
		Assert.True(Showing(Store + "coins"));
		Assert.False(Showing(Store + "gold"));
		Press(Store + "btn_close");
		Assert.False(Showing(Store));
		Assert.False(DeadHunter.is_ui_window_opened);

		Press(Shop + "btn_back");
		Press(Shop + "btn_back");
		// Leaving the shop after these purchases sets note_10_unlocked.
		Assert.Equal(1, PlayerPrefs.GetInt("note_10_unlocked"));
	}

	[Fact]
	public void WithoutEnoughGoldTheStoreOpensOnTheGoldPacks() {
		// 59 gold is one short of product 7's price of 60. After the 20-gold pack the balance is
		// 79, and buying leaves 19.
		SaveLoadData.saveInt("gold", 59);
		DeadHunter.shop_show_id_weapon = 7;
		Open("btn_shop");
		Press(Desc + "btn_buy");
		Press(Shop + "ui_confirmar_compra/btn_yes");
		Assert.True(Showing(Store + "gold"));
		Assert.False(Showing(Store + "coins"));
		Assert.Equal(0, SaveLoadData.loadInt("weapon_7_unlocked"));

		// Lets the next store purchase succeed; the gold_1 pack adds 20 gold.
		InAppBilling.payNextPurchase();
		Press(Store + "gold/gold_1/btn_buy");
		Assert.Equal(79, SaveLoadData.loadInt("gold"));
		// The two Backs close the purchase message and then the store, leaving the shop scene
		// loaded.
		Back();
		Back();
		Assert.False(Showing(Store));
		Assert.Equal("tienda", Application.loadedLevelName);
		Press(Desc + "btn_buy");
		Press(Shop + "ui_confirmar_compra/btn_yes");
		Assert.Equal(1, SaveLoadData.loadInt("weapon_7_unlocked"));
		Assert.Equal(19, SaveLoadData.loadInt("gold"));
	}

	/// <summary>
	/// Current time in ConvertTime seconds, the unit the upgrade timestamps are saved in; callers
	/// cast it to int.
	/// </summary>
	static long Now() { return ConvertTime.convert_seconds(DateTime.Now); }
	/// <summary>
	/// A bar box is lit when its renderer is enabled. Unlit boxes stay active, so Find still
	/// reaches them.
	/// </summary>
	static bool Lit(string stat, string box) {
		return GameObject.Find(Improve + stat + "/bar/" + box).GetComponent<Renderer>().enabled;
	}

	string[] MetricsLines() { return File.ReadAllLines(Path.Combine(dataPath, Metricas.myfilename)); }
	/// <summary>
	/// The time_left text parses as a TimeSpan; for example, "00:00:59" gives 59 seconds.
	/// </summary>
	static double TimeLeft(string stat) { return TimeSpan.Parse(Shown(Improve + stat + "/wait/time_left")).TotalSeconds; }

	[Fact]
	public void ImproveShowsTheSelectedWeaponsStatsBarsAndPrices() {
		LoadMission.mission_recomended_power = 30;
		Open("btn_improve");
		Assert.Equal("Hunter Rifle", Shown(Improve + "weapon_name"));
		string[] texts = { "power_value", "maxzoom_value", "stability_value", "capacity_value",
			"max_power_value", "max_zoom_value", "max_stability_value", "max_capacity_value" };
		Assert.Equal(new[] { "20", "10.0x", "60%", "5", "40", "14.0x", "76%", "9" },
			Array.ConvertAll(texts, n => Shown(Improve + n)));
		// The first power upgrade costs 100.
		Assert.Equal("100", Shown(Improve + "power/upgrade/btn_upgrade/price"));
		Assert.True(Lit("power", "box0"));
		Assert.False(Lit("power", "box1"));
		Assert.True(Lit("power", "yellow2"));
		Assert.False(Lit("power", "yellow3"));
		Assert.False(Lit("zoom", "yellow0"));
		Assert.False(Showing(Improve + "power/wait"));
	}

	[Fact]
	public void AnUpgradeTakesItsTimeThenCompletesByItself() {
		// 150 pays the 100 upgrade and leaves 50.
		SaveLoadData.saveInt("money", 150);
		Open("btn_improve");
		Press(Improve + "power/upgrade/btn_upgrade");
		Assert.Equal(50, SaveLoadData.loadInt("money"));
		Assert.False(Showing(Improve + "power/upgrade"));
		// While the upgrade waits, finishing it now costs 2 gold and about a minute remains. The
		// shown power stays 20 until the upgrade completes.
		Assert.Equal("2", Shown(Improve + "power/wait/btn_now/gold_price"));
		Assert.InRange(TimeLeft("power"), 58, 60);
		Assert.Equal("20", Shown(Improve + "power_value"));
		Assert.Contains("arma;Hunter Rifle;mejora;power;nivel;1;coste;100", MetricsLines());
		// The notification id is the weapon name followed directly by the stat name.
		Assert.Equal(new[] { "Hunter Riflepower" }, DeadHunter.notif_id);

		// Moving the due timestamp to now lets the next frames' check complete the upgrade without
		// waiting the minute. Power goes to 25, the next level costs 200, and the notification is
		// cleared.
		SaveLoadData.saveInt("future_weapon_0_power_timestamp", (int)Now());
		EngineHost.Frames(2, 1f / 30);
		Assert.Equal(1, SaveLoadData.loadInt("status_weapon_0_power"));
		Assert.False(SaveLoadData.exist("future_weapon_0_power_futurestatus"));
		Assert.Equal("25", Shown(Improve + "power_value"));
		Assert.True(Lit("power", "box1"));
		Assert.Equal("200", Shown(Improve + "power/upgrade/btn_upgrade/price"));
		Assert.False(Showing(Improve + "power/wait"));
		Assert.Empty(DeadHunter.notif_id);
		Assert.True(Showing("CheckUpgradeWeapons/ui_upgrade_done"));

		// The first Back closes only the done window. The second returns to the menu, whose weapon
		// panel shows the upgraded 25.
		Back();
		Assert.False(Showing("CheckUpgradeWeapons/ui_upgrade_done"));
		Assert.Equal("improveweapon", Application.loadedLevelName);
		Back();
		Assert.Equal("main", Application.loadedLevelName);
		Assert.Equal("25", Shown("power_value"));
	}

	[Fact]
	public void GoldFinishesAnUpgradeAtOnceAndLackingMoneyOpensTheStore() {
		// 100 money pays the stability upgrade. Finishing it takes 2 of the 3 gold, and stability
		// goes from 60% to 64%.
		SaveLoadData.saveInt("money", 100);
		SaveLoadData.saveInt("gold", 3);
		Open("btn_improve");
		Press(Improve + "stability/upgrade/btn_upgrade");
		Press(Improve + "stability/wait/btn_now");
		Assert.Equal(1, SaveLoadData.loadInt("gold"));
		Assert.Equal(1, SaveLoadData.loadInt("status_weapon_0_stability"));
		Assert.Equal("64%", Shown(Improve + "stability_value"));
		Assert.True(Showing(Improve + "stability/upgrade"));
		Assert.Equal("2", FlurryAndroid.events.Find(e => e.name == "ArmaMejoradaConOro").parameters["orogastado"]);
		Press("CheckUpgradeWeapons/ui_upgrade_done/btn_close");
		Assert.False(DeadHunter.is_ui_window_opened);

		// With 0 money left the next level cannot be paid, so the store opens on coins and no
		// upgrade timer is written.
		Press(Improve + "stability/upgrade/btn_upgrade");
		Assert.True(Showing(Store + "coins"));
		Assert.False(SaveLoadData.exist("future_weapon_0_stability_futurestatus"));
		Assert.Equal(0, SaveLoadData.loadInt("money"));
	}

	[Fact]
	public void UpgradesDueWhileTheGameWasClosedCompleteOnOpeningAndTheTopLevelHidesItsButton() {
		// Power sits at level 3 with level 4 due ten seconds ago, so it completes on opening. That
		// gives 40, the maximum, lights box4 and hides the upgrade button. Zoom is due in an hour
		// and stays waiting.
		SaveLoadData.saveInt("status_weapon_0_power", 3);
		SaveLoadData.saveInt("future_weapon_0_power_futurestatus", 4);
		SaveLoadData.saveInt("future_weapon_0_power_timestamp", (int)Now() - 10);
		SaveLoadData.saveInt("future_weapon_0_zoom_futurestatus", 1);
		SaveLoadData.saveInt("future_weapon_0_zoom_timestamp", (int)Now() + 3600);
		Open("btn_improve");
		Assert.Equal("40", Shown(Improve + "power_value"));
		Assert.True(Lit("power", "box4"));
		Assert.False(Showing(Improve + "power/upgrade/btn_upgrade"));
		Assert.False(Showing(Improve + "power/wait"));
		Assert.True(Showing(Improve + "zoom/wait"));
		Assert.InRange(TimeLeft("zoom"), 3590, 3600);

		// Finishing it at once needs 2 gold: without them the store opens on the gold packs.
		Press(Improve + "zoom/wait/btn_now");
		Assert.True(Showing(Store + "gold"));
		Assert.Equal(0, SaveLoadData.loadInt("status_weapon_0_zoom"));
		Assert.True(Showing(Improve + "zoom/wait"));
	}

	[Fact]
	public void AnUpgradeDoneWhileTheGameWasClosedIsAppliedOnTheMenu() {
		SaveLoadData.saveInt("money", 150);
		Open("btn_improve");
		Press(Improve + "power/upgrade/btn_upgrade");
		EngineHost.Reset(); // the game closed: its scenes and loaded weapons go, the save stays
		// Clearing the loaded weapons and their flag makes the menu read them again from the save.
		Weapon.id_arma.Clear();
		Weapon.weapons_loaded = false;
		MainScene.Register();
		// The due time is one second in the past, so the menu's check completes the upgrade on
		// load and shows the done window.
		SaveLoadData.saveInt("future_weapon_0_power_timestamp", (int)Now() - 1, true);
		Application.LoadLevel("main");
		EngineHost.Frames(5, 1f / 30);
		Assert.Equal("25", Shown("power_value"));
		Assert.True(Showing("CheckUpgradeWeapons/ui_upgrade_done"));
		Back();
		Assert.False(Showing("CheckUpgradeWeapons/ui_upgrade_done"));
		// Completing the upgrade this way raises no Android alert.
		Assert.Null(EtceteraAndroid.alert);
	}

	[Fact]
	public void StoreListsItsProductsAndAddsOnlyWhatIsPaid() {
		SaveLoadData.saveInt("money", 50);
		Open("btn_improve");
		Press(Improve + "power/upgrade/btn_upgrade");
		Assert.Equal("Pile of coins", Shown(Store + "coins/coins_1/title"));
		Assert.Equal("$0.99", Shown(Store + "coins/coins_1/btn_buy/price"));
		Assert.Equal("3000", Shown(Store + "coins/coins_2/amount"));
		Assert.True(Showing(Store + "coins/coins_2/money_icon"));
		Assert.True(Showing(Store + "coins/coins_2/pack_icon2"));
		Assert.False(Showing(Store + "ui_purchasing_process"));

		// Without payNextPurchase the purchase fails. The failure message shows, and the money,
		// the paying-user value and the logged events stay unchanged.
		Press(Store + "coins/coins_2/btn_buy");
		Assert.Equal("The purchase was not completed", Shown(Store + "ui_purchasing_process/message"));
		Back();
		Assert.False(Showing(Store + "ui_purchasing_process"));
		Assert.True(Showing(Store + "coins"));
		Assert.Equal(50, SaveLoadData.loadInt("money"));
		Assert.Equal(0, SaveLoadData.loadInt("usuarioPago"));
		Assert.Null(FlurryAndroid.events.Find(e => e.name == "compraIAP"));

		InAppBilling.payNextPurchase();
		Press(Store + "coins/coins_2/btn_buy");
		// Forty frames let the purchase finish. coins_2 adds 3000, so 50 becomes 3050. The
		// purchase also sets usuarioPago, counts transaction 1 and stores the product id under
		// transaction_1.
		EngineHost.Frames(40, 1f / 30);
		Assert.Equal("Thank you for your purchase!", Shown(Store + "ui_purchasing_process/message"));
		Assert.Equal(3050, SaveLoadData.loadInt("money"));
		Assert.Equal("3050", Shown("UIUpperMenu(Clone)/money"));
		Assert.Equal(1, SaveLoadData.loadInt("usuarioPago"));
		Assert.Equal(1, SaveLoadData.loadInt("transactions"));
		Assert.Equal("coins_2", SaveLoadData.loadString("transaction_1", ""));
		FlurryAndroid.LoggedEvent logged = FlurryAndroid.events.Find(e => e.name == "compraIAP");
		Assert.Equal("coins_2", logged.parameters["identificador"]);
		Assert.Equal("Yes", logged.parameters["usuarioPago"]);

		Press(Store + "ui_purchasing_process/btn_ok");
		Back();
		Assert.False(Showing(Store));
		Assert.False(DeadHunter.is_ui_window_opened);
		// With the store closed, the 100 upgrade can now be paid: 3050 becomes 2950.
		Press(Improve + "power/upgrade/btn_upgrade");
		Assert.Equal(2950, SaveLoadData.loadInt("money"));
	}
}
