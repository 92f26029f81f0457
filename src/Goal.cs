/*
 * A serializable goal made of Tasks, linked to other goals in both directions through parents and
 * sequals, which GoalsManager uses to unlock follow-ups. Update forwards a progress event to each
 * task, matched either by a type string or by a tag list. Check recomputes every task and sets
 * done when all of them pass. SetParent and AddSequal look the other goal up in
 * GoalsManager.instance, so that goal must already be registered there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Goal  {
	public string id;
	public string name;
	
	public string description;
	public string descriptionDone;
	
	public string icon;
	
	public int skipValue;
	
	public int rewardValue;
	
	public List<Goal> parents = new List<Goal>();
	public List<Goal> sequals = new List<Goal>();
	public List<Task> tasks = new List<Task>();
	
	public bool done;
	public bool hasBeenActivated;
	
	public Goal()  {
		
	}
	
	public void AddTask(string id, string type, int amount, string text)  {
		Task task = new Task();
		task.id = id;
		task.type = type;
		task.amount = amount;
		task.text = text;
		tasks.Add(task);
	}
	
	public void Update(string id, string type, int amount, bool addToAmount)  {
		int count = tasks.Count;
		for(int i = 0; i < count; i++)  {
			var task = tasks[i];
			task.Update(id, type, amount, addToAmount);
		}
	}
	
	public void Update(string id, List<string> tags, int amount, bool addToAmount)  {
		int count = tasks.Count;
		for(int i = 0; i < count; i++)  {
			var task = tasks[i];
			task.Update(id, tags, amount, addToAmount);
		}
	}	
	
	/// <summary>
	/// A goal with no tasks never completes, because amount must be non-zero. done is only ever set
	/// to true here and is not cleared when a task regresses.
	/// </summary>
	public bool Check()  {
		int amount = 0;
		
		Task task;
		int count = tasks.Count;
		for(int i = 0; i  < count; i++)  {
			task = tasks[i];
			
			task.Check();
			
			if(task.done)  {
				amount++;
			}
		}
		
		if(amount != 0 && amount == count)  {
			done = true;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Links in both directions: this goal lists the parent, and the parent lists this goal as a
	/// sequal, so CheckActiveNewQuests can walk from either side. An empty id is ignored.
	/// </summary>
	public void SetParent(string parentId)  {
		if(parentId == string.Empty)  {
			return;
		}
		
		Goal parent = GoalsManager.instance.Search(parentId);
		if(parent == null)  {
			Debug.Log("there's no quest with id " + parentId);
			return;
		}
		
		parents.Add(parent);
		parent.sequals.Add(this);
	}
	
	public void AddSequal(string sequalId)  {
		if(sequalId == string.Empty)  {
			return;
		}
		
		Goal sequal = GoalsManager.instance.Search(sequalId);
		if(sequal == null)  {
			Debug.Log("there's no quest with id " + sequalId);
			return;
		}
		
		sequals.Add(sequal);
		sequal.parents.Add(this);
	}
	/// <summary>
	/// Every task whose id matches is set, not only the first.
	/// </summary>
	public void SetAmountInTask(string taskId, int amount)  {
		
		int count = tasks.Count;
		Task task;
		for(int i = 0; i < count; i++)  {
			task = tasks[i];
			if(taskId == task.id)  {
				task.SetAmount(amount);
			}
		}
	}
	
	/// <summary>
	/// Restores saved progress by position: the i-th amount goes to the i-th task, and a list of
	/// the wrong length is ignored entirely. Each entry is parsed from its ToString, so boxed ints
	/// and numeric strings both work.
	/// </summary>
	public void SetAmountInTasks(ArrayList amounts){
		int count=tasks.Count;
		if(count!=amounts.Count){
			return;
		}
		for(int i=0; i < count; i++){
			Task task=tasks[i];
			task.SetAmount(Int32.Parse(amounts[i].ToString()));
		}
	}
}
