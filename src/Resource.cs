/*
 * A named numeric value with hooks for subclasses to override. Set and Change update current and
 * then call onMinimum or onMaximum when a bound is reached, and Update calls onUpdate. current is
 * not clamped here and can move past either bound.
 */
using UnityEngine;

public class Resource  {
	public string name;
	public float current;
	public float minimum;
	public float maximum = 10;
	public int id;
	
	public Resource()  {
		
	}	
	
	public virtual void onMinimum() {}
	public virtual void onMaximum() {}
	public virtual void onUpdate() {}
	
	/// <summary>
	/// The comparisons are inclusive, and the hooks fire on every call while the value is at or
	/// beyond a bound, not only when it crosses it.
	/// </summary>
	public void Set(float value) {
		current = value;
		if(current <= minimum)  {
			onMinimum();
		}
		if(current >= maximum)  {
			onMaximum();
		}
	}
	
	public void Change(float value)  {
		current += value;
		if(current <= minimum)  {
			onMinimum();
		}
		if(current >= maximum)  {
			onMaximum();
		}
	}
	
	public float Get()  {
		return current;
	}
	
	public bool Has(float value)  {
		return (current >= value) ? true : false;
	}
	
	public void Update()  {
		onUpdate();
	}
}
