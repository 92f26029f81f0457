/*
 * Registers itself in GameDependencies on Awake and forwards each Actualize scroll amount to
 * whatever OnActualize handlers are attached.
 */
using UnityEngine;

public class AddItem
{
	public Transform prefab;
	public int addIndex;
}

public class AddsManager : MonoBehaviour
{
	public delegate void Update(float deltaY);
	public Update OnActualize;
	const int addsCant = 300;
	int i;
	
	void Awake()
	{
		GameDependencies.addsManager = this;
	}
	
	public void Actualize(float deltaY)
	{
		if(OnActualize != null)
			OnActualize(deltaY);
	}
}
