/*
 * Keeps a pool of GameObjects that each have a MeshRenderer and MeshFilter, handed out as Switcher
 * records. Free objects are parked at outOfThisWorld. The list holds the used switchers packed in
 * 0..last-1 and the free ones after them. Get takes the first free one and grows the pool by ten
 * when it runs out; Release swaps the freed one with the last used one. Awake sets the static
 * instance and builds the first pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SwitcherPool : MonoBehaviour 
{

	public class Switcher
	{
		public MeshRenderer renderer;
		public MeshFilter filter;
		public Transform transform;
		public Vector3 position;
		public Vector3 scale = new Vector3(1,1,1);
		public Quaternion rotation;
		public int index;
	}
	
	
	public static SwitcherPool instance;
	
	public int size = 300;
	public List<Switcher> switchers;
	public Switcher[] tmpSwitchers;
	public int last;
	
	public Vector3 outOfThisWorld = new Vector3(10000,10000,10000);
	
	void Awake()
	{
		// Other code reaches the pool through this static, so it refers to whichever SwitcherPool
		// ran Awake last.
		instance = this;
		
		Create(size);
	}
	
	public void Create(int size)
	{
		this.size = size;
		switchers = new List<Switcher>(GetSwitchers(size));
		last = 0;
	}

	private Switcher[] GetSwitchers(int cant)
	{
		tmpSwitchers = new Switcher[cant];
		for(int i = 0; i < cant; i++)
		{
			tmpSwitchers[i] = new Switcher();
			GameObject go = new GameObject("Switcher");
			tmpSwitchers[i].transform = go.transform;
			tmpSwitchers[i].transform.position = outOfThisWorld;
			tmpSwitchers[i].renderer = go.AddComponent<MeshRenderer>();
			tmpSwitchers[i].filter = go.AddComponent<MeshFilter>();
			
		}
		return tmpSwitchers;
	}
	
	
	private Switcher switcher;
	private int index;
	public Switcher Get()
	{
		// Growth adds ten new objects at a time and updates size to the new count.
		if(last >= size)
		{
			switchers.AddRange(GetSwitchers(10));
			size = switchers.Count;
			Debug.Log("switchers added: " + switchers.Count);
		}
		
		switcher = switchers[last];
		// Stores the list slot so that Release can find it without searching.
		switcher.index = last;
		
		last++;
		
		return switcher;
	}
	
	public void Release(Switcher switcher)
	{
		if(last <= 0) return;
		index = switcher.index;
		
		if(switcher.transform != null)
		{
			switcher.transform.position = outOfThisWorld;
		}
		if(switcher.filter != null)
		{
			switcher.filter.sharedMesh = null;
		}
		
		// Swap-remove: with last 5, releasing index 1 moves the switcher in slot 4 to slot 1 and
		// gives it index 1, then puts the freed one in slot 4.
		last--;
		switchers[index] = switchers[last];
		switchers[index].index = index;
		switchers[last] = switcher;
	}
	
	
	void OnDisable()
	{
		
	}
	
	void DisableAll()
	{
		for(int i = 0; i < size; i++)
		{
			if(switchers[i].transform != null)
			{
				switchers[i].transform.gameObject.SetActive(false);
			}
		}
	}
	
	public void ReleaseAll()
	{
		
		// Resets every switcher, used or free, and reactivates its GameObject. Setting last to 0
		// makes every switcher available again.
		for(int i = 0; i < switchers.Count; i++)
		{
			switcher = switchers[i];
			
			switcher.transform.position = outOfThisWorld;
			switcher.transform.localScale = Vector3.one;
			switcher.transform.rotation = Quaternion.identity;
			switcher.filter.sharedMesh = null;
			switcher.transform.gameObject.SetActive(true);
			switcher.transform.gameObject.renderer.material = null;
		}
		
		last = 0;
	}
	

	
	void OnDestroy()
	{
		
	}
	
	void  DestroyAll()
	{
	
	}
}
