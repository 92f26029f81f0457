/*
 * Plays custom chunks across the hole map's columns, with one ChunkSpacer per column.
 * ExecutePattern sends a map pattern to the hole map and stores the chunk list. When the map
 * reports that the pattern started, each chunk is given to the spacer of the same index at the top
 * of the map, and deltas passed to Actualize move the spacers. Each entity a spacer reaches is
 * placed through the entity locator if its side of the hole is open. After a pattern ends, more
 * than one second must pass before another can be executed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomChunksLocator : MonoBehaviour {
	HoleMap hMap;
	EntityLocator entityLocator;

	ChunkSpacer[] spacers;

	public bool warpMode = false;
	
	public bool register = true;

	void Awake() {
		if (register) GameDependencies.customChunksLocator = this;

		warpMode = false;
	}

	// Use this for initialization
	void Start () {
		hMap = GameDependencies.holeMap;
		entityLocator = GameDependencies.entityLocator;

		hMap.OnPatternStartedCallback += PatternStarted;
		hMap.OnPatternEndedCallback += PatternEnded;
		hMap.OnPatternEndedNoNullCallback += PatternEnded_NoNullFix;

		spacers = new ChunkSpacer[hMap.columns.Length];
		for (int i = 0; i < spacers.Length; i++) {
			// Spacers start at the height of the map's last point, so 10 points put them 9 steps
			// up.
			spacers[i] = new ChunkSpacer((hMap.points - 1) * HoleMap.step, false);
			spacers[i].SetColumn(hMap.columns[i]);
			spacers[i].OnEntity += OnEntity;
		}
	}

	void OnEntity(HoleInfo holeInfo, BaseEditorEntity edEntity) {
		if (!holeInfo.activeCenter) return;
		// Entities on both sides need both side openings, one-sided entities need their own side,
		// and every entity needs an active center.
		if (edEntity.side == PathSide.BOTH) {
			if (!holeInfo.activeLeft || !holeInfo.activeRight) return;
		}
		if (edEntity.side == PathSide.LEFT && !holeInfo.activeLeft) return;
		if (edEntity.side == PathSide.RIGHT && !holeInfo.activeRight) return;

		// In warp mode only warp finishers are placed and every other entity is dropped.
		if (warpMode) {
			if (edEntity.GetType() == typeof(Editor_WarpFinisher)) {
				entityLocator.AddWarpFinisherEntity(edEntity.chunkPosition.x, holeInfo.center.y, holeInfo.column, edEntity);
			}
			return;
		}
		
		// These are exact type checks, so subclasses of these editor types are not placed.
		if (edEntity.GetType() == typeof(EditorEnemy_Still)) {
			entityLocator.AddEnemy1(edEntity.chunkPosition.x, holeInfo.center.y, holeInfo.column, edEntity, holeInfo);
		}
		if (edEntity.GetType() == typeof(EditorEnemy_Bird)) {
			entityLocator.AddEnemyBird(edEntity.chunkPosition.x, holeInfo.center.y, holeInfo.column, edEntity, holeInfo);
		}
		if (edEntity.GetType() == typeof(EditorEnemy_HorizontalMove)) {
			entityLocator.AddEnemy2(edEntity.chunkPosition.x, holeInfo.center.y, holeInfo.column, edEntity, holeInfo);
		}
		if (edEntity.GetType() == typeof(EditorEnemy_Invincible)) {
			entityLocator.AddEnemyInvincible(edEntity.chunkPosition.x, holeInfo.center.y, holeInfo.column, edEntity, holeInfo);
		}
		if (edEntity.GetType() == typeof(EditorEnemy_WhirlingMove)) {
			entityLocator.AddEnemyFreeMove(edEntity.chunkPosition.x, holeInfo.center.y, holeInfo.column, edEntity, holeInfo);
		}
		
		if (edEntity.GetType() == typeof(Editor_Coin)) {
			entityLocator.AddCoin(edEntity.chunkPosition.x, holeInfo.center.y, holeInfo.column);
		}
		if (edEntity.GetType() == typeof(Editor_BonusOrb)) {
			entityLocator.AddRandomBonusOrb_ChainCompleted(edEntity.chunkPosition.x, holeInfo.center.y + 0f, 0f, 0f, holeInfo.column, edEntity);
		}
		
		if (edEntity.GetType() == typeof(Editor_Chain)) {
			entityLocator.StartChain(holeInfo, edEntity, false);
		}
		
		if (edEntity.GetType() == typeof(Editor_Text)) {
			entityLocator.AddTextEntity(edEntity.chunkPosition.x, holeInfo.center.y, holeInfo.column, edEntity);
		}
		if (edEntity.GetType() == typeof(Editor_TutorialActivator)) {
			entityLocator.AddTutorialEntity(edEntity.chunkPosition.x, holeInfo.center.y, holeInfo.column, edEntity);
		}
	}

	List<CustomChunkDefinition> chunksToExecute;

	void PatternStarted() {
		// The top of the map: its position plus (points - 1) steps.
		float startPos = 
			(hMap.pos + HoleMap.step * (hMap.points - 1));
		
		if (chunksToExecute == null) return;
		
		for (int i = 0; i < chunksToExecute.Count; i++) {
			// Chunk i goes to column i, so the list must not be longer than the column count.
			spacers[i].SetChunkDefinition(chunksToExecute[i], startPos);
		}
	}

	void PatternEnded() {
		for (int i = 0; i < spacers.Length; i++) {
			spacers[i].UnsetChunkDefinition();
		}
		chunksToExecute = null;

		lockCount = true;
	}
	
	/// <summary>
	/// Works like PatternEnded but keeps the pending chunk list, so a later pattern start reuses
	/// it.
	/// </summary>
	void PatternEnded_NoNullFix() {
		for (int i = 0; i < spacers.Length; i++) {
			spacers[i].UnsetChunkDefinition();
		}
		
		lockCount = true;
	}
	
	public void Actualize(float deltaY) {
		for (int i = 0; i < spacers.Length; i++) {
			spacers[i].Actualize(deltaY);
		}
	}
	
	bool locked;

	float lockCountTime;
	bool lockCount;

	void Update() {
		if (lockCount) {
			lockCountTime += Time.deltaTime;
			if (lockCountTime > 1f) {
				lockCount = false;
				locked = false;
			}
		}
	}

	public void ExecutePattern(HoleMapStepPattern pattern, List<CustomChunkDefinition> chunks) {
		if (locked) return;

		locked = true;

		lockCountTime = 0f;
		lockCount = false;

		hMap.ExecuterMapPattern(pattern);
		chunksToExecute = chunks;
	}

	void OnDrawGizmos() {
		if (spacers == null) return;

		for (int i = 0; i < spacers.Length; i++) {
			spacers[i].OnDrawGizmos();
		}
	}
}
