using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Chunks: the progression by distance, random chunks, custom patterns and the map chunk editor, on the
// chunk data of ChunkPrefabs.
public class ChunkTests {
	/// <summary>
	/// Scene sets these fields, so a second Scene call in one test replaces all of them.
	/// </summary>
	HoleMap map;
	DragonController dragon;
	ChunksPreLoader pre;
	ChunksManager chunks;
	CustomChunksLocator custom;
	EntityManager mngr;

	// The map, the entities, the chunk preloader (as Menu instantiates it) and the chunk objects; the
	// dragon is only a holder of speeds. One frame runs the Starts and takes the step of the distance.
	void Scene(bool tutorial, float distance) {
		// Both resets come before any object is created, so the new components start from cleared
		// engine state.
		Engine.Reset();
		GameDependencies.NullReferences();
		Metrics.Start();
		Options.tutorialActive = tutorial;
		new GameObject("Score").AddComponent<Score>().distance = distance;
		new GameObject("Audio").AddComponent<AudioListenerController>();
		new GameObject("SpritePoolGame").AddComponent<SpritePoolGame>();
		GameObject d = new GameObject("Dragon");
		// Kept inactive, so the dragon's own scripts get no updates and its speed fields change
		// only through the chunk progression.
		d.SetActive(false);
		dragon = d.AddComponent<DragonController>();
		GameDependencies.dragon = dragon;
		// The preloader is a clone of the built prefab, and progress is read from that clone.
		pre = (Object.Instantiate(ChunkPrefabs.Build()) as GameObject).GetComponent<ChunksPreLoader>();
		GameObject world = new GameObject("World");
		map = world.AddComponent<HoleMap>();
		world.AddComponent<MultiplierController>();
		mngr = world.AddComponent<EntityManager>();
		world.AddComponent<EntityLocator>().SetDependencies();
		chunks = world.AddComponent<ChunksManager>();
		custom = world.AddComponent<CustomChunksLocator>();
		Engine.Frame();
	}

	void Speeds(float max, float inc) {
		Assert.Equal(max, dragon.maxSpeed);
		Assert.Equal(inc, dragon.SpeedIncPerSecond);
	}

	[Fact]
	public void ProgressionTakesTheStepOfTheDistanceReachedAndSetsTheDragonsSpeeds() {
		Scene(true, 0);
		Speeds(300, 100);
		// At distance 0 with the tutorial, all the weight falls on the first kind of random map.
		Assert.Equal(new float[] { 1, 0, 0 }, HoleMapStep.randomMapChances);
		Score.instance.distance = 500;
		Engine.Frame();
		Speeds(360, 60);
		chunks.StartWarp();
		Engine.Frame();
		// The warp overrides the step's speeds with 800 and 800.
		Speeds(800, 800);
		// After the warp the step of the distance comes back, at its top speed.
		chunks.EndWarp();
		Engine.Frame();
		Speeds(360, 360);
		Score.instance.distance = 1600;
		Engine.Frame();
		Speeds(440, 40);
		Assert.Equal(360f, map.pathsDistance);
		Assert.Equal(new float[] { 1, 2, 1 }, HoleMapStep.randomMapChances);
		// Without the tutorial every step comes tutorialStartDistance sooner: the tutorial step is skipped.
		Scene(false, 0);
		Speeds(360, 60);
		Score.instance.distance = 1100;
		Engine.Frame();
		// Without the tutorial, 1100 reaches the step that 1600 reached with it: 500 sooner.
		// Likewise distance 0 now gives 360 and 60, the speeds seen at 500 before.
		Speeds(440, 40);
	}

	/// <summary>
	/// Only the first 'last' slots of the private entities array hold placed entities. RunTests
	/// reuses this helper.
	/// </summary>
	public static List<Entity> Placed(EntityManager mngr) {
		Entity[] all = (Entity[])typeof(EntityManager).GetField("entities", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mngr);
		int last = (int)typeof(EntityManager).GetField("last", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mngr);
		return new List<Entity>(all).GetRange(0, last);
	}

