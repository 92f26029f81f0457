/*
 * A random chunk definition with the chain flag from its base, a grid gizmo sized like the coin
 * pattern's, and a dropNormalCoins switch; its build adds nothing to the base.
 */
using UnityEngine;

public class RandomChunkDefinition : ChunkDefinitionX {
	public int stepCount = 10;
	public float width = 100f;

	public bool dropNormalCoins = true;

	void OnDrawGizmos() {
		Vector3 pos = this.transform.position;
		// A stepCount of 10 gives 11 row lines spanning 10 × HoleMap.step upward, and the three
		// vertical lines mark the center and both edges at ±width.
		for (int i = 0; i < stepCount + 1; i++) {
			Gizmos.DrawLine(new Vector3(pos.x - width, pos.y + i * HoleMap.step, 0f), 
			                new Vector3(pos.x + width, pos.y + i * HoleMap.step, 0f));
		}
		
		Gizmos.DrawLine(new Vector3(pos.x, pos.y, 0f), 
		                new Vector3(pos.x, pos.y + stepCount * HoleMap.step, 0f));
		Gizmos.DrawLine(new Vector3(pos.x - width, pos.y, 0f), 
		                new Vector3(pos.x - width, pos.y + stepCount * HoleMap.step, 0f));
		Gizmos.DrawLine(new Vector3(pos.x + width, pos.y, 0f), 
		                new Vector3(pos.x + width, pos.y + stepCount * HoleMap.step, 0f));
	}

	public override void BuildChunkDefinition ()
	{
		base.BuildChunkDefinition ();
	}
}
