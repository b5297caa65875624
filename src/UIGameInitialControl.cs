/*
 * Runs the mission briefing. It hides the game UI camera, turns off the player camera, and fills
 * the mission, reward and region texts from LoadMission. startGame fades out, then startGame2
 * restores both cameras, starts play through AutoFireCS and destroys the briefing object.
 */
using UnityEngine;

public class UIGameInitialControl : MonoBehaviour {

	public AutoFireCS autofire;
	createmutantes creamutantes;
	public GameObject CameraUI;
	public Camera CameraPlayer;
	public Transform camerarenderreference;
	public tk2dTextMesh description_mission_text;
	public tk2dTextMesh reward_mission_text;
	public RenderTexture myrt;
	Transform zombieseleccionado;
	public tk2dBaseSprite button_start;
	public BoxCollider button_start_collider;
	public GameObject cameraZombie;
	public GameObject BrokenScreen;
	public tk2dTextMesh title_region;
	void Awake(){
		// For mission type 3 the zombie camera view is replaced by the broken screen.
		if (LoadMission.mission_type == 3) {//escape
			cameraZombie.SetActive(false);
			BrokenScreen.SetActive(true);
		}
	}
	// Use this for initialization
	void Start () {
		autofire = FindObjectOfType<AutoFireCS> ().GetComponent<AutoFireCS> ();
		creamutantes = FindObjectOfType<createmutantes> ().GetComponent<createmutantes> ();
		CameraUI = GameObject.Find ("CameraGUI");
		CameraPlayer = GameObject.Find("CameraPlayer").GetComponent<Camera>();
		CameraUI.SetActive (false);
		CameraPlayer.enabled = false;

		// Singular wording is chosen when a count is 1. For example, 3 zombies and 1 human build
		// "Kill 3 zombies before a human dies", with each key translated by LoadLanguage.
		string mzombies = LoadMission.mission_zombies_objetive == 1 ? LoadLanguage.gettext("one zombie") : LoadMission.mission_zombies_objetive + " " + LoadLanguage.gettext("zombies");
		string mhumans = LoadMission.human_died_permitted == 1 ? LoadLanguage.gettext("a human dies") : LoadMission.human_died_permitted + " " + LoadLanguage.gettext("humans die");

		description_mission_text.text = LoadLanguage.gettext ("Kill") + " " + mzombies + " " + LoadLanguage.gettext ("before") + " " + mhumans + string.Empty;
		description_mission_text.Commit ();
		reward_mission_text.text = LoadMission.mission_reward + string.Empty;
		reward_mission_text.Commit ();
        // zombiesObjetive must hold at least one entry, or index 0 fails; when there are several,
        // one is picked at random.
        if (creamutantes.zombiesObjetive.Count > 1) {
			zombieseleccionado = creamutantes.zombiesObjetive [Random.Range (0, creamutantes.zombiesObjetive.Count)].transform;
		} else {
			zombieseleccionado = creamutantes.zombiesObjetive [0].transform;
		}

		// The start button is dimmed and disabled, but activeButton turns it back on at the end of
		// this same Start.
		button_start.color = new Color (1, 1, 1, 0.2f);
		button_start_collider.enabled = false;
		title_region.text = LoadMission.actual_map_title;
		title_region.Commit ();
		activeButton ();
	}

	void activeButton(){
		button_start.color = Color.white;
		button_start_collider.enabled = true;
	}

	void update_cam(){
		// Moves the render reference to a random objective zombie, then schedules itself again
		// after 1.5 to 3.5 seconds until startGame cancels it.
		camerarenderreference.position = creamutantes.zombiesObjetive [Random.Range (0, creamutantes.zombiesObjetive.Count)].transform.position;
		Invoke ("update_cam", Random.Range (1.5f, 3.5f));
	}
	
	// Update is called once per frame
	void Update () {
	}

	void startGame(){
		CancelInvoke ("update_cam");
		GameObject fade = GameObject.Find ("CameraBlack");
		if (fade) {
			// The half-second delay gives the fade on CameraBlack time to play. Without that
			// object, startGame2 runs on the next invoke with no wait.
			fade.SendMessage ("activar", SendMessageOptions.DontRequireReceiver);
			Invoke ("startGame2", 0.5f);
		} else {
			Invoke ("startGame2", 00f);
		}
	}

	void startGame2(){
		CameraUI.SetActive (true);
		CameraPlayer.enabled = true;
		autofire.startgame ();
		Destroy (gameObject);
	}
}
