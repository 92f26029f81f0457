/*
 * Keeps a registry of quests in one static instance: Add creates and registers quests, and
 * SetAsActive puts a registered one on the active list. Update forwards a progress event to every
 * active quest's errands, then Check moves finished quests to the finished list and calls Finish,
 * which activates their follow-ups. Draw renders the active quests and their errand progress with
 * immediate-mode GUI labels, so it must run inside a GUI pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class Adventure {
	public static Adventure instance;
	
	Quest quest;
	private List<Quest> quests = new List<Quest>();
	private List<Quest> questsActive = new List<Quest>();
	private List<Quest> questsFinished = new List<Quest>();
	
	private Adventure()  {
	}
	
	/// <summary>
	/// Returns true only on the call that creates the instance; later calls return false and keep
	/// the existing one.
	/// </summary>
	public static bool CreateInstance()  {
		if(instance == null)  {	
			instance = new Adventure();
			return !(instance == null);
		}
		return false;
	}
	
	public Quest Search(string id)  {
		for(int i = 0; i < quests.Count; i++)  {
			if(quests[i].id == id)  {
				return quests[i];
			}
		}
		
		Debug.Log("the quest id:" + id + " don't exist");
		
		return null;
	}
	
	public Quest Add(string id, string name)  {
		quest = new Quest();
		quest.id = id;
		quest.name = name;
		quests.Add(quest);
		return quest;
	}
	
	public void SetAsActive(string id)  {
		if(id == string.Empty)  {
			return;
		}
		
		quest = Search(id);
		
		if(quest == null)  {
			return;
		}
		questsActive.Add(quest);
	}
	
	public void Update(string id, string target, string type, int amount)   {
		for(int i = 0; i < questsActive.Count; i++)  {
			questsActive[i].Update(id, target, type, amount);
		}
		
		Check(true);
	}
	
	/// <summary>
	/// Removing at i and stepping i back keeps the loop from skipping the quest that shifts into
	/// slot i. Finish runs after the removal, so quests it activates are appended to the end and
	/// are still checked in this same pass.
	/// </summary>
	public void Check(bool change)  {
		for(int i = 0; i < questsActive.Count; i++)  {
			quest = questsActive[i];
			if(quest.Check())  {
				questsFinished.Add(quest);
				
				questsActive.RemoveAt(i);
				i--;
				
				quest.Finish();	
			}
		}
	}
	
	public void Draw()  {
		int rowY = 0;
		
		for(int j = 0; j < questsActive.Count; j++)  {
			quest = questsActive[j];
			
			GUI.Label(new Rect(0, rowY, 300, 20), "Quest Id: " + quest.id + " name:" + quest.name);
			rowY += 20;
			
			for(int i = 0; i < quest.errands.Count; i++)  {
				// The shown progress is capped with Mathf.Min, so an overshoot such as 7 of 5
				// displays as [5/5].
				GUI.Label(new Rect(50, rowY, 300, 20), "Task: " + quest.errands[i].text + " [" + (Mathf.Min(quest.errands[i].amountCurrent, quest.errands[i].amount)) + "/" + quest.errands[i].amount + "]");
				rowY += 20;
			}
			rowY += 20;
		}
	}
	
}
