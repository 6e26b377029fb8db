// Stand-in for Unity's PlayerPrefs: the keys are kept in a file on this machine, one
// "key<TAB>value" line each (CHECKERS_PREFS, else a file per device under the temp folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public sealed class PlayerPrefs {
		static Dictionary<string, string> keys;

		internal static string FilePath {
			get {
				return Environment.GetEnvironmentVariable("CHECKERS_PREFS")
					?? Path.Combine(Path.GetTempPath(), "checkers-prefs-" + SystemInfo.deviceUniqueIdentifier + ".txt");
			}
		}

		static Dictionary<string, string> Keys {
			get {
				if (keys == null) {
					keys = new Dictionary<string, string>();
					if (File.Exists(FilePath)) {
						foreach (string line in File.ReadAllLines(FilePath)) {
							int tab = line.IndexOf('\t');
							if (tab > 0) keys[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
					}
				}
				return keys;
			}
		}

		static string Escape(string s) {
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
		}

		static string Unescape(string s) {
			return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
		}

		public static string GetString(string key) {
			string value;
			return Keys.TryGetValue(key, out value) ? value : "";
		}

		public static bool HasKey(string key) {
			return Keys.ContainsKey(key);
		}

		public static void SetString(string key, string value) {
			Keys[key] = value;
			// Writes the file on every set, unlike Unity, which keeps changes in memory until Save
			// or quit.
			Save();
		}

		public static void Save() {
			File.WriteAllLines(FilePath, Keys.Select(k => Escape(k.Key) + "\t" + Escape(k.Value)));
		}
	}
}
