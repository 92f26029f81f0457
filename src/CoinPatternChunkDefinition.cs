/*
 * A chunk definition for coin patterns. Its gizmo draws a grid of stepCount rows, each
 * HoleMap.step high and 2 × width wide. Its build turns each entity's y into the gap from the
 * previous entity and logs an error for anything other than coins or text.
 */
using UnityEngine;

public class CoinPatternChunkDefinition : ChunkDefinition {
	float[] yPos;
	public int stepCount = 10;
	public float width = 100f;

	void OnDrawGizmos() {
		Vector3 pos = this.transform.position;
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

		foreach (BaseEditorEntity entity in entities) {
			if (!(entity is Editor_Coin) && !(entity is Editor_Text)) {
				Debug.LogError("CoinPatternChunkDefinition can only contain Editor_Coin entities");
			}
		}

		if (entities.Count == 0) return;
		
		yPos = new float[entities.Count];
		
		// After sorting, y values of 0, 20 and 50 become 0, 20 and 30; the first entity keeps its
		// absolute height.
		yPos [0] = entities [0].chunkPosition.y;
		for (int i = 1; i < entities.Count; i++) {
			yPos [i] = entities [i].chunkPosition.y - entities [i - 1].chunkPosition.y;
		}
		// This is a second pass because each gap needs the previous entity's y before it is
		// overwritten.
		for (int i = 0; i < entities.Count; i++) {
			entities [i].chunkPosition.y = yPos [i];
		}
	}
}
