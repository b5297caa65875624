using System;
using System.IO;
using UnityEngine;

// Each test starts the game afresh, as on a new phone: an empty persistent data folder, an empty
// scene and clock, and the game's static state as the classes start with it.
public abstract class GameTest : IDisposable {
	protected readonly string dataPath;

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
		FlurryAndroid.events.Clear();
	}

	public void Dispose() {
		EngineHost.Reset();
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}
}
