/*
 * These tests load standalone scenes directly, or run a game script and then a scene on the same
 * save. They check positions, component values, or the host's printed lines. Engine.Reset comes
 * before each direct scene load, and console capture is undone once the output has been read.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The standalone parts: the IK demo, calibration, the small effects, the parts example (trigger boxes, game events, quests,
// the binary image, the inventory, RK4, icons, mesh pool, camera sway, trails and feeds, switcher animations), the collision test.
public class ToolTests {
	[Fact]
	public void IKChainStretchesTowardTheTouch() {
		// Resetting first keeps this test from depending on anything an earlier test left in the
		// engine.
		Engine.Reset();
		Host.LoadScene("IKDemoScene");
		Host.Run(new StringReader("touch 640 480 down\nframes 30\n"));
		// The target is (3.33, 0, 0); the chain of three unit links ends pointing straight at it.
		Vector3 head = GameObject.Find("head").transform.position;
		// Three unit links reach at most 3, so the 3.33 target is out of range and the head stops
		// just short of x 3; the small band leaves room for solver error.
		Assert.InRange(head.x, 2.95f, 3.01f);
		Assert.InRange(head.z, -0.05f, 0.05f);
	}

	[Fact]
	public void CalibrationMarkerFollowsTheTiltAndTheDebugTextShowsIt() {
		Engine.Reset();
		Host.LoadScene("CalibrationScene");
		Host.Run(new StringReader("tilt 0.5\nframes 30\n"));
		Assert.InRange(GameObject.Find("CalibreMover").transform.position.x, 124f, 125.01f);
		// The debug text ends with the tilt reading, printed with one decimal per axis.
		Assert.EndsWith("    (0.5, 0.0, -1.0)", GameObject.Find("CalibrateDebug").GetComponent<GUIText>().text);
	}

	[Fact]
	public void EffectsScrollShareBobAndSwing() {
		Engine.Reset();
		// The time scale is set before the scene loads so its effects advance at full rate during
		// the 30 frames.
		TimeScale.scale = 1;
		Host.LoadScene("EffectsScene");
		Host.Run(new StringReader("frames 30\n"));
		Assert.Equal(0.5f, GameObject.Find("Scroll").GetComponent<Renderer>().material.mainTextureOffset.y, 3);
		// Assert.Same checks reference identity: A and B must hold the very same material object,
		// not two equal copies.
		Assert.Same(GameObject.Find("A").GetComponent<Renderer>().sharedMaterial, GameObject.Find("B").GetComponent<Renderer>().sharedMaterial);
		// The bob follows 15 sin t, and after 30 frames it is expected at phase 1 rad, which gives
		// about 12.62.
		Assert.Equal(Mathf.Sin(1) * 15, GameObject.Find("ShopBubble").transform.localPosition.y, 2);
		Assert.Equal(10f, GameObject.Find("CurveRotation").transform.localRotation.eulerAngles.z, 1);
	}

	[Fact]
	public void PartsExampleShowsEachPartWorkAndTheInventoryOfTheGamesSaves() {
		string save = HostRunner.NewSave();
		// The prefs file is seeded with tutorialActive False before the game run, so that run
		// plays without the tutorial.
		File.WriteAllText(Path.Combine(save, "PlayerPrefs.txt"), "s\tsaver\ttutorialActive=False\n");
		// Three Bull Rushes bought (100 stars and the first goal's 50), one spent in a run.
		string buy = "send Menu OnBuyItem\nframes 5\n";
		// Three buys and one Bull Rush press during the run leave 3 − 1 = 2, which is the
		// inventory count expected later.
		HostRunner.Run(MenuTests.Start + "send Menu OnMainShop\nframes 30\nsend Menu OnTabConsumables\nframes 5\n" + buy + buy + buy
			+ "send Menu OnShopBack\nframes 30\nsend Menu OnMainPlay\nframes 30\nsend Menu OnSelectorPlay\nframes 100\nsend BullRushButton OnPressed\nframes 5\n", save);
		// 150 frames is enough for the slowest feed, which releases at frame 80, to finish.
		string o = HostRunner.Run("frames 150\n", save, "PartsScene");
		// The RK4 figures match the exact solution x = cos t, v = −sin t at t = 1 s: cos 1 ≈
		// 0.5403 and −sin 1 ≈ −0.8415.
		MenuTests.InOrder(o, "MeshPool: 3 frames; two quads got, the first released: 1 live, from (200.0, 0.0, 0.0) to (264.0, 128.0, 0.0)",
			"score: 0\n", "score: 5000\n", "BinaryExecutor: saved 22 bytes\nBinaryExecutor: saved 22 bytes\n3.141\n255\n15\n65\nHola Mundo\n",
			"Inventory: consumableBullRush 2 consumableWarp 0", "IconContainer: icons at (0.0, -30.0, 0.0) (260.0, -30.0, 0.0) (520.0, -30.0, 0.0), index 1\nwhat wave",
			"Quests: Kill 3 birds 2/3, Take 2 coins 0/2\nQuests: Kill 3 birds 3/3 done, Take 2 coins 1/2\nTrigger: got in at x 9\n",
			"SwitcherPoolAnim: the switcher showed tiles 0 0 1 1 1 2 2 2 0 then was released to (10000.0, 10000.0, 10000.0), mesh none",
			"FeedSpriteTr: the sprite followed Point from (0.0, 50.0, -250.0) to (10.2, 50.0, -250.0), released at frame 10",
			"Trigger: got out at x 11 after 7 checks inside",
			"FeedTextINT: the text rose in the viewport from (0.500, 0.625) to (0.500, 0.698), alpha up to 0.933, then parked at (-1.0, -1.0, 0.0) with alpha 0 at frame 16",
			"FeedTrailCoin: reached (100.0, 150.0, 0.0) (target (100.0, 200.0, 0.0) scrolled), last True",
			"RK4: a spring x'' = -x let go at x 1, after 1 s: x 0.5403 v -0.8415", "FeedTrail: flew to the dragon's head and on to its screen point, released at (250.0, 80.0, 0.0)",
			"GameEvents: Actualize called each frame as the score rose to 6000",
			"FeedSpriteScreenRevive: the sprite docked at (0.0, 680.0, -250.0) began to drop at frame 48, eased down to (0.0, 180.0, -250.0), released at frame 80", "CamDrunk: the camera sways ");
		// The sway numbers vary, so only the prefix is matched above, and here a sway that never
		// left zero is ruled out.
		Assert.DoesNotContain("sways 0.000, 0.000", o);
	}

	[Fact]
	public void CollisionTestTellsTheSideTheCircleTouchesInsideOrMissed() {
		Engine.Reset();
		Host.LoadScene("CollisionTestScene");
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		// The console is redirected so the line each OnDrawGizmos prints is captured; it is
		// restored below so later tests write to the real console.
		Console.SetOut(log);
		Host.Run(new StringReader("send CollisionTest OnDrawGizmos\n"));
		// Moving the center to (0, 10, 0) should give INSIDE, and moving it to (40, 10, 0) should
		// give a miss.
		GameObject.Find("center").transform.position = new Vector3(0, 10, 0);
		Host.Run(new StringReader("send CollisionTest OnDrawGizmos\n"));
		GameObject.Find("center").transform.position = new Vector3(40, 10, 0);
		Host.Run(new StringReader("send CollisionTest OnDrawGizmos\n"));
		Console.SetOut(console);
		// Each send printed one line. Trimming the whole log and each line drops any trailing
		// newline or carriage return that would break EndsWith.
		string[] lines = log.ToString().Trim().Split('\n');
		Assert.EndsWith("True   RIGHT", lines[0].Trim());
		Assert.EndsWith("True   INSIDE", lines[1].Trim());
		Assert.Contains("False", lines[2]);
	}
}
