/*
 * Keeps one GenericIndexedPool per kind of game entity and builds each kind's entity when a pool
 * needs a new one. Init must run first: it stores the manager and locator that every factory
 * passes to the new entity, and creates each pool with its size, factory and shared release
 * callback. GetEntity maps a PoolType number to its pool. ReleaseEntity sends an entity back to
 * the pool matching its own poolId, which each factory stamps at creation. Each factory puts an
 * entity together from behaviours with fixed radii, speeds and scales, and most coin and enemy
 * kinds also get a collision layer.
 */
using UnityEngine;

// pools for entities prefabs
// put in separate script to clarify the object pool mechanism  
public class EntityPools {

	/// <summary>
	/// Stored in Init because the factory callbacks take no arguments, yet every entity constructor
	/// needs the manager and locator.
	/// </summary>
	EntityManager mngr;
	EntityLocator locator;

	/// <summary>
	/// One pool per PoolType value handled below. A new kind needs a field, a line in Init, a
	/// branch in both GetEntity and ReleaseEntity, and a factory that stamps the matching poolId,
	/// or its entities come out of or go back to the wrong pool.
	/// </summary>
	GenericIndexedPool<Entity> coinsPoolNormal;
	GenericIndexedPool<Entity> coinFestPool;
	GenericIndexedPool<Entity> coinFestBigCoinPool;
	GenericIndexedPool<Entity> enemies_1_Pool;
	GenericIndexedPool<Entity> enemies_2_Pool;
	GenericIndexedPool<Entity> enemies_Invincible_Pool;
	GenericIndexedPool<Entity> enemies_FreeMove_Pool;

	GenericIndexedPool<Entity> enemies_Bird;
	GenericIndexedPool<Entity> coinsPoolEnemy;
	GenericIndexedPool<Entity> coinsPoolEnemyOrb;
	GenericIndexedPool<Entity> coinsPoolChains;
	GenericIndexedPool<Entity> randonBonusOrbPool;
	GenericIndexedPool<Entity> randonBonusOrbPool_Collide;
	GenericIndexedPool<Entity> textEntities;
	GenericIndexedPool<Entity> tutorialsActivators;
	GenericIndexedPool<Entity> warpFinisher;

	/// <summary>
	/// Sprite names passed to the enemy SpriteEntity constructors below; they are public static, so
	/// other code can read the same strings.
	/// </summary>
	public static string EnemyStill = "EnemyStill";
	public static string EnemyBird = "EnemyBird";
	public static string EnemyHorizontalMove = "EnemyHorizontalMove";
	public static string EnemyFreeMove = "EnemyFreeMove";
	public static string EnemyInvincible = "EnemyInvincible";
	
	//----------------------------------------
	public void Init (EntityManager mngr, EntityLocator locator) {
		this.mngr = mngr;
		this.locator = locator;

		// The first argument is each pool's size: 200 for the normal coin, fest coin and big coin
		// pools, 50 for the card orbs and chain orbs, 20 for the enemies, enemy coins and bonus
		// orbs, and 10 for text, tutorial and warp entities. All pools share the empty Release
		// callback.
		coinsPoolNormal = new GenericIndexedPool<Entity> (200, CreateCoinNormal, Release);
		coinFestPool = new GenericIndexedPool<Entity> (200, CreateCoinFestCoin, Release);
		coinFestBigCoinPool = new GenericIndexedPool<Entity> (200, CreateBonusOrbBigCoin, Release);
		enemies_1_Pool = new GenericIndexedPool<Entity> (20, CreateEnemy_1, Release);
		enemies_2_Pool = new GenericIndexedPool<Entity> (20, CreateEnemy_2, Release);
		enemies_Invincible_Pool = new GenericIndexedPool<Entity> (20, CreateEnemy_Invincible, Release);
		enemies_FreeMove_Pool = new GenericIndexedPool<Entity> (20, CreateEnemy_FreeMove, Release);
		enemies_Bird = new GenericIndexedPool<Entity> (20, CreateEnemy_Bird, Release);

		coinsPoolEnemy = new GenericIndexedPool<Entity> (20, CreateCoinEnemy, Release);
		coinsPoolEnemyOrb = new GenericIndexedPool<Entity> (50, CreateCoinEnemyOrb, Release);
		coinsPoolChains = new GenericIndexedPool<Entity> (50, CreateCoinChain, Release);
		randonBonusOrbPool = new GenericIndexedPool<Entity> (20, CreateRandomBonusOrb, Release);
		randonBonusOrbPool_Collide = new GenericIndexedPool<Entity> (20, CreateRandomBonusOrb_Collide, Release);

		textEntities = new GenericIndexedPool<Entity> (10, CreateTextEntity, Release);
		tutorialsActivators = new GenericIndexedPool<Entity> (10, CreateTutorialEntity, Release);
		warpFinisher = new GenericIndexedPool<Entity> (10, CreateWarpFinisherEntity, Release);
	}

