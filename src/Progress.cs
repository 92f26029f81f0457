using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One entry of amount 1 for each item the player has bought (Add); spending one (Use) removes an
/// entry of that id. Kept in PlayerPrefs under its own key as "id:amount;id:amount".
/// </summary>
public class Progress {
	public enum AddType { Add, Use }

	public class Entry {
		public string id;
		public int amount;
	}

	const string prefsKey = "progress";

	public static Progress instance;

	public List<Entry> entries = new List<Entry>();

	public static void GetInstance() {
		if(instance == null) {
			instance = new Progress();
		}
	}

	public void Add(string id, AddType type) {
		if(type == AddType.Use) {
			entries.Remove(entries.Find(e => e.id == id));
			return;
		}
		Entry entry = new Entry();
		entry.id = id;
		entry.amount = 1;
		entries.Add(entry);
	}

	public void Load() {
		entries.Clear();
		foreach(string s in PlayerPrefs.GetString(prefsKey, "").Split(';')) {
			string[] pair = s.Split(':');
			if(pair.Length == 2) {
				Entry entry = new Entry();
				entry.id = pair[0];
				entry.amount = int.Parse(pair[1]);
				entries.Add(entry);
			}
		}
	}

	public void Save() {
		List<string> parts = new List<string>();
		foreach(Entry entry in entries) {
			parts.Add(entry.id + ":" + entry.amount);
		}
		PlayerPrefs.SetString(prefsKey, string.Join(";", parts));
		PlayerPrefs.Save();
	}

	public void Reset() {
		entries.Clear();
	}
}
