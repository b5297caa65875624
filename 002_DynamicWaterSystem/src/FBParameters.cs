using UnityEngine;
using System;
using System.Collections.Generic;

public static class FBParameters {
	public static string email;
	public static string fbAppID;
	public static string fbtoken;
	public static string gift_keyword;
	public static int leaderboardCount;
	public static int leaderboardTotal;
	public static List<string> notification_friendid = new List<string>();
	public static List<string> notification_fromid = new List<string>();
	public static List<string> notification_id = new List<string>();
	public static List<string> notification_type = new List<string>();
	public static int notifications_counter;
	public static string requestgift_keyword;
	public static void reset_values() { throw new NotImplementedException("Facebook and Google Play"); }
	public static void sample_friends() { throw new NotImplementedException("Facebook and Google Play"); }
	public static void sample_notifications() { throw new NotImplementedException("Facebook and Google Play"); }
	public static string userId;
	public static List<string> userListIDs = new List<string>();
	public static List<string> userListNames = new List<string>();
	public static List<double> userListScores = new List<double>();
	public static string userName;
}
