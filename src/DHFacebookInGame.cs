/*
 * Shows an in-game Facebook prompt that pauses the game, and pays a one-time gold and dog reward
 * the first time a login that reaches the publish step completes. Start sets the message, hides
 * the login and no buttons, saves the current Time.timeScale and freezes time, and close restores
 * it and destroys the object. OnEnable and OnDisable attach and detach the same FacebookManager
 * handlers. When a session opens, the code checks for publish_actions and either requests it or
 * runs the reauthorization handler directly, which records the permission flags, pays the reward
 * once and closes.
 */
using System;
using UnityEngine;

public class DHFacebookInGame : MonoBehaviour
{
	public enum FACEBOOK_STATE
	{
		NONE,
		DISABLE,
		LOGIN,
		GETME,
		GETFRIENDS,
		GETSCORES,
		GETPICTURES,
		SENDLIFE,
		REQUESTLIFE,
		INVITEFRIENDS,
		LIFERECEIVED
	}

	private string _userId;

	private bool _canUserUseFacebookComposer;

	private bool _hasPublishPermission;

	private bool _hasPublishActions;

	private DHFacebookInGame.FACEBOOK_STATE myfbstate;

	private int _bestScore = -1;

	private string _currentId;

	public GameObject btn_login;

	public GameObject btn_no;

	public GameObject bnt_close;

	public tk2dTextMesh mensaje;

	/// <summary>
	/// Time scale captured in Start before pausing and written back by close, so the game resumes
	/// at the speed it had before the prompt.
	/// </summary>
	private float oldtimerscale;

	/// <summary>
	/// Found once in Start and may be null when no AutoFireCS exists in the scene, which is why
	/// every use goes through a Unity null check.
	/// </summary>
	private AutoFireCS myautofire;

	public int bestScore
	{
		get
		{
			return this._bestScore;
		}
	}

	public string currentId
	{
		get
		{
			return this._currentId;
		}
	}

	/// <summary>
	/// Logs the error when one is given, otherwise dumps the result object through Prime31's
	/// logger.
	/// </summary>
	private void completionHandler(string error, object result)
	{
		if (error != null)
		{
			Debug.LogError(error);
		}
		else
		{
			Prime31.Utils.logObject(result);
		}
	}

	private void Start()
	{
		Debug.Log("is session valid?" + FacebookAndroid.isSessionValid());
		this.mensaje.text = LoadLanguage.gettext("REQUEST FREE DOGS TO YOUR FACEBOOK FRIENDS IN THE MAIN MENU");
		this.btn_login.SetActive(false);
		this.btn_no.SetActive(false);
		this.bnt_close.SetActive(true);
		this.mensaje.Commit();
		// The scale must be saved before it is zeroed, or close would restore 0 and leave the game
		// frozen.
		this.oldtimerscale = Time.timeScale;
		Time.timeScale = 0f;
		this.myautofire = (AutoFireCS)UnityEngine.Object.FindObjectOfType(typeof(AutoFireCS));
	}

	private void OnEnable()
	{
		// Each handler added here is removed in OnDisable with an equal delegate, so events stop
		// reaching this object once it is disabled or destroyed.
		FacebookManager.sessionOpenedEvent += new Action(this.OnEventFacebookLogin);
		FacebookManager.loginFailedEvent += new Action<Prime31.P31Error>(this.OnEventFacebookLoginFailed);
		FacebookManager.reauthorizationSucceededEvent += new Action(this.OnEventFacebookReauthorizationSucceeded);
		FacebookManager.reauthorizationFailedEvent += new Action<Prime31.P31Error>(this.OnEventFacebookReauthorizationFailed);
		FacebookManager.graphRequestCompletedEvent += new Action<object>(this.OnEventFacebookGraphRequestSucceeded);
		FacebookManager.dialogCompletedWithUrlEvent += new Action<string>(this.dialogCompletedEvent);
		FacebookManager.dialogFailedEvent += new Action<Prime31.P31Error>(this.dialogFailedEvent);
	}

	private void OnDisable()
	{
		FacebookManager.sessionOpenedEvent -= new Action(this.OnEventFacebookLogin);
		FacebookManager.loginFailedEvent -= new Action<Prime31.P31Error>(this.OnEventFacebookLoginFailed);
		FacebookManager.reauthorizationSucceededEvent -= new Action(this.OnEventFacebookReauthorizationSucceeded);
		FacebookManager.reauthorizationFailedEvent -= new Action<Prime31.P31Error>(this.OnEventFacebookReauthorizationFailed);
		FacebookManager.graphRequestCompletedEvent -= new Action<object>(this.OnEventFacebookGraphRequestSucceeded);
		FacebookManager.dialogCompletedWithUrlEvent -= new Action<string>(this.dialogCompletedEvent);
		FacebookManager.dialogFailedEvent -= new Action<Prime31.P31Error>(this.dialogFailedEvent);
		Debug.Log("OnDisable.FAcebook");
		// Also cancels any Invoke calls still pending on this behaviour.
		base.CancelInvoke();
	}

