using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Places the game's entities: takes them from the EntityPools, copies the chunk editor's values
/// into them and hands them to the EntityManager. Also spawns the coin chains (ChainManager), the
/// automatic coin pattern, the loot of killed enemies and the coin fest of a bonus orb.
/// </summary>
public class EntityLocator : MonoBehaviour
{
	public ChainManager chainManager;
	/// <summary>
	/// A coin fest: how many coins, the last one big, and the gap between them up the path.
	/// </summary>
	public int coinFestCoins;
	public float coinFestGap;

	EntityManager mngr;
	EntityPools pools;

	CoinPatternChunkDefinition coinsPattern;
	SpacerPosition[] coinSpacers;
	float[] coinDistances;
	float[] coinNext;
	int[] coinIndexes;

	/// <summary>
	/// Spawns asked for while the EntityManager walks its entities (kills, completed chains): its
	/// loops share their counters with AddEntity, so they wait for the next Actualize, which gives
	/// them that frame's scroll.
	/// </summary>
	List<System.Action<float>> pending = new List<System.Action<float>>();

	void Awake()
	{
		GameDependencies.entityLocator = this;
		chainManager = new ChainManager();
		chainManager.ChainCompletedDelegate += OnChainCompleted;
	}

	public void SetDependencies()
	{
		mngr = GameDependencies.entityManager;
		pools = new EntityPools();
		pools.Init(mngr, this);
	}

	void OnDestroy()
	{
		pools.Destroy();
	}

	Entity Add(PoolType type, float x, float y, HoleMapColumn column, BaseEditorEntity edEntity)
	{
		return Place(pools.GetEntity((int)type), x, y, column, edEntity);
	}

	/// <summary>
	/// Null when the pool is used up or the place is taken.
	/// </summary>
	Entity Place(Entity entity, float x, float y, HoleMapColumn column, BaseEditorEntity edEntity)
	{
		if (entity == null) {
			return null;
		}
		if (edEntity != null) {
			for (int i = 0; i < entity.behavioursCant; i++) {
				if (entity.behaviours[i].GetType() == edEntity.reflectedGameEntityType) {
					edEntity.SetGameEntityValues(entity.behaviours[i]);
				}
			}
		}
		if (!mngr.AddEntity(entity, column, x, y)) {
			pools.ReleaseEntity(entity);
			return null;
		}
		return entity;
	}

	public void AddEnemy1(float x, float y, HoleMapColumn column, BaseEditorEntity edEntity, HoleInfo hInfo)
	{
		Add(PoolType.ENEMY, x, y, column, edEntity);
	}

	public void AddEnemyBird(float x, float y, HoleMapColumn column, BaseEditorEntity edEntity, HoleInfo hInfo)
	{
		Add(PoolType.ENEMY_BIRD, x, y, column, edEntity);
	}

	public void AddEnemy2(float x, float y, HoleMapColumn column, BaseEditorEntity edEntity, HoleInfo hInfo)
	{
		Entity entity = pools.GetEntity((int)PoolType.ENEMY_HORIZONTAL_MOVE);
		if (entity == null) {
			return;
		}
		(entity.behaviours[0] as EnemyHorizontalMoveBehaviour).hInfo = hInfo;
		Place(entity, x, y, column, edEntity);
	}

	public void AddEnemyInvincible(float x, float y, HoleMapColumn column, BaseEditorEntity edEntity, HoleInfo hInfo)
	{
		Add(PoolType.ENEMY_INVINCIBLE, x, y, column, edEntity);
	}

	public void AddEnemyFreeMove(float x, float y, HoleMapColumn column, BaseEditorEntity edEntity, HoleInfo hInfo)
	{
		Add(PoolType.ENEMY_FREE_MOVE, x, y, column, edEntity);
	}

	public void AddCoin(float x, float y, HoleMapColumn column)
	{
		Add(PoolType.COIN_NORMAL, x, y, column, null);
	}