	//----------------------------------------
	public Entity GetEntity (int poolId) {
		// Compares the id with each PoolType value in turn and returns from the first pool that
		// matches.
		if (poolId == (int)PoolType.COIN_NORMAL) {
			return coinsPoolNormal.get ();
		} else if (poolId == (int)PoolType.ENEMY) {
			return enemies_1_Pool.get ();
		} else if (poolId == (int)PoolType.COIN_ENEMY) {
			return coinsPoolEnemy.get ();
		} else if (poolId == (int)PoolType.COIN_UNIQUE_ENEMY) {
			return coinsPoolEnemyOrb.get ();
		} else if (poolId == (int)PoolType.COIN_CHAIN) {
			return coinsPoolChains.get ();
		} else if (poolId == (int)PoolType.RANDOM_BONUS_ORB) {
			return randonBonusOrbPool.get ();
		} else if (poolId == (int)PoolType.ENEMY_HORIZONTAL_MOVE) {
			return enemies_2_Pool.get ();
		} else if (poolId == (int)PoolType.COIN_FEST_COIN) {
			return coinFestPool.get ();
		} else if (poolId == (int)PoolType.ENEMY_INVINCIBLE) {
			return enemies_Invincible_Pool.get ();
		} else if (poolId == (int)PoolType.ENEMY_FREE_MOVE) {
			return enemies_FreeMove_Pool.get ();
		} else if (poolId == (int)PoolType.TEXT_ENTITY) {
			return textEntities.get ();
		} else if (poolId == (int)PoolType.TUTORIAL_ACTIVATOR) {
			return tutorialsActivators.get ();
		} else if (poolId == (int)PoolType.WARP_END_FINISHER) {
			return warpFinisher.get ();
		} else if (poolId == (int)PoolType.RANDOM_BONUS_ORB_COLLIDE) {
			return randonBonusOrbPool_Collide.get ();
		} else if (poolId == (int)PoolType.ENEMY_BIRD) {
			return enemies_Bird.get ();
		} else if (poolId == (int)PoolType.COIN_FEST_COIN_BIG) {
			return coinFestBigCoinPool.get ();
		}
		// Reached for any id with no branch above, so callers get null for an unknown kind.
		return null;
	}


	//----------------------------------------
	public void ReleaseEntity (Entity entity) {
		// Routing uses the poolId the factory stamped, so the entity goes back to the pool it was
		// built for; an id that matches no branch is ignored and the entity is not freed.
		if (entity.poolId == (int)PoolType.COIN_NORMAL) {
			coinsPoolNormal.free (entity);
		}
		if (entity.poolId == (int)PoolType.ENEMY) {
			enemies_1_Pool.free (entity);
		}
		if (entity.poolId == (int)PoolType.COIN_ENEMY) {
			coinsPoolEnemy.free (entity);
		}
		if (entity.poolId == (int)PoolType.COIN_UNIQUE_ENEMY) {
			coinsPoolEnemyOrb.free (entity);
		}
		if (entity.poolId == (int)PoolType.COIN_CHAIN) {
			coinsPoolChains.free (entity);
		}
		if (entity.poolId == (int)PoolType.RANDOM_BONUS_ORB) {
			randonBonusOrbPool.free (entity);
		}
		if (entity.poolId == (int)PoolType.ENEMY_HORIZONTAL_MOVE) {
			enemies_2_Pool.free (entity);
		}
		if (entity.poolId == (int)PoolType.COIN_FEST_COIN) {
			coinFestPool.free (entity);
		}
		if (entity.poolId == (int)PoolType.ENEMY_INVINCIBLE) {
			enemies_Invincible_Pool.free (entity);
		}
		if (entity.poolId == (int)PoolType.ENEMY_FREE_MOVE) {
			enemies_FreeMove_Pool.free (entity);
		}
		if (entity.poolId == (int)PoolType.TEXT_ENTITY) {
			textEntities.free (entity);
		}
		if (entity.poolId == (int)PoolType.TUTORIAL_ACTIVATOR) {
			tutorialsActivators.free (entity);
		}
		if (entity.poolId == (int)PoolType.WARP_END_FINISHER) {
			warpFinisher.free (entity);
		}
		if (entity.poolId == (int)PoolType.RANDOM_BONUS_ORB_COLLIDE) {
			randonBonusOrbPool_Collide.free (entity);
		}
		if (entity.poolId == (int)PoolType.ENEMY_BIRD) {
			enemies_Bird.free (entity);
		}
		if (entity.poolId == (int)PoolType.COIN_FEST_COIN_BIG) {
			coinFestBigCoinPool.free (entity);
		}
	}

