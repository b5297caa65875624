/*
 * Drives the main menu's Facebook and Google Play panels through their buttons, then checks both
 * the texts shown and what reached the services: scores, app requests, dialogs and saved rewards.
 * StartMenu loads the main scene afresh, runs 40 frames and looks up DHFacebook again, because
 * each load builds a new menu. A DHFacebook reference kept across a StartMenu is stale, and the
 * tests look it up again. Friends and requests must be added to the service before StartMenu,
 * since the menu reads them while loading, and LogIn builds on StartMenu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Facebook and Google Play on the main menu as the start builds it, against the sign-in stand-ins: the
// local user is "Alex Local" (id 100001); the tests put friends, scores and app requests into the service.
public class FacebookTests : GameTest {
	/// <summary>
	/// Replaced after every scene load, by StartMenu or directly after a logout.
	/// </summary>
	DHFacebook fb;

	public FacebookTests() { MainScene.Register(); }

	static Prime31.Facebook Service { get { return Prime31.Facebook.instance; } }

	void StartMenu() {
		// Saves today's day number (seconds since the converter's start divided by 86400, so
		// 172800 s is day 2) as the last reward day, so no daily reward is due on this start.
		EncryptedPlayerPrefs.SetInt("last_reward_day", (int)(ConvertTime.convert_seconds(DateTime.Now.Date) / 86400));
		Application.LoadLevel("main");
		EngineHost.Frames(40, 1f / 30);
		fb = UnityEngine.Object.FindObjectOfType<DHFacebook>();
	}

	// Logs in from the login panel and takes the new friends' reward when it is offered.
	void LogIn() {
		StartMenu();
		// The new-friends panel appears only when there are friends not yet rewarded. The list
		// stays hidden until it is accepted, so LogIn accepts it whenever it shows.
		Press(fb.ui_container_login, "btn_login");
		EngineHost.Frames(40, 1f / 30);
		if (fb.ui_panel_newfriends.activeSelf) Press(fb.ui_panel_newfriends, "btn_accept");
	}

	/// <summary>
	/// Path is relative to a panel, unlike GameTest's GameObject.Find helpers of the same names.
	/// </summary>
	static void Press(GameObject parent, string path) { parent.transform.Find(path).GetComponent<tk2dUIItem>().Press(); }
	static string Shown(GameObject parent, string path) {
		return parent.transform.Find(path).GetComponent<tk2dTextMesh>().shownText;
	}
	/// <summary>
	/// Rows in the order the leaderboard shows them, the local user's row included.
	/// </summary>
	GameObject Row(int i) { return fb.players_obj[i]; }
	void Select(int row) { Row(row).GetComponent<tk2dUIItem>().Press(); }
	static string Counter(string name) { return GameObject.Find(name).GetComponent<tk2dTextMesh>().shownText; }

	static KeyValuePair<string, Dictionary<string, string>> LastDialog() {
		// Key is the dialog kind, value its parameters such as to, data and filters.
		return FacebookAndroid.dialogs[FacebookAndroid.dialogs.Count - 1];
	}

	[Fact]
	public void FirstLoginGrantsGoldAndDogsOnceAndShowsTheLeaderboard() {
		// The saved kill count is what login reports as the user's score (120).
		SaveLoadData.saveInt("zombies_killed", 120);
		Service.addFriend("2", "Maria Lopez", 300);
		Service.addFriend("3", "John Smith", 50);
		StartMenu();
		Assert.True(fb.ui_container_login.activeSelf);
		// Before login the panel advertises the login reward of 10 gold and 3 dogs.
		Assert.Equal("+10", Shown(fb.ui_container_login, "reward/gold_reward"));
		Assert.Equal("+3", Shown(fb.ui_container_login, "reward/dogs_reward"));

		LogIn();
		Assert.Equal("10", Counter("gold"));
		Assert.Equal("3", Counter("dogs/dogs_value"));
		// The score is stored under the local user's id.
		Assert.Equal(120, Service.scores["100001"]);
		Assert.True(fb.ui_container_players.activeSelf);
		Assert.False(fb.ui_container_login.activeSelf);
		// Rows sorted by score, highest first: 300, 120, 50. Friends show by first name, the local
		// user carries a YOU marker, and only friends' rows show the plus button.
		string[,] rows = { { "1", "Maria", "300" }, { "2", "Alex < YOU", "120" }, { "3", "John", "50" } };
		for (int i = 0; i < 3; i++) {
			Assert.Equal(rows[i, 0], Shown(Row(i), "pos"));
			Assert.Equal(rows[i, 1], Shown(Row(i), "name"));
			Assert.Equal(rows[i, 2], Shown(Row(i), "score"));
			Assert.Equal(i != 1, Row(i).transform.Find("plus").gameObject.activeSelf);
		}
		// Content length is 11 per row plus 25, so three rows give 3 × 11 + 25 = 58.
		Assert.Equal(3 * 11 + 25, fb.scrollableArea.ContentLength);

		Application.internetReachability = NetworkReachability.NotReachable;
		StartMenu();
		// Without a connection the start shows only the no-connection panel, not the list.
		Assert.True(fb.ui_container_login_noconection.activeSelf);
		Assert.False(fb.ui_container_players.activeSelf);

		// Back online the session logs in by itself; the reward is not paid again, even after a logout.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		StartMenu();
		Assert.Equal(3, fb.players_obj.Count);
		// Logout clears the session, the user id and the friend ids. The login panel returns
		// without its gold line because that reward was already taken.
		Press(fb.ui_container_players, "btn_logout");
		EngineHost.Frames(40, 1f / 30);
		fb = UnityEngine.Object.FindObjectOfType<DHFacebook>();
		Assert.False(FacebookAndroid.isSessionValid());
		Assert.Equal(string.Empty, FBParameters.userId);
		Assert.Empty(FBParameters.userListIDs);
		Assert.True(fb.ui_container_login.activeSelf);
		Assert.False(fb.ui_container_login_gold.activeSelf);
		LogIn();
		// Still 10 gold and 3 dogs after logging in again: the reward was paid once only.
		Assert.Equal(10, SaveLoadData.loadInt("gold"));
		Assert.Equal(3, SaveLoadData.loadInt("dogs_received"));
		Assert.True(fb.ui_container_players.activeSelf);
	}

	[Fact]
	public void NewFriendsRewardIsCappedAndPaidOnce() {
		// With the cap at 2, the panel offers +150 for three new friends (3 × 50) but pays only 2
		// × 50 = 100 money.
		DeadHunter.max_friends_rewards = 2;
		for (int i = 2; i <= 4; i++) Service.addFriend(i.ToString(), "Friend " + i, i);
		StartMenu();
		Press(fb.ui_container_login, "btn_login");
		Assert.True(fb.ui_panel_newfriends.activeSelf);
		// The list stays hidden while the reward panel waits to be accepted.
		Assert.False(fb.ui_container_players.activeSelf);
		Assert.Equal("+150", Shown(fb.ui_panel_newfriends, "reward_value"));
		Press(fb.ui_panel_newfriends, "btn_accept");
		EngineHost.Frames(40, 1f / 30);
		Assert.Equal(100, SaveLoadData.loadInt("money"));
		Assert.Equal("100", Counter("money"));
		Assert.Equal(4, fb.players_obj.Count);

		// No new friends: the list shows at once.
		StartMenu();
		Assert.False(fb.ui_panel_newfriends.activeSelf);
		Assert.True(fb.ui_container_players.activeSelf);
		// With no new friends the invite row offers +50 per friend.
		Assert.Equal("+50", Shown(fb.more_friends_template, "reward_value"));

		// One more friend later brings a +50 offer, and accepting it takes money from 100 to 150.
		Service.addFriend("5", "Friend 5", 5);
		StartMenu();
		Assert.Equal("+50", Shown(fb.ui_panel_newfriends, "reward_value"));
		Press(fb.ui_panel_newfriends, "btn_accept");
		Assert.Equal(150, SaveLoadData.loadInt("money"));
	}

	[Fact]
	public void SendingAndAskingForDogsWaitTheirIntervals() {
		SaveLoadData.saveInt("zombies_killed", 120);
		Service.addFriend("2", "Maria Lopez", 300);
		Service.addFriend("3", "John Smith", 50);
		LogIn();
		// Row 0 is the top friend by score (id 2); their panel shows the send and request buttons
		// with their plain labels.
		Select(0);
		Assert.True(fb.ui_panel.activeSelf);
		Assert.True(fb.ui_panel_standard.activeSelf);
		Assert.Equal("send dog", Shown(fb.ui_panel_standard, "btn_send_dog/text"));
		Assert.Equal("REQUEST DOG", Shown(fb.ui_panel_standard, "btn_request_dog/text"));

		// Sending opens a request dialog to id 2 carrying the gift keyword, closes the panel and
		// starts a 24-hour wait shown as hh:mm:ss.
		Press(fb.ui_panel_standard, "btn_send_dog");
		Assert.Equal("2", LastDialog().Value["to"]);
		Assert.Equal(FBParameters.gift_keyword, LastDialog().Value["data"]);
		Assert.False(fb.ui_panel.activeSelf);
		Assert.Equal("wait 23:59:59 for send dog to friend", Shown(fb.ui_panel_standard, "btn_send_dog/text"));
		Assert.Equal(37, fb.btn_send_dog1.spriteId);
		// 35 frames of 0.1 s is 3.5 s, so the label moves from 23:59:59 to 23:59:56.
		EngineHost.Frames(35, 0.1f);
		Assert.Equal("wait 23:59:56 for send dog to friend", Shown(fb.ui_panel_standard, "btn_send_dog/text"));

		// The cooldown holds for every friend; asking is kept per friend.
		Select(2);
		// Sending to another friend during the wait opens no dialog: the count stays at one.
		Press(fb.ui_panel_standard, "btn_send_dog");
		Assert.Single(FacebookAndroid.dialogs);
		Press(fb.ui_panel_standard, "btn_request_dog");
		Assert.Equal("3", LastDialog().Value["to"]);
		Assert.Equal(FBParameters.requestgift_keyword, LastDialog().Value["data"]);
		// Selecting the row again shows the panel with the request button now counting its own
		// wait.
		Select(2);
		Select(2);
		Assert.StartsWith("wait 23:59:5", Shown(fb.ui_panel_standard, "btn_request_dog/text"));
		// Asking the same friend again during that wait opens nothing: the count stays at 2.
		Press(fb.ui_panel_standard, "btn_request_dog");
		Assert.Equal(2, FacebookAndroid.dialogs.Count);
		Select(0);
		// Row 0 has not been asked yet, so its request still opens a dialog to id 2.
		Press(fb.ui_panel_standard, "btn_request_dog");
		Assert.Equal("2", LastDialog().Value["to"]);
	}

	[Fact]
	public void ReceivedDogsAreCollectedUpToTheCapAndAnsweredRequestsDeleted() {
		SaveLoadData.saveInt("zombies_killed", 120);
		Service.addFriend("2", "Maria Lopez", 300);
		Service.addFriend("3", "John Smith", 50);
		// Seven gifts (four from id 2, three from id 3), one dog request from id 3, one request of
		// another kind and one gift from an id that is not a friend.
		for (int i = 0; i < 7; i++) Service.addAppRequest(i < 4 ? "2" : "3", FBParameters.gift_keyword);
		string asked = Service.addAppRequest("3", FBParameters.requestgift_keyword);
		string unknown = Service.addAppRequest("2", "install");
		string stranger = Service.addAppRequest("9", FBParameters.gift_keyword);
		LogIn();
		// Gifts show on the user's own row (row 1); the dog request shows on the requester's row
		// (row 2).
		Assert.True(Row(1).transform.Find("bubble_received_dog").gameObject.activeSelf);
		Assert.True(Row(2).transform.Find("bubble_request_dog").gameObject.activeSelf);
		Assert.False(Row(0).transform.Find("bubble_request_dog").gameObject.activeSelf);
		Assert.False(Row(0).transform.Find("bubble_received_dog").gameObject.activeSelf);

		Select(1);
		Assert.True(fb.ui_panel_received_dog.activeSelf);
		// The title names the first sender and counts the other six and the seven dogs.
		Assert.Equal("Maria and 6 friends send you 7 dogs!", Shown(fb.ui_panel_received_dog, "title"));
		Press(fb.ui_panel_received_dog, "btn_get_dogs");
		// Collecting adds 5 to the 3 from login although seven were sent.
		Assert.Equal(3 + 5, SaveLoadData.loadInt("dogs_received"));
		Assert.Equal("8", Counter("dogs/dogs_value"));
		Assert.False(Row(1).transform.Find("bubble_received_dog").gameObject.activeSelf);
		// All seven friends' gifts are deleted from the service, the two beyond 5 included; the
		// request, the other kind and the non-friend's gift remain in order.
		Assert.Equal(new[] { asked, unknown, stranger }, Service.appRequests.ConvertAll(r => (string)r["id"]));

		// Answering a friend's request sends the dog, deletes the request and starts the send cooldown.
		Select(2);
		Assert.True(fb.ui_panel_requested_dog.activeSelf);
		Assert.Equal("John wants a dog", Shown(fb.ui_panel_requested_dog, "title"));
		// Answering sends to id 3, deletes that request from the service, hides its bubble and
		// clears can_send_dogs.
		Press(fb.ui_panel_requested_dog, "btn_send_dog");
		Assert.Equal("3", LastDialog().Value["to"]);
		Assert.Equal(new[] { unknown, stranger }, Service.appRequests.ConvertAll(r => (string)r["id"]));
		Assert.False(Row(2).transform.Find("bubble_request_dog").gameObject.activeSelf);
		Assert.False(fb.can_send_dogs);

		// The invite opens an apprequests dialog filtered to people who do not use the app.
		Press(fb.more_friends_template, "btn_invite");
		Assert.Equal("app_non_users", LastDialog().Value["filters"]);
		Assert.Equal("apprequests", LastDialog().Key);
	}

	[Fact]
	public void OfflineAfterALoginOnlyTheNoConnectionPanelShows() {
		LogIn();
		Application.internetReachability = NetworkReachability.NotReachable;
		StartMenu();
		Assert.True(fb.ui_container_login_noconection.activeSelf);
		Assert.False(fb.ui_container_login.activeSelf);
	}

	[Fact]
	public void SampleModeShowsSampleFriendsAndRequestsWithoutASession() {
		Application.LoadLevel("main");
		fb = UnityEngine.Object.FindObjectOfType<DHFacebook>();
		// The sample flags are set after the load and before any frame runs, without StartMenu's
		// login path.
		fb.sample_friends = true;
		fb.sample_notifications = true;
		EngineHost.Frames(2, 1f / 30);
		Assert.False(fb.ui_container_login.activeSelf);
		// Five sample rows with the player in row 1 and both bubbles shown, yet no session is
		// open.
		Assert.Equal(5, fb.players_obj.Count);
		Assert.Equal("Player < YOU", Shown(Row(1), "name"));
		Assert.True(Row(1).transform.Find("bubble_received_dog").gameObject.activeSelf);
		Assert.True(Row(2).transform.Find("bubble_request_dog").gameObject.activeSelf);
		Assert.False(FacebookAndroid.isSessionValid());
	}

	[Fact]
	public void InGameLoginGrantsItsRewardAndClosesTheUnpausedGame() {
		GameObject popup = FacebookInGamePopup.Build();
		EngineHost.Frames(1, 1f / 30);
		// After one frame the pop-up has paused the game at timeScale 0.
		Assert.Equal(0f, Time.timeScale);
		string message = "REQUEST FREE DOGS TO YOUR FACEBOOK FRIENDS IN THE MAIN MENU";
		Assert.Equal(message, popup.GetComponent<tk2dTextMesh>().shownText);
		Assert.True(popup.transform.Find("btn_close").gameObject.activeSelf);

		// With no session, FacebookInit logs in and pays 10 gold and 3 dogs. It saves fb_publish
		// as 1, destroys the pop-up and restores timeScale 1.
		popup.SendMessage("FacebookInit", SendMessageOptions.RequireReceiver);
		Assert.Equal(10, SaveLoadData.loadInt("gold"));
		Assert.Equal(3, SaveLoadData.loadInt("dogs_received"));
		Assert.Equal(1, PlayerPrefs.GetInt("fb_publish"));
		Assert.False(popup);
		Assert.Equal(1f, Time.timeScale);

		// Logged in already: the pop-up gives nothing and closes only from its button.
		FacebookAndroid.logout();
		popup = FacebookInGamePopup.Build();
		EngineHost.Frames(1, 1f / 30);
		popup.SendMessage("FacebookInit", SendMessageOptions.RequireReceiver);
		Assert.True(popup);
		// Gold is still 10, so this FacebookInit paid nothing again.
		Assert.Equal(10, SaveLoadData.loadInt("gold"));
		popup.transform.Find("btn_close").GetComponent<tk2dUIItem>().Press();
		Assert.False(popup);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void GooglePlaySignsInOnceThenReportsTheScoreAndEachAchievementOnce() {
		SaveLoadData.saveInt("zombies_killed", 600);
		foreach (string key in new[] { "region_unlocked_2", "region_unlocked_3", "region_unlocked_4", "mode_extreme" })
			SaveLoadData.saveInt(key, 1);
		// The first start shows the signed-in player and the score 600, and hides the login
		// button, but no score has been reported yet.
		StartMenu();
		GameObject panel = GameObject.Find("UI/ui_GOOGLEPLAY");
		Assert.Equal("Alex", Shown(panel, "player/name"));
		Assert.Equal("600", Shown(panel, "player/score"));
		Assert.False(panel.transform.Find("btn_login").gameObject.activeSelf);
		Assert.Empty(PlayGameServices.scores);

		// After two more starts the score 600 is reported, and achievements 1 to 5 are listed once
		// each, in that order.
		StartMenu();
		StartMenu();
		Assert.Equal(600, PlayGameServices.scores["YOUR_LEADERBOARD_ID"]);
		string[] unlocked = Array.ConvertAll(new[] { 1, 2, 3, 4, 5 }, i => "YOUR_ACHIEVEMENT_ID_" + i);
		Assert.Equal(unlocked, PlayGameServices.achievements);
		panel = GameObject.Find("UI/ui_GOOGLEPLAY");
		Press(panel, "btn_leaderboard");
		Press(panel, "btn_achievements");
		// Each button records the screen it opened, in the order pressed.
		Assert.Equal(new[] { "leaderboards", "achievements" }, PlayGameServices.shown);
	}

	[Fact]
	public void FailedGooglePlaySignInIsNotRetriedAndAScoreAboveTheCapIsZero() {
		PlayGameServices.signInFails = true;
		StartMenu();
		GameObject panel = GameObject.Find("UI/ui_GOOGLEPLAY");
		// A failed sign-in saves goopleplay_NOconnect as 1 and leaves the login button showing.
		Assert.Equal(1, PlayerPrefs.GetInt("goopleplay_NOconnect"));
		Assert.True(panel.transform.Find("btn_login").gameObject.activeSelf);
		Assert.Equal(0, panel.transform.Find("btn_login").GetComponent<tk2dSprite>().spriteId);

		// Next start of the game: no automatic sign-in; the button signs in.
		DeadHunter.googleplay_try_connection = false;
		PlayGameServices.signInFails = false;
		StartMenu();
		Assert.False(PlayGameServices.isSignedIn());
		panel = GameObject.Find("UI/ui_GOOGLEPLAY");
		Press(panel, "btn_login");
		Assert.Equal(0, PlayerPrefs.GetInt("goopleplay_NOconnect"));
		Assert.False(panel.transform.Find("btn_login").gameObject.activeSelf);

		// One kill over max_zombies_killed: the score reported is 0 and no achievement is
		// unlocked.
		SaveLoadData.saveInt("zombies_killed", DeadHunter.max_zombies_killed + 1);
		StartMenu();
		Assert.Equal(0, PlayGameServices.scores["YOUR_LEADERBOARD_ID"]);
		Assert.Empty(PlayGameServices.achievements);
	}
}
