/*
 * Counts owned items by string id: Add starts a count at 1 or increments it, and Get returns 0 for
 * unknown ids. FillAcordingToProgress rebuilds the counts from Progress.instance's entries after
 * making sure the Progress and Catalog singletons exist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Inventory {
	public class Element  {
		public int amount;
		
		public Element()  {
		}
	}
	
	public static Inventory instance;
	
	public Dictionary<string, Element> elements = new Dictionary<string, Element>();
	
	public Inventory()  {
	}
	
	/// <summary>
	/// Only creates the static instance if it is absent and returns nothing, so callers read
	/// Inventory.instance afterwards.
	/// </summary>
	public static void GetInstance()  {
		if(instance == null)  {	
			instance = new Inventory();
		}
	}
	
	public void Add(string id)  {
		Element element;
		
		if(elements.TryGetValue(id, out element))  {
			element.amount++;
		} else {
			element = new Element();
			element.amount = 1;
			elements.Add(id, element);
		}
	}
	
	public int Get(string id)  {		
		Element element;
		
		if(elements.TryGetValue(id, out element))  {
			return element.amount;
		}
		return 0;		
	}
	
	public void FillAcordingToProgress()  {
		Progress.GetInstance();
		Progress progress = Progress.instance;
		// The dictionary is replaced, so counts are rebuilt from scratch. Each entry adds one, so
		// an id that appears three times counts 3, and entries whose id is the literal string
		// "null" are skipped.
		elements = new Dictionary<string, Element>();
		
		Catalog.GetInstance();
		
		for(int i = 0; i < progress.entries.Count; i++)  {
			if(progress.entries[i].id != "null")  {
				Add(progress.entries[i].id);
			}
		}
	}	
}