	//----------------------------------------
	public void Destroy () {
		// Destroys each entity held in the text pool's poolItems; no other pool is touched here.
		foreach (Entity textEntity in textEntities.poolItems) {
			textEntity.Destroy();
		}
	

	}
	//----------------------------------------
	// when an entity is released to the GenericIndexedPool
	void Release (Entity entity) {
	}

	//----------------------------------------
	// called by GenericIndexedPool when we are asking for new prefabs
	Entity CreateCoinNormal () {
		// Normal coin: CoinNormalBehaviour, a head-collision circle and an attract circle. The
		// head circle, the attract circle and the layerRadius below are all 15.
		SpriteEntity entity = new SpriteEntity (mngr, locator, "CoinNormal");
		entity.assetId = "Coins";
		// ReleaseEntity reads this id to return the entity to coinsPoolNormal; every factory
		// stamps the id that matches its own pool.
		entity.poolId = (int)PoolType.COIN_NORMAL;
		// Coin kinds draw at GameUtil.coinsZ, enemies at enemiesZ, and text, tutorial and warp
		// entities at textZ.
		entity.zPos = GameUtil.coinsZ;

		CoinNormalBehaviour behaviour;
		behaviour = new CoinNormalBehaviour (entity);
		entity.AddBehaviour (behaviour);

		CoinNormalHeadCollideBehaviour headBehaviour = new CoinNormalHeadCollideBehaviour (entity);
		headBehaviour.radius = 15;
		entity.AddBehaviour (headBehaviour);

		CommonAttractCircleBehaviour attractBehaviour = new CommonAttractCircleBehaviour (entity);
		attractBehaviour.radius = 15;
		// Attract speeds 13 and 3 are shared with the fest coin, enemy coin and card orb. Bonus
		// orbs use 10 and 2, the enemies 6 and 3, and the bird 10 and 3.
		attractBehaviour.speedAccel = 13;
		attractBehaviour.speedDesaccel = 3;
		entity.AddBehaviour (attractBehaviour);

		CommonOutsideMapBehaviour outsideMapBehaviour;
		outsideMapBehaviour = new CommonOutsideMapBehaviour (entity);
		entity.AddBehaviour (outsideMapBehaviour);
		
		// Coins are placed on the COINS layer and collide with that same layer.
		entity.placingLayer = CollisionPlacingLayer.COINS;
		entity.AddLayerToCollide (CollisionPlacingLayer.COINS);
		entity.layerRadius = 15;
		
		return entity;
	}
	
	
	//----------------------------------------
	Entity CreateCoinFestCoin () {
		// Same set of behaviours and radii as the normal coin under the CoinCoinFest name, plus a
		// spawn scale from 0.5 to 1.8 with time multiplier 8.
		SpriteEntity entity = new SpriteEntity (mngr, locator, "CoinCoinFest");
		entity.assetId = "Coins";
		entity.poolId = (int)PoolType.COIN_FEST_COIN;
		entity.zPos = GameUtil.coinsZ;
		
		CoinNormalBehaviour behaviour;
		behaviour = new CoinNormalBehaviour (entity);
		entity.AddBehaviour (behaviour);
		
		CoinNormalHeadCollideBehaviour headBehaviour = new CoinNormalHeadCollideBehaviour (entity);
		headBehaviour.radius = 15;
		entity.AddBehaviour (headBehaviour);
		
		CommonAttractCircleBehaviour attractBehaviour = new CommonAttractCircleBehaviour (entity);
		attractBehaviour.radius = 15;
		attractBehaviour.speedAccel = 13;
		attractBehaviour.speedDesaccel = 3;
		entity.AddBehaviour (attractBehaviour);
		
		CommonOutsideMapBehaviour outsideMapBehaviour;
		outsideMapBehaviour = new CommonOutsideMapBehaviour (entity);
		entity.AddBehaviour (outsideMapBehaviour);

		CommonScaleOnSpawnBehaviour scaleOnSpawnBehaviour = new CommonScaleOnSpawnBehaviour(entity);
		scaleOnSpawnBehaviour.startScale = 0.5f;
		scaleOnSpawnBehaviour.endScale = 1.8f;
		scaleOnSpawnBehaviour.timeMultiplier = 8f;
		entity.AddBehaviour(scaleOnSpawnBehaviour);
		
		entity.placingLayer = CollisionPlacingLayer.COINS;
		entity.AddLayerToCollide (CollisionPlacingLayer.COINS);
		entity.layerRadius = 15;
		
		return entity;
	}


