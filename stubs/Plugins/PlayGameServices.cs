// Stand-in for the Prime31 Google Play Game Services plug-in, a sign-in service.
// Declarations only where a later issue brings the behaviour (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class PlayGameServices {
	public static void enableDebugLog(bool shouldEnable) { throw new NotImplementedException("Facebook and Google Play"); }
	public static void authenticate() { throw new NotImplementedException("Facebook and Google Play"); }
	public static bool isSignedIn() { throw new NotImplementedException("Facebook and Google Play"); }
	public static void signOut() { throw new NotImplementedException("Facebook and Google Play"); }
	public static void showLeaderboards() { throw new NotImplementedException("Facebook and Google Play"); }
	public static void showAchievements() { throw new NotImplementedException("Facebook and Google Play"); }
	public static void submitScore(string leaderboardId, long score) { throw new NotImplementedException("Facebook and Google Play"); }
	public static void unlockAchievement(string achievementId, bool showsCompletionNotification) { throw new NotImplementedException("Facebook and Google Play"); }
	public static GPGPlayerInfo getLocalPlayerInfo() { throw new NotImplementedException("Facebook and Google Play"); }
}
public static class GPGManager {
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action licenseCheckFailedEvent;
	public static event Action<string, string> unlockAchievementFailedEvent;
	public static event Action<string, bool> unlockAchievementSucceededEvent;
}
public class GPGPlayerInfo {
	public string name;
}
