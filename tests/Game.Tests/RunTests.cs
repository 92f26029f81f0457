using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The run: from the host (pause, consumables, revive) and, where the host prints
// nothing (steering, entities, blockings, feeds), the same scene in this process with the game's objects read.
public class RunTests {
	const string Play = MenuTests.Start + "send Menu OnMainPlay\nframes 30\nsend Menu OnSelectorPlay\nframes 100\n";
	// Four consumables in stock and the tutorial done (the consumable buttons show).
	const string Stocked = "s\tprogress\tconsumableBullRush:1;consumableBullRush:1;consumableBullRush:1;consumableWarp:1;consumableWarp:1;consumableWarp:1;"
		+ "consumableSmartBomb:1;consumableSmartBomb:1;consumableSmartBomb:1;consumableRevive:1\ns\tsaver\ttutorialActive=False\n";
	// The blue dragon and the second level bought; Picked adds the carousel picks of both (index 1).
	const string Bought = "s\tprogress\tdragonBlue:1;level02:1\ns\tsaver\ttutorialActive=False";
	const string Picked = "&indexDragon=1&indexLevel=1";

	static string Save(string prefs) {
		string save = HostRunner.NewSave();
		File.WriteAllText(Path.Combine(save, "PlayerPrefs.txt"), prefs);
		return save;
	}

	[Fact]
	public void PlayStartsARunThatPausesResumesAndExitsToTheMenu() {
		string o = HostRunner.Run(Play + "show\nkey Escape\nframes 20\nshow\nkey Escape\nframes 20\nshow\n"
			+ "send PauseButton OnPressed\nframes 20\nsend HUD OnOptions\nframes 20\nshow\nsend HUD OnResumeOptions\nframes 20\nshow\n"
			+ "key Escape\nframes 20\nsend HUD OnExit\nframes 20\nshow\nsend HUD OnExitCANCEL\nframes 20\nshow\nsend HUD OnExit\nframes 20\nsend HUD OnExitOK\nframes 60\nshow\n");
		string run = "label PauseButtonLabel: Pause\nlabel DistanceLabel: 0\n", paused = "window InGamePause\n";
		string pauseMenu = "label InGamePauseTitle: Paused\nlabel InGamePauseResume: Resume\nlabel InGamePauseOptions: Options\nlabel InGamePauseExit: Exit\n";
		MenuTests.InOrder(o, "Flurry: PlaySession dragon=dragonRed level=level01", "Music: music_ingame1", run, paused, pauseMenu, run + "label TextEntity: Tilt to steer",
			"window InGameOptions\n", "label InGameOptionsBack: Back", run, paused + "window InGameExit\n", "label InGameExitOK: OK", paused + "label", pauseMenu,
			"Music: menu", "window MainMenu\n");
		int pause = o.IndexOf(paused);
		Assert.DoesNotContain("PauseButtonLabel", o.Substring(pause, o.IndexOf("InGamePauseExit") - pause));
		Assert.DoesNotContain("InGame", o.Substring(o.IndexOf("window MainMenu")));
	}

	[Fact]
	public void ConsumablesAreSpentAndARevivedCrashGoesOnBlinking() {
		string o = HostRunner.Run(Play + "frames 20\nshow\nsend ReviveButton OnPressed\ntilt 1\nframes 40\nshow\nframes 50\nshow\ntilt 0\n"
			+ "send BullRushButton OnPressed\nsend SmartBombButton OnPressed\nsend WarpButton OnPressed\nframes 90\nshow\n", Save(Stocked));
		string buttons = "label PauseButtonLabel: Pause\nlabel WarpButtonLabel: Warp\nlabel SmartBombButtonLabel: Smart bomb\n";
		MenuTests.InOrder(o, buttons + "label BullRushButtonLabel: Bull rush\nlabel ReviveButtonLabel: Revive\nlabel DistanceLabel: 0\n",
			"Flurry: ConsumableSpent consumable=Revive", "label PauseButtonLabel: Pause\nlabel DistanceLabel: 0\n", buttons + "label BullRushButtonLabel: Bull rush\nlabel DistanceLabel",
			"Flurry: ConsumableSpent consumable=BullRush", "consumable=SmartBomb", "consumable=Warp", buttons + "label DistanceLabel: 1");
		Assert.DoesNotContain("ReviveButtonLabel", o.Substring(o.IndexOf("consumable=Revive")));
		Assert.DoesNotContain("FinalScore", o);
	}

