using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows popups one at a time; OnClosed fades the current one out and shows the next in the queue.
/// </summary>
public class PopupManager : MonoBehaviour {

	public static PopupManager instance;

	private Queue<Window> queue = new Queue<Window>();
	private Window current;

	void Awake() {
		instance = this;
	}

	public void Add(Window popup) {
		if(current != null) {
			queue.Enqueue(popup);
			return;
		}
		current = popup;
		popup.SetFade(Window.Fade.In);
	}

	public void OnClosed() {
		if(current == null) {
			return;
		}
		current.SetFade(Window.Fade.Out);
		current = null;
		if(queue.Count > 0) {
			Add(queue.Dequeue());
		}
	}
}
