// Stand-in for the Prime31 Flurry Analytics (Android) plug-in, an analytics service: it records the
// session and every event it is given, in order, and sends nothing anywhere.
using System.Collections.Generic;

public static class FlurryAndroid {
	public class LoggedEvent {
		public string name;
		public Dictionary<string, string> parameters;
		public bool timed, ended;
	}

	public static string apiKey;
	public static string userId;
	public static readonly List<LoggedEvent> events = new List<LoggedEvent>();

	public static void onStartSession(string apiKey, bool initializeInMemory, bool enableTestAds) { FlurryAndroid.apiKey = apiKey; }
	public static void setUserID(string userId) { FlurryAndroid.userId = userId; }
	public static void logEvent(string eventName, bool isTimed) { logEvent(eventName, null, isTimed); }

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed) {
		events.Add(new LoggedEvent { name = eventName, parameters = parameters == null ? null : new Dictionary<string, string>(parameters), timed = isTimed });
	}

	public static void endTimedEvent(string eventName) {
		LoggedEvent e = events.FindLast(x => x.name == eventName && x.timed && !x.ended);
		if (e != null) e.ended = true;
	}
}
