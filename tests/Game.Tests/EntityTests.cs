/*
 * Tests the run's entity layer in-process: coins, chains, enemies, the magnet and bonus orbs
 * placed by EntityLocator, kept by EntityManager and hit-tested against the dragon's nodes. Scene
 * builds a fresh world for each test. Collide moves the head and calls the manager's LateUpdate,
 * which is where touches are resolved. Frames steps the manager and locator by a scroll distance
 * dy and then runs LateUpdate, standing in for the game loop. Scores are read back from
 * Score.instance, and static state such as RandomBonusOrb.bonuses is restored when a test changes
 * it.
 */
using UnityEngine;
using Xunit;

public class EntityTests {
	/// <summary>
	/// Set by Scene. xUnit builds a new class instance for each test, so these never carry over
	/// between tests.
	/// </summary>
	EntityManager mngr;
	EntityLocator locator;
	DragonController dragon;
	Transform head, body;
	HoleMapColumn column;

	// A small run: sprites, feeds, sounds, score, a two-node dragon (head and body) and the entity
	// manager and locator, with one open column 600 wide. No Engine.Frame: the tests drive it.
	void Scene() {
		Engine.Reset();
		GameDependencies.NullReferences();
		Metrics.Start();
		new GameObject("AddsManager").AddComponent<AddsManager>();
		new GameObject("Score").AddComponent<Score>();
		new GameObject("Audio").AddComponent<AudioListenerController>();
		new GameObject("SpritePoolGame").AddComponent<SpritePoolGame>();
		new GameObject("CamShake").AddComponent<CamShake>();
		Feedback feedback = new GameObject("Feedback").AddComponent<Feedback>();
		feedback.feeds = FeedbackPrefabs.Build(feedback.transform);

		GameObject dragonGO = new GameObject("Dragon");
		// The dragon stays inactive until both nodes and their collision parts exist, because
		// Unity defers the controller's Awake until activation.
		dragonGO.SetActive(false);
		head = Node(dragonGO, 0).transform;
		head.gameObject.AddComponent<DragonNodeHeadCollision>();
		body = Node(dragonGO, 1).transform;
		body.gameObject.AddComponent<DragonNodeCollision>();
		// The body is parked far to the left, so only the head touches entities unless a test
		// moves the body.
		body.position = new Vector3(-1000, 0, 0);
		dragon = dragonGO.AddComponent<DragonController>();
		dragonGO.SetActive(true);
		TimeScale.scale = 1;

		GameObject world = new GameObject("World");
		world.AddComponent<ScoringController>().SetDependencies();
		world.AddComponent<MultiplierController>();
		mngr = world.AddComponent<EntityManager>();
		locator = world.AddComponent<EntityLocator>();
		locator.SetDependencies();
		mngr.SetDependencies();

		// Every one of the 16 blocks is open from −300 to 300, so any entity near x = 0 fits
		// inside the walls.
		column = new HoleMapColumn(0, 16);
		foreach (HoleMapColumn.Block b in column.blocks) {
			b.active = true;
			b.leftTop = b.leftBottom = -300;
			b.rightTop = b.rightBottom = 300;
		}
	}

	static GameObject Node(GameObject dragon, int id) {
		GameObject go = new GameObject("Node" + id);
		go.transform.parent = dragon.transform;
		go.AddComponent<DragonNodeBehaviour>().id = id;
		return go;
	}

	void Collide(float x, float y) {
		head.position = new Vector3(x, y, 0);
		// SendMessage reaches the manager's non-public LateUpdate, where hits against the nodes
		// are checked.
		mngr.SendMessage("LateUpdate");
	}

	void Frames(int count, float dy) {
		for (int i = 0; i < count; i++) {
			mngr.Actualize(dy);
			locator.Actualize(dy);
			mngr.SendMessage("LateUpdate");
		}
	}

	[Fact]
	public void CoinTouchedByHeadScoresTimesMultiplierAndFreesItsPlace() {
		Scene();
		// A coin worth 10 scores 30 at multiplier 3.
		GameDependencies.multiplierController.ForceMultiplier(3);
		locator.AddCoin(100, 500, column);
		// The coin plays its appear animation once, and spins only when it ends.
		Sprite coin = (ChunkTests.Placed(mngr)[0] as SpriteEntity).sprite;
		Frames(1, 0);
		Assert.Equal(Sprite.WrapMode.Once, coin.wrapMode);
		for (int i = 0; i < 10; i++) coin.Update();
		Assert.Equal(Sprite.WrapMode.Loop, coin.wrapMode);
		Collide(100, 500);
		Assert.Equal(30, Score.instance.score);
		// The taken coin no longer scores. A new coin at the same spot is accepted again and
		// scores another 30, so its place was freed.
		Collide(100, 500);
		Assert.Equal(30, Score.instance.score);
		locator.AddCoin(100, 500, column);
		Collide(100, 500);
		Assert.Equal(60, Score.instance.score);
	}

