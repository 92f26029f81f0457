// Stand-in for the NGUI UI library: UIWidget, the base of every NGUI element; keeps its colour, draws nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour {

	public Color color = Color.white;

	public float alpha {
		set { color.a = value; }
	}

	// NGUI sizes the widget to its texture's pixels; there are no pixels in the stand-in.
	public virtual void MakePixelPerfect() {
	}
}
