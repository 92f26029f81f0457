// Stand-in for the NGUI-based floating HUD text component (HUDText) the feeds use; keeps its text and colour, draws nothing.
using UnityEngine;

public class HUDText : MonoBehaviour {

	public Color color = Color.white;
	public string text = "";

	public void SetString(ref string s) {
		text = s;
	}

	public void Clear() {
		text = "";
	}
}
