using UnityEngine;

// Scene data: the chunk preloader prefab that Menu instantiates (Menu.chunksPreLoaderGO), built inactive.
public static class ChunkPrefabs {
	public static GameObject Build() {
		GameObject go = new GameObject("ChunksPreLoader");
		go.SetActive(false);
		go.AddComponent<ChunksPreLoader>();
		return go;
	}
}
