using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reads a goal's save string, Tasks{Task{id="x"amountCurrent="n"}...}, back into the goal.
/// </summary>
public class GoalRestoreParser : Parser {
	public Goal goal;

	protected override void CallOnNode(ref string name, List<ParserValue> pairs) {
		if(name != "Tasks/Task") {
			return;
		}
		string id = null;
		int amount = 0;
		foreach(ParserValue pair in pairs) {
			if(pair.key == "id") {
				id = pair.value;
			} else if(pair.key == "amountCurrent") {
				amount = int.Parse(pair.value);
			}
		}
		goal.SetAmountInTask(id, amount);
	}
}
