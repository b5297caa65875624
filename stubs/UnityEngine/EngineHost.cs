// Stand-in only (no Unity counterpart): the engine's scene registry and frame loop, driven by the host
// (the tests, the start). Frames(n, seconds) advances n frames; RegisterScene/RegisterPrefab take the
// builders that stand in for the scenes and prefabs Unity would load from the project's assets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class EngineHost {
		internal static bool buildingAsset;
		internal static bool inFrame;
		static int deferAwake;
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Component> awaiting = new List<Component>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<Exception> errors = new List<Exception>();
		static string pendingLevel;
		static AsyncOperation pendingOperation;
		static int pendingFrames;

		public static bool quitRequested { get; internal set; }

		// Empties the scene and every registry, and sets the clock back to zero (a fresh start of the game).
		public static void Reset() {
			foreach (GameObject go in scene.ToList()) go.destroyed = true;
			scene.Clear(); awaiting.Clear(); toDestroy.Clear(); errors.Clear();
			sceneBuilders.Clear(); prefabBuilders.Clear(); prefabs.Clear();
			pendingLevel = null; pendingOperation = null; pendingFrames = 0; quitRequested = false; deferAwake = 0;
			Time.Reset();
			Physics.Reset();
			Input.Reset();
			Application.loadedLevelName = null;
			PlayerPrefs.Reload();
		}

		public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; }

		// A prefab that Resources.Load(path) returns; it is built once, as an asset (outside the scene).
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; prefabs.Remove(path); }

		internal static GameObject Prefab(string path) {
			if (prefabs.TryGetValue(path, out GameObject built)) return built;
			if (!prefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
			bool was = buildingAsset;
			buildingAsset = true;
			try { built = build(); } finally { buildingAsset = was; }
			return prefabs[path] = built;
		}

		// Builds objects as a scene does: their fields are set before any Awake runs.
		public static void BuildScene(Action build) {
			deferAwake++;
			try { build(); } finally { deferAwake--; }
			if (deferAwake == 0) {
				foreach (Component c in awaiting.ToList()) Wake(c);
				awaiting.Clear();
			}
			ThrowErrors();
		}

		// Sends a message to every active script, as the engine does for OnApplicationPause and its kind.
		public static void Broadcast(string methodName, object value) {
			foreach (MonoBehaviour b in Behaviours(true)) Call(b, methodName, value);
			ThrowErrors();
		}

		public static void Frames(int count, float seconds) {
			for (int i = 0; i < count && !quitRequested; i++) Frame(seconds);
			ThrowErrors();
		}

		static void Frame(float seconds) {
			inFrame = true;
			try {
				Time.Advance(seconds);
				List<MonoBehaviour> behaviours = Behaviours(true);
				foreach (MonoBehaviour b in behaviours)
					if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = true; Call(b, "Start", null); }
				foreach (MonoBehaviour b in behaviours)
					if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update", null);
				foreach (GameObject g in SceneObjects())
					foreach (Animator a in g.components.OfType<Animator>()) if (g.activeInHierarchy && a.enabled) a.Evaluate();
				// The Physics.Triggers call comes once per frame, after Update and the Animators
				// and before Invoke targets, coroutines and LateUpdate. Unity steps physics in its
				// fixed-timestep phase instead, before Update, and may do so zero or several times
				// in one frame.
				Physics.Triggers();
				foreach (MonoBehaviour b in Behaviours(false)) RunInvokes(b);
				foreach (MonoBehaviour b in Behaviours(true)) {
					foreach (Coroutine co in b.coroutines.ToList()) {
						if (co.done || co.steppedFrame == Time.frameCount || co.Waiting) continue;
						try { co.Step(b); } catch (Exception e) { Record(e); co.done = true; b.coroutines.Remove(co); }
					}
				}
				foreach (MonoBehaviour b in behaviours)
					if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "LateUpdate", null);
			} finally {
				inFrame = false;
				Input.EndFrame();
			}
			foreach (Object o in toDestroy.ToList()) DestroyNow(o);
			toDestroy.Clear();
			// An asynchronous load asked for in a frame ends two frames later, its progress showing meanwhile.
			if (pendingLevel != null && pendingFrames > 0) pendingFrames--;
			else if (pendingLevel != null) {
				string level = pendingLevel;
				AsyncOperation op = pendingOperation;
				pendingLevel = null; pendingOperation = null;
				Load(level);
				if (op != null) op.isDone = true;
			}
		}

		static void RunInvokes(MonoBehaviour b) {
			foreach (MonoBehaviour.Invocation inv in b.invocations.ToList()) {
				if (b.destroyed || inv.at > Time.time || !b.invocations.Contains(inv)) continue;
				if (inv.repeat < 0) b.invocations.Remove(inv);
				else inv.at += Math.Max(inv.repeat, 0.0001f);
				Call(b, inv.method, null);
			}
		}

		internal static List<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToList(); }

		static List<MonoBehaviour> Behaviours(bool activeOnly) {
			return scene.Where(g => !g.destroyed && (!activeOnly || g.activeInHierarchy))
				.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).ToList();
		}

		internal static void Register(GameObject go) {
			if (go.isAsset) return;
			foreach (Transform t in Tree(go.transform)) {
				scene.Add(t.gameObject);
				foreach (Component c in t.gameObject.components) Added(c);
			}
		}

		static IEnumerable<Transform> Tree(Transform t) {
			yield return t;
			foreach (Transform child in t.children.ToList())
				foreach (Transform d in Tree(child)) yield return d;
		}

		internal static void Added(Component c) {
			if (deferAwake > 0) awaiting.Add(c);
			else Wake(c);
		}

		static void Wake(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
			if (b.enabled && !b.destroyed) Call(b, "OnEnable", null);
		}

		internal static void ActivationChanged(GameObject go, bool active) {
			foreach (Transform t in Tree(go.transform)) {
				if (t.gameObject != go && !t.gameObject.activeSelf) continue;
				foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList()) {
					if (active) { if (deferAwake > 0) awaiting.Add(b); else Wake(b); continue; }
					b.coroutines.ForEach(co => co.done = true);
					b.coroutines.Clear();
					if (b.enabled && b.awoken) Call(b, "OnDisable", null);
				}
			}
		}

		internal static void EnabledChanged(Behaviour behaviour, bool enabled) {
			if (!(behaviour is MonoBehaviour b)) return;
			if (enabled && !b.awoken) Wake(b);
			else if (b.awoken) Call(b, enabled ? "OnEnable" : "OnDisable", null);
		}

		internal static void ScheduleDestroy(Object o) {
			if (inFrame) { if (!toDestroy.Contains(o)) toDestroy.Add(o); }
			else DestroyNow(o);
		}

		static void DestroyNow(Object o) {
			if (o.destroyed) return;
			if (o is GameObject go) {
				foreach (Transform t in Tree(go.transform).Reverse()) {
					foreach (Component c in t.gameObject.components.ToList()) DestroyComponent(c);
					t.gameObject.destroyed = true;
					scene.RemoveAll(g => ReferenceEquals(g, t.gameObject));
				}
				go.transform.AttachTo(null);
			} else if (o is Component c) {
				DestroyComponent(c);
				c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
			} else {
				o.destroyed = true;
			}
		}

		static void DestroyComponent(Component c) {
			if (c is MonoBehaviour b && b.awoken && !b.destroyed) {
				if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
				Call(b, "OnDestroy", null);
				b.invocations.Clear();
				b.coroutines.Clear();
			}
			c.destroyed = true;
		}

		internal static void LoadLevel(string name, AsyncOperation operation) {
			if (inFrame) {
				pendingLevel = name; pendingOperation = operation; pendingFrames = operation != null ? 2 : 0;
				return;
			}
			Load(name);
			if (operation != null) operation.isDone = true;
			ThrowErrors();
		}

		static void Load(string name) {
			foreach (GameObject go in scene.Where(g => g.transform.parent == null && !g.keepOnLoad && !g.destroyed).ToList()) DestroyNow(go);
			Application.loadedLevelName = name;
			Time.LevelLoaded();
			if (sceneBuilders.TryGetValue(name, out Action build)) BuildScene(build);
			else Debug.Log("Level '" + name + "' has no scene builder registered: loaded empty");
			// OnLevelWasLoaded gets the name's position among the registered scene keys, or -1 for
			// a name never registered. Unity passes the level's index from the build settings.
			int index = sceneBuilders.Keys.ToList().IndexOf(name);
			foreach (MonoBehaviour b in Behaviours(true)) Call(b, "OnLevelWasLoaded", index);
		}

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Calls a Unity message (Awake, Update, an Invoke target...), private or public, logging what it throws
		// as Unity does; Frames and the other entry points rethrow the first such error to the host.
		internal static void Call(MonoBehaviour b, string method, object value) {
			if (!messages.TryGetValue((b.GetType(), method), out MethodInfo m)) {
				m = b.Find(method, value);
				messages[(b.GetType(), method)] = m;
			}
			if (m == null) return;
			try {
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
				// Any message whose method returns an IEnumerator is started as a coroutine here,
				// Awake, Update and Invoke targets included. Unity accepts that form only for some
				// messages, such as Start.
				if (result is System.Collections.IEnumerator routine) b.StartCoroutine(routine);
			} catch (TargetInvocationException e) {
				Record(e.InnerException);
			}
		}

		static void Record(Exception e) {
			Debug.LogError(e.ToString());
			errors.Add(e);
		}

		static void ThrowErrors() {
			if (errors.Count == 0) return;
			Exception first = errors[0];
			errors.Clear();
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(first).Throw();
		}
	}
}
