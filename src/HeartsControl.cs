using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The energy: at most 7 hearts, kept in "actual_hearts"; while there are fewer, one comes back every
/// DeadHunter.heart_every_minutes, also while the game is closed ("hearts_next_time" is when the next
/// one comes, in seconds since 1970). Playing a mission costs one.
/// </summary>
public class HeartsControl : MonoBehaviour {
	public int actual_hearts;
	public GameObject btn_more_energy;
	public bool presstoplay;
	private const int max_hearts = 7;
	// "hearts_next_time" as saved, read once when the screen opens.
	private long next_time;

	void Awake() {
		next_time = EncryptedPlayerPrefs.GetInt("hearts_next_time");
		if (EncryptedPlayerPrefs.HasKey("actual_hearts"))
			actual_hearts = EncryptedPlayerPrefs.GetInt("actual_hearts");
		else
			save_hearts(max_hearts);
		refill();
	}

	void Update() {
		refill();
	}

	// Adds the hearts whose time has come and keeps the seconds left to the next one.
	void refill() {
		long now = ConvertTime.convert_seconds(DateTime.Now);
		int period = DeadHunter.heart_every_minutes * 60;
		int hearts = actual_hearts;
		while (hearts < max_hearts && now >= next_time) {
			hearts++;
			next_time += period;
		}
		if (hearts != actual_hearts) {
			EncryptedPlayerPrefs.SetInt("hearts_next_time", (int)next_time);
			save_hearts(hearts);
		}
		if (actual_hearts < max_hearts)
			DeadHunter.tempHeartsControltimeleft = next_time - now;
		else
			DeadHunter.tempHeartsControltimeleft = 0;
	}

	void save_hearts(int hearts) {
		actual_hearts = hearts;
		EncryptedPlayerPrefs.SetInt("actual_hearts", hearts);
	}

	public void delete_heart() {
		if (actual_hearts <= 0)
			return;
		// A full energy starts counting the time to the next heart now.
		if (actual_hearts >= max_hearts) {
			next_time = ConvertTime.convert_seconds(DateTime.Now) + DeadHunter.heart_every_minutes * 60;
			EncryptedPlayerPrefs.SetInt("hearts_next_time", (int)next_time);
		}
		save_hearts(actual_hearts - 1);
		refill();
	}

	public void show_more_energy() {
		btn_more_energy.SetActive(true);
		DeadHunter.is_ui_window_opened = true;
	}

	public void hide_more_energy() {
		btn_more_energy.SetActive(false);
		DeadHunter.is_ui_window_opened = false;
	}

	public void check_energy_flurry() {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("energia", actual_hearts.ToString());
		parameters.Add("mision", LoadMission.last_map_played + string.Empty + LoadMission.last_type_mission_played);
		FlurryAndroid.logEvent("Energia", parameters, false);
	}
}
