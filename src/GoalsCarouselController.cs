/*
 * Fills the goals list from GoalsController's quests, one label per goal, adding labels below the
 * last as needed; done goals show in green, others followed by each task's current/required count,
 * and Reset only reruns this.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The goals list: one line per goal, done ones in green, the others with their tasks' progress.
/// </summary>
public class GoalsCarouselController : MonoBehaviour {

	public GameObject lineOriginal;
	public Transform parent;
	public float lineSpace = 60f;

	private List<UILabel> lines = new List<UILabel>();

	public void UpdateElements() {
		List<Goal> goals = GoalsController.instance.gm.quests;
		for(int i = 0; i < goals.Count; i++) {
			// Labels are kept between calls and reused; a new one is made only when i reaches
			// their count.
			if(i == lines.Count) {
				GameObject go = NGUITools.AddChild(parent.gameObject, lineOriginal);
				go.SetActive(true);
				// Row i sits at y = -i * lineSpace, so goal 2 lands at -120 with the default 60.
				go.transform.localPosition = new Vector3(0f, -i * lineSpace, 0f);
				lines.Add(go.GetComponent<UILabel>());
			}
			Goal g = goals[i];
			string text = Localizator.instance.Apply(g.id);
			if(g.done) {
				text = "[00ff00]" + text + "[-]";
			}
			else {
				foreach(Task t in g.tasks) {
					text += " " + t.amountCurrent + "/" + t.amount;
				}
			}
			lines[i].text = text;
		}
	}

	public void Reset() {
		UpdateElements();
	}
}
