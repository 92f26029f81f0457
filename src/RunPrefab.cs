using UnityEngine;

// Scene data: the run's part of the main scene as one prefab (GameScene.scenePrefab), built inactive for the picked dragon
// and level, as Unity's prefab per dragon and scene per level would be: by catalog id, the dragon's inspector values and
// head sprite template, the level's wall and border atlases. GameScene.LoadMap builds it for the pick, instantiates and
// activates it, so every object registers itself in GameDependencies in its Awake. Children come in
// Start order: the dragon starts (building the entity pools) before the chunk locators place their first entities.
// From the host: the HUD's buttons are `send PauseButton|WarpButton|SmartBombButton|BullRushButton|ReviveButton OnPressed`,
// the pause windows' buttons `send HUD OnResume|OnOptions|OnExit|OnResumeOptions|OnExitOK|OnExitCANCEL`, the options
// `send InGameOptions OnSoundChange|OnMusicChange|OnSensibilityChange|OnTutorialChange VALUE` as in the menu's MainOptions.
public static class RunPrefab {
	public static GameObject Build(string dragonId, string levelId) {
		GameObject root = new GameObject("Run");
		root.SetActive(false);
		Transform r = root.transform;

		GameObject pools = MainScene.Go("SpritePools", r);
		pools.AddComponent<SpritePoolGame>();
		pools.AddComponent<SpritePoolDragons>().headTemplate = dragonId + "Head";
		pools.AddComponent<Feedback>().feeds = FeedbackPrefabs.Build(pools.transform);

		GameObject mapGo = MainScene.Go("Map", r);
		HoleMap map = mapGo.AddComponent<HoleMap>();
		DynamicMap dMap = mapGo.AddComponent<DynamicMap>();
		BorderCreatorSwitcher borders = MainScene.Go("Borders", r).AddComponent<BorderCreatorSwitcher>();
		if(levelId == "level01") {
			dMap.material = Mat(256, 128);
			dMap.frames = Text("Map/WallAtlas");
			borders.material = Mat(64, 128);
			borders.frames = Text("Map/BorderAtlas");
		}
		if(levelId == "level02") {
			dMap.material = Mat(512, 128);
			dMap.frames = Text("Map/WallAtlasLevel02");
			borders.material = Mat(128, 128);
			borders.frames = Text("Map/BorderAtlasLevel02");
		}
		MainScene.Go("Background", r).AddComponent<StructuredLayer>();

		BuildDragon(r, dragonId);

		GameObject entities = MainScene.Go("Entities", r);
		entities.AddComponent<EntityManager>();
		EntityLocator locator = entities.AddComponent<EntityLocator>();
		locator.coinFestCoins = 12;
		locator.coinFestGap = 60f;
		entities.AddComponent<ScoringController>().coinsBag = 20;
		MultiplierController multiplier = entities.AddComponent<MultiplierController>();
		multiplier.bonusMultiplier = 2;
		multiplier.bonusTime = 10f;
		entities.AddComponent<AttractController>();
		entities.AddComponent<AddsManager>();
		entities.AddComponent<CollisionMngr>();
		entities.AddComponent<WormAttack>();
		entities.AddComponent<SpeedUpController>();
		entities.AddComponent<SpeedDownController>();

		GameObject chunks = MainScene.Go("Chunks", r);
		GameObject blank = new GameObject("BlankChunk");
		blank.AddComponent<RandomChunkDefinition>().stepCount = 5;
		chunks.AddComponent<ChunksManager>().defaultRandomChunk = Engine.Prefab(blank).GetComponent<RandomChunkDefinition>();
		chunks.AddComponent<CustomChunksLocator>();
		chunks.AddComponent<RandomChunksLocator>();
		BlockingLocator blockings = MainScene.Go("Blockings", r).AddComponent<BlockingLocator>();
		blockings.blockingsMaterial = Mat(128, 128);
		blockings.blockingsDefinition = Text("Map/Blockings");
		blockings.map = dMap;
		blockings.hMap = map;

		// The camera rig: CamController follows the head's x; the child holds the camera and shakes.
		GameObject rig = MainScene.Go("GameCamera", r);
		rig.transform.position = new Vector3(0f, 480f, 0f);
		rig.AddComponent<CamController>();
		GameObject cam = MainScene.Go("MainCamera", rig.transform);
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0f, 0f, -10f);
		Camera c = cam.AddComponent<Camera>();
		c.orthographic = true;
		c.orthographicSize = Screen.height / 2f;
		cam.AddComponent<CamShake>();

