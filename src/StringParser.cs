/*
 * Copies every key/value pair of nodes named "Strings" into entries, the dictionary form that
 * Localizator.SetData takes. Dictionary.Add throws on a key that is already present, so a string
 * id repeated across Strings nodes raises an exception.
 */
using UnityEngine;
using System.Collections.Generic;

public class StringParser : Parser {
	
	public Dictionary<string, string> entries = new Dictionary<string, string>();
	
	public StringParser()  {
	}
	
	protected override void CallOnNode(ref string name, List<ParserValue> pairs) {
		
		if(name == "Strings")  {
			for(int i = 0; i < pairs.Count; i++)  {
				entries.Add(pairs[i].key, pairs[i].value);
			}
		}		
	}
}
