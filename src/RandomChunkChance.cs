/*
 * A weighted random chunk entry; its two normalized chances are hidden from the inspector.
 */
using UnityEngine;

[System.Serializable]
public class RandomChunkChance {
	public RandomChunkDefinition chunkDefinition;

	public float chance = 1f;

	[HideInInspector]
	public float normalizedChance;
	
	[HideInInspector]
	public float normalizedChance_NoChain;
}