		MainScene.Go("Calibre", r).AddComponent<Calibre>();
		BuildHUD(r);
		return Engine.Prefab(root);
	}

	// Ten nodes (DragonController.maxLength) stacked downwards from the head, id 0 on top: the head's circle
	// on node 0, a body circle on the others; the head mesh gives way to the head sprite. The head flies at
	// y 560, above the line (y 490) below which a chain orb counts as missed.
	static void BuildDragon(Transform parent, string dragonId) {
		DragonController dragon = MainScene.Go("Dragon", parent).AddComponent<DragonController>();
		if(dragonId == "dragonRed") {
			dragon.attributeAttackSize = 60f;
			dragon.attributeAttackCooldown = 0.5f;
		}
		if(dragonId == "dragonBlue") {
			dragon.attributeAttackSize = 45f;
			dragon.attributeAttackCooldown = 0.8f;
			dragon.attributeMagnetSize = 120f;
			dragon.attributeSpeedModifier = -30f;
			dragon.attributeWarpIncDist = 50f;
			dragon.attributeMaxAngle = 50f;
		}
		dragon.patternMeterDistance = 1000f;
		dragon.distancePattern = 50;
		dragon.maxSpeed = 300f;
		dragon.speed = 300f;
		dragon.musicSound = dragon.gameObject.AddComponent<AudioSource>();
		dragon.soundCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f), new Keyframe(3f, 1f));
		for(int i = 0; i < dragon.maxLength; i++) {
			GameObject node = MainScene.Go("Node" + i, dragon.transform);
			node.transform.localPosition = new Vector3(0f, 560f - i * 30f, 0f);
			node.AddComponent<DragonNodeBehaviour>().id = i;
			Rend(node);
			if(i == 0) {
				node.AddComponent<DragonNodeHeadCollision>().radius = 30f;
				GameObject head = MainScene.Go("HeadMesh", node.transform);
				Rend(head);
				head.AddComponent<DragonIgnoreBlinkRender>();
				head.AddComponent<DragonSpriteReplace>().id = "head";
				continue;
			}
			node.AddComponent<DragonNodeCollision>().radius = 15f;
			if(i % 3 == 0) {
				CurveRotation fin = MainScene.Go("Fin", node.transform).AddComponent<CurveRotation>();
				fin.rotationCurve = new AnimationCurve(new Keyframe(0f, -1f), new Keyframe(1f, 1f));
				Rend(fin.gameObject);
			}
		}
		dragon.amplitude = 15f;
	}

	// The HUD: pause button, consumable buttons and distance always on; the pause, options and exit
	// windows under the UI root that the HUD switches on when pausing.
	static void BuildHUD(Transform parent) {
		GameObject hudGo = MainScene.Go("HUD", parent);
		Button<PauseButton>("PauseButton", hudGo.transform, "Pause");
		Button<WarpButton>("WarpButton", hudGo.transform, "Warp");
		Button<SmartBombButton>("SmartBombButton", hudGo.transform, "Smart bomb");
		Button<BullRushButton>("BullRushButton", hudGo.transform, "Bull rush");
		Button<ReviveButton>("ReviveButton", hudGo.transform, "Revive");
		DistanceUIController distance = MainScene.Go("Distance", hudGo.transform).AddComponent<DistanceUIController>();
		distance.label = MainScene.Label("DistanceLabel", distance.transform, "0");

		HUD hud = hudGo.AddComponent<HUD>();
		hud.uiRoot = MainScene.Go("InGameUI", hudGo.transform);
		hud.uiRootCam = MainScene.Go("InGameUICamera", hudGo.transform);
		hud.uiRootCam.AddComponent<Camera>();
		hud.uiRoot.SetActive(false);
		hud.uiRootCam.SetActive(false);
		hud.wManager = hud.uiRoot.AddComponent<WindowManager>();
		hud.inGameMenuGO = Win("InGamePause", hud.uiRoot.transform, "Paused", "Resume", "Options", "Exit");
		hud.inGameOptions = Win("InGameOptions", hud.uiRoot.transform, "Options", "Back");
		hud.inGameOptions.gameObject.AddComponent<OptionsController>().label = MainScene.Label("InGameOptionsValues", hud.inGameOptions.transform, "");
		hud.inGameExit = Win("InGameExit", hud.uiRoot.transform, "Exit to the menu?", "OK", "Cancel");
	}

	static T Button<T>(string name, Transform parent, string text) where T : InGameButton {
		GameObject go = MainScene.Go(name, parent);
		MainScene.Label(name + "Label", go.transform, text);
		return go.AddComponent<T>();
	}

	static Window Win(string name, Transform parent, string title, params string[] buttons) {
		GameObject go = MainScene.Go(name, parent);
		go.SetActive(false);
		MainScene.Label(name + "Title", go.transform, title);
		foreach(string b in buttons) {
			MainScene.Label(name + b, go.transform, b).gameObject.AddComponent<BoxCollider>();
		}
		return go.AddComponent<Window>();
	}

	static void Rend(GameObject go) {
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
	}

	internal static Material Mat(int w, int h) {
		Material m = new Material(Shader.Find("Unlit/Transparent"));
		m.mainTexture = new Texture2D(w, h);
		return m;
	}

	internal static TextAsset Text(string path) {
		return Resources.Load(path, typeof(TextAsset)) as TextAsset;
	}
}
