// Stand-in for the NGUI UI library: UIWidget, the base of every NGUI element; keeps colour, depth and pivot, draws nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour {

	public enum Pivot {
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public Color color = Color.white;
	public int depth = 0;
	public Pivot pivot = Pivot.Center;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}

	// NGUI rebuilds the panel's geometry here; nothing is drawn in the stand-in.
	public virtual void MarkAsChanged() {
	}

	// NGUI sizes the widget to its texture's pixels; there are no pixels in the stand-in.
	public virtual void MakePixelPerfect() {
	}
}
