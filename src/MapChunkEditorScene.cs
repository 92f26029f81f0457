using UnityEngine;

// Scene data: the map chunk editor's own scene, the editor tool holding the custom chunk it shapes
// (ChunkPrefabs.CustomChunk). From the host: `send MapChunkEditor Generate` (or ClearMap, AdvanceStep,
// CorrectMap, ResetPositions, GenPattern).
public static class MapChunkEditorScene {
	public static void Load() {
		MapChunkEditor ed = Object.Instantiate(ChunkPrefabs.CustomChunk()) as MapChunkEditor;
		ed.name = "MapChunkEditor";
	}
}
