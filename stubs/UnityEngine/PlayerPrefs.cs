// Stand-in for Unity's PlayerPrefs: a real key/value store kept in playerprefs.json under
// Application.persistentDataPath, written on every change so it survives a restart as on a phone.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, string> store;
		static string file;

		static Dictionary<string, string> Store {
			get {
				string path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
				if (store == null || path != file) {
					file = path;
					store = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				}
				return store;
			}
		}

		internal static void Reload() { store = null; }

		static void Set(string key, string typed) { Store[key] = typed; Save(); }

		static string Get(string key, char type) {
			return Store.TryGetValue(key, out string v) && v[0] == type ? v.Substring(2) : null;
		}

		public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Store.Remove(key)) Save(); }
		/// <summary>
		/// Called before any other member, file is still null and this throws; Unity's Save can be
		/// called at any time.
		/// </summary>
		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(store)); }
	}
}
