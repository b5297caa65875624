// Stand-in for the Prime31 Etcetera (Android) plug-in: local notifications and alerts of the device.
// Declarations only where a later issue brings the behaviour (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class EtceteraAndroid {
	public static void cancelAllNotifications() { throw new NotImplementedException("main menu"); }
	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData) { throw new NotImplementedException("main menu"); }
	public static void showAlert(string title, string message, string positiveButton, string negativeButton) { throw new NotImplementedException("main menu"); }
}
public static class EtceteraAndroidManager {
	public static event Action<string> alertButtonClickedEvent;
	public static event Action alertCancelledEvent;
}
