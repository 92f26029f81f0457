/*
 * Handles nodes from the base Parser: for each "Catalog/Item" node it builds an Item from the
 * node's key/value pairs and adds it to the Catalog singleton. Keys that are missing leave the
 * item's defaults, and a missing id, descriptionId or cost also logs a warning.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class CatalogParser : Parser {
	Item item;
	string pv;
	
	public CatalogParser()  {
		
	}
	
	/// <summary>
	/// Linear search that returns the first pair whose key matches; on a miss str is null and, when
	/// expected is set, a warning is logged.
	/// </summary>
	bool GetPVfromName(string name, List<ParserValue> pairs, out string str, bool expected = false)  {
		for(int i = 0; i < pairs.Count; i++)  {
			if(pairs[i].key == name)  {
				str = pairs[i].value;
				return true;
			}
		}
		
		if(expected)  {
			Debug.LogWarning("There's no name " + name + " in pairs");
		}		
		
		str = null;
		return false;
	}
	
	protected override void CallOnNode(ref string name, List<ParserValue> pairs)  {
		if(name == "Catalog/Item")  {
			item = new Item();
			
			if(GetPVfromName("id", pairs, out pv, true))  {
				item.id = pv;
			}
			
			if(GetPVfromName("productId", pairs, out pv, false))  {
				item.productId = pv;
			}
			
			if(GetPVfromName("descriptionId", pairs, out pv, true))  {
				// Comma lists are split without trimming, so "a, b" yields "a" and " b".
				item.idDescriptions = pv.Split(',');
			}
			
			if(GetPVfromName("tags", pairs, out pv, false))  {
				item.tags = pv.Split(',');
			}

			if(GetPVfromName("cost", pairs, out pv, true))  {
				item.ConvertCostFromString(pv);
			}	
			
			if(GetPVfromName("maxLevels", pairs, out pv, false)) {
				item.levelMax = int.Parse(pv);
			}
			
			if(GetPVfromName("values", pairs, out pv, false)) {
				string[] split = pv.Split(',');
				if(split.Length > 0) {
					item.values = new float[split.Length];
					for(int i = 0; i < split.Length; i++) {
						// The invariant culture makes "1.5" parse the same whatever the device
						// locale.
						item.values[i] = float.Parse(split[i], CultureInfo.InvariantCulture);
					}
				}
			}
						
			Catalog.GetInstance().Add(item);
		}		
	}	
}
