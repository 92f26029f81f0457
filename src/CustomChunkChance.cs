/*
 * A weighted custom chunk entry: the editor chunk and its raw chance, plus a normalized chance,
 * map pattern and per-column definitions hidden from the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CustomChunkChance {
	public MapChunkEditor chunk;

	public float chance = 1f;

	[HideInInspector]
	public float normalizedChance;

	[HideInInspector]
	public HoleMapStepPattern mapPattern;
	
	[HideInInspector]
	public List<CustomChunkDefinition> defs = new List<CustomChunkDefinition>();
}
