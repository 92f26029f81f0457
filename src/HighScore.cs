using UnityEngine;

/// <summary>
/// The ranking: amount entries sorted by score, highest first, kept in PlayerPrefs.
/// </summary>
public class HighScore {
	public class Entry {
		public string name;
		public int score;
	}

	public static int amount = 8;
	public static HighScore instance;

	public Entry[] entries = new Entry[amount];

	public static void CreateInstance() {
		if(instance == null) {
			instance = new HighScore();
			instance.Load();
		}
	}

	void Load() {
		for(int i = 0; i < amount; i++) {
			entries[i] = new Entry();
			entries[i].name = PlayerPrefs.GetString("highScoreName" + i, "---");
			entries[i].score = PlayerPrefs.GetInt("highScoreScore" + i, 0);
		}
	}

	public bool CheckForAddition(int score) {
		return score > entries[amount - 1].score;
	}

	/// <summary>
	/// Puts the entry above every lower score; the last one drops out.
	/// </summary>
	public void Add(string name, int score) {
		int i = amount - 1;
		for(; i > 0 && entries[i - 1].score < score; i--) {
			entries[i] = entries[i - 1];
		}
		entries[i] = new Entry();
		entries[i].name = name;
		entries[i].score = score;
	}

	public void Save() {
		for(int i = 0; i < amount; i++) {
			PlayerPrefs.SetString("highScoreName" + i, entries[i].name);
			PlayerPrefs.SetInt("highScoreScore" + i, entries[i].score);
		}
		PlayerPrefs.Save();
	}

	public void Reset() {
		for(int i = 0; i < amount; i++) {
			entries[i] = new Entry();
			entries[i].name = "---";
		}
	}
}
