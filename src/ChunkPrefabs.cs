using UnityEngine;
using System.Collections.Generic;

// Scene data: the chunk preloader prefab that Menu instantiates (Menu.chunksPreLoaderGO), its progression
// steps and the chunk prefabs they name. Each prefab's children carry the editor entities: local x = offset
// (from the hole centre in random chunks, world x in custom chunks), local y = distance from the chunk start.
public static class ChunkPrefabs {
	public static GameObject Build() {
		GameObject go = Root("ChunksPreLoader");
		ChunksPreLoader pre = go.AddComponent<ChunksPreLoader>();
		CoinPatternChunkDefinition coins = CoinPattern();
		MapChunkEditor fork = CustomChunk();
		RandomChunkDefinition mixed = Mixed(), chain = Chain();
		pre.defaultAutomaticCoinsPattern = coins;
		pre.progress = new List<ChunkProgressionStep>();
		// The tutorial step: ChunksManager moves every step tutorialStartDistance (450) down when the tutorial is done.
		pre.progress.Add(Step(0, 300, 100, 400, new float[] { 1, 0, 0 }, null, new RandomChunkDefinition[] { Tutorial() }, 1));
		ChunkProgressionStep normal = Step(450, 360, 60, 400, new float[] { 2, 1, 0 }, fork, new RandomChunkDefinition[] { mixed, chain }, 3, 1);
		normal.preChunk.chunk = fork;
		pre.progress.Add(normal);
		ChunkProgressionStep hard = Step(1500, 440, 40, 360, new float[] { 1, 2, 1 }, fork, new RandomChunkDefinition[] { mixed, chain }, 2, 1);
		hard.automaticCoinsPattern = coins;
		pre.progress.Add(hard);
		// The warp's path comes at once or, while a pattern holds the custom locator, as soon as it lets go.
		MapChunkEditor warp = Warp();
		pre.warpStep = Step(0, 800, 800, 400, new float[] { 1, 0, 0 }, warp, new RandomChunkDefinition[0]);
		pre.warpStep.preChunk.chunk = warp;
		pre.warpStep.customGlobalChance = 1f;
		pre.warpStep.customTimeCheck = 0.1f;
		return Done(go);
	}

	static ChunkProgressionStep Step(int score, float speed, float inc, float dist, float[] paths, MapChunkEditor custom, RandomChunkDefinition[] chunks, params float[] chances) {
		ChunkProgressionStep s = new ChunkProgressionStep();
		s.score = score;
		s.maxSpeed = speed;
		s.speedIncPerSecond = inc;
		s.pathsInterDistances = dist;
		s.pathsChances = paths;
		s.randomChunks = new List<RandomChunkChance>();
		for (int i = 0; i < chunks.Length; i++) {
			RandomChunkChance c = new RandomChunkChance();
			c.chunkDefinition = chunks[i];
			c.chance = chances[i];
			s.randomChunks.Add(c);
		}
		s.customChunks = new List<CustomChunkChance>();
		s.preChunk = new CustomChunkChance();
		if (custom != null) {
			CustomChunkChance c = new CustomChunkChance();
			c.chunk = custom;
			s.customChunks.Add(c);
			s.customGlobalChance = 0.5f;
			s.customTimeCheck = 4f;
		}
		return s;
	}

	static RandomChunkDefinition Mixed() {
		GameObject go = Root("ChunkMixed");
		for (int i = 0; i < 3; i++) Ent<Editor_Coin>(go, -60 + 60 * i, 50 * i);
		Ent<EditorEnemy_Still>(go, 0, 250);
		Ent<EditorEnemy_Bird>(go, -40, 400);
		Ent<EditorEnemy_HorizontalMove>(go, 0, 550).activeLength = 300;
		Ent<EditorEnemy_Invincible>(go, 40, 700);
		Ent<EditorEnemy_WhirlingMove>(go, 0, 850).dist = 80;
		Ent<Editor_Text>(go, 0, 950).text = "Watch out!";
		return RandomChunk(go, 10);
	}

	static RandomChunkDefinition Chain() {
		GameObject go = Root("ChunkChain");
		Editor_Chain c = Ent<Editor_Chain>(go, 0, 100);
		c.coinPositions = new Vector3[] { new Vector3(-60, 0, 0), new Vector3(0, 60, 0), new Vector3(60, 120, 0), new Vector3(0, 180, 0), new Vector3(-60, 240, 0) };
		return RandomChunk(go, 6);
	}

	static RandomChunkDefinition Tutorial() {
		GameObject go = Root("ChunkTutorial");
		Ent<Editor_Text>(go, 0, 0).text = "Tilt to steer";
		for (int i = 0; i < 3; i++) Ent<Editor_Coin>(go, 0, 300 + 80 * i);
		Ent<Editor_Text>(go, 0, 600).text = "Collect the coins";
		Ent<Editor_TutorialActivator>(go, 0, 900);
		return RandomChunk(go, 10);
	}

