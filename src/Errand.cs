/*
 * One counted step of a Quest. Update adds progress when the event id matches and the target and
 * type either match or are passed empty as wildcards, and Check marks the step done once
 * amountCurrent reaches amount.
 */
using UnityEngine;

public class Errand  {
	public string id;
	public string target;
	public string type;
	public int amount;
	public int amountCurrent;
	public bool done;
	public string text;
	
	public Errand()  {
		
	}
	
	public void Update(string id, string target, string type, int amount)  {
		if(this.id == id)  {
			if(target == string.Empty || this.target == target)  {
				if(type == string.Empty || this.type == type)  {
					// Progress stops accumulating once the target is reached, but the last
					// addition can overshoot: 4 of 5 plus 3 gives 7.
					if(amountCurrent < this.amount)  {
						amountCurrent += amount;
					}
				}
			}
		}
	}
	
	public bool Check()  {
		if(amountCurrent >= amount)  {
			done = true;
		} else {
			done = false;
		}
		
		return done;
	}
}
