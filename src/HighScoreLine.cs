using UnityEngine;

/// <summary>
/// One row of the high score table.
/// </summary>
public class HighScoreLine : MonoBehaviour {

	public UILabel user;
	public UILabel score;
}
