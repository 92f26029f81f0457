/*
 * Singleton lookup from text ids to localized strings. SetData must supply a dictionary, for
 * example StringParser.entries, before Apply or GetAllRefencesThatContains is used. A missing id
 * yields "Text Missing:" followed by the id.
 */
using System.Collections.Generic;

using UnityEngine;

public class Localizator {
	public static Localizator instance;
	
	public Dictionary<string, string> entries;
	string returned;
	
	private Localizator() {
	}
	
	public static Localizator GetInstance()  {
		if(instance == null)  {
			instance = new Localizator();
		}
		return instance;
	}
	
	public void SetData(Dictionary<string, string> entries)  {
		this.entries = entries;
	}
	
	public string Apply(string id)  {
		
		if(entries.TryGetValue(id, out returned))  {
			return returned;
		}
		return "Text Missing:" + id;
	}
	
	/// <summary>
	/// Matches keys by substring, so "item_" returns the value of every key that contains it, in
	/// dictionary enumeration order.
	/// </summary>
	public List<string> GetAllRefencesThatContains(string id) {
		List<string> values = new List<string>();
		
		
		foreach(KeyValuePair<string, string> kvp in entries) {
			if(kvp.Key.Contains(id)) {
				values.Add(kvp.Value);
			}
		}
		return values;
		
	}
}
