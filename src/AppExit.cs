/*
 * Kept across scenes. Each time the app is sent to the background with notifications allowed, it
 * cancels all pending local notifications and schedules them again. The new set covers full
 * energy, each weapon upgrade still running, and a daily reward reminder for tomorrow, the day
 * after and a week later. Cancelling first keeps repeated pauses from stacking duplicates.
 */
using UnityEngine;
using System;

public class AppExit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {}
 
    void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus && DeadHunter.ALLOW_NOTIFICATIONS) {
        	EtceteraAndroid.cancelAllNotifications();
			// missing_hearts is the number of hearts missing from 7; zero or fewer means no energy reminder.
			int missing_hearts = 7 - EncryptedPlayerPrefs.GetInt("actual_hearts");
			if (missing_hearts > 0){
        		// The running timer covers the next heart and each other missing heart takes a
        		// full interval. For example, 3 missing, 30 minutes per heart and 100 s left gives
        		// 2*30*60+100 = 3700 s.
        		int left_sec = ((missing_hearts-1) * DeadHunter.heart_every_minutes * 60) + (int)DeadHunter.tempHeartsControltimeleft;
				EtceteraAndroid.scheduleNotification(left_sec,LoadLanguage.gettext("Your energy is completelly filled!"),LoadLanguage.gettext("Play now!"),string.Empty,string.Empty);
        	}
        	if(DeadHunter.notif_id.Count > 0){
			for (int i=0; i<DeadHunter.notif_id.Count; i++){
				// notif_upgrade_weapon holds finish times on the realtimeSinceStartup clock, so
				// the difference is seconds remaining. Its lists are indexed in parallel up to
				// notif_id.Count.
				int lefttime = DeadHunter.notif_upgrade_weapon[i] - (int)Time.realtimeSinceStartup;
				Debug.Log("notification weapon:" + DeadHunter.notif_upgrade_mejoraarmaname[i] + 
				          " totalleftseconds: " + lefttime);
					// Upgrades that have already finished get no notification.
					if (lefttime>0)
						EtceteraAndroid.scheduleNotification(lefttime,
				                                          DeadHunter.notif_upgrade_mejoraarmaname[i] + " ( " + DeadHunter.notif_upgrade_mejoraname[i] + " ): " +
				                                          LoadLanguage.gettext("Your") + " " +
				                                          LoadLanguage.gettext("upgrade has arrived!"),
				                                          LoadLanguage.gettext("Check it!"),string.Empty,string.Empty);
				}
			}
			
				DateTime myDate = DateTime.Now.AddDays(1);
				// Always tomorrow at hour_daily:minutes_daily, even if that time has not yet
				// passed today. At 22:00 with a 10:00 reward time, the wait is 43200 s.
				DateTime myDate2 = new DateTime(myDate.Year,myDate.Month,myDate.Day,DeadHunter.hour_daily,DeadHunter.minutes_daily,0);
				int left_seconds = 0;
				TimeSpan ts = myDate2.Subtract(DateTime.Now);
				left_seconds = (int)ts.TotalSeconds;
				EtceteraAndroid.scheduleNotification(left_seconds,
				                                          LoadLanguage.gettext("You have a daily reward!"),
				                                          LoadLanguage.gettext("Check it!"),string.Empty,string.Empty);
				// The same reminder is scheduled again one day (86400 s) and seven days (604800 s)
				// after the first.
				EtceteraAndroid.scheduleNotification(86400 + left_seconds,
				                                          LoadLanguage.gettext("You have a daily reward!"),
				                                          LoadLanguage.gettext("Check it!"),string.Empty,string.Empty);
				EtceteraAndroid.scheduleNotification(604800 + left_seconds,
				                                          LoadLanguage.gettext("You have a daily reward!"),
				                                          LoadLanguage.gettext("Check it!"),string.Empty,string.Empty);
			}
    }

}