	//----------------------------------------
	Entity CreateBonusOrbBigCoin () {
		// BigCoinBonusOrb at radius 25 takes the place of the coin and head-collision behaviours,
		// and, unlike the plain coins, no placing layer or layerRadius is set.
		SpriteEntity entity = new SpriteEntity (mngr, locator, "BonusOrbBigCoin");
		entity.assetId = "Coins";
		// Stamped COIN_FEST_COIN_BIG, the id that GetEntity and ReleaseEntity pair with
		// coinFestBigCoinPool.
		entity.poolId = (int)PoolType.COIN_FEST_COIN_BIG;
		entity.zPos = GameUtil.coinsZ;

		BigCoinBonusOrb bigBonus = new BigCoinBonusOrb (entity);
		bigBonus.radius = 25;
		entity.AddBehaviour (bigBonus);
		
		CommonAttractCircleBehaviour attractBehaviour = new CommonAttractCircleBehaviour (entity);
		attractBehaviour.radius = 25;
		attractBehaviour.speedAccel = 10;
		attractBehaviour.speedDesaccel = 2;
		entity.AddBehaviour (attractBehaviour);
		
		CommonOutsideMapBehaviour outsideMapBehaviour;
		outsideMapBehaviour = new CommonOutsideMapBehaviour (entity);
		entity.AddBehaviour (outsideMapBehaviour);

		CommonScaleOnSpawnBehaviour scaleOnSpawnBehaviour = new CommonScaleOnSpawnBehaviour(entity);
		scaleOnSpawnBehaviour.startScale = 0.2f;
		scaleOnSpawnBehaviour.endScale = 1.5f;
		scaleOnSpawnBehaviour.timeMultiplier = 8f;
		entity.AddBehaviour(scaleOnSpawnBehaviour);

		return entity;
	}
	//----------------------------------------
	Entity CreateRandomBonusOrb () {
		SpriteEntity entity = new SpriteEntity (mngr, locator, "RandomBonusOrb");
		entity.assetId = "Coins";
		entity.poolId = (int)PoolType.RANDOM_BONUS_ORB;
		entity.zPos = GameUtil.coinsZ;

		// The move behaviour is added first and then given to RandomBonusOrb through moveToTarget,
		// so the orb holds a reference to this same instance.
		CommonMoveToTargetBehaviour moveBehaviour = new CommonMoveToTargetBehaviour (entity);
		entity.AddBehaviour (moveBehaviour);

		RandomBonusOrb bonusOrb = new RandomBonusOrb (entity);
		bonusOrb.moveToTarget = moveBehaviour;
		bonusOrb.radius = 25;
		entity.AddBehaviour (bonusOrb);

		CommonAttractCircleBehaviour attractBehaviour = new CommonAttractCircleBehaviour (entity);
		attractBehaviour.radius = 25;
		attractBehaviour.speedAccel = 10;
		attractBehaviour.speedDesaccel = 2;
		entity.AddBehaviour (attractBehaviour);

		CommonOutsideMapBehaviour outsideMapBehaviour;
		outsideMapBehaviour = new CommonOutsideMapBehaviour (entity);
		entity.AddBehaviour (outsideMapBehaviour);

		// Spawn scale runs from 0.2 to 1.5 with time multiplier 8, the same values used for the
		// big coin.
		CommonScaleOnSpawnBehaviour scaleOnSpawnBehaviour = new CommonScaleOnSpawnBehaviour(entity);
		scaleOnSpawnBehaviour.startScale = 0.2f;
		scaleOnSpawnBehaviour.endScale = 1.5f;
		scaleOnSpawnBehaviour.timeMultiplier = 8f;
		entity.AddBehaviour(scaleOnSpawnBehaviour);
		
		return entity;
	}

