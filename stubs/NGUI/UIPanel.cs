// Stand-in for the NGUI UI library: UIPanel, the widget container; keeps its alpha and the widgets under it, draws nothing.
using UnityEngine;
using System.Collections.Generic;

public class UIPanel : MonoBehaviour {

	public float alpha = 1f;
	public List<UIWidget> widgets = new List<UIWidget>();

	void Start() {
		Refresh();
	}

	// Collects the widgets under the panel again.
	public void Refresh() {
		widgets.Clear();
		widgets.AddRange(GetComponentsInChildren<UIWidget>());
	}
}