	// ---- the same scene in this process ----

	DragonController dragon;

	void Start(string prefs) {
		Engine.Reset();
		GameDependencies.NullReferences();
		Progress.instance = null;
		Saver.instance = null;
		Engine.persistentDataPath = Save(prefs);
		Host.LoadScene("MainScene");
		Host.Run(new StringReader(Play));
		dragon = GameDependencies.dragon;
	}

	// Steers along the open column nearest the head, as a player would; returns that column.
	int Fly(int frames) {
		Vector3 c;
		int col;
		GameDependencies.holeMap.ClosestPointColumn(dragon.headT.position, out c, out col);
		for(int i = 0; i < frames; i++) {
			Engine.SetTilt(Mathf.Clamp((X(col, dragon.headT.position.y + 60) - dragon.headT.position.x) / 300f, -0.2f, 0.2f));
			Engine.Frame();
		}
		return col;
	}

	// The centre of column col at height y.
	static float X(int col, float y) {
		float k = (y - GameDependencies.holeMap.pos) / HoleMap.step;
		Vector3[] p = GameDependencies.holeMap.columns[col].positions;
		return Mathf.Lerp(p[(int)k].x, p[(int)k + 1].x, k - (int)k);
	}

	static void Frames(int n) {
		for(int i = 0; i < n; i++) Engine.Frame();
	}

	static int Live(int pool) {
		return SpritePoolGame.instance.pools.pools[pool].current;
	}

	static int Blockings() {
		return (int)typeof(BlockingLocator).GetField("last", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameDependencies.blockingLocator);
	}

	// The points a coin placed beside the head (out of the head's reach) brings in half a second; the head sprite and map atlases.
	string CoinBesideTheHeadAndParts() {
		Vector3 head = dragon.headT.position, c;
		int col;
		GameDependencies.holeMap.ClosestPointColumn(head, out c, out col);
		GameDependencies.entityLocator.AddCoin(head.x + 90f, head.y + 60f, GameDependencies.holeMap.columns[col]);
		int score = Score.instance.score;
		Frames(15);
		return (Score.instance.score - score) + " " + SpritePoolDragons.instance.pools.templateHead.id + " "
			+ GameDependencies.dynamicMap.frames.name + " " + GameDependencies.borderCreatorSwitcher.frames.name;
	}

	[Fact]
	public void ThePickedDragonAndLevelShapeTheRunOnlyTheBlueDragonsMagnetPullsACoin() {
		Start(Bought + "\n");
		Assert.Equal("0 dragonRedHead WallAtlas BorderAtlas", CoinBesideTheHeadAndParts());
		Start(Bought + Picked + "\n");
		Assert.Equal("10 dragonBlueHead WallAtlasLevel02 BorderAtlasLevel02", CoinBesideTheHeadAndParts());
	}

	[Fact]
	public void TiltSteersTheCameraFollowsAndTheDistanceGrows() {
		Start("");
		Vector3 head = dragon.headT.position;
		float distance = Score.instance.distance;
		Engine.SetTilt(0.1f);
		Frames(15);
		Assert.True(dragon.headT.position.x > head.x + 10);
		Assert.True(CamController.absX > head.x && CamController.absX < dragon.headT.position.x);
		head = dragon.headT.position;
		Engine.SetTilt(-0.1f);
		Frames(20);
		Assert.True(dragon.headT.position.x < head.x - 10);
		Assert.Equal(head.y, dragon.headT.position.y, 0);
		Assert.True(Score.instance.distance > distance + 5);

		// A sensibility of 0 set in the run's options reaches the dragon: the same tilt hardly steers.
		GameObject.Find("PauseButton").SendMessage("OnPressed");
		Frames(20);
		GameObject.Find("HUD").SendMessage("OnOptions");
		Frames(20);
		GameObject.Find("InGameOptions").SendMessage("OnSensibilityChange", 0f);
		GameObject.Find("HUD").SendMessage("OnResumeOptions");
		Engine.SetTilt(0.1f);
		Frames(10);
		head = dragon.headT.position;
		Frames(15);
		Assert.True(Mathf.Abs(dragon.headT.position.x - head.x) < 10);
	}