	//----------------------------------------
	Entity CreateRandomBonusOrb_Collide () {
		// Collide variant of the bonus orb: RandomBonusOrbShielded and a head-collision behaviour
		// both use radius 65, while the attract circle stays at 25, and no spawn scale is added.
		SpriteEntity entity = new SpriteEntity (mngr, locator, "RandomBonusOrb_Collide");
		entity.assetId = "Coins";
		entity.poolId = (int)PoolType.RANDOM_BONUS_ORB_COLLIDE;
		entity.zPos = GameUtil.coinsZ;

		CommonMoveToTargetBehaviour moveBehaviour = new CommonMoveToTargetBehaviour (entity);
		entity.AddBehaviour (moveBehaviour);
		
		RandomBonusOrbShielded bonusOrb = new RandomBonusOrbShielded (entity);
		bonusOrb.moveToTarget = moveBehaviour;
		bonusOrb.radius = 65;
		entity.AddBehaviour (bonusOrb);
		
		CommonAttractCircleBehaviour attractBehaviour = new CommonAttractCircleBehaviour (entity);
		attractBehaviour.radius = 25;
		attractBehaviour.speedAccel = 10;
		attractBehaviour.speedDesaccel = 2;
		entity.AddBehaviour (attractBehaviour);
		
		CommonOutsideMapBehaviour outsideMapBehaviour;
		outsideMapBehaviour = new CommonOutsideMapBehaviour (entity);
		entity.AddBehaviour (outsideMapBehaviour);

		RandomBonusOrbHeadCollideBehaviour headCollideBehaviour;
		headCollideBehaviour = new RandomBonusOrbHeadCollideBehaviour (entity);
		headCollideBehaviour.radius = 65;
		entity.AddBehaviour (headCollideBehaviour);
		// The head-collision behaviour is linked back into the orb through rCollideBehaviour once
		// both exist.
		bonusOrb.rCollideBehaviour = headCollideBehaviour;
		
		return entity;
	}

	// ENEMIES - STILL
	//----------------------------------------
	Entity CreateEnemy_1 () {
		// The still enemy uses boxes instead of circles: attack, body and attract all use half
		// sizes 32 by 54, which is 64 by 108 in all.
		SpriteEntity entity = new SpriteEntity (mngr, locator, EnemyStill);
		entity.assetId = "Enemies";
		entity.poolId = (int)PoolType.ENEMY;
		entity.zPos = GameUtil.enemiesZ;
		
		EnemyStillBehaviourSprite enemyBehaviour;
		enemyBehaviour = new EnemyStillBehaviourSprite (entity);
		entity.AddBehaviour (enemyBehaviour);
		
		CommonOutsideMapBehaviour outsideMapBehaviour;
		outsideMapBehaviour = new CommonOutsideMapBehaviour (entity);
		entity.AddBehaviour (outsideMapBehaviour);
		
		CommonEnemyAttackCollideAABBBehaviour attackBehaviour;
		attackBehaviour = new CommonEnemyAttackCollideAABBBehaviour (entity);
		attackBehaviour.aabb.halfSizeX = 32;
		attackBehaviour.aabb.halfSizeY = 54;
		entity.AddBehaviour (attackBehaviour);

		CommonEnemyBodyCollideAABBBehaviour bodyBehaviour;
		bodyBehaviour = new CommonEnemyBodyCollideAABBBehaviour (entity);
		bodyBehaviour.aabb.halfSizeX = 32;
		bodyBehaviour.aabb.halfSizeY = 54;
		entity.AddBehaviour (bodyBehaviour);

		CommonAttractAABBBehaviour attractBehaviour = new CommonAttractAABBBehaviour (entity);
		attractBehaviour.aabb.halfSizeX = 32;
		attractBehaviour.aabb.halfSizeY = 54;
		attractBehaviour.speedAccel = 6;
		attractBehaviour.speedDesaccel = 3;
		entity.AddBehaviour (attractBehaviour);
		
		// Enemies share the ENEMIES layer. layerRadius varies by kind: 60 here, 20 for the bird,
		// 48 for horizontal move, 70 for invincible and 85 for free move.
		entity.placingLayer = CollisionPlacingLayer.ENEMIES;
		entity.AddLayerToCollide (CollisionPlacingLayer.ENEMIES);
		entity.layerRadius = 60;
		
		return entity;
	}
	// ENEMIES - BIRD ATTACKS
	//----------------------------------------
	Entity CreateEnemy_Bird () {
		// Bird enemy: attack, body and attract circles all use radius 40, and its attract
		// acceleration of 10 is above the 6 used by the other enemies.
		SpriteEntity entity = new SpriteEntity (mngr, locator, EnemyBird);
		entity.assetId = "Enemies";
		entity.poolId = (int)PoolType.ENEMY_BIRD;
		entity.zPos = GameUtil.enemiesZ;
		
		EnemyBirdBehaviour enemyBehaviour = new EnemyBirdBehaviour (entity);
		entity.AddBehaviour (enemyBehaviour);
		
		CommonOutsideMapBehaviour outsideMapBehaviour;
		outsideMapBehaviour = new CommonOutsideMapBehaviour (entity);
		entity.AddBehaviour (outsideMapBehaviour);
		
		CommonEnemyAttackCollideCircleBehaviour attackBehaviour;
		attackBehaviour = new CommonEnemyAttackCollideCircleBehaviour (entity);
		attackBehaviour.radius = 40;
		entity.AddBehaviour (attackBehaviour);
		
		CommonEnemyBodyCollideCircleBehaviour bodyBehaviour;
		bodyBehaviour = new CommonEnemyBodyCollideCircleBehaviour (entity);
		bodyBehaviour.radius = 40;
		entity.AddBehaviour (bodyBehaviour);
		
		CommonAttractCircleBehaviour attractBehaviour = new CommonAttractCircleBehaviour (entity);
		attractBehaviour.radius = 40;
		attractBehaviour.speedAccel = 10;
		attractBehaviour.speedDesaccel = 3;
		entity.AddBehaviour (attractBehaviour);
		
		entity.placingLayer = CollisionPlacingLayer.ENEMIES;
		entity.AddLayerToCollide (CollisionPlacingLayer.ENEMIES);
		// The smallest layerRadius among the enemies, half its collision radius of 40.
		entity.layerRadius = 20;
		
		
		return entity;
	}
	// ENEMIES - HORIZONTAL MOVE
	//----------------------------------------
	Entity CreateEnemy_2 () {
		// Stamped ENEMY_HORIZONTAL_MOVE and pooled in enemies_2_Pool. All three circles use radius
		// 45, with layerRadius 48.
		SpriteEntity entity = new SpriteEntity (mngr, locator, EnemyHorizontalMove);
		entity.assetId = "Enemies";
		entity.poolId = (int)PoolType.ENEMY_HORIZONTAL_MOVE;
		entity.zPos = GameUtil.enemiesZ;
		
		EnemyHorizontalMoveBehaviour enemyBehaviour = new EnemyHorizontalMoveBehaviour (entity);
		entity.AddBehaviour (enemyBehaviour);
		
		CommonOutsideMapBehaviour outsideMapBehaviour;
		outsideMapBehaviour = new CommonOutsideMapBehaviour (entity);
		entity.AddBehaviour (outsideMapBehaviour);
		
		CommonEnemyAttackCollideCircleBehaviour attackBehaviour;
		attackBehaviour = new CommonEnemyAttackCollideCircleBehaviour (entity);
		attackBehaviour.radius = 45;
		entity.AddBehaviour (attackBehaviour);
		
		CommonEnemyBodyCollideCircleBehaviour bodyBehaviour;
		bodyBehaviour = new CommonEnemyBodyCollideCircleBehaviour (entity);
		bodyBehaviour.radius = 45;
		entity.AddBehaviour (bodyBehaviour);

		CommonAttractCircleBehaviour attractBehaviour = new CommonAttractCircleBehaviour (entity);
		attractBehaviour.radius = 45;
		attractBehaviour.speedAccel = 6;
		attractBehaviour.speedDesaccel = 3;
		entity.AddBehaviour (attractBehaviour);
		
		entity.placingLayer = CollisionPlacingLayer.ENEMIES;
		entity.AddLayerToCollide (CollisionPlacingLayer.ENEMIES);
		entity.layerRadius = 48;
		
		return entity;
	}