	/// <summary>
	/// One straight path at x 0, where StartWarp holds the dragon, with the warp finishers on it: the warp
	/// ends with the dragon in the path, which runs on after control comes back.
	/// </summary>
	static MapChunkEditor Warp() {
		GameObject go = Root("ChunkWarp");
		MapChunkEditor ed = go.AddComponent<MapChunkEditor>();
		ed.intermediateSteps = 2;
		ed.steps.Add(MapStep(new int[] { 1, 0, 0, 0 }, new int[] { 300, 0, 0, 0 }, null, 25));
		GameObject c = Root("ChunkWarp0");
		for (int i = 0; i < 5; i++) Ent<Editor_WarpFinisher>(c, 0, 200 * i);
		c.AddComponent<CustomChunkDefinition>().pathId = 0;
		ed.chunks = new List<CustomChunkDefinition> { Done(c).GetComponent<CustomChunkDefinition>() };
		return Done(go).GetComponent<MapChunkEditor>();
	}

	static CoinPatternChunkDefinition CoinPattern() {
		GameObject go = Root("CoinPattern");
		CoinPatternChunkDefinition p = go.AddComponent<CoinPatternChunkDefinition>();
		p.stepCount = 5;
		for (int i = 0; i < 4; i++) Ent<Editor_Coin>(go, i == 1 ? -40 : i == 3 ? 40 : 0, 100 * i);
		return Done(go).GetComponent<CoinPatternChunkDefinition>();
	}

	/// <summary>
	/// Two paths, then the outer two 700 apart, then one: a CustomChunkDefinition per column.
	/// </summary>
	public static MapChunkEditor CustomChunk() {
		GameObject go = Root("ChunkFork");
		MapChunkEditor ed = go.AddComponent<MapChunkEditor>();
		ed.intermediateSteps = 2;
		ed.steps.Add(MapStep(new int[] { 0, 1, 1, 0 }, new int[] { 0, 260, 260, 0 }, new int[] { 400 }, 6));
		ed.steps.Add(MapStep(new int[] { 1, 0, 0, 1 }, new int[] { 220, 0, 0, 220 }, new int[] { 700 }, 6));
		ed.steps.Add(MapStep(new int[] { 0, 1, 0, 0 }, new int[] { 0, 300, 0, 0 }, null, 3));
		ed.chunks = new List<CustomChunkDefinition>();
		GameObject[] c = new GameObject[HoleMap.maxPaths];
		for (int i = 0; i < c.Length; i++) c[i] = Root("ChunkFork" + i);
		Ent<Editor_Text>(c[1], -200, 200).text = "Pick a side";
		for (int i = 0; i < 3; i++) {
			Ent<Editor_Coin>(c[1], -200, 300 + 100 * i);
			Ent<Editor_Coin>(c[0], -350, 1100 + 100 * i);
		}
		Ent<EditorEnemy_Still>(c[2], 200, 400);
		Ent<EditorEnemy_Bird>(c[3], 350, 1200);
		Ent<Editor_Coin>(c[1], 0, 1800);
		for (int i = 0; i < c.Length; i++) {
			c[i].AddComponent<CustomChunkDefinition>().pathId = i;
			ed.chunks.Add(Done(c[i]).GetComponent<CustomChunkDefinition>());
		}
		ed.mapPrefab = MapPrefab().transform;
		return Done(go).GetComponent<MapChunkEditor>();
	}

	static EditorMapStep MapStep(int[] paths, int[] widths, int[] interWidths, int steps) {
		EditorMapStep s = new EditorMapStep();
		s.paths = paths;
		s.widths = widths;
		s.interWidths = interWidths;
		s.steps = steps;
		return s;
	}

	/// <summary>
	/// The preview map the chunk editor instantiates: HoleMap, DynamicMap and the MapPre marker.
	/// </summary>
	static GameObject MapPrefab() {
		GameObject go = Root("EditorMap");
		go.AddComponent<HoleMap>();
		DynamicMap dm = go.AddComponent<DynamicMap>();
		dm.material = RunPrefab.Mat(256, 128);
		dm.frames = RunPrefab.Text("Map/WallAtlas");
		go.AddComponent<MapPre>();
		return Done(go);
	}

	static RandomChunkDefinition RandomChunk(GameObject go, int steps) {
		go.AddComponent<RandomChunkDefinition>().stepCount = steps;
		return Done(go).GetComponent<RandomChunkDefinition>();
	}

	static T Ent<T>(GameObject parent, float x, float y) where T : BaseEditorEntity {
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go.AddComponent<T>();
	}

	static GameObject Root(string name) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Out of the scene as a prefab and switched on, so its clones run Awake.
	/// </summary>
	static GameObject Done(GameObject go) {
		Engine.Prefab(go);
		go.SetActive(true);
		return go;
	}
}
