using UnityEngine;
using System;
using System.Collections.Generic;

public static class LoadLanguage {
	public static string language;
	public static void check_language() { throw new NotImplementedException("game data"); }
	public static string gettext(string key) { throw new NotImplementedException("game data"); }
}