	// Each warp ends with the dragon on a path: held at x 0, with no one steering, it flies on untouched.
	[Fact]
	public void EveryWarpEndsWithTheDragonFlyingOn() {
		Start(Stocked);
		WarpButton warp = GameDependencies.warpButton;
		for(int w = 0; w < 3; w++) {
			for(int i = 0; i < 300 && (dragon.Colliding || dragon.Blinking || !warp.transform.GetChild(0).gameObject.activeSelf); i++) Fly(1);
			warp.SendMessage("OnPressed");
			Engine.SetTilt(0f);
			for(int i = 0; i < 150 && (i == 0 || !GameDependencies.collisionManager.enabled); i++) Engine.Frame();
			Frames(45);
			Assert.False(dragon.Colliding);
		}
	}

	[Fact]
	public void ARunPlacesCoinsEnemiesAndBlockingsAnEnemyHitCrashesAndBlinks() {
		Start(Stocked);
		HoleMapColumn column = GameDependencies.holeMap.columns[Fly(61)];
		SpritePoolsPoolGame p = SpritePoolGame.instance.pools;
		Assert.True(Live(p.id_goldenCoin) > 0);
		Assert.True(Live(p.id_StillEnemy) + Live(p.id_FreeMovEnemy) + Live(p.id_HorMoveEnemy) + Live(p.id_StillInvincibleEnemy) + Live(p.id_enemyBird) > 0);
		int rows = Blockings();
		Assert.True(rows > 1);
		dragon.Attack(new SmartBombCollisionChecker());
		Assert.True(Blockings() < rows);

		for(int i = 0; i < 300 && (dragon.Colliding || dragon.Blinking); i++) Fly(1);
		Vector3 body = dragon.collisionsT[2].position;
		GameDependencies.entityLocator.AddEnemy1(body.x, body.y, column, null, null);
		Frames(2);
		Assert.True(dragon.Colliding);
		Frames(50);
		Assert.True(dragon.Blinking && !dragon.Colliding);
	}

	// The magnet rests while the dragon blinks: an invincible enemy that crashed the dragon falls behind it, and the run goes on to its end in the wall.
	[Fact]
	public void AnInvincibleEnemyThatCrashesTheDragonFallsBehindWhileItBlinks() {
		Start("s\tsaver\ttutorialActive=False\n");
		HoleMapColumn column = GameDependencies.holeMap.columns[Fly(61)];
		for(int i = 0; i < 300 && (dragon.Colliding || dragon.Blinking); i++) Fly(1);
		Vector3 head = dragon.headT.position;
		GameDependencies.entityLocator.AddEnemyInvincible(head.x, head.y + 100, column, null, null);
		Entity enemy = ChunkTests.Placed(GameDependencies.entityManager).FindLast(e => e.poolId == (int)PoolType.ENEMY_INVINCIBLE);
		Fly(60);
		Assert.True(dragon.Blinking);
		bool behind = false;
		for(int i = 0; i < 300 && dragon.Blinking; i++) {
			Fly(1);
			behind |= enemy.position.y < dragon.headT.position.y - 150;
		}
		Assert.True(behind);
		Engine.SetTilt(1);
		for(int i = 0; i < 900 && GameObject.Find("FinalScoreDetails") == null; i++) Engine.Frame();
		Assert.NotNull(GameObject.Find("FinalScoreDetails"));
	}
}
