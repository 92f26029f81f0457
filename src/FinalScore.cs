using UnityEngine;

/// <summary>
/// The score window's own labels, put back to zero before a score screen.
/// </summary>
public class FinalScore : MonoBehaviour {

	public UILabel[] labels;

	public void ResetLabels() {
		foreach(UILabel l in labels) {
			l.text = "0";
		}
	}
}
