// Stand-in for the Prime31 helpers of its Facebook plug-in (namespace Prime31). Facebook answers the
// Graph requests the game makes from what it holds for the local user: the user, the friends who
// play and their names and scores, the app requests waiting for the user, and what the game posted
// or deleted. The host (tests, the start) fills it; nothing is sent anywhere.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Prime31 {
	public class Facebook {
		public FacebookMeResult me = new FacebookMeResult { id = "100001", first_name = "Alex", email = "alex@localhost" };
		// Stand-in only: full names by id (the user's too), the app's scores by user id, and the app
		// requests sent to the user, in the Graph's shape.
		public readonly Dictionary<string, string> names = new Dictionary<string, string> { { "100001", "Alex Local" } };
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		public readonly List<Dictionary<string, object>> appRequests = new List<Dictionary<string, object>>();
		int lastRequest;
		const string NoSession = "An active access token must be used to query information about the current user.";

		public static Facebook instance { get; internal set; } = new Facebook();

		// Stand-in only: a friend of the user who plays the game, with a score on its board.
		public void addFriend(string id, string name, long score) {
			names[id] = name;
			scores[id] = score;
		}

		// Stand-in only: a friend sends the user an app request carrying data; returns the request's id.
		public string addAppRequest(string fromId, string data) {
			string id = ++lastRequest + "_" + me.id;
			appRequests.Add(new Dictionary<string, object> { { "id", id }, { "from", User(fromId) }, { "to", User(me.id) },
				{ "data", data }, { "message", "" } });
			return id;
		}

		public void getMe(Action<string, FacebookMeResult> completionHandler) {
			if (!FacebookAndroid.isSessionValid()) {
				completionHandler(NoSession, null);
				return;
			}
			completionHandler(null, new FacebookMeResult { id = me.id, first_name = me.first_name, email = me.email });
		}

		public void graphRequest(string path, Action<string, object> completionHandler) {
			Answer(path, "GET", null, completionHandler);
		}

		public void graphRequest(string path, HTTPVerb verb, Action<string, object> completionHandler) {
			Answer(path, verb.ToString(), null, completionHandler);
		}

		public void graphRequest(string path, HTTPVerb verb, Dictionary<string, object> parameters, Action<string, object> completionHandler) {
			Answer(path, verb.ToString(), parameters, completionHandler);
		}

		// The paths the game asks: posting the user's score, the app's scores (one entry a player, best
		// first), the user's app requests, and deleting one of them by its id.
		void Answer(string path, string verb, Dictionary<string, object> parameters, Action<string, object> handler) {
			string[] parts = path.Trim('/').Split('/');
			if (!FacebookAndroid.isSessionValid()) {
				handler(NoSession, null);
			} else if (verb == "POST" && path == "me/scores") {
				scores[me.id] = long.Parse(parameters["score"].ToString());
				handler(null, true);
			} else if (verb == "GET" && parts.Length == 2 && parts[0] != "me" && parts[1] == "scores") {
				handler(null, Data(AppScores()));
			} else if (verb == "GET" && path == "me/apprequests") {
				handler(null, Data(new List<object>(appRequests)));
			} else if (verb == "DELETE" && parts.Length == 1 && appRequests.Exists(r => (string)r["id"] == parts[0])) {
				appRequests.RemoveAll(r => (string)r["id"] == parts[0]);
				handler(null, true);
			} else {
				handler("(#803) Some of the aliases you requested do not exist: " + path, null);
			}
		}

		List<object> AppScores() {
			var ids = new List<string>(scores.Keys);
			ids.Sort((a, b) => scores[b].CompareTo(scores[a]));
			var entries = new List<object>();
			foreach (string id in ids)
				entries.Add(new Dictionary<string, object> { { "user", User(id) }, { "score", scores[id] } });
			return entries;
		}

		Dictionary<string, object> User(string id) {
			string name;
			names.TryGetValue(id, out name);
			return new Dictionary<string, object> { { "id", id }, { "name", name } };
		}

		static Dictionary<string, object> Data(List<object> entries) {
			return new Dictionary<string, object> { { "data", entries } };
		}
	}
	public enum HTTPVerb { POST, DELETE }
	public class P31Error {
	}
	public static class Utils {
		public static void logObject(object obj) { UnityEngine.Debug.Log(obj); }
	}
}