	// ENEMIES - INVINCIBLE
	//----------------------------------------
	Entity CreateEnemy_Invincible () {
		// Uses its own body and attack collide behaviours instead of the common ones, all at
		// radius 75. The attack behaviour is added last, after attract.
		SpriteEntity entity = new SpriteEntity (mngr, locator, EnemyInvincible);
		entity.assetId = "Enemies";
		entity.poolId = (int)PoolType.ENEMY_INVINCIBLE;
		entity.zPos = GameUtil.enemiesZ;
		
		EnemyInvincibleBehaviour enemyBehaviour = new EnemyInvincibleBehaviour (entity);
		entity.AddBehaviour (enemyBehaviour);
		
		CommonOutsideMapBehaviour outsideMapBehaviour;
		outsideMapBehaviour = new CommonOutsideMapBehaviour (entity);
		entity.AddBehaviour (outsideMapBehaviour);

		EnemyInvincibleCollideBodyBehaviour bodyBehaviour;
		bodyBehaviour = new EnemyInvincibleCollideBodyBehaviour (entity);
		bodyBehaviour.radius = 75;
		entity.AddBehaviour (bodyBehaviour);

		CommonAttractCircleBehaviour attractBehaviour = new CommonAttractCircleBehaviour (entity);
		attractBehaviour.radius = 75;
		attractBehaviour.speedAccel = 6;
		attractBehaviour.speedDesaccel = 3;
		entity.AddBehaviour (attractBehaviour);

		EnemyInvincibleAttackCollideBehaviour attackBehaviour;
		attackBehaviour = new EnemyInvincibleAttackCollideBehaviour (entity);
		attackBehaviour.radius = 75;
		entity.AddBehaviour (attackBehaviour);

		entity.placingLayer = CollisionPlacingLayer.ENEMIES;
		entity.AddLayerToCollide (CollisionPlacingLayer.ENEMIES);
		entity.layerRadius = 70;
		
		return entity;
	}
	
