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

	public void Dispose() {
		EngineHost.Reset();
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}
}
