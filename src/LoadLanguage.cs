using UnityEngine;
using System;
using System.Collections.Generic;

// The texts of the language set in GAME_LANGUAGE (a code such as en or es; English by default), read
// from Resources/languages/<code>.txt, one "key=text" a line.
public static class LoadLanguage {
	public static string language;
	static Dictionary<string, string> textos;

	public static void check_language() {
		language = Environment.GetEnvironmentVariable("GAME_LANGUAGE");
		if (string.IsNullOrEmpty(language)) language = "en";
		language = language.ToLowerInvariant();
		TextAsset file = Resources.Load("languages/" + language, typeof(TextAsset)) as TextAsset;
		if (file == null) {
			language = "en";
			file = Resources.Load("languages/en", typeof(TextAsset)) as TextAsset;
		}
		textos = new Dictionary<string, string>();
		foreach (string line in file.text.Split('\n')) {
			int pos = line.IndexOf('=');
			if (pos > 0) textos[line.Substring(0, pos)] = line.Substring(pos + 1).TrimEnd('\r');
		}
	}

	public static string gettext(string key) {
		if (textos == null) check_language();
		string text;
		return textos.TryGetValue(key, out text) ? text : key;
	}
}
