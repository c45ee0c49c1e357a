// Stand-in for the SmartLocalization library: reads one plain key=value file per language,
// Languages/<code>.txt beside the program (English ships with the game's scripts).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SmartLocalization {

	public class LanguageManager {
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Languages");
		static LanguageManager instance;
		Dictionary<string, string> texts;

		public static LanguageManager Instance { get { return instance ?? (instance = new LanguageManager()); } }

		LanguageManager() { ChangeLanguage("en"); }

		/// <summary>Loads the language's file; an unknown code keeps the current language.</summary>
		public void ChangeLanguage(string languageCode) {
			string file = Path.Combine(folder, languageCode + ".txt");
			if (!File.Exists(file)) return;
			texts = File.ReadAllLines(file).Where(l => l.Contains('=') && !l.StartsWith("#"))
				.ToDictionary(l => l.Substring(0, l.IndexOf('=')).Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());
		}

		/// <summary>The text for the key in the current language, or null when it has none.</summary>
		public string GetTextValue(string key) {
			return texts != null && texts.TryGetValue(key, out string value) ? value : null;
		}
	}
}
