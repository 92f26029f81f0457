/*
 * A ScriptableObject that holds all Goals and the subset that is active; Awake stores the asset as
 * the static instance that Goal links use. Progress events reach every active goal through
 * UpdateGoals. Check then removes completed goals, activates sequals whose parents are all done,
 * and raises OnGoalCompleted for each newly completed goal after the loop. getActiveQuests and
 * setActiveWidthData convert the active goals and their task counts to and from
 * Hashtable/ArrayList data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoalsManager : ScriptableObject {
	public static GoalsManager instance;
	
    public delegate void OnGoalCompletedDel(Goal goal);
	public OnGoalCompletedDel OnGoalCompleted;
	
	public List<Goal> quests = new List<Goal>();
	
	[HideInInspector]
	public List<Goal> questsActive = new List<Goal>();
	List<Goal> completedBefore;
	List<Goal> completedGoals = new List<Goal>();
	
	private void Awake() {
		instance = this;
	}
	
	public Goal Search(string id)  {
		if(quests == null)  {
			return null;
		}
		
		int count = quests.Count;
		Goal goal;
		for(int i = 0; i < count; i++)  {
			goal = quests[i];

			if(goal.id == id)  {
				return goal;
			}
		}

		return null;
	}
	
	public Goal Add(string id, string title, string description, string descriptionDone, string icon, int rewardCoins, int rewardXP)  {
		Goal goal = new Goal();
		goal.id = id;
		goal.name = title;
		goal.description = description;
		goal.descriptionDone = descriptionDone;
		goal.icon = icon;
		
		quests.Add(goal);
		
		return goal;
	}
	
	/// <summary>
	/// hasBeenActivated makes activation one-time: a goal that was activated before, even if it has
	/// since been completed and removed, is returned without being added again.
	/// </summary>
	public Goal SetAsActive(string questId)  {
		Goal goal = Search(questId);
		if(goal == null)  {
			return null;
		}
		
		if(goal.hasBeenActivated)  {
			return goal;
		}
		
		goal.hasBeenActivated = true;
		questsActive.Add(goal);
		
		return goal;
	}
	
	public void UpdateGoals(string id, string type, int amount, bool addToAmount)   {
		int count = questsActive.Count;
		Goal goal;
		for(int i = 0; i < count; i++)  {
			goal = questsActive[i];
			goal.Update(id, type, amount, addToAmount);
		}
	}
	public void UpdateGoals(string id, List<string> tags, int amount, bool addToAmount)   {
		int count = questsActive.Count;
		Goal goal;
		for(int i = 0; i < count; i++)  {
			goal = questsActive[i];
			goal.Update(id, tags, amount, addToAmount);
		}
	}	
	
	public void Check()  {
		// Collects the goals that already pass Check while not active. This calls Goal.Check on
		// every goal, so inactive goals can also get done set here.
		completedBefore = quests.FindAll(quest => quest.Check() && !questsActive.Contains(quest));
		
		int count = questsActive.Count;
		Goal goal;
		
		completedGoals.Clear();
		
		// After a removal, count is refreshed and i steps back so the goal shifted into slot i is
		// not skipped. Goals activated by CheckActiveNewQuests are appended and included in the
		// refreshed count, so they are checked in this same pass.
		for(int i = 0; i < count; i++)  {
			goal = questsActive[i];
			
			if(goal.Check())  {
				if(!completedBefore.Contains(goal))  {
					completedGoals.Add(goal);
				}
				CheckActiveNewQuests(goal);
				
				questsActive.Remove(goal);
				count = questsActive.Count;
				i--;				
			}
		}
		
		// Callbacks fire only after the active list has settled, so a handler sees the state after
		// the check.
		foreach(var completedGoal in completedGoals) {
			if(OnGoalCompleted != null) {
				OnGoalCompleted(completedGoal);
			}
		}
	}
	
	/// <summary>
	/// A sequal activates only when every one of its parents is done: a sequal with parents A and B
	/// stays inactive when A completes, until B is done as well. SetAsActive ignores goals that
	/// were already activated.
	/// </summary>
	public void CheckActiveNewQuests(Goal completed)  {
		var sequals = completed.sequals;
		int count = sequals.Count;
		Goal sequal, parent;
		for(int i = 0; i < count; i++)  {
			sequal = sequals[i];
			var parents = sequal.parents;
			int pcount = parents.Count;
			
			bool isActive = true;
			for(int j = 0; j < pcount; j++)  {
				parent = parents[j];
				if(!parent.done)   {
					isActive = false;
				}
			}
			
			if(isActive)  {
				SetAsActive(sequal.id);
			}
		}
	}
	
	/// <summary>
	/// Snapshot format: one Hashtable per active goal, with "idQuest" and "amountTasks" holding
	/// each task's amountCurrent in task order. setActiveWidthData reads this format back.
	/// </summary>
	public ArrayList getActiveQuests(){
		int count=questsActive.Count;
		ArrayList arrGoals=new ArrayList();
		for(int i=0; i < count; i++){
			Hashtable dicTemp=new Hashtable();
			Goal goal=questsActive[i];
			dicTemp["idQuest"]=goal.id;
			ArrayList arrAmount=new ArrayList();
			for(int j=0; j < goal.tasks.Count;j++){
				Task task=goal.tasks[j];
				arrAmount.Add(task.amountCurrent);
			}
			dicTemp["amountTasks"]=arrAmount;
			arrGoals.Add(dicTemp);
		}
		return arrGoals;
	}
	
	/// <summary>
	/// Restores one entry produced by getActiveQuests: it activates the goal by id, then overwrites
	/// its task counts by position.
	/// </summary>
	public void setActiveWidthData(Hashtable dic){
		Goal goal=SetAsActive(dic["idQuest"].ToString());
		goal.SetAmountInTasks((ArrayList)dic["amountTasks"]);
	}
}
