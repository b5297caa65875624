// Stand-in for the Prime31 Google Play Game Services plug-in, a sign-in service: it signs in one local
// player on this device (unless the host makes the sign-in fail), keeps the scores submitted and the
// achievements unlocked, and records which of its boards the game asked to show. Nothing is sent anywhere.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class PlayGameServices {
	// Stand-in only: the local player's name; whether signing in fails (set by the host); the last
	// score submitted to each leaderboard; each achievement unlock asked, in order; the boards shown.
	public static string playerName = "Alex";
	public static bool signInFails;
	public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
	public static readonly List<string> achievements = new List<string>();
	public static readonly List<string> shown = new List<string>();
	static bool signedIn;

	public static void enableDebugLog(bool shouldEnable) { }

	public static void authenticate() {
		signedIn = !signInFails;
		if (signedIn) GPGManager.AuthenticationSucceeded(playerName);
		else GPGManager.AuthenticationFailed("SIGN_IN_FAILED");
	}

	public static bool isSignedIn() { return signedIn; }
	public static void signOut() { signedIn = false; }
	public static void showLeaderboards() { shown.Add("leaderboards"); }
	public static void showAchievements() { shown.Add("achievements"); }
	public static void submitScore(string leaderboardId, long score) { scores[leaderboardId] = score; }

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification) {
		bool newlyUnlocked = !achievements.Contains(achievementId);
		achievements.Add(achievementId);
		GPGManager.UnlockAchievementSucceeded(achievementId, newlyUnlocked);
	}

	public static GPGPlayerInfo getLocalPlayerInfo() { return signedIn ? new GPGPlayerInfo { name = playerName } : null; }

	// Stand-in only: a device never signed in, with nothing kept and no listeners.
	public static void Reset() {
		signedIn = false;
		signInFails = false;
		playerName = "Alex";
		scores.Clear();
		achievements.Clear();
		shown.Clear();
		GPGManager.Reset();
	}
}
public static class GPGManager {
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action licenseCheckFailedEvent;
	public static event Action<string, string> unlockAchievementFailedEvent;
	public static event Action<string, bool> unlockAchievementSucceededEvent;

	internal static void AuthenticationSucceeded(string id) {
		if (authenticationSucceededEvent != null) authenticationSucceededEvent(id);
	}

	internal static void AuthenticationFailed(string error) {
		if (authenticationFailedEvent != null) authenticationFailedEvent(error);
	}

	internal static void UnlockAchievementSucceeded(string id, bool newlyUnlocked) {
		if (unlockAchievementSucceededEvent != null) unlockAchievementSucceededEvent(id, newlyUnlocked);
	}

	internal static void Reset() {
		authenticationSucceededEvent = null; authenticationFailedEvent = null; licenseCheckFailedEvent = null;
		unlockAchievementFailedEvent = null; unlockAchievementSucceededEvent = null;
	}
}
public class GPGPlayerInfo {
	public string name;
}
