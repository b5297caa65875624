using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Each test starts the game afresh, as on a new phone: an empty persistent data folder, an empty
// scene and clock, and the game's static state as the classes start with it.
public abstract class GameTest : IDisposable {
	protected readonly string dataPath;
	// The game data classes' static fields as they start, restored (lists and arrays copied) for each test.
	static readonly (FieldInfo, object)[] gameData = new[] { typeof(DeadHunter), typeof(Weapon), typeof(LoadMission), typeof(LoadLanguage) }
		.SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Select(field => (field, field.GetValue(null))).ToArray();

	protected GameTest() {
		dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
		EngineHost.Reset();
		SaveLoadData.filepath = string.Empty;
		SaveLoadData.Datos.Clear();
		SaveLoadData.fileloaded = false;
		Metricas.filepath = string.Empty;
		Metricas.Datos.Clear();
		Metricas.flurry_session_initiated = false;
		Metricas.estadisticas_fileloaded = false;
		FlurryAndroid.events.Clear();
		EtceteraAndroid.Reset();
		InAppBilling.Reset();
		FacebookAndroid.Reset(); PlayGameServices.Reset(); FBParameters.reset_values();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Input.SetKey(KeyCode.Escape, false);
		foreach (var (field, value) in gameData)
			field.SetValue(null, value is Array array ? array.Clone() : value is System.Collections.IList list ? Activator.CreateInstance(field.FieldType, list) : value);
		Environment.SetEnvironmentVariable("GAME_LANGUAGE", null);
	}

	protected static void Press(string path) { GameObject.Find(path).GetComponent<tk2dUIItem>().Press(); }
	protected static string Shown(string path) { return GameObject.Find(path).GetComponent<tk2dTextMesh>().shownText; }

	// Android's back button, pressed for a frame.
	protected static void Back() {
		Input.SetKey(KeyCode.Escape, true);
		EngineHost.Frames(1, 0.1f);
		Input.SetKey(KeyCode.Escape, false);
		EngineHost.Frames(4, 0.1f);
	}

	// Loads a built-in mission as the missions screen does, then its room.
	protected static void LoadRoom(int region, int type, int id) {
		LoadMission.load_regions_names();
		LoadMission.actual_map_title = LoadMission.maps_titles[region - 1];
		LoadMission.busca_misiones_existentes(region);
		LoadMission.carga_mision("", region, type, id);
		Application.LoadLevel(LoadMission.scenename);
	}

	// Turns the player's view onto a point as a finger drag does (one FingerGestures movement), then lifts the finger.
	protected static void Aim(Vector3 target) {
		AutoFireCS autofire = UnityEngine.Object.FindObjectOfType<AutoFireCS>();
		Vector3 d = target - autofire.mytransform.position;
		float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
		float pitch = -(float)(Math.Asin(d.y / d.magnitude) * 180 / Math.PI);
		Vector3 now = autofire.player.eulerAngles;
		float grados = autofire.grados_por_unidad * autofire.move_sensibilidad * autofire.cameraplayer.fieldOfView / 60;
		float dx = Mathf.Repeat(yaw - now.y + 180, 360) - 180;
		float dy = Mathf.Repeat(now.x - pitch + 180, 360) - 180;
		var move = new FingerMotionEvent { Phase = FingerMotionPhase.Updated,
			Finger = new FingerGestures.Finger { DeltaPosition = new Vector2(dx / grados, dy / grados) } };
		autofire.gameObject.SendMessage("OnFingerMove", move, SendMessageOptions.RequireReceiver);
		EngineHost.Frames(1, 1f / 60);
		Lift();
	}

	// The finger leaves the screen: the drag ends.
	protected static void Lift() {
		var end = new FingerMotionEvent { Phase = FingerMotionPhase.Ended, Finger = new FingerGestures.Finger() };
		GameObject player = UnityEngine.Object.FindObjectOfType<AutoFireCS>().gameObject;
		player.SendMessage("OnFingerMove", end, SendMessageOptions.RequireReceiver);
	}

	public void Dispose() {
		EngineHost.Reset();
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}
}
