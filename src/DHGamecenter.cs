/*
 * Drives the Google Play Games panel: it shows the saved zombie kill count and the player name,
 * signs in, submits the score, unlocks achievements and switches between the sign-in button and
 * the leaderboard and achievement buttons. Start loads the score and defers Starting by 0.1 s.
 * Starting authenticates once per process, tracked in the static
 * DeadHunter.googleplay_try_connection, unless the persisted goopleplay_NOconnect flag records a
 * failed attempt. Results arrive through GPGManager events subscribed in OnEnable, which update
 * that flag and refresh the name and buttons. When already signed in, Starting reports the score
 * and checks achievements directly.
 */
using System;
using UnityEngine;

public class DHGamecenter : MonoBehaviour
{
	public tk2dTextMesh score_text;

	public tk2dTextMesh name_text;

	public int score;

	private bool isreportscore;

	public GameObject icon_gamecenter;

	public GameObject login_googleplay_obj;

	public tk2dSprite login_googleplay_sprite;

	public GameObject achievement_button;

	public GameObject leaderboard_button;

	public GameObject googleplayservices_obj;

	private string leaderboard_id = "YOUR_GAMECENTER_LEADERBOARD_ID";

	private string nameplayer = string.Empty;

	private void OnEnable()
	{
		GPGManager.authenticationSucceededEvent += new Action<string>(this.authenticationSucceededEvent);
		GPGManager.authenticationFailedEvent += new Action<string>(this.authenticationFailedEvent);
		GPGManager.licenseCheckFailedEvent += new Action(this.licenseCheckFailedEvent);
		GPGManager.unlockAchievementFailedEvent += new Action<string, string>(this.unlockAchievementFailedEvent);
		GPGManager.unlockAchievementSucceededEvent += new Action<string, bool>(this.unlockAchievementSucceededEvent);
	}

	private void OnDisable()
	{
		GPGManager.authenticationSucceededEvent -= new Action<string>(this.authenticationSucceededEvent);
		GPGManager.authenticationFailedEvent -= new Action<string>(this.authenticationFailedEvent);
		GPGManager.licenseCheckFailedEvent -= new Action(this.licenseCheckFailedEvent);
		GPGManager.unlockAchievementFailedEvent -= new Action<string, string>(this.unlockAchievementFailedEvent);
		GPGManager.unlockAchievementSucceededEvent -= new Action<string, bool>(this.unlockAchievementSucceededEvent);
	}

	/// <summary>
	/// Marks the attempt as made and clears the persisted failure flag, so later Starting calls
	/// take the signed-in path. Then shows the player's name and the signed-in buttons.
	/// </summary>
	private void authenticationSucceededEvent(string param)
	{
		Debug.Log("authenticationSucceededEvent: " + param);
		DeadHunter.googleplay_try_connection = true;
		PlayerPrefs.SetInt("goopleplay_NOconnect", 0);
		this.getPlayerInfo();
		this.ui_check_google_connection();
	}

	/// <summary>
	/// Storing 1 makes later Starting calls skip both authentication and score reporting, even
	/// across runs, until a manual sign-in through ConnectGoogle succeeds and clears it.
	/// </summary>
	private void authenticationFailedEvent(string error)
	{
		Debug.Log("authenticationFailedEvent: " + error);
		DeadHunter.googleplay_try_connection = true;
		PlayerPrefs.SetInt("goopleplay_NOconnect", 1);
		this.ui_check_google_connection();
	}

	private void licenseCheckFailedEvent()
	{
		Debug.Log("licenseCheckFailedEvent");
	}

	private void unlockAchievementFailedEvent(string achievementId, string error)
	{
		Debug.Log(string.Concat(new string[]
		{
			"unlockAchievementFailedEvent. achievementId: ",
			achievementId,
			", error: ",
			error
		}));
	}

	private void unlockAchievementSucceededEvent(string achievementId, bool newlyUnlocked)
	{
		Debug.Log(string.Concat(new object[]
		{
			"unlockAchievementSucceededEvent. achievementId: ",
			achievementId,
			", newlyUnlocked: ",
			newlyUnlocked
		}));
	}

	private void Start()
	{
		this.score = SaveLoadData.loadInt("zombies_killed", 0);
		this.score_text.text = this.score + string.Empty;
		this.score_text.Commit();
		// Starting is called through Invoke by its name, so renaming the method silently stops the
		// call.
		base.Invoke("Starting", 0.1f);
	}

