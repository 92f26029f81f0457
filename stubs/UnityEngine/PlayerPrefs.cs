// Stand-in for the Unity engine (Unity 4 API as the game calls it): PlayerPrefs, kept in the file
// PlayerPrefs.txt under Application.persistentDataPath (one "kind<TAB>key<TAB>value" line each, escaped).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, KeyValuePair<char, string>> prefs;

		internal static void Reset() { prefs = null; }

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, KeyValuePair<char, string>> Prefs {
			get {
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, KeyValuePair<char, string>>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8)) {
						string[] p = line.Split('\t');
						if (p.Length == 3 && p[0].Length == 1) prefs[Unescape(p[1])] = new KeyValuePair<char, string>(p[0][0], Unescape(p[2]));
					}
				return prefs;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s) {
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					char n = s[++i];
					b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				} else b.Append(c);
			}
			return b.ToString();
		}

		/// <summary>
		/// Every Set call rewrites the whole file through Save at once, whereas Unity keeps changes
		/// in memory until Save is called or the application quits.
		/// </summary>
		static void Put(string key, char kind, string value) { Prefs[key] = new KeyValuePair<char, string>(kind, value); Save(); }
		static string Get(string key, char kind) {
			KeyValuePair<char, string> v;
			return Prefs.TryGetValue(key, out v) && v.Key == kind ? v.Value : null;
		}

		public static void SetString(string key, string value) { Put(key, 's', value); }
		public static void SetInt(string key, int value) { Put(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }

		public static void Save() {
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> p in Prefs)
				b.Append(p.Value.Key).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(p.Value.Value)).Append('\n');
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, b.ToString(), new UTF8Encoding(false));
		}
	}
}
