// Stand-in for the NGUI UI library: UIViewport, which fits a camera to a screen rectangle; keeps its size.
using UnityEngine;

public class UIViewport : MonoBehaviour {

	public float fullSize = 1f;
}