	private void Starting()
	{
		if (PlayerPrefs.GetInt("goopleplay_NOconnect", 0) == 0)
		{
			// The static flag is set before authenticate, so only the first Starting in a process
			// launches sign-in; later ones act only when a session is already signed in.
			if (!DeadHunter.googleplay_try_connection)
			{
				PlayGameServices.enableDebugLog(true);
				Debug.Log("PlayGameServices.authenticate");
				DeadHunter.googleplay_try_connection = true;
				PlayGameServices.authenticate();
			}
			else if (PlayGameServices.isSignedIn())
			{
				this.getPlayerInfo();
				this.reportScore();
				this.check_logros();
			}
		}
		this.ui_check_google_connection();
	}

	private void ui_check_google_connection()
	{
		if (PlayGameServices.isSignedIn())
		{
			this.login_googleplay_obj.SetActive(false);
			this.achievement_button.SetActive(true);
			this.leaderboard_button.SetActive(true);
			this.googleplayservices_obj.SetActive(true);
		}
		else
		{
			this.login_googleplay_obj.SetActive(true);
			this.achievement_button.SetActive(false);
			this.leaderboard_button.SetActive(false);
			this.googleplayservices_obj.SetActive(false);
			// Picks the sign-in button sprite by the current language: for a language value X, the
			// sprite named gsignin_X is used.
			int spriteIdByName = this.login_googleplay_sprite.GetSpriteIdByName("gsignin_" + LoadLanguage.language);
			this.login_googleplay_sprite.spriteId = spriteIdByName;
		}
	}

	public void ConnectGoogle()
	{
		PlayGameServices.authenticate();
	}

	/// <summary>
	/// Opens leaderboards when signed in; otherwise only starts authentication, and the player must
	/// tap again once it succeeds.
	/// </summary>
	public void goLeaderboard()
	{
		if (PlayGameServices.isSignedIn())
		{
			PlayGameServices.showLeaderboards();
		}
		else
		{
			PlayGameServices.authenticate();
		}
	}

	/// <summary>
	/// Same pattern as goLeaderboard, for the achievements screen.
	/// </summary>
	public void goAchievement()
	{
		if (PlayGameServices.isSignedIn())
		{
			PlayGameServices.showAchievements();
		}
		else
		{
			PlayGameServices.authenticate();
		}
	}

	public void reportScore()
	{
		// A score above DeadHunter.max_zombies_killed is submitted as 0. The field itself is
		// overwritten, so the check_logros call that follows in Starting also sees 0.
		if (this.score > DeadHunter.max_zombies_killed)
		{
			this.score = 0;
		}
		PlayGameServices.submitScore("YOUR_LEADERBOARD_ID", this.score);
		Debug.Log("report Score: " + this.score + " to GOOGLE PLAY");
	}

	private void check_logros()
	{
		// Each achievement is requested at most once per device, because its logro_N flag in
		// PlayerPrefs is written before the unlock call. The first four follow saved region and
		// extreme-mode progress, and the fifth needs a score of 500 or more.
		if (SaveLoadData.loadInt("region_unlocked_2", 0) == 1 && PlayerPrefs.GetInt("logro_1", 0) != 1)
		{
			PlayerPrefs.SetInt("logro_1", 1);
			PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_1", true);
		}
		if (SaveLoadData.loadInt("region_unlocked_3", 0) == 1 && PlayerPrefs.GetInt("logro_2", 0) != 1)
		{
			PlayerPrefs.SetInt("logro_2", 1);
			PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_2", true);
		}
		if (SaveLoadData.loadInt("region_unlocked_4", 0) == 1 && PlayerPrefs.GetInt("logro_3", 0) != 1)
		{
			PlayerPrefs.SetInt("logro_3", 1);
			PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_3", true);
		}
		if (SaveLoadData.loadInt("mode_extreme", 0) == 1 && PlayerPrefs.GetInt("logro_4", 0) != 1)
		{
			PlayerPrefs.SetInt("logro_4", 1);
			PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_4", true);
		}
		if (this.score >= 500 && PlayerPrefs.GetInt("logro_5", 0) != 1)
		{
			PlayerPrefs.SetInt("logro_5", 1);
			PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_5", true);
		}
	}

	private void logOut()
	{
		PlayGameServices.signOut();
	}

	private void getPlayerInfo()
	{
		// Reads the display name of the signed-in local player; it is called only on paths that
		// follow a successful sign-in or a signed-in check.
		this.name_text.text = PlayGameServices.getLocalPlayerInfo().name;
		this.name_text.Commit();
	}
}