	// ENEMIES - FREE MOVE (CIRCLES IN THERE MIND)
	//----------------------------------------
	Entity CreateEnemy_FreeMove () {
		// The largest enemy: attack, body and attract circles use radius 80, with layerRadius 85.
		SpriteEntity entity = new SpriteEntity (mngr, locator, EnemyFreeMove);
		entity.assetId = "Enemies";
		entity.poolId = (int)PoolType.ENEMY_FREE_MOVE;
		entity.zPos = GameUtil.enemiesZ;
		
		EnemyFreeMoveBehaviour enemyBehaviour = new EnemyFreeMoveBehaviour (entity);
		entity.AddBehaviour (enemyBehaviour);
		
		CommonOutsideMapBehaviour outsideMapBehaviour;
		outsideMapBehaviour = new CommonOutsideMapBehaviour (entity);
		entity.AddBehaviour (outsideMapBehaviour);
		
		CommonEnemyAttackCollideCircleBehaviour attackBehaviour;
		attackBehaviour = new CommonEnemyAttackCollideCircleBehaviour (entity);
		attackBehaviour.radius = 80;
		entity.AddBehaviour (attackBehaviour);
		
		CommonEnemyBodyCollideCircleBehaviour bodyBehaviour;
		bodyBehaviour = new CommonEnemyBodyCollideCircleBehaviour (entity);
		bodyBehaviour.radius = 80;
		entity.AddBehaviour (bodyBehaviour);
		
		CommonAttractCircleBehaviour attractBehaviour = new CommonAttractCircleBehaviour (entity);
		attractBehaviour.radius = 80;
		attractBehaviour.speedAccel = 6;
		attractBehaviour.speedDesaccel = 3;
		entity.AddBehaviour (attractBehaviour);
		
		entity.placingLayer = CollisionPlacingLayer.ENEMIES;
		entity.AddLayerToCollide (CollisionPlacingLayer.ENEMIES);
		entity.layerRadius = 85;
		
		return entity;
	}
	
	// COINS THAT WILL BE COLLECTED AFTER A FOLLOW ANIMATION
	//----------------------------------------
	Entity CreateCoinEnemy () {
		// Like the normal coin but without the outside-map behaviour or a collision layer. It adds
		// a spawn scale from 0.2 to 1 and a map-collide circle of radius 17, which is 2 more than
		// its pickup radius of 15.
		SpriteEntity entity = new SpriteEntity (mngr, locator, "CoinEnemy");
		entity.assetId = "Coins";
		entity.poolId = (int)PoolType.COIN_ENEMY;
		entity.zPos = GameUtil.coinsZ;
		
		CoinNormalBehaviour behaviour;
		behaviour = new CoinNormalBehaviour (entity);
		entity.AddBehaviour (behaviour);

		CoinNormalHeadCollideBehaviour headBehaviour = new CoinNormalHeadCollideBehaviour (entity);
		headBehaviour.radius = 15;
		entity.AddBehaviour (headBehaviour);
		
		CommonAttractCircleBehaviour attractBehaviour = new CommonAttractCircleBehaviour (entity);
		attractBehaviour.radius = 15;
		attractBehaviour.speedAccel = 13;
		attractBehaviour.speedDesaccel = 3;
		entity.AddBehaviour (attractBehaviour);
		
		CommonScaleOnSpawnBehaviour scaleBehaviour;
		scaleBehaviour = new CommonScaleOnSpawnBehaviour (entity);
		scaleBehaviour.startScale = 0.2f;
		scaleBehaviour.endScale = 1;
		scaleBehaviour.timeMultiplier = 8;
		entity.AddBehaviour (scaleBehaviour);

		CommonMoveMapCollideBehaviour moveMapBehaviour = new CommonMoveMapCollideBehaviour (entity);
		moveMapBehaviour.radius = 17;
		entity.AddBehaviour (moveMapBehaviour);

		return entity;
	}

