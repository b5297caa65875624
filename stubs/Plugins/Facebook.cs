// Stand-in for the Prime31 Facebook (Android) plug-in, a sign-in service.
// Declarations only where a later issue brings the behaviour (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public static class FacebookAndroid {
	public static void init() { throw new NotImplementedException("Facebook and Google Play"); }
	public static void init(bool printDebugInfo) { throw new NotImplementedException("Facebook and Google Play"); }
	public static bool isSessionValid() { throw new NotImplementedException("Facebook and Google Play"); }
	public static string getAccessToken() { throw new NotImplementedException("Facebook and Google Play"); }
	public static List<object> getSessionPermissions() { throw new NotImplementedException("Facebook and Google Play"); }
	public static void loginWithReadPermissions(string[] permissions) { throw new NotImplementedException("Facebook and Google Play"); }
	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience) { throw new NotImplementedException("Facebook and Google Play"); }
	public static void showDialog(string dialogType, Dictionary<string, string> parameters) { throw new NotImplementedException("Facebook and Google Play"); }
	public static void logout() { throw new NotImplementedException("Facebook and Google Play"); }
}
public static class FacebookManager {
	public static event Action sessionOpenedEvent;
	public static event Action<P31Error> loginFailedEvent;
	public static event Action reauthorizationSucceededEvent;
	public static event Action<P31Error> reauthorizationFailedEvent;
	public static event Action<object> graphRequestCompletedEvent;
	public static event Action<string> dialogCompletedWithUrlEvent;
	public static event Action<P31Error> dialogFailedEvent;
}
public class FacebookMeResult {
	public string id;
	public string first_name;
	public string email;
}
public enum FacebookSessionDefaultAudience { Friends }
