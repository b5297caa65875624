/*
 * Runs the game's Facebook flow on Android. When the network is reachable and a stored publish
 * flag allows it, the code logs in with read permissions and asks for publish permissions. It then
 * fetches the token and profile, posts the zombie-kill count as a score, and loads the app
 * leaderboard and pending app requests. Login and dialog results arrive through FacebookManager
 * events, and myfbstate records which dialog was opened so its completion can be routed.
 * Leaderboard rows are held in parallel lists shared with fb_player_info rows, which call back
 * into selected_player. Two Invoke-driven countdowns, keyed on timestamps in EncryptedPlayerPrefs,
 * gate sending a dog and requesting one from a friend.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prime31;

public class DHFacebook : MonoBehaviour
{
		/////Variables necesarias para inciar Facebook
		public bool initOnStart;
		public bool sample_friends;				//si sample friends está activado, este script no funciona, usa las muestras de las variables estáticas de FBParameters.
		/// <summary>
		/// When true, GetAppRequest loads sample notifications from FBParameters instead of
		/// querying Facebook, and answered requests are not deleted on Facebook.
		/// </summary>
		public bool sample_notifications;
		
		private string _userId;
		private bool _canUserUseFacebookComposer;
		/// <summary>
		/// Both flags are refreshed from the session permissions in the login and reauthorization
		/// handlers; only publish_actions decides whether the flow continues.
		/// </summary>
		private bool _hasPublishPermission;
		private bool _hasPublishActions;
		private string _currentId;
	
		//UI de facebook
		public GameObject ui_container_login;				//Container for the login UI (not the containers of each player)
		
		public tk2dTextMesh ui_login_gold_value;
		public tk2dTextMesh ui_login_dogs_value;
		public GameObject ui_container_login_gold;
		
		public GameObject ui_container_players;				//main canvas container for the players.
		public GameObject ui_container_login_noconection;
		
		public tk2dUIScrollableArea scrollableArea;
		public Transform content_list;						//content_list simply contains the prefabs for each player
		public GameObject player_template;					//each player is a prefab with interchangeable parameters to this script, this is the prefab

		public GameObject more_friends_template;			//just a prefab for the last section "more friends in game"
		
		public List<GameObject> players_obj;				//list for the UI objects
		
		public List<string> players_ids;					//each list contains each player info (as listview, they are in certain order always).
		public List<int> players_pos;						//careful when adding or removing players, keep all list correct with the same postion!
		public List<string> players_names;
		public List<double> players_scores;
	
		/// <summary>
		/// Shares the index of the lists above; each row's situation is 0 for normal, 1 when that
		/// friend asked for a dog, and 2 on the user's own row when dogs were received.
		/// </summary>
		public List<fb_player_info> players_info_scripts;
		
		/// <summary>
		/// Set by selected_player; id_selected_pos is its index in players_ids and also indexes
		/// players_obj and players_info_scripts. de_selected_player resets them to empty and 0.
		/// </summary>
		public string id_selected;
		public int id_selected_pos;
		
		public GameObject ui_panel;								//this panel shows when a player is selected (little "pop up" with actions like giving life, request life etc.)
		public GameObject ui_panel_standard;					//this object contains unique information about each panel
		public GameObject ui_panel_received_dog;
		public GameObject ui_panel_requested_dog;
		
		public GameObject ui_panel_newfriends;
		public tk2dTextMesh ui_requested_title;
		public tk2dTextMesh ui_received_title;
		public tk2dTextMesh ui_btn_getnewfriends_reward;
		public tk2dTextMesh ui_panel_newfriends_reward;
		
		public tk2dTextMesh countertext;
		public tk2dTextMesh countertext2;
		public tk2dTextMesh countertext_request;
		public tk2dSlicedSprite btn_send_dog1;
		public tk2dSlicedSprite btn_send_dog2;
		public tk2dSlicedSprite btn_request_dog1;
		/// <summary>
		/// Seconds left before another dog may be sent; counterdown lowers it by one each second,
		/// and a value of zero or below enables sending.
		/// </summary>
		public long diference_inseconds;
		/// <summary>
		/// The stored last-send time plus OneDogEverySeconds, i.e. the moment sending opens again.
		/// </summary>
		private int lastdog_sent_date;
		public bool can_send_dogs = false;
		/// <summary>
		/// Same countdown for requests, but per friend: check_player_request_dogs reloads it
		/// whenever a player is selected.
		/// </summary>
		public long diference_inseconds_request;
		private int lastdog_request_date;
		public bool can_request_dogs = false;
		private string btn_senddog_text;
		private string btn_requestdog_text;
		
		private bool isApprequestCompleted;
		
		private int _bestScore = -1;
		
		public GameObject loading_player_obj;
		
		/// <summary>
		/// Ids of gift requests addressed to the user by friends on the leaderboard, built in
		/// update_notifications_ui; dog_received_friendsnames holds the sender names at the same
		/// indices.
		/// </summary>
		public List<string> dog_received_requestids;
		public List<string> dog_received_friendsnames;
	
		/// <summary>
		/// dialogCompletedEvent acts only on SENDLIFE and REQUESTLIFE, resetting the state to NONE
		/// before handling it.
		/// </summary>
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
			LIFERECEIVED,
			
		}
		private FACEBOOK_STATE myfbstate = FACEBOOK_STATE.NONE;
		
		
		public int bestScore {													//PROPERTY OF THE GAME, THAT RETURNS THE HIGHEST SCORE OF THE PLAYER, OR hightscore current session
		get { return _bestScore; }
		}
		
		public string currentId {
		get { return _currentId; }
		}
		
		/// <summary>
		/// Logs the error and stops; otherwise dumps the result through Utils.logObject.
		/// </summary>
		private void completionHandler( string error, object result )
		{
			
			if( error != null )
			{
				Debug.LogError( error );			//Facebook Composer OR fb Login: not necessary
				return;
			}
			
			Utils.logObject( result );
		}
		/// <summary>
		/// Set to true once the token, profile and score chain has started; the logout paths put it
		/// back to false.
		/// </summary>
		private bool onepersession = false;
		/// <summary>
		/// Number of leaderboard entries beyond the stored maxfbfriends, set in
		/// OnLeaderboardComplete and cleared when the reward is accepted.
		/// </summary>
		int newfriends = 0;
		/// <summary>
		/// All panels are hidden first, so only the outcome of the checks below decides what shows.
		/// PlayerPrefs.GetInt returns 0 for a missing key, so on a first run "fb_publish" is 0 and
		/// NoConnection shows the login offer instead of starting Facebook.
		/// </summary>
		void Start()
		{	
			
			
			ui_container_login_noconection.SetActive(false);	
			loading_player_obj.SetActive(false);
					
			ui_container_players.SetActive(false);
			ui_panel_newfriends.SetActive(false);
			ui_panel.SetActive(false);
			
			
			if(initOnStart)
			{
				
				if(FBParameters.notifications_counter> 0)
				{
				}
				
				if(Application.internetReachability != NetworkReachability.NotReachable)
				{
					if(PlayerPrefs.GetInt("fb_publish") == 1)
					{
							
						FacebookInit();
											
					}	
					else
					{
						NoConnection();
					}
			
				}
				else
				{
					NoConnection();
				}
					
				
			}
		}
		/// <summary>
		/// Limits the automatic relogin in OnEventFacebookReauthorizationFailed to one attempt;
		/// facebook_logout clears it.
		/// </summary>
		bool intentado_segunda_conexion_facebook;
		#region IN EVENTS
		/// <summary>
		/// Every handler added here has a matching removal in OnDisable. Without that, the static
		/// FacebookManager events would keep calling into a disabled or destroyed component.
		/// </summary>
		void OnEnable()
		{
	
			//We subscribe to all possible events here
			FacebookManager.sessionOpenedEvent += OnEventFacebookLogin;
			FacebookManager.reauthorizationSucceededEvent += OnEventFacebookReauthorizationSucceeded;
			FacebookManager.reauthorizationFailedEvent += OnEventFacebookReauthorizationFailed;
			FacebookManager.graphRequestCompletedEvent += OnEventFacebookGraphRequestSucceeded;
			FacebookManager.dialogCompletedWithUrlEvent += dialogCompletedEvent;
			FacebookManager.dialogFailedEvent += dialogFailedEvent;
		}
		void OnDisable()
		{//Remove all event handlers
			FacebookManager.sessionOpenedEvent -= OnEventFacebookLogin;
			FacebookManager.reauthorizationSucceededEvent -= OnEventFacebookReauthorizationSucceeded;
			FacebookManager.reauthorizationFailedEvent -= OnEventFacebookReauthorizationFailed;
			FacebookManager.graphRequestCompletedEvent -= OnEventFacebookGraphRequestSucceeded;
			FacebookManager.dialogCompletedWithUrlEvent -= dialogCompletedEvent;
			FacebookManager.dialogFailedEvent -= dialogFailedEvent;
			CancelInvoke();		//stops the counterdown whenever needed
			
		}

		
		/// <summary>
		/// Clears the session, both stored flags and FBParameters, then starts a fresh
		/// FacebookInit. It serves as the single retry after a failed publish reauthorization.
		/// </summary>
		void Facebook_initiallogging()
		{
			FacebookAndroid.logout();
			PlayerPrefs.SetInt("fblogged",0);
			PlayerPrefs.SetInt("fb_publish",0);
			FBParameters.reset_values();
			Debug.Log("Facebook reset logout");
			onepersession = false;
			FacebookInit();
		}
		/// <summary>
		/// Does nothing while offline. With a valid session it jumps straight to
		/// OnEventFacebookLogin; otherwise the read-permission login result comes back through
		/// sessionOpenedEvent to the same handler.
		/// </summary>
		void FacebookInit()
		{
			if(Application.internetReachability != NetworkReachability.NotReachable)
			{
				if(ui_container_login)
					ui_container_login.SetActive(false);
					
				if(loading_player_obj)
					loading_player_obj.SetActive(true);
					
				FacebookAndroid.init(); 
	
				bool loggedIn = FacebookAndroid.isSessionValid();
				Debug.Log("facebook isLoggedIn: " + loggedIn);	
				if(!loggedIn)
				{
					//Connect Facebook

					string[] readPermissions = new string[] { "user_games_activity", "friends_games_activity", "email" }; //add email...
					FacebookAndroid.loginWithReadPermissions( readPermissions);
				}	
				else
				{
					OnEventFacebookLogin();
				}
					
				
			}
		}
		
		void Update()
		{
			
		}
		

	/// <summary>
	/// When "fb_publish" is 1 the user has connected before, so only the no-connection notice shows
	/// and the method returns, skipping the sample-friends block below. Otherwise it shows the
	/// login UI with the login bonus offer.
	/// </summary>
	void NoConnection()
	{
			
		if(PlayerPrefs.GetInt("fb_publish") == 1)
		{
			if(ui_container_login_noconection)
				ui_container_login_noconection.SetActive(true);
			return;
		}
		else
		{
			if(ui_container_login)
				ui_container_login.SetActive(true);
					
			if(loading_player_obj)
				loading_player_obj.SetActive(false);
					
			// "fbinitialgold" becomes 1 once the login bonus has been paid in
			// OnEventFacebookReauthorizationSucceeded, so the bonus offer is hidden from then on.
			int givenfbgold = SaveLoadData.loadInt("fbinitialgold",0);
					
			if(givenfbgold == 1)
			{
				if(ui_container_login_gold)
						ui_container_login_gold.SetActive(false);
			}
			else
			{
				ui_login_gold_value.text = "+" + DeadHunter.gold_for_login_facebook;
				ui_login_gold_value.Commit();
				ui_login_dogs_value.text = "+" + DeadHunter.dogs_for_login_facebook;
				ui_login_dogs_value.Commit();
				ui_container_login_gold.SetActive(true);
			}
			
					
		}
				
				
		// Fills FBParameters with sample data and builds the player list without any network call.
		if(sample_friends)
		{
			FBParameters.sample_friends();
				
			ui_container_login.SetActive(false);	
						
			create_ui_list_players();
					
			ui_container_players.SetActive(true);	
					
		}
				
				
	}
		
		/// <summary>
		/// If the session lacks publish_actions, publish permissions are requested for a friends
		/// audience, and the result arrives in the reauthorization success or failure handler. If
		/// it already has them, the success handler is called directly, so both routes converge
		/// there.
		/// </summary>
		void OnEventFacebookLogin()
		{
			
			
			onepersession = false;
			if (onepersession)
				return;
				
			if(ui_container_login)
				ui_container_login.SetActive(false);
				
			_hasPublishPermission = Enumerable.Contains( FacebookAndroid.getSessionPermissions(), "publish_stream");
			_hasPublishActions = Enumerable.Contains( FacebookAndroid.getSessionPermissions(), "publish_actions");
						
			Debug.Log("OnEventFacebookLogin  _hasPublishPermission: "+_hasPublishPermission+"     _hasPublishActions: "+_hasPublishActions);
			
			if(!_hasPublishActions)
			{
				string[] writePermissions = new string[] { "publish_actions","publish_stream"};
				FacebookAndroid.reauthorizeWithPublishPermissions(writePermissions,FacebookSessionDefaultAudience.Friends);
			}
			else
			{
				OnEventFacebookReauthorizationSucceeded();
			}
				
			
		}
		/// <summary>
		/// Continuation of every login path: it stores the publish flag, pays the first-login
		/// bonus, and then starts the token, profile and score chain.
		/// </summary>
		void OnEventFacebookReauthorizationSucceeded()
		{
			
			
			onepersession = false;
			if (onepersession)
				return;
				
			_hasPublishPermission = Enumerable.Contains( FacebookAndroid.getSessionPermissions(), "publish_stream");
			_hasPublishActions = Enumerable.Contains( FacebookAndroid.getSessionPermissions(), "publish_actions");
			
			Debug.Log("OnEventFacebookReauthorizationSucceeded  _hasPublishPermission: "+_hasPublishPermission+"     _hasPublishActions: "+_hasPublishActions);
			
			// Persisting "fb_publish" lets the next Start call FacebookInit automatically.
			if(_hasPublishActions)
			{
				PlayerPrefs.SetInt("fb_publish",1);
			}
		
			int com_loggerfb = PlayerPrefs.GetInt("fblogged");
				
			// First publish grant while "fblogged" is 0. The bonus below is guarded separately by
			// "fbinitialgold", which facebook_logout does not clear, so logging out and in again
			// does not pay it twice.
			if(com_loggerfb == 0 && _hasPublishActions)
			{
				PlayerPrefs.SetInt("fblogged",1);
				com_loggerfb = 1;
					
					
				/// WE GIVE GOLD FOR THE FIRST CONECTION
		
				int loggedinitgold = SaveLoadData.loadInt("fbinitialgold",0);
						
				if(loggedinitgold == 0)
				{
					SaveLoadData.saveInt("fbinitialgold",1);
					goldcontrol goldscript00 = FindObjectOfType(typeof(goldcontrol)) as goldcontrol;
					goldscript00.sumacoins(DeadHunter.gold_for_login_facebook,false);
					
					int dogs_received = SaveLoadData.loadInt("dogs_received",0);
					dogs_received = dogs_received + DeadHunter.dogs_for_login_facebook;
					SaveLoadData.saveInt("dogs_received",dogs_received);
					
					can_send_dogs = true;
					can_request_dogs = true;
					
					// Storing now minus OneDogEverySeconds makes create_ui_list_players compute
					// lastdog_sent_date as now, so sending opens at once. For example, with a
					// period of 3600 and now T, it stores T-3600, reads back T, and the difference
					// is 0.
					EncryptedPlayerPrefs.SetInt("last_dog_date",(int)ConvertTime.convert_seconds(DateTime.Now) - DeadHunter.OneDogEverySeconds);
					
					// Refreshes every ui_consumibles instance so the added dogs show right away.
					ui_consumibles[] lista_scripts_cons = FindObjectsOfType(typeof(ui_consumibles)) as ui_consumibles[];
					foreach(ui_consumibles script in lista_scripts_cons)
					{
						script.update_values();
					}
					
				}
				Metricas.flurry_logScene("FacebookFirstLogin");
				
			}	
				
				
			// Without both the stored login flag and publish_actions, the user is sent back to the
			// login UI.
			if(com_loggerfb == 0 || !_hasPublishActions)
			{
				NoConnection();
						
				return;
			}
			if(ui_container_login)
				ui_container_login.SetActive(false);
				
			if(!onepersession)
			{
				onepersession = true;
				
				// The token is cleared just before the check, so GetToken runs on every pass; the
				// profile request is skipped when a user id is already cached.
				FBParameters.fbtoken = string.Empty;
				if(FBParameters.fbtoken == string.Empty)
				{
				GetToken();	
				}
				if( FBParameters.userId == string.Empty )
				{
					GetMe();
				}
				else
				{
					postScore();
				}
			}
			
			
		}
		/// <summary>
		/// Still records the publish flag if the session happens to have it. If neither publish
		/// permission is present and no retry has been made, it logs out fully and starts over
		/// once.
		/// </summary>
		void OnEventFacebookReauthorizationFailed(  P31Error error )
		{
			_hasPublishPermission = Enumerable.Contains( FacebookAndroid.getSessionPermissions(), "publish_stream");
			_hasPublishActions = Enumerable.Contains( FacebookAndroid.getSessionPermissions(), "publish_actions");
			Debug.Log("OnEventFacebookReauthorizationFailed  _hasPublishPermission: "+_hasPublishPermission+"     _hasPublishActions: "+_hasPublishActions);
			
			if(_hasPublishActions)
			{
				PlayerPrefs.SetInt("fb_publish",1);
			}
				
			int com_loggerfb = PlayerPrefs.GetInt("fblogged");
				
			if(com_loggerfb == 0 && _hasPublishActions)
			{
				PlayerPrefs.SetInt("fblogged",1);
				com_loggerfb = 1;
						
			}
				
			
			if(!_hasPublishPermission && !_hasPublishActions && !intentado_segunda_conexion_facebook)
			{
			Debug.Log("Facebook SEGUNDO INTENTO!!");		
			intentado_segunda_conexion_facebook = true;
			Facebook_initiallogging();
			}
			
		}
	
		void OnEventFacebookGraphRequestSucceeded( object obj )
		{
			Debug.Log("OnEventFacebookGraphRequestSucceeded");
		}
	
	
		/// <summary>
		/// The state says which dialog finished. The first branch resets it to NONE, so at most one
		/// branch runs per completion.
		/// </summary>
		void dialogCompletedEvent( string url )
		{
			if(myfbstate == FACEBOOK_STATE.SENDLIFE)
			{
				myfbstate = FACEBOOK_STATE.NONE;
				sendDogFromRequests();
			}
			if(myfbstate == FACEBOOK_STATE.REQUESTLIFE)
			{
				myfbstate = FACEBOOK_STATE.NONE;
				reset_request_dogs();
			}
		
		}
	
		void dialogFailedEvent( P31Error error )
		{
			Debug.Log("dialogFailedEvent: "+error);
		}
	
		void alertButtonClicked( string text )
		{
			Debug.Log( "alert button clicked: " + text );
		}
		#endregion
		
		
		
		#region GetUserID_Answer
		/// <summary>
		/// Copies the session access token into FBParameters.fbtoken.
		/// </summary>
		void GetToken()
		{
			
			Debug.Log("paso_gettoken");
			FBParameters.fbtoken = FacebookAndroid.getAccessToken();
			
		}
		
		/// <summary>
		/// Requests the profile only when no user id is cached, and stores the id, first name and
		/// email. On an error or a null result the callback returns silently, so the chain ends
		/// without posting a score. In both paths the score is posted only in the "main" scene.
		/// </summary>
		void GetMe() 
		{
			Debug.Log("paso get me: userID"+FBParameters.userId);
			myfbstate = FACEBOOK_STATE.GETME;
			if( FBParameters.userId == string.Empty || FBParameters.userId == null)
			{
				Facebook.instance.getMe( ( string error, FacebookMeResult result ) =>
				{
					if( error != null )
					{
						return;
						
					}
				
				
					if( result == null )
					{					
						return;
					}
			
					FBParameters.userId = result.id;
					FBParameters.userName = result.first_name;
					FBParameters.email = result.email;
					SaveLoadData.saveString("email",result.email);
				
					if(Application.loadedLevelName == "main")
					{
						postScore();
					}
				} );
			}
			else
			{
			
			if(Application.loadedLevelName == "main")
				{
					postScore();
				}
			
			}
		}
		#endregion
		
		#region POST R.HIGHSCORE
		/// <summary>
		/// Posts the saved zombies_killed count, as a string, to me/scores; the count is 0 when
		/// nothing is saved. Completion goes to postScoreCompleted, which loads the leaderboard.
		/// </summary>
		void postScore()
		{
			int zombies = SaveLoadData.loadInt("zombies_killed",0);
			
			string str_zombies = zombies+"";
			Dictionary<string,object> parameters;
			
			parameters = new Dictionary<string,object> { { "score", str_zombies } };
			
			Facebook.instance.graphRequest("me/scores", HTTPVerb.POST, parameters, postScoreCompleted );
			
			Debug.Log("postScore"+str_zombies);
			
		}
		void postScoreCompleted( string error, object result) 
		{
			if (error != null)
			{
				Debug.Log("error postscore");
				return;
			}
			
			Debug.Log("postScoreCompleted:"+result);
			if(Application.loadedLevelName == "main")
			{
				GetLeaderBoard();
			}
		}

		#endregion
		
		#region getLeaderboard
		/// <summary>
		/// Set by the first call so that later calls return early; nothing in this class clears it.
		/// </summary>
		bool getting_leaderboard_once;
		public void GetLeaderBoard() 
		{
			
			if(Application.loadedLevelName != "main")
					return;
				
			
					if(!getting_leaderboard_once)
					{
						getting_leaderboard_once = true;
					}
					else
						return;
			
			
			// Reads the app's scores edge; the reply is parsed in OnLeaderboardComplete.
			Facebook.instance.graphRequest("/" + FBParameters.fbAppID + "/scores", OnLeaderboardComplete);
			
		}
		
		/// <summary>
		/// Hides the login panels even when the request failed. It then rebuilds the three
		/// FBParameters lists in reply order, keeping only the first word of each name and parsing
		/// each score as a double (0 when parsing fails).
		/// </summary>
		void OnLeaderboardComplete(string error, object result)
		{
			if(ui_container_login)
				ui_container_login.SetActive(false);
				
			if(ui_container_login_noconection)
				ui_container_login_noconection.SetActive(false);	
			
			if (error != null)
			{
			
				Debug.Log("error apprequest");
				return;
			
			}
		
			Debug.Log("Facebook >> OnLeaderboardComplete");
			
			var dict =  result as IDictionary;
			
			var data = dict["data"] as IList;
			
			FBParameters.userListNames = new List<string>(); //we create the lists with the LeaderBoard Info
			FBParameters.userListScores = new List<double>();
			FBParameters.userListIDs = new List<string>();
			
			FBParameters.leaderboardTotal = data.Count;
			FBParameters.leaderboardCount = 0;
			
			for(var i = 0; i < data.Count; i ++ )
			{
				var entry = data[i] as IDictionary;
				
				var user = entry["user"] as IDictionary;
				double score = 0;
				
				double.TryParse(entry["score"].ToString(),out score);
				
				string id = user["id"] as string;
				string name = user["name"] as string;
				string[] first_name_array = name.Split(' ');
				name = first_name_array[0];
				
				FBParameters.userListNames.Add(name);
				FBParameters.userListScores.Add(score);
				FBParameters.userListIDs.Add(id);
			}
			
			if(Application.loadedLevelName == "main")
			{
					
				// maxfbfriends defaults to 1. For example, with 3 stored and 5 entries, newfriends
				// is 2, and the panel shows "+" followed by 2 × money_for_each_fb_friend. The list
				// is not built until the reward is accepted.
				int maxfriends = SaveLoadData.loadInt("maxfbfriends",1);
				if(FBParameters.userListScores.Count > maxfriends)
				{
						newfriends = FBParameters.userListScores.Count - maxfriends;
						ui_panel_newfriends.SetActive(true);
						ui_panel_newfriends_reward.text = "+"+(DeadHunter.money_for_each_fb_friend*newfriends);
						ui_panel_newfriends_reward.Commit();
				}
				else
				{
					ui_btn_getnewfriends_reward.text = "+"+DeadHunter.money_for_each_fb_friend;
					ui_btn_getnewfriends_reward.Commit();
					ui_panel_newfriends.SetActive(false);
					ui_container_players.SetActive(true);
						
					create_ui_list_players();
					update_counterdown_ui();
				}
				
				if(loading_player_obj)
					loading_player_obj.SetActive(false);
				
			}
			
		}
		
		/// <summary>
		/// Raises maxfbfriends to the current entry count so the same friends are not rewarded
		/// twice, and pays min(max_friends_rewards, newfriends) × money_for_each_fb_friend. For
		/// example, 7 new friends with a cap of 5 pay for 5. If no moneycontrol is found, nothing
		/// is saved and the panel stays open.
		/// </summary>
		private void aceptar_reward_newfriends()
		{
			moneycontrol money = FindObjectOfType(typeof(moneycontrol)) as moneycontrol;
			if(money)
			{	
				
				int maxfriends = SaveLoadData.loadInt("maxfbfriends",1);
				int newmaxfriends = Mathf.Max(maxfriends,FBParameters.userListScores.Count);
				SaveLoadData.saveInt("maxfbfriends",newmaxfriends);
				
				int rewardcoins = Mathf.Min(DeadHunter.max_friends_rewards,newfriends);
				
				money.sumacoins(rewardcoins*DeadHunter.money_for_each_fb_friend,false);
				
				
				newfriends = 0;
				ui_panel_newfriends.SetActive(false);
				
					
					ui_btn_getnewfriends_reward.text = "+"+DeadHunter.money_for_each_fb_friend;
					ui_btn_getnewfriends_reward.Commit();
					
					ui_container_players.SetActive(true);
						
					create_ui_list_players();
					update_counterdown_ui();
			}
			Debug.Log("aceptar reward new friends final");
		}
		
		
		/// <summary>
		/// Ignored until app requests are loaded, so each row's situation is final. It reloads the
		/// request countdown for the chosen friend, clears the selection on other rows, and
		/// attaches the action panel to the chosen row. The user's own row opens the panel only
		/// when dogs were received.
		/// </summary>
		public void selected_player(string idselected)
		{
			
			if(!isApprequestCompleted)
				return;
			
			id_selected = idselected;
			// idselected is expected to be one of players_ids, since the index is used directly on
			// the parallel lists below.
			id_selected_pos = players_ids.IndexOf(idselected);
			check_player_request_dogs();
			foreach(fb_player_info script_player in players_info_scripts)
			{
				if(script_player.ui_id_string!= id_selected)
					script_player.isselected = false;
				script_player.update_info();
			}
			
			if(id_selected == FBParameters.userId && players_info_scripts[id_selected_pos].situation != 2)
			{
				ui_panel.SetActive(false);
				return;
			}
			
			ui_panel.SetActive(true);
			ui_panel.transform.parent = 	players_obj[id_selected_pos].transform;
			ui_panel.transform.position = 	players_obj[id_selected_pos].transform.position;
			
			switch(players_info_scripts[id_selected_pos].situation)
			{
				case 0:	//NORMAL (no jugado) o SEGUNDO NIVEL (jugado!)
					ui_panel_standard.SetActive(true);
					ui_panel_received_dog.SetActive(false);
					ui_panel_requested_dog.SetActive(false);
					break;
				case 1:
					ui_panel_standard.SetActive(false);
					ui_panel_received_dog.SetActive(false);
					ui_panel_requested_dog.SetActive(true);
					ui_requested_title.text = players_names[id_selected_pos]+" "+LoadLanguage.gettext("wants a dog");
					ui_requested_title.Commit();
					break;
				case 2:
					ui_panel_standard.SetActive(false);
					ui_panel_received_dog.SetActive(true);
					ui_panel_requested_dog.SetActive(false);
					// For example, 3 received requests give "<first sender> and 2 friends send you
					// 3 dogs!". With 0 requests neither branch runs and the title keeps its
					// previous text.
					int number_requests = dog_received_requestids.Count;
					if(number_requests>1)
					{
						ui_received_title.text = dog_received_friendsnames[0]+" "+LoadLanguage.gettext("and")+" "+(number_requests-1)+" "+LoadLanguage.gettext("friends send you")+" "+number_requests+" "+LoadLanguage.gettext("dogs")+"!";
					}
					else if(number_requests == 1)
					{
						ui_received_title.text = dog_received_friendsnames[0]+" "+LoadLanguage.gettext("send you a dog")+"!";
					}
					ui_received_title.Commit();
					break;
			}
		}
			
		/// <summary>
		/// Clears the selection on every row and detaches the panel from its row before hiding it.
		/// </summary>
		public void de_selected_player()
		{
			id_selected = string.Empty;
			id_selected_pos = 0;
			foreach(fb_player_info script_player in players_info_scripts)
			{
				script_player.isselected = false;
				script_player.update_info();
			}
			ui_panel.transform.parent = null;
			ui_panel.SetActive(false);
		}
		#endregion
		
		#region UI_create_list					//WE INSTANTIATE THE PLAYERS ACORDING TO THE SCORE ORDER
		/// <summary>
		/// Destroys the previous rows and recreates all parallel lists, then instantiates one row
		/// per leaderboard entry, each 9 units below the previous one, in FBParameters order. The
		/// rank text is i+1. Every situation starts at 0; update_notifications_ui raises it after
		/// GetAppRequest returns.
		/// </summary>
		private void create_ui_list_players()
		{
			if(players_obj.Count>0)
			{
				foreach(GameObject player_template_instantiated in players_obj)
				{
					GameObject.Destroy(player_template_instantiated);
				}
			}
			player_template.SetActive(false);
			
			players_obj = new List<GameObject>();
			
			players_ids = new List<string>();
			players_names = new List<string>();
			players_pos = new List<int>();
			players_scores = new List<double>();
			players_info_scripts = new List<fb_player_info>();
			
			float lastobjectposition_y = 0f;
			
			for(var i = 0;  i < FBParameters.userListScores.Count; i++)
			{
				GameObject player_obj = Instantiate(player_template,  player_template.transform.position-new Vector3(0,9*i),Quaternion.identity) as GameObject;
				players_obj.Add(player_obj);
				player_obj.name = "player"+i;
				
				player_obj.SetActive(true);
				
				player_obj.transform.parent = content_list;
				
				fb_player_info player_obj_script = player_obj.GetComponent<fb_player_info>();
				player_obj_script.myfacebook = this;
				players_info_scripts.Add(player_obj_script);
				
				players_pos.Add(i);
				
				player_obj_script.ui_pos_string = (i+1)+"";
				
				players_names.Add(FBParameters.userListNames[i]);
				player_obj_script.ui_name_string = FBParameters.userListNames[i];
				
				players_ids.Add(FBParameters.userListIDs[i]);
				player_obj_script.ui_id_string = FBParameters.userListIDs[i];
				
				players_scores.Add(FBParameters.userListScores[i]);
				player_obj_script.ui_score_string = FBParameters.userListScores[i]+"";
				
				/////////////////////	IMPORTANTE: situation de 0 a 3
				
				player_obj_script.situation = 0; //situation 0: normal.
				
				player_obj_script.update_info();
				
				lastobjectposition_y = player_obj.transform.position.y;
			}
			
			// Places the "more friends" section 20 units below the last row. With no entries,
			// lastobjectposition_y stays 0 and the section goes to y -20.
			more_friends_template.transform.position = new Vector3(more_friends_template.transform.position.x, lastobjectposition_y-20, more_friends_template.transform.position.z);
			
			// For example, 4 entries give a content length of 4×11+25 = 69.
			scrollableArea.ContentLength = FBParameters.userListScores.Count*11+25;
			
			// When no send time is stored yet, now is saved, so the first dog can only be sent
			// after a full period.
			bool lastdog_hasKey = EncryptedPlayerPrefs.HasKey("last_dog_date");
			if(lastdog_hasKey)
			{
				lastdog_sent_date = EncryptedPlayerPrefs.GetInt("last_dog_date") + DeadHunter.OneDogEverySeconds;
			}
			else
			{
				int last_datetime = (int)ConvertTime.convert_seconds(DateTime.Now);
				EncryptedPlayerPrefs.SetInt("last_dog_date",last_datetime);
				lastdog_sent_date = last_datetime + DeadHunter.OneDogEverySeconds;
			}
			
			long current_datetime = ConvertTime.convert_seconds(DateTime.Now);
			diference_inseconds = lastdog_sent_date - current_datetime;
			
			//comprobar el request
			diference_inseconds_request = lastdog_request_date - current_datetime;
			
			counterdown();
			
			//get appRequests!
			GetAppRequest();
			
		}
		/// <summary>
		/// Decrements before formatting. While the time is positive, it reschedules itself one
		/// second later and builds the wait text; otherwise it stops, and update_counterdown_ui
		/// shows the send label. For example, 3725 becomes 3724, which is 1 hour, 124 s remainder →
		/// 2 minutes, 4 seconds, shown as "1:02:04"; hours are not zero-padded.
		/// </summary>
		void counterdown()
		{
			diference_inseconds--;	//descontamos 1 segundo
			int hours = (int)diference_inseconds / 3600;
			int minutes = (int)(diference_inseconds % 3600) / 60;
			int seconds = (int)(diference_inseconds % 3600) % 60;
			
			string add_seconds = (seconds>9)? string.Empty+seconds : "0"+seconds;	//for one digit or two
			// A negative difference gives negative remainders, so minutes are clamped at 0; the
			// text built below is used only while the time is still positive.
			minutes = (minutes>0)? minutes : 0;
			string add_minutes = (minutes>9)? string.Empty+minutes : "0"+minutes;	//for one digit or two
			
			if(diference_inseconds>0)
			{
				can_send_dogs = false;
				// Invoke by name can stack, so any restart calls CancelInvoke("counterdown")
				// first; otherwise two chains would each subtract a second every second.
				Invoke("counterdown",1);
				btn_senddog_text = 	LoadLanguage.gettext("wait")+" "+hours+":"+add_minutes+":"+add_seconds+" "+LoadLanguage.gettext("for send dog to friend");
			}
			update_counterdown_ui();
		}
		
		/// <summary>
		/// The request timestamp is stored per friend under "last_dog_date_request" plus the
		/// selected id. A missing key is seeded with now minus RequestOneDogEverySeconds, which
		/// leaves the difference at minus one period, so requesting is open at once.
		/// </summary>
		void check_player_request_dogs()
		{
			bool haslastdog_request_id = EncryptedPlayerPrefs.HasKey("last_dog_date_request"+id_selected);
			
			if(haslastdog_request_id)
			{
				lastdog_request_date = EncryptedPlayerPrefs.GetInt("last_dog_date_request"+id_selected) + DeadHunter.RequestOneDogEverySeconds;
			}
			else
			{
				int last_datetime = (int)ConvertTime.convert_seconds(DateTime.Now) - DeadHunter.RequestOneDogEverySeconds;
				EncryptedPlayerPrefs.SetInt("last_dog_date_request"+id_selected,last_datetime);
				lastdog_request_date = last_datetime;
				can_request_dogs = true;
			}
			
			long current_datetime = ConvertTime.convert_seconds(DateTime.Now);
			diference_inseconds_request = lastdog_request_date - current_datetime;
			
			// Stops the countdown of the previously selected friend before starting one for this
			// friend.
			CancelInvoke("counterdown_request");
			counterdown_request();
		}	
		
		/// <summary>
		/// Runs after a request dialog completes: it stores now for the selected friend and
		/// restarts the countdown from a full RequestOneDogEverySeconds.
		/// </summary>
		void reset_request_dogs()
		{
			EncryptedPlayerPrefs.SetInt("last_dog_date_request"+id_selected,(int)ConvertTime.convert_seconds(DateTime.Now));
			can_request_dogs = false;
			diference_inseconds_request = DeadHunter.RequestOneDogEverySeconds;
			CancelInvoke("counterdown_request");
			counterdown_request();
		}
		
		void counterdown_request()
		{
			diference_inseconds_request--;	//descontamos 1 segundo
			int hours = (int)diference_inseconds_request / 3600;
			int minutes = (int)(diference_inseconds_request % 3600) / 60;
			int seconds = (int)(diference_inseconds_request % 3600) % 60;
			
			string add_seconds = (seconds>9)? string.Empty+seconds : "0"+seconds;	//for one digit or two
			minutes = (minutes>0)? minutes : 0;
			string add_minutes = (minutes>9)? string.Empty+minutes : "0"+minutes;	//for one digit or two
			
			if(diference_inseconds_request>0)
			{
				can_request_dogs = false;
				Invoke("counterdown_request",1f);
				btn_requestdog_text = 	LoadLanguage.gettext("wait")+" "+hours+":"+add_minutes+":"+add_seconds+" "+LoadLanguage.gettext("for request dog to friend");
			}
			update_counterdown_ui_request();
		}
		
		/// <summary>
		/// Sets can_send_dogs and the button sprites from the remaining time. While waiting, the
		/// label keeps the text last built by counterdown.
		/// </summary>
		void update_counterdown_ui()
		{
			if (diference_inseconds <= 0)
			{
				can_send_dogs = true;
				btn_senddog_text = LoadLanguage.gettext("send dog");
				btn_send_dog1.spriteId = 12;	//green button
				btn_send_dog2.spriteId = 12;	//green button
			}
			else
			{
				can_send_dogs = false;
				btn_send_dog1.spriteId = 37;	//gray button
				btn_send_dog2.spriteId = 37;	//gray button
			}
				countertext.text = btn_senddog_text;
				countertext.Commit();
				
				countertext2.text = btn_senddog_text;
				countertext2.Commit();
						
		}
		
		/// <summary>
		/// Request counterpart of update_counterdown_ui, driven by diference_inseconds_request.
		/// </summary>
		void update_counterdown_ui_request()
		{
			if (diference_inseconds_request <= 0)
			{
				can_request_dogs = true;	
				btn_requestdog_text = LoadLanguage.gettext("REQUEST DOG");
				btn_request_dog1.spriteId = 12;	//green button
				btn_request_dog1.spriteId = 12;	//green button
			}
			else
			{
				can_request_dogs = false;
				btn_request_dog1.spriteId = 37;	//gray button
				btn_request_dog1.spriteId = 37;	//gray button
				
			}
			
			 countertext_request.text = btn_requestdog_text;
			 countertext_request.Commit();
		}
		#endregion
		
		
		
		#region invite <-
		/// <summary>
		/// Opens an app-request dialog filtered to friends who do not use the app, only when
		/// "fblogged" is 1 and the session is valid; otherwise it does nothing.
		/// </summary>
		void invitefriends()
		{
			bool loggedIn = false;
			loggedIn = FacebookAndroid.isSessionValid();
							
			if(PlayerPrefs.GetInt("fblogged") == 1 && loggedIn)
			{
				myfbstate = FACEBOOK_STATE.INVITEFRIENDS;
				Dictionary<string,string> parameters = new Dictionary<string,string>()
				{
					{"title", LoadLanguage.gettext("Play Z Hunter!") },
					{"data", string.Empty+"install"},
					{"filters",string.Empty+"app_non_users"},
					{"message",LoadLanguage.gettext("Play Z Hunter!") }
				};
				
				FacebookAndroid.showDialog( "apprequests", parameters );
			}
			
		}
		/// <summary>
		/// Same invite dialog addressed to a single friend; without a stored login and a valid
		/// session, it restarts FacebookInit instead.
		/// </summary>
		public void invitetoafriend(string idfriend)
		{
			bool loggedIn = false;
			loggedIn = FacebookAndroid.isSessionValid();
							
			if(PlayerPrefs.GetInt("fblogged") == 1 && loggedIn)
			{
				myfbstate = FACEBOOK_STATE.INVITEFRIENDS;
				Dictionary<string,string> parameters = new Dictionary<string,string>()
				{
					{"app_id", FBParameters.fbAppID},
					{"title", LoadLanguage.gettext("Play Z Hunter!") },
					{"filters",string.Empty+"app_non_users"},
					{"data", string.Empty+"install"},
					{"message",LoadLanguage.gettext("Play Z Hunter!") },
					{"to",idfriend}
				};
				
				FacebookAndroid.showDialog( "apprequests", parameters );
			}
			else
			{
				FacebookInit();	
			}
			
		}
		#endregion
		
		#region request, send
		/// <summary>
		/// Gated by the per-friend request countdown. The REQUESTLIFE state makes the dialog
		/// completion call reset_request_dogs, and the requestgift_keyword data is what
		/// update_notifications_ui matches on the receiving side.
		/// </summary>
		public void requestdog()
		{
			if(!can_request_dogs)
				return;
			
			ui_panel.SetActive(false);
			myfbstate = FACEBOOK_STATE.REQUESTLIFE;
			
			string message_title = LoadLanguage.gettext("Dog for Z Hunter");
			string message_text = FBParameters.userName+LoadLanguage.gettext("wants a Dog");
			Dictionary<string,string> parameters = new Dictionary<string,string>()
			{
				{"title", message_title},
				{"message", message_text},
				{"data", FBParameters.requestgift_keyword},
				{"to", id_selected},
				{"description",LoadLanguage.gettext("Send Me a Dog!")},
				{"link","http://google.es"},
			};
			
			FacebookAndroid.showDialog( "apprequests", parameters );
		}
		
		/// <summary>
		/// Gated by the send countdown. The SENDLIFE state routes the dialog completion to
		/// sendDogFromRequests, and the gift_keyword data marks the request as a gift for the
		/// recipient.
		/// </summary>
		void senddog_toSelectedfriend()
		{
			if(!can_send_dogs)
				return;
			
			myfbstate = FACEBOOK_STATE.SENDLIFE;
			
			string message_title = LoadLanguage.gettext("Send a dog!");
			string message_text = FBParameters.userName+LoadLanguage.gettext(" sent you a dog");
			Dictionary<string,string> parameters = new Dictionary<string,string>()
			{
				{"title", message_title},
				{"message", message_text},
				{"data", FBParameters.gift_keyword},
				{"to", id_selected},
				{"description",LoadLanguage.gettext("Play Z Hunter")},
				{"link","http://google.es"},
			};
			FacebookAndroid.showDialog( "apprequests", parameters );
		}
		
		
		
		////// when facebook dialog gift for friend successfull
		void sendDogFromRequests()
		{
			// If the selected row carries a notification id that is still listed, the gift answers
			// that request. In that case the send cooldown restarts only when the notification is
			// a request, and the notification is consumed. Otherwise it is a plain gift, which
			// starts the cooldown if sending was allowed.
			string requestit = players_info_scripts[id_selected_pos].notification_id;
			
			if(FBParameters.notification_id.Contains(requestit))
			{
				int item = FBParameters.notification_id.IndexOf(requestit);
				
				if(FBParameters.notification_type[item] == FBParameters.requestgift_keyword)
				{
					CancelInvoke("counterdown");
					
					EncryptedPlayerPrefs.SetInt("last_dog_date",(int)ConvertTime.convert_seconds(DateTime.Now));
					can_send_dogs = false;
					diference_inseconds = DeadHunter.OneDogEverySeconds;
					
					counterdown();
				}
				// The four notification lists are parallel, so each one drops the same index to
				// stay aligned.
				FBParameters.notification_id.RemoveAt (item);
				FBParameters.notification_friendid.RemoveAt(item);
				FBParameters.notification_fromid.RemoveAt(item);
				FBParameters.notification_type.RemoveAt(item);
				FBParameters.notifications_counter--;
				
				players_info_scripts[id_selected_pos].situation = 0;	//now it's normal
				players_info_scripts[id_selected_pos].notification_id = string.Empty;
				
				players_info_scripts[id_selected_pos].update_info();
				
				ui_panel.SetActive(false);
				
				// With sample notifications the ids exist only locally, so no delete is sent.
				if(!sample_notifications)
					deleteAppRequest(requestit);
			
			}
			else
			{
				if(can_send_dogs)
				{
				CancelInvoke("counterdown");
					
				EncryptedPlayerPrefs.SetInt("last_dog_date",(int)ConvertTime.convert_seconds(DateTime.Now));
				can_send_dogs = false;
				diference_inseconds = DeadHunter.OneDogEverySeconds;
					
				counterdown();
					
				ui_panel.SetActive(false);
				
				}
			}
			
		}
		#endregion
		#region receive <--
		/// <summary>
		/// Consumes every received request id, counting only gift-type notifications, and removes
		/// each one locally and on Facebook. The dogs added are capped per call; for example, 5
		/// gifts with a cap of 3 add 3.
		/// </summary>
		public void getDogsFromRequests()
		{
			
			
			int dogs_received = 0;
			for(int j = 0; j<dog_received_requestids.Count;j++)
			{
				string requestit = dog_received_requestids[j];
				
				Debug.Log("RECIBIR PERRO:"+requestit);
					
				if(FBParameters.notification_id.Contains(requestit))
				{
					int item = FBParameters.notification_id.IndexOf(requestit);
					
					if(FBParameters.notification_type[item] == FBParameters.gift_keyword)
					{
						dogs_received++;
					}
					FBParameters.notification_id.RemoveAt (item);
					FBParameters.notification_friendid.RemoveAt(item);
					FBParameters.notification_fromid.RemoveAt(item);
					FBParameters.notification_type.RemoveAt(item);
					FBParameters.notifications_counter--;
			
				}
				if(!sample_notifications)
					deleteAppRequest(requestit);
			}
			
			int sum_dogs_received = SaveLoadData.loadInt("dogs_received",0);
			sum_dogs_received = sum_dogs_received+Mathf.Min(dogs_received,DeadHunter.max_dogs_received_facebook_each_time);
			SaveLoadData.saveInt("dogs_received",sum_dogs_received);
			ui_consumibles[] lista_scripts_cons = FindObjectsOfType(typeof(ui_consumibles)) as ui_consumibles[];
			foreach(ui_consumibles script in lista_scripts_cons)
			{
				script.update_values();
			}
			
			/////////
	
			int id_selected_pos_together = players_ids.IndexOf(FBParameters.userId);
			
			players_info_scripts[id_selected_pos_together].situation = 0;	//now it's normal
			players_info_scripts[id_selected_pos_together].notification_id = string.Empty;
			
			players_info_scripts[id_selected_pos_together].update_info();
			
			ui_panel.SetActive(false);
		}
		#endregion
		
		#region get appreuqests
		/// <summary>
		/// Exceptions thrown while starting the request are logged and swallowed. The sample path
		/// marks requests as loaded immediately.
		/// </summary>
		public void GetAppRequest()
		{
			try{
			
			if(!sample_notifications)
			{
			Debug.Log("Facebook >> GetAppRequest");
			Facebook.instance.graphRequest("me/apprequests", OnAppRequestComplete);
			}
			else
			{
				FBParameters.sample_notifications();
				isApprequestCompleted = true;
				update_notifications_ui();
				
			}
			}
			catch(Exception)
			{
			Debug.Log("Error al get request");	
			}
		}
		

		
		/// <summary>
		/// Rebuilds the four parallel notification lists from the reply's data array, in reply
		/// order, and sets the counter to the entry count. An empty array leaves empty lists and a
		/// counter of 0.
		/// </summary>
		void OnAppRequestComplete(string error, object result)
		{
			Debug.Log("Facebook >> OnAppRequestComplete");
			if (error != null)
			{
			
				Debug.Log("error apprequest");
				return;
			
			}
			
			// This is set after a successful reply or the sample requests, which unlocks player selection.
			isApprequestCompleted = true;
			
			var dict =  result as IDictionary;
			
			var data = dict["data"] as IList;
			
			FBParameters.notifications_counter = 0;
			
			FBParameters.notification_id = new List<string>(); //init the notification list
			FBParameters.notification_type = new List<string>();
			FBParameters.notification_friendid = new List<string>();
			FBParameters.notification_fromid = new List<string>();
			
			FBParameters.notifications_counter = data.Count;
			
			Debug.Log("numeroAppRequests"+data.Count);
			
			for(var i = 0; i < data.Count; i ++ )
			{
				var request = data[i] as IDictionary;
				
				string id = request["id"] as string;
				
				var from = request["from"] as IDictionary;
				
				string fromid = from["id"] as string;
				
				var to = request["to"] as IDictionary;
				
				string toid = to["id"] as string;
				
				string type = request["data"] as string;	//dog
				
				Debug.Log("id: "+id+" ,fromID"+fromid+" , toID: "+toid+ " , data: "+type);
				
				FBParameters.notification_id.Add(id);
				FBParameters.notification_type.Add(type);
				FBParameters.notification_fromid.Add(fromid);
				FBParameters.notification_friendid.Add(toid);
			}
			
			if(Application.loadedLevelName == "main")
			{
				
				update_notifications_ui();
			}
		}
		
		/// <summary>
		/// Only notifications addressed to the user and sent by someone on the leaderboard change
		/// rows. A gift marks the user's own row with situation 2; the row keeps the last gift's
		/// id, while all ids and sender names collect in the two lists. A request marks the
		/// sender's row with situation 1, and a later request from the same friend overwrites the
		/// id.
		/// </summary>
		void update_notifications_ui()
		{
			dog_received_requestids = new List<string>();
			dog_received_friendsnames = new List<string>();
			
			for(int i = 0 ; i<FBParameters.notification_id.Count;i++)
			{
				
				if ( FBParameters.notification_type[i] == FBParameters.gift_keyword )	//nos regalan
				{
					if(FBParameters.notification_friendid[i] == FBParameters.userId)
					{
						Debug.Log("te han enviado un dog regalo de :"+FBParameters.notification_fromid[i]);
						if(players_ids.Contains(FBParameters.notification_fromid[i]))
						{
							int id_selected_pos_together = players_ids.IndexOf(FBParameters.userId);
							players_info_scripts[id_selected_pos_together].situation = 2;	//********* <----- really important variable 
							players_info_scripts[id_selected_pos_together].notification_id = FBParameters.notification_id[i];
							players_info_scripts[id_selected_pos_together].update_info();
							
							dog_received_requestids.Add(FBParameters.notification_id[i]);
							
							int friend_obj_pos = players_ids.IndexOf(FBParameters.notification_fromid[i]);
							dog_received_friendsnames.Add(players_info_scripts[friend_obj_pos].ui_name_string);
						}
					}
				}
				else if ( FBParameters.notification_type[i] == FBParameters.requestgift_keyword )	//nos piden
				{
					if(FBParameters.notification_friendid[i] == FBParameters.userId)
					{
						Debug.Log(FBParameters.notification_fromid[i]+" te pide un perro");
						if(players_ids.Contains(FBParameters.notification_fromid[i]))
						{
							int id_selected_pos_together = players_ids.IndexOf(FBParameters.notification_fromid[i]);
							players_info_scripts[id_selected_pos_together].situation = 1;	//REQUEST
							players_info_scripts[id_selected_pos_together].notification_id = FBParameters.notification_id[i];
							players_info_scripts[id_selected_pos_together].update_info();
						}
					}
				}
				
			}
						
		}
		
		/// <summary>
		/// Sends an HTTP DELETE for the request id; the reply is only logged in
		/// OnDeleteRequestComplete.
		/// </summary>
		void deleteAppRequest(string id)
		{
			Debug.Log("Deleting AppRequests...");
			
			Debug.Log("Facebook >> deleteAppRequest");
			Facebook.instance.graphRequest("/"+id, HTTPVerb.DELETE , OnDeleteRequestComplete);
		}
		
		
		
		void OnDeleteRequestComplete(string error, object result)
		{
			if (error != null)
			{
			
				Debug.Log("error apprequest");			
				return;
			
			}
			
			Debug.Log("DELETE REQUEST COMPLETED");
			if(result != null)
			{
				Debug.Log("DELETE REQUEST COMPLETED: "+result);
			}
		}
		#endregion
		
		//log out
		
		public void facebook_logout()
		{
				// Ends the session and clears both stored flags, the retry flag and FBParameters,
				// then reloads "main". "fbinitialgold" is left set, so the login bonus is not
				// offered again.
				FacebookAndroid.logout();
				PlayerPrefs.SetInt("fblogged",0);
				PlayerPrefs.SetInt("fb_publish",0);
				intentado_segunda_conexion_facebook = false;
				FBParameters.reset_values();
				Debug.Log("Facebook logout");
				onepersession = false;
				Application.LoadLevel("main");
		}
		
}
