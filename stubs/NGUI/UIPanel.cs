// Stand-in for the NGUI UI library: UIPanel, the widget container; draws nothing.
using UnityEngine;

public class UIPanel : MonoBehaviour {
}
