using UnityEngine;

/// <summary>
/// The current run's figures; one lives in the scene.
/// </summary>
public class Score : MonoBehaviour {
	public static Score instance;

	public int score;
	public int scoreTotal;
	public float distance;
	public float timeStart;
	public int gameStars;
	public int goalsStars;
	public string lastName = "";

	void Awake() {
		instance = this;
	}
}
