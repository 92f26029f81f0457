using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs one ChunkSpacer per hole-map column, each playing random chunks from ChunksManager one
/// after another, and turns the entities they report into game entities, once where columns share a hole.
/// </summary>
public class RandomChunksLocator : MonoBehaviour {
	HoleMap hMap;
	EntityLocator entityLocator;
	ChunksManager chunksManager;

	ChunkSpacer[] spacers;
	RandomChunkDefinition[] chunks;
	float[] travelled;
	// Where each entity was placed this frame: columns that share a hole report the same entity there.
	Dictionary<BaseEditorEntity, Vector3> placed = new Dictionary<BaseEditorEntity, Vector3>();

	public bool warpMode = false;

	void Awake() {
		GameDependencies.randomChunksLocator = this;
		warpMode = false;
	}

	void Start() {
		hMap = GameDependencies.holeMap;
		entityLocator = GameDependencies.entityLocator;
		chunksManager = GameDependencies.chunksManager;

		spacers = new ChunkSpacer[hMap.columns.Length];
		chunks = new RandomChunkDefinition[spacers.Length];
		travelled = new float[spacers.Length];
		for (int i = 0; i < spacers.Length; i++) {
			spacers[i] = new ChunkSpacer((hMap.points - 1) * HoleMap.step);
			spacers[i].SetColumn(hMap.columns[i]);
			spacers[i].OnEntity += OnEntity;
			NextChunk(i);
		}
	}

	void NextChunk(int i) {
		chunks[i] = chunksManager.GetChunk();
		spacers[i].SetChunkDefinition(chunks[i], hMap.pos + HoleMap.step * (hMap.points - 1));
	}

	/// <summary>
	/// A chunk ends when its column has scrolled stepCount steps; ChunksManager is told and the next
	/// chunk starts at the top.
	/// </summary>
	public void Actualize(float deltaY) {
		placed.Clear();
		for (int i = 0; i < spacers.Length; i++) {
			spacers[i].Actualize(deltaY);
			travelled[i] += deltaY;
			if (travelled[i] >= chunks[i].stepCount * HoleMap.step) {
				travelled[i] = 0f;
				chunksManager.ChunkFinished(chunks[i]);
				NextChunk(i);
			}
		}
	}

	void OnEntity(HoleInfo holeInfo, BaseEditorEntity edEntity) {
		if (!holeInfo.activeCenter) return;
		if (edEntity.side == PathSide.BOTH) {
			if (!holeInfo.activeLeft || !holeInfo.activeRight) return;
		}
		if (edEntity.side == PathSide.LEFT && !holeInfo.activeLeft) return;
		if (edEntity.side == PathSide.RIGHT && !holeInfo.activeRight) return;
		Vector3 at;
		if (placed.TryGetValue(edEntity, out at) && at == holeInfo.center) return;
		placed[edEntity] = holeInfo.center;

		if (warpMode) {
			if (edEntity.GetType() == typeof(Editor_WarpFinisher)) {
				entityLocator.AddWarpFinisherEntity(holeInfo.center.x + edEntity.chunkPosition.x, holeInfo.center.y, holeInfo.column, edEntity);
			}
			return;
		}

		System.Type t = edEntity.GetType();
		// Random chunks fit any hole: x is the offset from the hole centre.
		float x = holeInfo.center.x + edEntity.chunkPosition.x;
		float y = holeInfo.center.y;
		if (t == typeof(EditorEnemy_Still)) entityLocator.AddEnemy1(x, y, holeInfo.column, edEntity, holeInfo);
		if (t == typeof(EditorEnemy_Bird)) entityLocator.AddEnemyBird(x, y, holeInfo.column, edEntity, holeInfo);
		if (t == typeof(EditorEnemy_HorizontalMove)) entityLocator.AddEnemy2(x, y, holeInfo.column, edEntity, holeInfo);
		if (t == typeof(EditorEnemy_Invincible)) entityLocator.AddEnemyInvincible(x, y, holeInfo.column, edEntity, holeInfo);
		if (t == typeof(EditorEnemy_WhirlingMove)) entityLocator.AddEnemyFreeMove(x, y, holeInfo.column, edEntity, holeInfo);
		if (t == typeof(Editor_Coin) && chunks[holeInfo.column.index].dropNormalCoins) entityLocator.AddCoin(x, y, holeInfo.column);
		if (t == typeof(Editor_BonusOrb)) entityLocator.AddRandomBonusOrb_ChainCompleted(x, y, 0f, 0f, holeInfo.column, edEntity);
		if (t == typeof(Editor_Chain)) entityLocator.StartChain(holeInfo, edEntity, true);
		if (t == typeof(Editor_Text)) entityLocator.AddTextEntity(x, y, holeInfo.column, edEntity);
		if (t == typeof(Editor_TutorialActivator)) entityLocator.AddTutorialEntity(x, y, holeInfo.column, edEntity);
	}
}
