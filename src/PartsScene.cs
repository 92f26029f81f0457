using UnityEngine;

/// <summary>
/// The example of the parts that no game scene creates or calls: a trigger box with its
/// receiver, the game events, the binary image, the icon container, a mesh pool, a swaying camera, the
/// two trails, three more feeds (a screen sprite that drops, a sprite that follows an object, a rising
/// text) and the switcher animations. PartsExample (last, so it starts after them) does their
/// callers' part and logs what each reports. Built inactive so every inspector value is set before Awake.
/// </summary>
public class PartsScene {
	public static void Load() {
		GameObject root = new GameObject("Parts");
		root.SetActive(false);
		Transform r = root.transform;
		Material walls = RunPrefab.Mat(256, 128);
		TextAsset wallFrames = RunPrefab.Text("Map/WallAtlas");

		TriggerAction trigger = MainScene.Go("Trigger", r).AddComponent<TriggerAction>();
		trigger.transform.position = new Vector3(10, 0, 0);
		trigger.size = new Vector3(2, 2, 2);
		trigger.receiver = new Receiver[] { MainScene.Go("Receiver", r).AddComponent<Receiver>() };

		MainScene.Go("Score", r).AddComponent<Score>();
		GameEventController events = MainScene.Go("GameEvents", r).AddComponent<GameEventController>();
		events.gameEventsDef = RunPrefab.Text("GameConfig/GameEvents");
		BinaryExecutor binary = MainScene.Go("Binary", r).AddComponent<BinaryExecutor>();

		IconContainer icons = MainScene.Go("Icons", r).AddComponent<IconContainer>();
		icons.parent = MainScene.Go("IconRow", icons.transform).transform;
		icons.draggableCamera = MainScene.Go("IconCamera", r).AddComponent<UIDraggableCamera>();
		icons.elements = new IconElement[0];	// as Unity serializes the hidden array; OnEnable reads it
		IconElement icon = Engine.Prefab(new GameObject("Icon")).AddComponent<IconElement>();
		icon.icon = MainScene.Go("IconSprite", icon.transform).AddComponent<UISprite>();
		icon.dragCamera = icon.gameObject.AddComponent<UIDragCamera>();
		icons.elementOriginal = icon.gameObject;

		MeshPool meshPool = MainScene.Go("MeshPool", r).AddComponent<MeshPool>();
		meshPool.material = walls;
		meshPool.frames = wallFrames;

		// The camera over a 640 x 960 screen of world units, on its rig (placed with it) from the start, as the
		// feeds that begin in PartsExample's Start read it; CamDrunk sways it around its rig.
		GameObject rig = MainScene.Go("CameraRig", r);
		GameObject cam = MainScene.Go("MainCamera", rig.transform);
		rig.transform.position = new Vector3(0, 480, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = 480;
		cam.AddComponent<CamDrunk>();

		// The coin trail's target moves with the scroll AddsManager reports; the dragon the other trail
		// flies to stays asleep (its Awake needs the whole run): only its head node is read.
		MainScene.Go("Adds", r).AddComponent<AddsManager>();
		GameObject dragon = MainScene.Go("Dragon", r);
		dragon.SetActive(false);
		DragonController sleeper = dragon.AddComponent<DragonController>();
		sleeper.componentsT = new Transform[] { MainScene.Go("Head", dragon.transform).transform };
		dragon.transform.position = new Vector3(100, 300, 0);
		GameObject trail = Engine.Prefab(new GameObject("Trail"));
		trail.AddComponent<TrailRenderer>();
		GameObject coinTrail = Engine.Prefab(new GameObject("CoinTrail"));
		coinTrail.AddComponent<TrailRenderer>();
		// The two sprite feeds draw from the game's sprite pools. The revive one's sprite goes when its anim
		// ends: horMoveEnemy's (64 frames, 2.6 s) outlasts its wait and drop, the revive anim (12) does not.
		// The other follows the point PartsExample moves through the trigger box.
		MainScene.Go("SpritePools", r).AddComponent<SpritePoolGame>();
		FeedSpriteScreenRevive revive = Engine.Prefab(new GameObject("Revive")).AddComponent<FeedSpriteScreenRevive>();
		revive.spriteTemplateId = "horMoveEnemy";
		revive.animationId = "anim";
		revive.poolId = "horMoveEnemy";
		revive.zPos = -250;
		revive.cameraOffset = new Vector2(0, 200);
		FeedSpriteTr follow = Engine.Prefab(new GameObject("SpriteTr")).AddComponent<FeedSpriteTr>();
		follow.spriteTemplateId = "acquireFX";
		follow.animationId = "anim";
		follow.poolId = "acquireFX";
		follow.zPos = -250;
		follow.GOName = "Point";
		follow.offset = new Vector2(0, 50);
		GameObject text = Engine.Prefab(new GameObject("TextINTTexture"));
		text.AddComponent<GUITexture>();
		FeedTextINT rise = Engine.Prefab(new GameObject("TextINT")).AddComponent<FeedTextINT>();
		rise.prefab = text.transform;
		MainScene.Go("Feedback", r).AddComponent<Feedback>().feeds = new Feed[] { trail.AddComponent<FeedTrail>(), coinTrail.AddComponent<FeedTrailCoin>(), revive, follow, rise };

		GameObject switchers = MainScene.Go("Switchers", r);
		switchers.AddComponent<SwitcherPool>().size = 4;
		SwitcherPoolAnim anims = switchers.AddComponent<SwitcherPoolAnim>();
		anims.animDefinitions = RunPrefab.Text("Map/WallAnims");

		PartsExample example = MainScene.Go("PartsExample", r).AddComponent<PartsExample>();
		example.trigger = trigger;
		example.events = events;
		example.binary = binary;
		example.icons = icons;
		example.meshPool = meshPool;
		example.switcherAnims = anims;
		example.dragon = sleeper;
		example.tileMaterial = walls;
		example.tileFrames = wallFrames;
		root.SetActive(true);
	}
}
