/*
 * Collects one Definition for each Anims/Anim node, in text order, and ignores every other node. A
 * non-numeric fps makes int.Parse throw during the callbacks, after Parser.Start's catch is
 * already behind it.
 */
using System.Collections.Generic;

/// <summary>
/// Reads Anims{Anim{id="" fps="" frames="tileId,tileId"}}.
/// </summary>
public class AnimParser : Parser {
	public List<Definition> definitions = new List<Definition>();

	public class Definition {
		public string id;
		public int fps;
		public string[] framesIds;
	}

	protected override void CallOnNode(ref string name, List<ParserValue> pairs){
		if(name != "Anims/Anim") return;
		Definition d = new Definition();
		foreach(ParserValue pair in pairs){
			if(pair.key == "id") d.id = pair.value;
			if(pair.key == "fps") d.fps = int.Parse(pair.value);
			if(pair.key == "frames") d.framesIds = pair.value.Split(',');
		}
		definitions.Add(d);
	}
}