	[Fact]
	public void AddEntityRejectsAnOverlapOnACollidingLayer() {
		Scene();
		locator.AddCoin(100, 500, column);
		locator.AddCoin(110, 500, column);
		locator.AddCoin(131, 500, column);
		Collide(110, 500);
		// The coin at 110 overlaps the one at 100 and is refused, while 131 is far enough. A touch
		// at 110 reaches the two placed coins and scores 2 × 10.
		Assert.Equal(20, Score.instance.score);
	}

	[Fact]
	public void ChainSpawnsInOrderCompletesWithABonusOrbWhenAllCollectedAndMissesWhenOnePasses() {
		Scene();
		ChainManager chains = locator.chainManager;
		int collected = 0, completed = 0, finished = 0;
		// Coins must be taken in chain order: indexChainDestroy runs 0, 1, 2 within each chain, so
		// a second chain restarts at collected % 3.
		CoinCollected onCoin = delegate(Chain chain, CoinChainBehaviour coin) {
			Assert.Equal(collected % 3, coin.indexChainDestroy);
			collected++;
		};
		// The last-but-one and the completing coins arrive through their own delegates, and each
		// is routed through onCoin so that collected counts them all.
		chains.CollectedDelegate += onCoin;
		chains.OneLeftDelegate += onCoin;
		chains.ChainCompletedDelegate += delegate(Chain chain, CoinChainBehaviour coin) { onCoin(chain, coin); completed++; };
		chains.FinishedChain += delegate(Chain chain) { finished++; };

		Editor_Chain ed = new GameObject("Chain").AddComponent<Editor_Chain>();
		ed.coinPositions = new Vector3[] { new Vector3(100, 0, 0), new Vector3(100, 60, 0), new Vector3(100, 120, 0) };
		HoleInfo hole = new HoleInfo();
		hole.column = column;
		hole.center = new Vector3(0, 600, 0);

		// Coins are placed at the hole centre plus the editor offsets: (100,600), (100,660) and
		// (100,720).
		locator.StartChain(hole, ed, false);
		Frames(1, 0);
		// After one frame the second coin has not spawned yet, so a touch at 660 collects nothing.
		Collide(100, 660);
		Assert.Equal(0, collected);
		head.position = new Vector3(-1000, 0, 0);
		Frames(3, 0);
		for (int i = 0; i < 3; i++) {
			Collide(100, 600 + 60 * i);
		}
		Assert.Equal(3, collected);
		Assert.Equal(1, completed);
		Assert.Equal(0, finished);
		head.position = new Vector3(-1000, 0, 0);
		Frames(1, 0);
		// Completing every coin places a random bonus orb, found among the placed entities on the
		// next frame.
		Assert.Contains(ChunkTests.Placed(mngr), e => e.poolId == (int)PoolType.RANDOM_BONUS_ORB);

		locator.StartChain(hole, ed, false);
		Frames(4, 0);
		Collide(100, 600);
		head.position = new Vector3(-1000, 0, 0);
		// After only the first coin is taken, scrolling 200 per frame carries the rest away. The
		// chain ends as finished without completing: collected reaches 4 and completed stays at 1.
		Frames(2, 200);
		Assert.Equal(4, collected);
		Assert.Equal(1, completed);
		Assert.Equal(1, finished);
	}

	[Fact]
	public void EnemyBodyHitCrashesTheDragonAttackKillsItDroppingLootAndPushesTheInvincibleOne() {
		Scene();
		locator.AddEnemy1(100, 500, column, null, null);
		body.position = new Vector3(100, 530, 0);
		// The enemy at (100,500) touches the body at (100,530), and that alone sets the dragon to
		// colliding.
		mngr.SendMessage("LateUpdate");
		Assert.True(dragon.Colliding);

		TimeScale.scale = 1;
		body.position = new Vector3(-1000, 0, 0);
		head.position = new Vector3(100, 500, 0);
		// The head is on the enemy when the attack is checked and is then moved off. The 60 frames
		// let the kill and its loot play out to a score of 40.
		mngr.AttackCheck(head.GetComponent<DragonNodeHeadCollision>());
		head.position = new Vector3(100, 300, 0);
		Frames(60, 0);
		Assert.Equal(40, Score.instance.score);

		// The invincible one is pushed away from the head instead.
		locator.AddEnemyInvincible(100, 500, column, null, null);
		// The head is left of the enemy at x = 80, so the push carries it right, past x = 150
		// within 30 frames.
		head.position = new Vector3(80, 500, 0);
		mngr.AttackCheck(head.GetComponent<DragonNodeHeadCollision>());
		head.position = new Vector3(100, 300, 0);
		Frames(30, 0);
		Assert.True(ChunkTests.Placed(mngr).Find(e => e.poolId == (int)PoolType.ENEMY_INVINCIBLE).position.x > 150);
	}

