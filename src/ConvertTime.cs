using System;

public static class ConvertTime {
	// The daily reward is due once per calendar day; its day in the reward table is the number of
	// days since the install date, which is saved on the first check.
	public static void CalculateisNextDay() {
		long today = convert_seconds(DateTime.Now.Date) / 86400;
		if (!EncryptedPlayerPrefs.HasKey("install_date"))
			EncryptedPlayerPrefs.SetInt("install_date", (int)convert_seconds(DateTime.Now));
		DeadHunter.actualday = (int)(today - EncryptedPlayerPrefs.GetInt("install_date") / 86400);
		DeadHunter.show_daily_reward = EncryptedPlayerPrefs.GetInt("last_reward_day") != today;
		if (DeadHunter.show_daily_reward)
			EncryptedPlayerPrefs.SetInt("last_reward_day", (int)today);
	}

	// Whole seconds since 1970-01-01.
	public static long convert_seconds(DateTime date) {
		TimeSpan diff = date - new DateTime(1970, 1, 1);
		return diff.Days * 86400L + diff.Hours * 3600 + diff.Minutes * 60 + diff.Seconds;
	}
}
