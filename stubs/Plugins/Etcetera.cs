// Stand-in for the Prime31 Etcetera (Android) plug-in, a device service: it records the local
// notifications scheduled and the alert shown; the host answers the alert as the user would.
using System;
using System.Collections.Generic;

public static class EtceteraAndroid {
	public class Notification {
		public int id;
		public long secondsFromNow;
		public string title, subtitle, tickerText, extraData;
	}

	public static readonly List<Notification> notifications = new List<Notification>();
	// The alert on screen (title, message, positive and negative button), null when none.
	public static string[] alert;
	static int lastId;

	public static void cancelAllNotifications() { notifications.Clear(); }

	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData) {
		notifications.Add(new Notification { id = ++lastId, secondsFromNow = secondsFromNow, title = title, subtitle = subtitle, tickerText = tickerText, extraData = extraData });
		return lastId;
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton) {
		alert = new[] { title, message, positiveButton, negativeButton };
	}

	// Stand-in only: a fresh device, with nothing scheduled or shown and no listeners.
	public static void Reset() { notifications.Clear(); alert = null; EtceteraAndroidManager.Reset(); }
}
public static class EtceteraAndroidManager {
	public static event Action<string> alertButtonClickedEvent;
	public static event Action alertCancelledEvent;

	// Stand-in only: the user presses the alert's button with that label, or dismisses it (null).
	public static void answerAlert(string button) {
		EtceteraAndroid.alert = null;
		if (button == null) { if (alertCancelledEvent != null) alertCancelledEvent(); }
		else if (alertButtonClickedEvent != null) alertButtonClickedEvent(button);
	}

	internal static void Reset() { alertButtonClickedEvent = null; alertCancelledEvent = null; }
}
