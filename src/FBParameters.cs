using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The Facebook data shared by the Facebook scripts: the logged-in user, the friends' leaderboard (the
/// userList* lists, one index a row, best score first) and the app requests received (the
/// notification_* lists, one index a request). Sample mode fills both without a session.
/// </summary>
public static class FBParameters {
	public static string email = string.Empty;
	public static string fbAppID = "FACEBOOK_APP_ID_PLACEHOLDER";
	public static string fbtoken = string.Empty;
	public static string gift_keyword = "dog";					//data of an app request that sends a dog
	public static int leaderboardCount;
	public static int leaderboardTotal;
	public static List<string> notification_friendid = new List<string>();
	public static List<string> notification_fromid = new List<string>();
	public static List<string> notification_id = new List<string>();
	public static List<string> notification_type = new List<string>();
	public static int notifications_counter;
	public static string requestgift_keyword = "requestdog";	//data of an app request that asks for a dog
	public static string userId = string.Empty;
	public static List<string> userListIDs = new List<string>();
	public static List<string> userListNames = new List<string>();
	public static List<double> userListScores = new List<double>();
	public static string userName = string.Empty;

	// Forgets the user, the leaderboard and the requests (on logout).
	public static void reset_values() {
		email = string.Empty;
		fbtoken = string.Empty;
		userId = string.Empty;
		userName = string.Empty;
		userListIDs = new List<string>();
		userListNames = new List<string>();
		userListScores = new List<double>();
		leaderboardCount = 0;
		leaderboardTotal = 0;
		notification_id = new List<string>();
		notification_type = new List<string>();
		notification_fromid = new List<string>();
		notification_friendid = new List<string>();
		notifications_counter = 0;
	}

	// A sample leaderboard: the player (a sample one when nobody is logged in) among four friends.
	public static void sample_friends() {
		if (userId == string.Empty) {
			userId = "sample0";
			userName = "Player";
		}
		userListIDs = new List<string> { "sample1", userId, "sample2", "sample3", "sample4" };
		userListNames = new List<string> { "Anna", userName, "Ben", "Carla", "David" };
		userListScores = new List<double> { 950, 620, 410, 180, 35 };
		leaderboardTotal = userListIDs.Count;
		leaderboardCount = 0;
	}

	// Sample requests to the player from the sample friends: one sends a dog, another asks for one.
	public static void sample_notifications() {
		notification_id = new List<string> { "sample_request1", "sample_request2" };
		notification_type = new List<string> { gift_keyword, requestgift_keyword };
		notification_fromid = new List<string> { "sample1", "sample2" };
		notification_friendid = new List<string> { userId, userId };
		notifications_counter = notification_id.Count;
	}
}
