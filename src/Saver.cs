using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A string map kept in PlayerPrefs as one string, "key=value&key=value" with both parts
/// URI-escaped (values hold {}=" and such).
/// </summary>
public class Saver {
	const string prefsKey = "saver";

	public static Saver instance;

	Dictionary<string, string> map = new Dictionary<string, string>();

	public static Saver GetInstance() {
		if(instance == null) {
			instance = new Saver();
		}
		return instance;
	}

	/// <summary>
	/// Null when the key is missing.
	/// </summary>
	public string Get(string key) {
		string value;
		return map.TryGetValue(key, out value) ? value : null;
	}

	public void Put(string key, string value) {
		map[key] = value;
	}

	public void Load() {
		map.Clear();
		foreach(string s in PlayerPrefs.GetString(prefsKey, "").Split('&')) {
			string[] pair = s.Split('=');
			if(pair.Length == 2) {
				map[Uri.UnescapeDataString(pair[0])] = Uri.UnescapeDataString(pair[1]);
			}
		}
	}

	/// <summary>
	/// Writes the map as one string into PlayerPrefs; Save also puts it on disk.
	/// </summary>
	public void MakeStringFromMap() {
		List<string> parts = new List<string>();
		foreach(KeyValuePair<string, string> kv in map) {
			parts.Add(Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value));
		}
		PlayerPrefs.SetString(prefsKey, string.Join("&", parts));
	}

	public void Save() {
		MakeStringFromMap();
		PlayerPrefs.Save();
	}

	public void Reset() {
		map.Clear();
	}
}