	public void AddTextEntity(float x, float y, HoleMapColumn column, BaseEditorEntity edEntity)
	{
		Add(PoolType.TEXT_ENTITY, x, y, column, edEntity);
	}

	public void AddTutorialEntity(float x, float y, HoleMapColumn column, BaseEditorEntity edEntity)
	{
		Add(PoolType.TUTORIAL_ACTIVATOR, x, y, column, edEntity);
	}

	public void AddWarpFinisherEntity(float x, float y, HoleMapColumn column, BaseEditorEntity edEntity)
	{
		Add(PoolType.WARP_END_FINISHER, x, y, column, edEntity);
	}

	/// <summary>
	/// A bonus orb that glides by (targetX, targetY) from where it appears.
	/// </summary>
	public void AddRandomBonusOrb_ChainCompleted(float x, float y, float targetX, float targetY, HoleMapColumn column, BaseEditorEntity edEntity)
	{
		Entity entity = pools.GetEntity((int)PoolType.RANDOM_BONUS_ORB);
		if (entity == null) {
			return;
		}
		(entity.behaviours[0] as CommonMoveToTargetBehaviour).SetTarget(targetX, targetY);
		Place(entity, x, y, column, edEntity);
	}

	void OnChainCompleted(Chain chain, CoinChainBehaviour coin)
	{
		AudioListenerController.instance.PlaySound(GameSounds.chain_won);
		if (GoalsController.instance != null) {
			GoalsController.instance.gm.UpdateGoals(GoalsController.finishChain, string.Empty, 1, true);
		}
		Vector3 pos = coin.Entity.position;
		pending.Add(delegate(float dy) {
			AddRandomBonusOrb_ChainCompleted(pos.x, pos.y - dy, 0, 100, chain.column, null);
		});
	}

	/// <summary>
	/// The coin fest of a picked bonus orb: its coins up the path from where it was, each in the centre of
	/// the open hole nearest the coin before.
	/// </summary>
	public void AddCoinFest(Entity orb)
	{
		Vector3 pos = orb.position;
		SpacerPosition spacer = new SpacerPosition();
		pending.Add(delegate(float dy) {
			float x = pos.x;
			for (int i = 1; i <= coinFestCoins; i++) {
				HoleInfo hole = null;
				foreach (HoleMapColumn column in GameDependencies.holeMap.columns) {
					spacer.SetColumn(column);
					spacer.yPos = pos.y - dy + i * coinFestGap;
					HoleInfo hInfo = spacer.GetHoleInfo();
					if (hInfo.activeCenter && (hole == null || Mathf.Abs(hInfo.center.x - x) < Mathf.Abs(hole.center.x - x))) {
						hole = hInfo;
					}
				}
				if (hole != null) {
					x = hole.center.x;
					Add(i < coinFestCoins ? PoolType.COIN_FEST_COIN : PoolType.COIN_FEST_COIN_BIG, x, hole.center.y, hole.column, null);
				}
			}
		});
	}

	/// <summary>
	/// Starts the chain of the editor entity at the hole: one orb every Chain.spawnDelayTime.
	/// </summary>
	public void StartChain(HoleInfo hInfo, BaseEditorEntity edEntity, bool relativeToHole)
	{
		Chain chain = chainManager.StartChain(hInfo.column);
		edEntity.SetGameEntityValues(chain);
		chain.Start();
		chain.spacer.SetColumn(hInfo.column);
		chain.spacer.yPos = hInfo.center.y;
		float x = relativeToHole ? hInfo.center.x + edEntity.chunkPosition.x : edEntity.chunkPosition.x;
		for (int i = 0; i < chain.maxCoins; i++) {
			TimerCoinChain timer = chainManager.tController.StartTimer(i * Chain.spawnDelayTime);
			timer.chain = chain;
			timer.x = x;
			timer.OnEndDelegate = OnChainTimer;
		}
	}

