// Stand-in for Unity's Resources and TextAsset: a text file under the game's Resources folder (copied
// beside the build) loads as a TextAsset, a prefab the host registered loads as that object, and
// anything else as a blank placeholder of the asked type (the art is not part of the project).
using System;
using System.IO;

namespace UnityEngine {
	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Resources {
		static string folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance) {
			GameObject prefab = EngineHost.Prefab(path);
			if (prefab != null && systemTypeInstance.IsInstanceOfType(prefab)) return prefab;
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) {
				foreach (string ext in new[] { ".txt", ".bytes", ".csv", ".json", ".xml" }) {
					string file = Path.Combine(folder, path + ext);
					if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
				}
			}
			if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject)) {
				bool was = EngineHost.buildingAsset;
				EngineHost.buildingAsset = true;
				try { return new GameObject(Path.GetFileName(path)); } finally { EngineHost.buildingAsset = was; }
			}
			if (systemTypeInstance == typeof(TextAsset)) return null;
			Object blank = (Object)Activator.CreateInstance(systemTypeInstance, true);
			blank.name = Path.GetFileName(path);
			return blank;
		}
	}
}
