/*
 * A serializable counter inside a Goal. Both Update overloads first match the event id, then the
 * type string or a tag list, and then add to or overwrite amountCurrent. Check recomputes done
 * from amountCurrent against amount and returns true only on the call where the task turns done.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Task  {
	public string id;
	public string type;
	
	public int amount;
	public int amountCurrent;
	public bool done;
	
	public string text;
	
	public Task()  {
		
	}
	
	
	public void Update(string id, string type, int newAmount, bool addToAmount)  {
		if(this.id == id)  {
			// An empty type acts as a wildcard.
			if(type == string.Empty || this.type == type)  {
				if(addToAmount)  {
					amountCurrent += newAmount;
				} else {
					amountCurrent = newAmount;					
				}
			}
		}
	}
	
	public void Update(string id, List<string> tags, int newAmount, bool addToAmount)  {
		if(this.id == id)  {
			bool contains = true;
			// type is read as a comma-separated list of required tags, and each one must be in the
			// event's tags. For example, "enemy,boss" matches [boss, enemy, flying] but not
			// [enemy].
			string[] stags = type.Split(',');
			for(int t = 0; t < stags.Length; t++)  {
				bool foundTag = false;
				for(int p = 0; p < tags.Count; p++)  {
					if(tags[p] == stags[t])  {
						foundTag = true;
						break;
					}
				}
				if(!foundTag)  {
					contains = false;
					break;
				}
			}
			
			if(contains)  {
				if(addToAmount)  {
					amountCurrent += newAmount;
				} else {
					amountCurrent = newAmount;					
				}
			}
		}
	}
	/// <summary>
	/// The return value reports the transition, not the state: an already-done task returns false,
	/// so callers read done for the state, as Goal.Check does.
	/// </summary>
	public bool Check()  {
		if(amountCurrent >= amount)  {
			if(!done)  {
				done = true;
				return true;
			}
			done = true;
		} else {
			if(done)  {
				done = false;
				return false;
			}
			done = false;
		}
		return false;
	}
	
	public void SetAmount(int amount){
		amountCurrent=amount;
	}
}
