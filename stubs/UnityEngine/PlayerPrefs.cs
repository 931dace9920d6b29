// Stand-in for UnityEngine.PlayerPrefs, the saved settings: missing keys read 0 or "", as in the
// engine. The start loads them from a file and Save writes them back to it.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	public static class PlayerPrefs {

		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string file;

		public static int GetInt (string key) => prefs.TryGetValue(key, out object value) && value is int found ? found : 0;

		public static float GetFloat (string key) => prefs.TryGetValue(key, out object value) && value is float found ? found : 0f;

		public static string GetString (string key) => prefs.TryGetValue(key, out object value) && value is string found ? found : "";

		public static void SetInt (string key, int value) {
			prefs[key] = value;
		}

		public static void SetFloat (string key, float value) {
			prefs[key] = value;
		}

		public static void SetString (string key, string value) {
			prefs[key] = value;
		}

		public static void DeleteAll () {
			prefs.Clear();
		}

		// Keeps the prefs of that file, one "key, type, value" line each, and saves to it from now on.
		public static void Load (string path) {
			file = path;
			prefs.Clear();
			if (!File.Exists(path)) {
				return;
			}
			foreach (string line in File.ReadAllLines(path)) {
				string[] parts = line.Split('\t', 3);
				if (parts.Length < 3) {
					continue;
				}
				if (parts[1] == "int") {
					prefs[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
				} else if (parts[1] == "float") {
					prefs[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
				} else {
					prefs[parts[0]] = parts[2];
				}
			}
		}

		public static void Save () {
			if (file == null) {
				return;
			}
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pref in prefs) {
				string type = pref.Value is int ? "int" : pref.Value is float ? "float" : "string";
				lines.Add(pref.Key + "\t" + type + "\t" + string.Format(CultureInfo.InvariantCulture, "{0}", pref.Value));
			}
			File.WriteAllLines(file, lines);
		}

	}

}