	[Fact]
	public void MagnetPullsACoinToTheHead() {
		Scene();
		// The coin is 200 above the head and out of its reach. Plain frames score nothing; after
		// StartAttract the coin is pulled in and scores 10.
		dragon.attributeMagnetSize = 200;
		AttractController magnet = new GameObject("Magnet").AddComponent<AttractController>();
		magnet.SetDependencies();
		locator.AddCoin(100, 650, column);
		head.position = new Vector3(100, 450, 0);
		Frames(10, 0);
		Assert.Equal(0, Score.instance.score);
		mngr.StartAttract(magnet);
		Frames(10, 0);
		Assert.Equal(10, Score.instance.score);
	}

	// An orb placed and picked by the head, the draw left one bonus to give.
	void Pick(BonusId bonus) {
		// A single-entry draw list forces the bonus that the orb gives.
		RandomBonusOrb.bonuses = new BonusId[] { bonus };
		locator.AddRandomBonusOrb_ChainCompleted(100, 500, 0, 0, column, null);
		Collide(100, 500);
	}

	[Fact]
	public void APickedBonusOrbGivesTheBonusDrawn() {
		Scene();
		MultiplierController multiplier = GameDependencies.multiplierController;
		// A bag of 20 coins at 10 each gives the 200 checked below.
		GameDependencies.scoringController.coinsBag = 20;
		multiplier.bonusMultiplier = 2;
		multiplier.bonusTime = 1;
		locator.coinFestCoins = 4;
		locator.coinFestGap = 100;
		BonusId[] drawn = RandomBonusOrb.bonuses;
		try {
			Pick(BonusId.COINS_BAG);
			Assert.Equal(200, Score.instance.score);

			// The multiplier mode doubles a coin for a second of run time (none passes while the run is frozen).
			Pick(BonusId.MULTIPLIER);
			locator.AddCoin(100, 500, column);
			Collide(100, 500);
			// At multiplier 2 a coin gives 20, so 200 becomes 220.
			Assert.Equal(220, Score.instance.score);
			TimeScale.scale = 0;
			mngr.SendMessage("Update");
			TimeScale.scale = 1;
			// The update at scale 0 uses none of the second, so 29 scaled updates still leave
			// multiplier 2 and two more bring it back to 1.
			for (int i = 0; i < 29; i++) mngr.SendMessage("Update");
			Assert.Equal(2, multiplier.CurrentMultiplier);
			mngr.SendMessage("Update");
			mngr.SendMessage("Update");
			Assert.Equal(1, multiplier.CurrentMultiplier);

			// The coin fest: coins up the path in the hole's centre, on to the column that opens where the orb's closes; the last one big.
			HoleMapColumn other = new HoleMapColumn(1, 16);
			// Column 0 is open only below block 7, and the other column at x = 300 is open from
			// block 7 up, so the fest path must switch columns.
			for (int k = 0; k < 15; k++) {
				other.positions[k].x = 300;
				other.blocks[k].active = k >= 7;
				column.blocks[k].active = k < 7;
			}
			mngr.gameObject.AddComponent<HoleMap>().columns = new HoleMapColumn[] { column, other };
			Pick(BonusId.COINFEST);
			Frames(1, 0);
			string fest = "";
			foreach (Entity e in ChunkTests.Placed(mngr)) {
				fest += (PoolType)e.poolId + " " + e.position.x + "," + e.position.y + " ";
			}
			// The first coin is at the hole centre (0,600) and the rest follow 100 apart up the
			// other column at x = 300. With coinFestCoins = 4, the fourth coin is the big one.
			Assert.Equal("COIN_FEST_COIN 0,600 COIN_FEST_COIN 300,700 COIN_FEST_COIN 300,800 COIN_FEST_COIN_BIG 300,900 ", fest);

			Pick(BonusId.HARD_COIN);
			Assert.Equal(1, Score.instance.gameStars);
		} finally {
			// RandomBonusOrb.bonuses is static, so the original draw list is put back even when an
			// assertion fails.
			RandomBonusOrb.bonuses = drawn;
		}
	}
}
