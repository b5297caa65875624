// Stand-in for Unity 4's Application, Time, Debug, SystemInfo and Screen, and the enums they use.
// The platform is Android, the game's target; persistentDataPath comes from PERSISTENT_DATA_PATH.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine {
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public static class Application {
		/// <summary>
		/// This is always Android here, unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// The host can set this here, while in Unity it is read-only.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName { get; internal set; }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "game-persistent-data");
				Directory.CreateDirectory(path);
				return path.TrimEnd('/', '\\');
			}
		}

		public static void LoadLevel(string name) { EngineHost.LoadLevel(name, null); }

		public static AsyncOperation LoadLevelAsync(string levelName) {
			var operation = new AsyncOperation();
			EngineHost.LoadLevel(levelName, operation);
			return operation;
		}

		public static void Quit() { EngineHost.quitRequested = true; }
	}

	public static class Time {
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// Only the host's Advance moves this, unlike Unity, where it follows the real clock.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static int frameCount { get; private set; }

		internal static void Advance(float seconds) {
			realtimeSinceStartup += seconds;
			deltaTime = Math.Min(seconds, maximumDeltaTime) * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			frameCount++;
		}

		internal static void LevelLoaded() { timeSinceLevelLoad = 0; }
		internal static void Reset() { time = deltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0; frameCount = 0; timeScale = 1f; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		/// <summary>
		/// This draws nothing, unlike Unity, which draws the line in the editor.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public class SystemInfo {
		// Stable for the machine: derived from its name and, where there is one, its machine id.
		public static string deviceUniqueIdentifier {
			get {
				string seed = Environment.MachineName;
				if (File.Exists("/etc/machine-id")) seed += File.ReadAllText("/etc/machine-id").Trim();
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(seed));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public static class Screen {
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 800;
	}
}
