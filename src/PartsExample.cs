/*
 * Start sets everything up once: trigger callbacks, two quests with coins under hunt, two binary
 * saves and a load, the inventory report, the spring's acceleration, the icon layout, five feeds
 * and a switcher animation. Update then runs checks keyed to its own frame counter, each stopping
 * at a fixed frame, and logs a result when a stage ends. The feed stages wait for their GameObject
 * to go inactive and report the last frame it was active. OnFramesLoaded runs whenever meshPool
 * reports its frames loaded, through the delegate set in Awake.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// PartsScene's callers' part, logging what each part reports: it moves a point through the trigger box,
/// raises the score past the game events, feeds quest updates, saves the binary image twice and loads it,
/// fills the inventory from the saved progress, integrates a spring, fills the icon container, gets and
/// releases mesh pool quads, starts the trails and the three other feeds, animates a switcher over a
/// TileSet for nine frames, and tells where the swaying camera is after 150 frames.
/// </summary>
public class PartsExample : MonoBehaviour {
	public TriggerAction trigger;
	public GameEventController events;
	public BinaryExecutor binary;
	public IconContainer icons;
	public MeshPool meshPool;
	public SwitcherPoolAnim switcherAnims;
	public DragonController dragon;
	public Material tileMaterial;
	public TextAsset tileFrames;

	int frame;
	int insideChecks;
	Transform point;
	Quest hunt, coins;
	RK4Behavior rk4 = new RK4Behavior();
	Vector3 bodyPos = new Vector3(1, 0, 0), bodyVel;
	Feed trail, revive, follow, rise;
	Sprite reviveSprite, followSprite;
	GUITexture riseTexture;
	Vector3 reviveFrom, reviveTo, followFrom, followTo, riseFrom, riseTo;
	int reviveDrops;
	float riseAlpha;
	TileSet tileSet = new TileSet();
	SwitcherPool.Switcher switcher;
	SwitcherMeshAnim anim;
	string shown = "";

	void Awake() {
		// Set in Awake, ahead of any Start, so the callback is in place whenever meshPool loads
		// its frames.
		meshPool.onFramesLoadedDel = OnFramesLoaded;
	}

	void Start() {
		point = new GameObject("Point").transform;
		// Only the trigger's first receiver gets callbacks.
		Receiver receiver = trigger.receiver[0];
		receiver.gotIn = () => Debug.Log("Trigger: got in at x " + point.position.x);
		// Counts every inside report so the got-out log can give the total.
		receiver.inside = () => insideChecks++;
		receiver.gotOut = () => Debug.Log("Trigger: got out at x " + point.position.x + " after " + insideChecks + " checks inside");

		events.SendMessage("TraceList");

		Adventure.CreateInstance();
		hunt = Adventure.instance.Add("hunt", "Hunter");
		hunt.AddErrand("kill", "bird", "", 3, "Kill 3 birds");
		coins = Adventure.instance.Add("coins", "Collector");
		coins.AddErrand("coin", "", "", 2, "Take 2 coins");
		// coins is made a child of hunt, and only hunt is marked active.
		coins.SetParent("hunt");
		Adventure.instance.SetAsActive("hunt");

		string saved = Application.dataPath + "/testBinary.bytes";
		// The file size is logged after each save, so the two lines show whether a second save
		// changes it.
		for(int i = 0; i < 2; i++) {
			binary.SendMessage("Save");
			Debug.Log("BinaryExecutor: saved " + new FileInfo(saved).Length + " bytes");
		}
		// In the editor the saved file becomes an asset; here it is put where Resources.Load reads it.
		File.Copy(saved, Application.dataPath + "/Resources/testBinary.bytes", true);
		binary.asset = Resources.Load("testBinary", typeof(TextAsset)) as TextAsset;
		binary.SendMessage("Load");

		Progress.GetInstance();
		Progress.instance.Load();
		Inventory.GetInstance();
		Inventory.instance.FillAcordingToProgress();
		// The catalog is parsed here so that GetItemsByTag below has items to return.
		new CatalogParser().Start((Resources.Load("GameConfig/Catalog", typeof(TextAsset)) as TextAsset).text);
		string counts = "Inventory:";
		foreach(Item item in Catalog.GetInstance().GetItemsByTag("consumable")) {
			counts += " " + item.id + " " + Inventory.instance.Get(item.id);
		}
		Debug.Log(counts);

		// With acceleration -pos, a start at x 1 and zero velocity, the exact motion is x = cos t,
		// v = -sin t, about 0.5403 and -0.8415 at t 1.
		rk4.Acceleration = (ref Vector3 pos, ref Vector3 vel, float t, out Vector3 accel) => { accel = -pos; };

		icons.CreateElements(3, 1);
		string xs = "";
		foreach(IconElement element in icons.elements) {
			xs += " " + element.transform.localPosition;
		}
		Debug.Log("IconContainer: icons at" + xs + ", index " + icons.index);
		// Repositioning comes after the positions are logged, so the log shows the layout right
		// after creation.
		icons.RepositionAtIndex(3);

		// The cast requires feed 0 to be a FeedTrail; its worm is the dragon.
		trail = Feedback.instance.Get(0, new Feedback.Frame());
		((FeedTrail)trail).worm = dragon;
		// The coin flies from the origin toward (100, 200, 0), and its end delegate logs where it
		// stopped.
		FeedTrailCoin coin = Feedback.instance.Get(1, new Feedback.Frame()) as FeedTrailCoin;
		coin.FromPos = Vector3.zero;
		coin.TargetPos = new Vector3(100, 200, 0);
		coin.SetChain(null, true);
		coin.OnEndDelegate = (chain, feed, last) => Debug.Log("FeedTrailCoin: reached " + feed.transform.position + " (target " + feed.OriginalTPos + " scrolled), last " + last);
		GameDependencies.addsManager.Actualize(50);

		revive = Feedback.instance.Get(2, new Feedback.Frame());
		// The first items of two sprite pools are sampled, and their start positions are kept so
		// Update can compare against them.
		reviveSprite = SpritePoolGame.instance.pools.pools[SpritePoolGame.instance.pools.id_HorMoveEnemy].poolItems[0];
		reviveFrom = reviveSprite.position;
		follow = Feedback.instance.Get(3, new Feedback.Frame());
		followSprite = SpritePoolGame.instance.pools.pools[SpritePoolGame.instance.pools.id_acquireFX].poolItems[0];
		followFrom = followSprite.position;
		Feedback.Frame above = new Feedback.Frame();
		// The rise feed gets a frame placed 600 up.
		above.position = new Vector3(0, 600, 0);
		rise = Feedback.instance.Get(4, above);
		// This is the first GUITexture found; its start position is recorded.
		riseTexture = FindObjectOfType(typeof(GUITexture)) as GUITexture;
		riseFrom = riseTexture.transform.position;

		tileSet.Create("walls", tileMaterial, tileFrames);
		switcherAnims.Create(tileSet);
		switcher = SwitcherPool.instance.Get();
		// The switcher is placed 600 up before its animation is added.
		switcher.transform.position = new Vector3(0, 600, 0);
		anim = switcherAnims.AddAnim(switcher, "wallCycle");
	}

	void OnFramesLoaded() {
		// Two quads are taken and the first one is released, and Actualize runs before last and
		// the vertices are read.
		meshPool.Get(0, 0, 45);
		meshPool.GetFrame(200, 0, 0, 1);
		meshPool.Release(0);
		meshPool.Actualize();
		Debug.Log("MeshPool: " + meshPool.atlas.frameCount + " frames; two quads got, the first released: " + meshPool.last + " live, from " + meshPool.vertices[0] + " to " + meshPool.vertices[3]);
	}

	void Update() {
		frame++;
		if(frame <= 16) {
			// Frames 1 to 16 move the point from x 8.25 to 12 in steps of 0.25.
			point.position = new Vector3(8 + frame * 0.25f, 0, 0);
			trigger.Check(point);
		}
		if(frame <= 60) {
			// The score rises by 100 each frame, reaching 6000 at frame 60.
			Score.instance.score = frame * 100;
			events.Actualize();
			if(frame == 60) Debug.Log("GameEvents: Actualize called each frame as the score rose to " + Score.instance.score);
		}
		if(frame <= 5) {
			// Each errand gets one update a frame for five frames, past both needed amounts of 3
			// and 2.
			Adventure.instance.Update("kill", "bird", "", 1);
			Adventure.instance.Update("coin", "", "", 1);
			Debug.Log("Quests: " + State(hunt) + ", " + State(coins));
		}
		if(frame <= 30) {
			// Each step uses this frame's Time.deltaTime, and the result is logged once at frame
			// 30.
			rk4.Integrate(Time.time, Time.deltaTime, ref bodyPos, ref bodyVel);
			if(frame == 30) Debug.Log("RK4: a spring x'' = -x let go at x 1, after 1 s: x " + bodyPos.x.ToString("F4") + " v " + bodyVel.x.ToString("F4"));
		}
		// The trail counts as done when its object goes inactive; nulling it makes the log appear
		// once.
		if(trail != null && !trail.gameObject.activeSelf) {
			Debug.Log("FeedTrail: flew to the dragon's head and on to its screen point, released at " + trail.transform.position);
			trail = null;
		}
		if(revive != null) {
			if(revive.gameObject.activeSelf) {
				// reviveDrops keeps the frame before the sprite is first seen away from its start;
				// it stays 0 until then.
				if(reviveDrops == 0 && reviveSprite.position != reviveFrom) reviveDrops = frame - 1;
				reviveTo = reviveSprite.position;
			}
			else {
				// frame - 1 is the last frame on which the feed was still active.
				Debug.Log("FeedSpriteScreenRevive: the sprite docked at " + reviveFrom + " began to drop at frame " + reviveDrops + ", eased down to " + reviveTo + ", released at frame " + (frame - 1));
				revive = null;
			}
		}
		if(follow != null) {
			if(follow.gameObject.activeSelf) {
				followTo = followSprite.position;
			}
			else {
				Debug.Log("FeedSpriteTr: the sprite followed Point from " + followFrom + " to " + followTo + ", released at frame " + (frame - 1));
				follow = null;
			}
		}
		if(rise != null) {
			if(rise.gameObject.activeSelf) {
				riseTo = riseTexture.transform.position;
				// Keeps the highest alpha seen while the feed is active.
				riseAlpha = Mathf.Max(riseAlpha, riseTexture.color.a);
			}
			else {
				Debug.Log("FeedTextINT: the text rose in the viewport from " + Viewport(riseFrom) + " to " + Viewport(riseTo) + ", alpha up to " + riseAlpha.ToString("F3") + ", then parked at " + riseTexture.transform.position + " with alpha " + riseTexture.color.a + " at frame " + (frame - 1));
				rise = null;
			}
		}
		if(frame <= 9) {
			// FindIndex gives -1 when the switcher's mesh matches no tile.
			shown += System.Array.FindIndex(tileSet.tiles, t => t.mesh == switcher.filter.sharedMesh) + " ";
			if(frame == 9) {
				switcherAnims.ReleaseAnim(anim);
				SwitcherPool.instance.Release(switcher);
				// After release the log shows the switcher's position and whether a mesh is still
				// set.
				Debug.Log("SwitcherPoolAnim: the switcher showed tiles " + shown + "then was released to " + switcher.transform.position + ", mesh " + (switcher.filter.sharedMesh == null ? "none" : "kept"));
			}
		}
		// The camera is read once, at frame 150.
		if(frame == 150) {
			Vector3 p = CamDrunk.instance.transform.localPosition;
			Debug.Log("CamDrunk: the camera sways " + p.x.ToString("F3") + ", " + p.y.ToString("F3") + " from its rig");
		}
	}

	static string Viewport(Vector3 p) {
		return "(" + p.x.ToString("F3") + ", " + p.y.ToString("F3") + ")";
	}

	static string State(Quest quest) {
		Errand errand = quest.errands[0];
		// Only the first errand is shown, as in "Kill 3 birds 3/3 done".
		return errand.text + " " + errand.amountCurrent + "/" + errand.amount + (quest.done ? " done" : "");
	}
}
