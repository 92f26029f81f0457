/*
 * A purchasable catalog entry with per-level costs. ConvertCostFromString fills cost from a text
 * spec. CanBuy checks tags, level and each cost against Economy.instance resources found by name,
 * and Buy deducts the current level's cost from each resource and raises level up to levelMax.
 * Items tagged "hardCash" skip the cost path: CanBuy reports HardCash, and Buy instead credits the
 * "stars" resource with values[0].
 */
using UnityEngine;
using System.Globalization;

public class Item {
	public class Cost {
		public string resourceId;
		public float[] values;
	}
		
	public enum BuyError {
	Ok,
	NoResourceAmount,
	NoResourceId,
	NoCostAssigned,
	AlreadyBought,
	HardCash
	}
		
	public Cost[] cost;	
	public string id;
	public string productId;

	public string[] idDescriptions;	
	
	public string[] tags;
	public string name;
	
	public float[] values;
	
	public int level;
	public int levelMax = 1;

	public Item() {
		
	}
	
	/// <summary>
	/// Entries are separated by ';', and each is "resourceId:v0,v1,..." with one value per level.
	/// For example, "coins:10,20;gems:1,2" gives coins [10,20] and gems [1,2]. An entry without ':'
	/// becomes resourceId "undefined" with a single 0 value.
	/// </summary>
	public void ConvertCostFromString(string scost)  {
		string[] split = scost.Split(';');
		if(split.Length <= 0)  {
			Debug.LogError("Can't create cost array from a null or empty string");
			return;
		}
		
		cost = new Cost[split.Length];
		
		for(int i = 0; i < split.Length; i++)  {
			string[] values = split[i].Split(':');
			
			cost[i] = new Cost();			
			if(values == null || values.Length < 2)  {
				cost[i].resourceId = "undefined";
				cost[i].values = new float[1];
				cost[i].values[0] = 0;
			} else {
				cost[i].resourceId = values[0];
				
				string[] scostValues = values[1].Split(',');
				int count = scostValues.Length;
				cost[i].values = new float[count];
				for(int j = 0; j < count; j++)  {
					cost[i].values[j] = float.Parse(scostValues[j], CultureInfo.InvariantCulture);					
				}
			}
		}
	}

	public BuyError CanBuy()  {		
		if(HasTags("hardCash"))  {
			return BuyError.HardCash;
		}
		
		// level equal to levelMax means fully bought; levelMax defaults to 1, so a plain item can
		// be bought once.
		if(level == levelMax)  {
			return BuyError.AlreadyBought;
		}
		
		if(cost == null)  {
			return BuyError.NoCostAssigned;
		}
		
		// Every cost is checked before anything is spent, so Buy deducts either all costs or none.
		for(int i = 0; i < cost.Length; i++)  {
			int resourceId = Economy.instance.GetIndexByName(cost[i].resourceId);

			if(resourceId == -1) {
				return BuyError.NoResourceId;
			}
			
			// Values are indexed by the current level, so each cost needs an entry for every level
			// below levelMax, or the index throws.
			if(Economy.instance.Has(resourceId, cost[i].values[level]) == false) {
				return BuyError.NoResourceAmount;
			}	
		}
		
		return BuyError.Ok;
	}
	
	
	public BuyError Buy()  {
		
		if(HasTags("hardCash"))  {
			int resourceId = Economy.instance.GetIndexByName("stars");
			Economy.instance.Change(resourceId, values[0]);
			return BuyError.Ok;
		}

		BuyError returned = CanBuy();
		if(returned != BuyError.Ok) {
			return returned;
		}

		
		// Runs only after CanBuy returned Ok, so every resource name resolved and each Has check
		// passed.
		for(int i = 0; i < cost.Length; i++)  {
			int resourceId = Economy.instance.GetIndexByName(cost[i].resourceId);
			Economy.instance.Change(resourceId, -cost[i].values[level]);
		}
		
		if(level < levelMax)  {
			level++;
		}
		
		return BuyError.Ok;
	}
	
	/// <summary>
	/// Returns true only if every argument is among tags. With no arguments it returns true, and
	/// with null tags it returns true only when no arguments are given.
	/// </summary>
	public bool HasTags(params string[] args)  {		
		if(tags == null)  {
			return args.Length == 0;
		}
		
		for(int i = 0; i < args.Length; i++)  {
			bool found = false;
			for(int j = 0; j < tags.Length; j++)  {
				if(args[i] == tags[j])  {
					found = true;
					break;
				}
			}
			if(!found) {
				return false;
			}
		}
			
		return true;
	}
}