	//----------------------------------------
	Entity CreateCoinEnemyOrb () {
		// The sprite is named CardEnemy, but the entity is stamped COIN_UNIQUE_ENEMY and pooled in
		// coinsPoolEnemyOrb.
		SpriteEntity entity = new SpriteEntity (mngr, locator, "CardEnemy");
		entity.assetId = "Coins";
		entity.poolId = (int)PoolType.COIN_UNIQUE_ENEMY;
		entity.zPos = GameUtil.coinsZ;
		entity.zPos = GameUtil.coinsZ;
		
		// Head collision and attract use radius 30 and the map-collide circle 32, with a spawn
		// scale from 0.2 to 1.5.
		EnemyOrbBehaviour behaviour;
		behaviour = new EnemyOrbBehaviour (entity);
		entity.AddBehaviour (behaviour);
		
		EnemyOrbHeadCollideBehaviour headBehaviour = new EnemyOrbHeadCollideBehaviour (entity);
		headBehaviour.radius = 30;
		entity.AddBehaviour (headBehaviour);
		
		CommonAttractCircleBehaviour attractBehaviour = new CommonAttractCircleBehaviour (entity);
		attractBehaviour.radius = 30;
		attractBehaviour.speedAccel = 13;
		attractBehaviour.speedDesaccel = 3;
		entity.AddBehaviour (attractBehaviour);
		
		CommonScaleOnSpawnBehaviour scaleBehaviour;
		scaleBehaviour = new CommonScaleOnSpawnBehaviour (entity);
		scaleBehaviour.startScale = 0.2f;
		scaleBehaviour.endScale = 1.5f;
		scaleBehaviour.timeMultiplier = 8;
		entity.AddBehaviour (scaleBehaviour);
		
		CommonMoveMapCollideBehaviour moveMapBehaviour = new CommonMoveMapCollideBehaviour (entity);
		moveMapBehaviour.radius = 32;
		entity.AddBehaviour (moveMapBehaviour);

		return entity;
	}

	//----------------------------------------
	Entity CreateCoinChain () {
		// The chain orb carries only CoinChainBehaviour: no collision, attract, map or layer setup
		// is added here.
		SpriteEntity entity = new SpriteEntity (mngr, locator, "OrbChain");
		entity.assetId = "Coins";
		entity.poolId = (int)PoolType.COIN_CHAIN;
		entity.zPos = GameUtil.coinsZ;
		
		CoinChainBehaviour behaviour;
		behaviour = new CoinChainBehaviour (entity);
		entity.AddBehaviour (behaviour);

		return entity;
	}

	//----------------------------------------
	Entity CreateTextEntity () {
		// Built as a TextEntity rather than a SpriteEntity, and these are the only entities that
		// Destroy walks.
		TextEntity entity = new TextEntity (mngr, locator, "TextEntity");
		entity.assetId = "Coins";
		entity.poolId = (int)PoolType.TEXT_ENTITY;
		entity.zPos = GameUtil.textZ;
		
		CommonOutsideMapBehaviour outsideMapBehaviour;
		outsideMapBehaviour = new CommonOutsideMapBehaviour (entity);
		entity.AddBehaviour (outsideMapBehaviour);
		
		TextEntityBehaviour behaviour;
		behaviour = new TextEntityBehaviour (entity);
		entity.AddBehaviour (behaviour);

		return entity;
	}
	//----------------------------------------
	Entity CreateTutorialEntity () {
		// Built as a TutorialEntity carrying an outside-map behaviour and the activation
		// behaviour, drawn at textZ.
		TutorialEntity entity = new TutorialEntity (mngr, locator, "TutorialStart");
		entity.assetId = "Coins";
		entity.poolId = (int)PoolType.TUTORIAL_ACTIVATOR;
		entity.zPos = GameUtil.textZ;
		
		CommonOutsideMapBehaviour outsideMapBehaviour;
		outsideMapBehaviour = new CommonOutsideMapBehaviour (entity);
		entity.AddBehaviour (outsideMapBehaviour);
		
		TutorialEntityActivationBehaviour behaviour;
		behaviour = new TutorialEntityActivationBehaviour (entity);
		entity.AddBehaviour (behaviour);
		
		return entity;
	}
	//----------------------------------------
	Entity CreateWarpFinisherEntity () {
		// The only factory that leaves assetId unset. It adds just the warp finisher behaviour.
		SpriteEntity entity = new SpriteEntity (mngr, locator, "WarpFinishedEntity");
		entity.poolId = (int)PoolType.WARP_END_FINISHER;
		entity.zPos = GameUtil.textZ;
		
		EntityWarpFinisherBehaviour behaviour;
		behaviour = new EntityWarpFinisherBehaviour (entity);
		entity.AddBehaviour (behaviour);
		
		return entity;
	}
}
