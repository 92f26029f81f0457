/*
 * Holds Resource objects addressed by their insertion index. The constructor stores itself in the
 * static instance, so the most recently constructed Economy is the one that Item reaches. Set,
 * Change, Has and the out-Get all go through the index-checked Get, and they do nothing or return
 * false for an out-of-range id.
 */
using System.Collections.Generic;
using UnityEngine;

public class Economy  {
	public static Economy instance;

	public int resourceCount = 0;	
	public List<Resource> resources = new List<Resource>();
	
	public Economy()  {
		instance = this;
	}
	public Resource Get(int resourceId)  {
		// Valid ids are 0 to resourceCount-1, and resourceCount only counts additions made through
		// Add.
		if(resourceId < 0 || resourceId > resourceCount-1)  {
			return null;
		}
		return resources[resourceId];
	}
	
	public int GetIndexByName(string name)  {
		for(int i = 0; i < resources.Count; i++)  {
			if(resources[i].name == name)  {
				return i;
			}
		}
		return -1;
	}
	
	public int Add(Resource resource, string name, float current, float minimum, float maximum)  {
		resource.name = name;
		
		resource.minimum = minimum;
		resource.maximum = maximum;
		// Clamps the starting value into [minimum, maximum]: current 15 with a range of 0..10
		// stores 10. Later Set and Change calls do not clamp.
		resource.current = Mathf.Min(maximum, Mathf.Max(current, minimum));
		
		resources.Add(resource);
		resourceCount++;
		return resourceCount-1;
	}
	
	public void Set(int resourceId, float value)  {
		Resource r = Get(resourceId);
		if(r != null)  {
			r.Set(value);
		}
	}
	
	public void Change(int resourceId, float value)  {
		Resource r = Get(resourceId);
		if(r != null)  {
			r.Change(value);
		}
	}	
	
	public bool Get(int resourceId, out float value)  {
		// value stays -1 when the id is invalid.
		value = -1;
		Resource r = Get(resourceId);
		if(r == null)  {
			return false;
		}
		
		value = r.Get();
		return true;
	}
	
	public bool Has(int resourceId, float value)  {
		Resource r = Get(resourceId);
		if(r != null)  {
			return r.Has(value);
		}
		return false;
	}
	
	public void Update()  {
		for(int i = 0; i < resourceCount; i++)  {
			resources[i].Update();
		}
	}
}