	[Fact]
	public void RandomChunkEntitiesReachTheLocatorAtTheirOffsetsFromTheHoleCentre() {
		Scene(false, 1100);
		// Two open paths, 360 apart (the step's pathsInterDistances): hole centres at -180 and 180.
		HoleMapStepPattern p = new HoleMapStepPattern();
		p.intermediateSteps = 0;
		// Columns 1 and 2 open. With 100 steps, the pattern outlasts the loop below.
		p.steps.Add(new HoleMapStep { paths = new int[] { 0, 1, 1, 0 }, widths = new float[] { 300, 300, 300, 300 }, cant = 4, steps = 100 });
		map.ExecuterMapPattern(p);
		map.ActualizeNoTime(HoleMap.step * 2);
		RandomChunksLocator random = map.gameObject.AddComponent<RandomChunksLocator>();
		Engine.Frame();
		Dictionary<int, float[]> offsets = new Dictionary<int, float[]> {
			{ (int)PoolType.COIN_NORMAL, new float[] { -60, 0, 60 } }, { (int)PoolType.ENEMY, new float[] { 0 } },
			{ (int)PoolType.ENEMY_BIRD, new float[] { -40 } }, { (int)PoolType.ENEMY_HORIZONTAL_MOVE, new float[] { 0 } },
			{ (int)PoolType.ENEMY_INVINCIBLE, new float[] { 40 } }, { (int)PoolType.ENEMY_FREE_MOVE, new float[] { 0 } },
			{ (int)PoolType.TEXT_ENTITY, new float[] { 0 } }
		};
		HashSet<int> kinds = new HashSet<int>();
		dragon.headT = new GameObject("Head").transform;
		dragon.headT.position = new Vector3(0, -1000, 0);
		// Each round moves the map, then the entities, then the random locator, by 40, for 2400
		// units in all.
		for (int i = 0; i < 60; i++) {
			map.ActualizeNoTime(40);
			mngr.Actualize(40);
			random.Actualize(40);
			foreach (Entity e in Placed(mngr)) {
				Assert.True(e.column.index == 1 || e.column.index == 2);
				float centre = e.column.index == 1 ? -180 : 180;
				// For example, a coin in column 2 at x 120 is 120 - 180 = -60 from its centre,
				// which is one of the coin offsets.
				Assert.Contains(e.startPos.x - centre, offsets[e.poolId]);
				kinds.Add(e.poolId);
				if (e is TextEntity) Assert.Equal("Watch out!", (e as TextEntity).label.text);
				if (e.poolId == (int)PoolType.ENEMY_FREE_MOVE) Assert.Equal(80f, (e.behaviours[0] as EnemyFreeMoveBehaviour).dist);
				if (e.poolId == (int)PoolType.ENEMY_HORIZONTAL_MOVE) Assert.Equal(300f, (e.behaviours[0] as EnemyHorizontalMoveBehaviour).activeLength);
			}
		}
		// All seven kinds turned up at least once.
		Assert.Equal(offsets.Count, kinds.Count);
	}

	// The one path moves from column 0 to column 3: on the way both are open on the same spot, and play the tutorial chunk alike.
	[Fact]
	public void WhereTwoOpenColumnsShareAHoleARandomChunksTextIsPlacedOnce() {
		Scene(true, 0);
		HoleMapStepPattern p = new HoleMapStepPattern();
		// Thirty intermediate steps carry the path from column 0 to column 3.
		p.intermediateSteps = 30;
		p.steps.Add(new HoleMapStep { paths = new int[] { 1, 0, 0, 0 }, widths = new float[] { 300, 300, 300, 300 }, cant = 4, steps = 1 });
		p.steps.Add(new HoleMapStep { paths = new int[] { 0, 0, 0, 1 }, widths = new float[] { 300, 300, 300, 300 }, cant = 4, steps = 1 });
		map.ExecuterMapPattern(p);
		map.ActualizeNoTime(HoleMap.step * 35);
		RandomChunksLocator random = map.gameObject.AddComponent<RandomChunksLocator>();
		Engine.Frame();
		dragon.headT = new GameObject("Head").transform;
		dragon.headT.position = new Vector3(0, -1000, 0);
		for (int i = 0; i < 40; i++) {
			map.ActualizeNoTime(40);
			mngr.Actualize(40);
			random.Actualize(40);
		}
		List<string> texts = new List<string>();
		foreach (Entity e in Placed(mngr)) if (e is TextEntity) texts.Add((e as TextEntity).label.text + " " + e.column.index);
		// Each text appears once, and only on column 0.
		Assert.Equal(new[] { "Collect the coins 0", "Tilt to steer 0" }, texts);
	}

