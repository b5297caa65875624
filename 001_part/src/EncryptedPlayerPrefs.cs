using UnityEngine;
using System;
using System.Collections.Generic;

public static class EncryptedPlayerPrefs {
	public static void DeleteKey(string key) { throw new NotImplementedException("game data"); }
	public static int GetInt(string key) { throw new NotImplementedException("game data"); }
	public static string GetString(string key) { throw new NotImplementedException("game data"); }
	public static bool HasKey(string key) { throw new NotImplementedException("game data"); }
	public static void SetInt(string key, int value) { throw new NotImplementedException("game data"); }
	public static void SetString(string key, string value) { throw new NotImplementedException("game data"); }
}