	void OnChainTimer(TimerSimple timer)
	{
		TimerCoinChain t = timer as TimerCoinChain;
		Chain chain = t.chain;
		HoleInfo hInfo = chain.spacer.GetHoleInfo();
		Vector3 pos = chain.GetNextPosition();
		pos.x += chain.relativeToHolecenter ? hInfo.center.x : t.x;
		pos.y += hInfo.center.y;

		Entity entity = pools.GetEntity((int)PoolType.COIN_CHAIN);
		if (entity == null) {
			return;
		}
		CoinChainBehaviour coin = entity.behaviours[0] as CoinChainBehaviour;
		coin.SetChain(chain);
		coin.SetIsFirst(chain.AddedCant == 0);
		coin.SetIsLast(chain.OneToAdd());
		if (mngr.AddEntity(entity, chain.column, pos.x, pos.y)) {
			chain.AddCoin(coin);
		} else {
			pools.ReleaseEntity(entity);
		}
	}

	/// <summary>
	/// The coins placed all along the run: each column walks the pattern's coins (their y holds the
	/// gap from the previous one) over and over, a pattern every stepCount steps, where its hole is
	/// open.
	/// </summary>
	public void SetCoinsChunkPattern(CoinPatternChunkDefinition pattern)
	{
		coinsPattern = pattern;
		HoleMap map = GameDependencies.holeMap;
		coinSpacers = new SpacerPosition[map.columns.Length];
		coinDistances = new float[map.columns.Length];
		coinNext = new float[map.columns.Length];
		coinIndexes = new int[map.columns.Length];
		for (int i = 0; i < coinSpacers.Length; i++) {
			coinSpacers[i] = new SpacerPosition();
			coinSpacers[i].SetColumn(map.columns[i]);
			coinNext[i] = pattern.entities[0].chunkPosition.y;
		}
	}

	void ActualizeCoins(float dy)
	{
		float top = (GameDependencies.holeMap.points - 1) * HoleMap.step;
		int count = coinsPattern.entities.Count;
		for (int i = 0; i < coinSpacers.Length; i++) {
			coinDistances[i] += dy;
			while (coinDistances[i] >= coinNext[i]) {
				BaseEditorEntity ent = coinsPattern.entities[coinIndexes[i]];
				coinSpacers[i].yPos = top - (coinDistances[i] - coinNext[i]);
				HoleInfo hInfo = coinSpacers[i].GetHoleInfo();
				if (hInfo.activeCenter && ent is Editor_Coin) {
					AddCoin(hInfo.center.x + ent.chunkPosition.x, hInfo.center.y, hInfo.column);
				}
				coinIndexes[i]++;
				if (coinIndexes[i] == count) {
					coinIndexes[i] = 0;
					coinDistances[i] -= coinsPattern.stepCount * HoleMap.step;
					coinNext[i] = 0;
				}
				coinNext[i] += coinsPattern.entities[coinIndexes[i]].chunkPosition.y;
			}
		}
	}

	public void Actualize(float dy)
	{
		chainManager.ActualizeSpacers(dy);
		chainManager.tController.Update();
		for (int i = 0; i < pending.Count; i++) {
			pending[i](dy);
		}
		pending.Clear();
		if (coinsPattern != null) {
			ActualizeCoins(dy);
		}
	}

	public void Clear(Entity entity)
	{
		pools.ReleaseEntity(entity);
	}

	/// <summary>
	/// A killed enemy throws three coins and a soul card from where it was.
	/// </summary>
	public void EnemyKilled(Entity enemy)
	{
		Vector3 pos = enemy.position;
		HoleMapColumn column = enemy.column;
		pending.Add(delegate(float dy) {
			for (int i = 0; i < 4; i++) {
				Entity loot = Add(i < 3 ? PoolType.COIN_ENEMY : PoolType.COIN_UNIQUE_ENEMY, pos.x, pos.y - dy, column, null);
				if (loot != null) {
					(loot.behaviours[loot.behavioursCant - 1] as CommonMoveMapCollideBehaviour).velocity = Random.insideUnitCircle.normalized * 400f;
				}
			}
		});
	}
}