	/// <summary>
	/// Closes the prompt when there is no network. Otherwise it initialises Facebook and, only if
	/// no valid session exists, asks for read permissions; the result arrives through
	/// sessionOpenedEvent or loginFailedEvent.
	/// </summary>
	private void FacebookInit()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			FacebookAndroid.init(true);
			if (!FacebookAndroid.isSessionValid())
			{
				string[] permissions = new string[]
				{
					"user_games_activity",
					"friends_games_activity",
					"email"
				};
				FacebookAndroid.loginWithReadPermissions(permissions);
			}
		}
		else
		{
			this.close();
		}
	}

	private void Update()
	{
	}

	private void NoConnection()
	{
	}

	private void OnEventFacebookLogin()
	{
		Debug.Log("Successfully logged in to Facebook");
		// Publish rights need a second authorization after the read login. When publish_actions is
		// missing, it is requested for the friends audience and the answer comes back through the
		// reauthorization events; when it is already present, the success path runs at once.
		this._hasPublishPermission = FacebookAndroid.getSessionPermissions().Contains("publish_stream");
		this._hasPublishActions = FacebookAndroid.getSessionPermissions().Contains("publish_actions");
		if (!this._hasPublishActions)
		{
			string[] permissions = new string[]
			{
				"publish_actions",
				"publish_stream"
			};
			FacebookAndroid.reauthorizeWithPublishPermissions(permissions, FacebookSessionDefaultAudience.Friends);
		}
		else
		{
			this.OnEventFacebookReauthorizationSucceeded();
		}
	}

	private void OnEventFacebookLoginFailed(Prime31.P31Error error)
	{
		Debug.Log("Facebook login failed: " + error);
	}

	private void OnEventFacebookReauthorizationSucceeded()
	{
		this._hasPublishPermission = FacebookAndroid.getSessionPermissions().Contains("publish_stream");
		this._hasPublishActions = FacebookAndroid.getSessionPermissions().Contains("publish_actions");
		if (this._hasPublishActions)
		{
			PlayerPrefs.SetInt("fb_publish", 1);
		}
		// The fblogged flag limits the reward and the close to the first successful authorization;
		// later calls only refresh the permission flags and log. fbinitialgold is a second
		// persisted guard around the payout itself.
		if (PlayerPrefs.GetInt("fblogged") == 0)
		{
			PlayerPrefs.SetInt("fblogged", 1);
			if (SaveLoadData.loadInt("fbinitialgold", 0) == 0)
			{
				SaveLoadData.saveInt("fbinitialgold", 1, false);
				// Example: with 100 gold stored and gold_for_login_facebook at 50, 150 is saved;
				// dogs_received grows the same way by dogs_for_login_facebook.
				int gold = SaveLoadData.loadInt("gold", 0);
				gold += DeadHunter.gold_for_login_facebook;
				SaveLoadData.saveInt("gold", gold, false);
				int dogs_received = SaveLoadData.loadInt("dogs_received", 0);
				dogs_received += DeadHunter.dogs_for_login_facebook;
				SaveLoadData.saveInt("dogs_received", dogs_received, false);
				if (this.myautofire)
				{
					this.myautofire.add_dogs_from_fb();
				}
			}
			if (this.myautofire)
			{
				this.myautofire.login_to_fb_opened = false;
			}
			this.close();
		}
		Debug.Log("Facebook reautorizacion con exito");
	}

	private void OnEventFacebookReauthorizationFailed(Prime31.P31Error error)
	{
		Debug.Log("Facebook reauth failed: " + error);
	}

	private void OnEventFacebookGraphRequestSucceeded(object obj)
	{
		Debug.Log("OnEventFacebookGraphRequestSucceeded");
	}

	private void dialogCompletedEvent(string url)
	{
		Debug.Log("dialogCompletedEvent" + url);
	}

	private void dialogFailedEvent(Prime31.P31Error error)
	{
		Debug.Log("dialogFailedEvent: " + error);
	}

	private void alertButtonClicked(string text)
	{
		Debug.Log("alert button clicked: " + text);
	}

	private void close()
	{
		// Clears AutoFireCS's login_to_fb_opened flag and restores the time scale saved in Start.
		// It then destroys the prompt, and Unity runs OnDisable on destroy, which unsubscribes the
		// events.
		if (this.myautofire)
		{
			this.myautofire.login_to_fb_opened = false;
		}
		Time.timeScale = this.oldtimerscale;
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
