/*
 * Follows one hole-map column while a chunk definition plays through it. A ChunkController fed the
 * same scroll deltas reports each entity as it is reached, and the spacer turns that into hole
 * info at the matching height and forwards it through OnEntity. SpacerPosition carries the current
 * height and column, so SetColumn must come before hole info is read, and SetChunkDefinition
 * resets the height to the chunk's top.
 */
using UnityEngine;

public class ChunkSpacer {
	SpacerPosition spacerPos;
	HoleMapColumn column;
	ChunkController chunkController;
	ChunkDefinition chunkDef;

	public delegate void OnEntityDelegate(HoleInfo holeInfo, BaseEditorEntity entity);
	public OnEntityDelegate OnEntity;

	bool justSet = false;

	float yPos = 500f;
	bool debugRelativeToHInfoCenter = true;

	public int stepAcum = -1;

	public ChunkSpacer(float startYPos, bool debugRelativeToHInfoCenter = true) {
		spacerPos = new SpacerPosition ();
		
		yPos = startYPos;
		spacerPos.yPos = startYPos;
		spacerPos.debug = true;

		chunkController = new ChunkController ();
		chunkController.OnEntityReached = EntityReached;

		this.debugRelativeToHInfoCenter = debugRelativeToHInfoCenter;
	}

	public HoleMapColumn Column {
		get {
			return column;
		}
	}

	public ChunkDefinition ChunkDef {
		get {
			return chunkDef;
		}
	}

	void OnEntityCall(HoleInfo holeInfo, BaseEditorEntity entity) {
		if (OnEntity != null) {
			OnEntity(holeInfo, entity);
		}
	}

	public void SetColumn(HoleMapColumn column) {
		this.column = column;
		
		spacerPos.SetColumn (this.column);
	}

	public void SetChunkDefinition(ChunkDefinition chunkDefinition, float topPos) {
		justSet = true;

		yPos = topPos;
		spacerPos.yPos = topPos;
		
		chunkDef = chunkDefinition;
		chunkController.SetChunkDefinition (chunkDef);
	}

	public void UnsetChunkDefinition() {
		chunkController.SetChunkDefinition (null);
	}
	
	public void Actualize(float dy) {
		spacerPos.Actualize (dy);

		// On the first frame after a chunk is set the controller is not advanced; instead, while
		// debugging, the hole center at the new top is marked.
		if (!justSet) {
			chunkController.Actualize (dy);
		} else {
			justSet = false;
			
			if (spacerPos.debug) {
				spacerPos.debug = false;
				
				HoleInfo hInfo = spacerPos.GetHoleInfo ();
				
				spacerPos.debug = true;
				
				spacerPos.gpMngr.Add(new Vector3(hInfo.center.x, hInfo.center.y, 0f), Color.magenta, 10f);
			}
		}
	}

	void EntityReached(BaseEditorEntity entity, float deltaPassed) {
		// Hole info is sampled at the top minus the distance already passed into the chunk: a top
		// of 500 with 120 passed reads height 380.
		spacerPos.yPos = yPos - deltaPassed;
		HoleInfo holeInfo = spacerPos.GetHoleInfo ();

		OnEntityCall (holeInfo, entity);

		if (spacerPos.debug) {
			if (debugRelativeToHInfoCenter) {
				spacerPos.gpMngr.Add (holeInfo.center + new Vector3 (entity.chunkPosition.x, 0f, 0f), Color.green, 10f);
			} else {
				spacerPos.gpMngr.Add (new Vector3 (entity.chunkPosition.x, holeInfo.center.y, 0f), Color.green, 10f);
			}
		}
	}

	public void OnDrawGizmos() {
		spacerPos.OnDrawGizmos ();
	}
}
