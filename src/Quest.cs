/*
 * A quest made of Errands with an optional parent. SetParent looks the parent up in
 * Adventure.instance and records this quest's id in the parent's sequals, and Finish later
 * activates each sequal by id. Update forwards progress events to every errand, and Check reports
 * completion when all errands are done.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Quest {
	public class Reward  {
	}

	public class Message  {
		public Quest quest;
		public int errandIndex;
	}
	
	public static int messageIndexProgress;
	public static int messageIndexDone;
	public static Message message = new Message();
	
	public string id;
	public string name;
	
	public List<string> sequals = new List<string>();
	public Quest parent;
	
	public List<Errand> errands = new List<Errand>();
	
	public bool done;
	
	public List<Reward> rewards = new List<Reward>();
	
	public Quest()  {
		
	}
	
	/// <summary>
	/// id must be set before this call, because it is what gets added to the parent's sequals.
	/// </summary>
	public void SetParent(string id)  {
		parent = Adventure.instance.Search(id);
		if(parent == null)  {
			Debug.Log("wrong id [" + id + "]");
			return;
		}
		parent.sequals.Add(this.id);
	}
	
	public void AddErrand(string id, string target, string type, int amount, string text)  {
		Errand errand = new Errand();
		errand.id = id;
		errand.type = type;
		errand.amount = amount;
		errand.target = target;
		errand.text = text;
		
		errands.Add(errand);
	}
	
	public void Update(string id, string target, string type, int amount)  {
		// The static message records the quest and errand index being updated, so code that reads
		// it during Errand.Update sees the current pair. All quests share this one message.
		message.quest = this;
		for(int i = 0; i < errands.Count; i++)  {
			message.errandIndex = i;
			errands[i].Update(id, target, type, amount);
		}
	}	
	
	public bool Check()  {
		int count = 0;
		
		for(int i = 0; i < errands.Count; i++)  {
			if(errands[i].Check())  {
				count++;
			}
		}
		
		// With no errands, 0 equals 0, so an empty quest counts as done on its first Check.
		if(count == errands.Count)  {
			done = true;
			return true;
		}
		
		return false;
	}
	
	public void Finish()  {
		for(int i = 0; i < sequals.Count; i++)  {
			Adventure.instance.SetAsActive(sequals[i]);
		}
	}
}
