using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// Makes one GameEvent per GameEvents/GameEvent node; each key that names a field of GameEvent sets
/// that field and its _dirty flag.
/// </summary>
public class GameEventParser : Parser {
	public GameEventController controller;
	public List<GameEventBase> eventsList = new List<GameEventBase>();

	protected override void CallOnNode(ref string name, List<ParserValue> pairs) {
		if(name != "GameEvents/GameEvent") {
			return;
		}
		GameEvent gameEvent = new GameEvent(controller);
		foreach(ParserValue pair in pairs) {
			FieldInfo field = typeof(GameEvent).GetField(pair.key);
			FieldInfo dirty = typeof(GameEvent).GetField(pair.key + "_dirty");
			if(field == null || dirty == null) {
				Debug.LogWarning("GameEventParser: unknown key " + pair.key);
				continue;
			}
			field.SetValue(gameEvent, System.Convert.ChangeType(pair.value, field.FieldType, CultureInfo.InvariantCulture));
			dirty.SetValue(gameEvent, true);
		}
		eventsList.Add(gameEvent);
	}
}