	[Fact]
	public void CustomPatternLocksTheLocatorUntilItEnds() {
		Scene(false, 1100);
		int starts = 0, ends = 0;
		map.OnPatternStartedCallback += delegate { starts++; };
		map.OnPatternEndedCallback += delegate { ends++; };
		// The fork is the first custom chunk of the third progression step.
		CustomChunkChance fork = pre.progress[2].customChunks[0];
		Assert.Equal(4, fork.defs.Count);
		// The fork's four definitions count its chance once: the step's chances add up to one.
		float sum = 0;
		foreach (CustomChunkChance c in pre.progress[2].customChunks) sum += c.normalizedChance;
		// The sum is compared to four decimal places.
		Assert.Equal(1f, sum, 4);
		custom.ExecutePattern(fork.mapPattern, fork.defs);
		// This loop stops only at the end callback, and the guard fails the test after 30 rounds.
		// The repeated ExecutePattern calls must not start a second pattern, as the check below
		// shows.
		for (int i = 0; ends == 0; i++) {
			Assert.True(i < 30);
			custom.ExecutePattern(fork.mapPattern, fork.defs);
			map.ActualizeNoTime(HoleMap.step);
			custom.Actualize(HoleMap.step);
			Engine.Frame();
		}
		Assert.Equal(1, starts);
		List<string> texts = new List<string>();
		foreach (UILabel l in Object.FindObjectsOfType(typeof(UILabel))) texts.Add(l.text);
		Assert.Contains("Pick a side", texts);
		// Still locked for a second after the end.
		custom.ExecutePattern(fork.mapPattern, fork.defs);
		for (int i = 0; i < 40; i++) Engine.Frame();
		// Once the lock has run out, this call starts a second pattern, which counts after the map
		// moves three steps.
		custom.ExecutePattern(fork.mapPattern, fork.defs);
		map.ActualizeNoTime(HoleMap.step * 3);
		Assert.Equal(2, starts);
	}

	[Fact]
	public void MapChunkEditorGeneratesAndAdvancesTheMapFromItsSteps() {
		Engine.Reset();
		GameDependencies.NullReferences();
		Host.LoadScene("MapChunkEditorScene");
		// Sends Generate to the editor, then runs one frame.
		Host.Run(new StringReader("send MapChunkEditor Generate\nframes 1\n"));
		HoleMap m = Object.FindObjectOfType(typeof(HoleMap)) as HoleMap;
		// (6 + 2) + (6 + 2) + (3 + 2) points of the steps and 2 + 2 more; scrolled so the pattern starts at point 1.
		Assert.Equal(25, m.points);
		HoleMapColumn[] c = m.columns;
		// At row 5, columns 1 and 2 are open and column 0 is closed.
		Assert.True(c[1].blocks[5].active && c[2].blocks[5].active && !c[0].blocks[5].active);
		Assert.Equal(-200f, c[1].positions[5].x, 2);
		Assert.True(c[0].blocks[13].active && c[3].blocks[13].active && !c[1].blocks[13].active);
		// At row 13, the centres of columns 0 and 3 are 700 apart.
		Assert.Equal(700f, c[3].positions[13].x - c[0].positions[13].x, 2);
		Assert.Equal(0f, c[1].positions[20].x, 2);
		Host.Run(new StringReader("send MapChunkEditor AdvanceStep\n"));
		// AdvanceStep moves the rows down by one: row 13's gap now shows at row 12, and row 20's
		// centre at row 19.
		Assert.Equal(700f, c[3].positions[12].x - c[0].positions[12].x, 2);
		Assert.Equal(0f, c[1].positions[19].x, 2);
		Host.Run(new StringReader("send MapChunkEditor ClearMap\nframes 1\n"));
		// Clearing marks the map for destruction, and after one frame it compares equal to null.
		Assert.Null(Object.FindObjectOfType(typeof(HoleMap)));
	}
}
