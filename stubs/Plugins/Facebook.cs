// Stand-in for the Prime31 Facebook (Android) plug-in, a sign-in service: it keeps a session for one
// local user on this device (login opens it with the read permissions asked, reauthorization adds the
// publish ones, logout closes it) and records the dialogs shown, answering each as sent. The Graph
// answers come from Prime31.Facebook (Prime31.cs). Nothing is sent anywhere.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public static class FacebookAndroid {
	// Stand-in only: each dialog the game showed, its type and parameters, in order.
	public static readonly List<KeyValuePair<string, Dictionary<string, string>>> dialogs =
		new List<KeyValuePair<string, Dictionary<string, string>>>();
	static bool sessionOpen;
	static readonly List<object> permissions = new List<object>();

	public static void init() { }
	public static void init(bool printDebugInfo) { }
	public static bool isSessionValid() { return sessionOpen; }
	public static string getAccessToken() { return sessionOpen ? "local-token-" + Facebook.instance.me.id : string.Empty; }
	public static List<object> getSessionPermissions() { return new List<object>(permissions); }

	// The local user accepts the login: the session opens with the permissions asked.
	public static void loginWithReadPermissions(string[] permissions) {
		sessionOpen = true;
		Grant(permissions);
		FacebookManager.SessionOpened();
	}

	// The user accepts the publish permissions; with no open session there is nothing to reauthorize.
	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience) {
		if (!sessionOpen) {
			FacebookManager.ReauthorizationFailed(new P31Error());
			return;
		}
		Grant(permissions);
		FacebookManager.ReauthorizationSucceeded();
	}

	// The user sends the dialog as the game filled it; an app request to friends is answered with the
	// request's id and its recipients, as the service's dialog does.
	public static void showDialog(string dialogType, Dictionary<string, string> parameters) {
		var copy = new Dictionary<string, string>(parameters);
		dialogs.Add(new KeyValuePair<string, Dictionary<string, string>>(dialogType, copy));
		string to;
		parameters.TryGetValue("to", out to);
		string url = "fbconnect://success?request=" + dialogs.Count;
		if (to != null) url += "&to%5B0%5D=" + to;
		FacebookManager.DialogCompleted(url);
	}

	public static void logout() {
		sessionOpen = false;
		permissions.Clear();
	}

	// Stand-in only: a device never logged in, with a fresh user, no dialogs and no listeners.
	public static void Reset() {
		logout();
		dialogs.Clear();
		Facebook.instance = new Facebook();
		FacebookManager.Reset();
	}

	static void Grant(string[] asked) {
		foreach (string permission in asked)
			if (!permissions.Contains(permission)) permissions.Add(permission);
	}
}
public static class FacebookManager {
	public static event Action sessionOpenedEvent;
	public static event Action<P31Error> loginFailedEvent;
	public static event Action reauthorizationSucceededEvent;
	public static event Action<P31Error> reauthorizationFailedEvent;
	public static event Action<object> graphRequestCompletedEvent;
	public static event Action<string> dialogCompletedWithUrlEvent;
	public static event Action<P31Error> dialogFailedEvent;

	internal static void SessionOpened() { if (sessionOpenedEvent != null) sessionOpenedEvent(); }

	internal static void DialogCompleted(string url) {
		if (dialogCompletedWithUrlEvent != null) dialogCompletedWithUrlEvent(url);
	}

	internal static void ReauthorizationSucceeded() {
		if (reauthorizationSucceededEvent != null) reauthorizationSucceededEvent();
	}

	internal static void ReauthorizationFailed(P31Error error) {
		if (reauthorizationFailedEvent != null) reauthorizationFailedEvent(error);
	}

	internal static void Reset() {
		sessionOpenedEvent = null; loginFailedEvent = null; reauthorizationSucceededEvent = null;
		reauthorizationFailedEvent = null; graphRequestCompletedEvent = null; dialogCompletedWithUrlEvent = null;
		dialogFailedEvent = null;
	}
}
public class FacebookMeResult {
	public string id;
	public string first_name;
	public string email;
}
public enum FacebookSessionDefaultAudience { Friends }
