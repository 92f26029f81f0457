using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The standalone parts: the IK demo, calibration, trigger boxes, game events, quests, the binary image, the inventory,
// the small effects.
public class ToolTests {
	[Fact]
	public void IKChainStretchesTowardTheTouch() {
		Engine.Reset();
		Host.LoadScene("IKDemoScene");
		Host.Run(new StringReader("touch 640 480 down\nframes 30\n"));
		// The target is (3.33, 0, 0); the chain of three unit links ends pointing straight at it.
		Vector3 head = GameObject.Find("head").transform.position;
		Assert.InRange(head.x, 2.95f, 3.01f);
		Assert.InRange(head.z, -0.05f, 0.05f);
	}

	[Fact]
	public void CalibrationMarkerFollowsTheTiltAndTheDebugTextShowsIt() {
		Engine.Reset();
		Host.LoadScene("CalibrationScene");
		Host.Run(new StringReader("tilt 0.5\nframes 30\n"));
		Assert.InRange(GameObject.Find("CalibreMover").transform.position.x, 124f, 125.01f);
		Assert.EndsWith("    (0.5, 0.0, -1.0)", GameObject.Find("CalibrateDebug").GetComponent<GUIText>().text);
	}

	[Fact]
	public void EffectsScrollShareBobAndSwing() {
		Engine.Reset();
		TimeScale.scale = 1;
		Host.LoadScene("EffectsScene");
		Host.Run(new StringReader("frames 30\n"));
		Assert.Equal(0.5f, GameObject.Find("Scroll").GetComponent<Renderer>().material.mainTextureOffset.y, 3);
		Assert.Same(GameObject.Find("A").GetComponent<Renderer>().sharedMaterial, GameObject.Find("B").GetComponent<Renderer>().sharedMaterial);
		Assert.Equal(Mathf.Sin(1) * 15, GameObject.Find("ShopBubble").transform.localPosition.y, 2);
		Assert.Equal(10f, GameObject.Find("CurveRotation").transform.localRotation.eulerAngles.z, 1);
	}

	[Fact]
	public void TriggerBoxCallsGotInInsideAndGotOut() {
		Engine.Reset();
		TriggerAction trigger = new GameObject("Trigger").AddComponent<TriggerAction>();
		trigger.transform.position = new Vector3(10, 0, 0);
		trigger.transform.localScale = new Vector3(2, 1, 1);
		trigger.size = new Vector3(2, 2, 2);
		Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();
		List<string> calls = new List<string>();
		receiver.gotIn = () => calls.Add("in");
		receiver.inside = () => calls.Add("inside");
		receiver.gotOut = () => calls.Add("out");
		trigger.receiver = new Receiver[] { receiver };
		Transform t = new GameObject("Mover").transform;
		// The scaled box spans x 8 (inside) to 12 (outside).
		foreach(float x in new float[] { 7.9f, 8, 10, 11.9f, 12, 13 }) {
			t.position = new Vector3(x, 0, 0);
			trigger.Check(t);
		}
		Assert.Equal(new[] { "in", "inside", "inside", "out" }, calls);
	}

	class Countdown : GameCustomEvent {
		public int starts, updates;
		public Countdown(GameEventController controller, int score) : base(controller) { this.score = score; }
		public override void StartEvent() { starts++; }
		public override void Update() { if(++updates == 2) EndEvent(); }
	}

	[Fact]
	public void GameEventsSortedByScoreAndStartedAsTheScorePasses() {
		Engine.Reset();
		Score score = new GameObject("Score").AddComponent<Score>();
		GameObject go = new GameObject("Events");
		go.SetActive(false);
		GameEventController controller = go.AddComponent<GameEventController>();
		controller.gameEventsDef = (TextAsset)Resources.Load("GameConfig/GameEvents", typeof(TextAsset));
		go.SetActive(true);
		List<GameEventBase> events = ((GameEventParser)typeof(GameEventController).GetField("parser", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller)).eventsList;
		Assert.Equal(new[] { 0, 5000 }, events.ConvertAll(e => e.score));
		Assert.True(((GameEvent)events[1]).attackActive && ((GameEvent)events[1]).attackActive_dirty);

		Countdown custom = new Countdown(controller, 200), next = new Countdown(controller, 0);
		custom.endGameEvent = next;
		events.Insert(1, custom);
		score.score = 150;
		controller.Actualize();
		Assert.Equal(0, custom.starts);
		score.score = 250;
		controller.Actualize();
		Assert.True(custom.started);
		controller.Actualize();
		controller.Actualize();
		// Updated until it ends, then its follow-up starts and it is not updated again.
		Assert.Equal(new[] { 1, 2, 1 }, new[] { custom.starts, custom.updates, next.starts });
		Assert.False(custom.started);
	}

	[Fact]
	public void QuestsMatchErrandsAndActivateSequels() {
		Adventure.instance = null;
		Adventure.CreateInstance();
		Adventure adventure = Adventure.instance;
		Quest first = adventure.Add("q1", "First");
		first.AddErrand("kill", "bird", "", 3, "Kill 3 birds");
		Quest second = adventure.Add("q2", "Second");
		second.AddErrand("coin", "", "", 1, "Take a coin");
		second.SetParent("q1");
		adventure.SetAsActive("q1");
		adventure.Update("coin", "", "", 1);
		adventure.Update("kill", "bat", "", 5);
		adventure.Update("kill", "bird", "", 2);
		Assert.False(first.done);
		adventure.Update("kill", "", "", 1);
		Assert.True(first.done);
		Assert.Equal(0, second.errands[0].amountCurrent);
		adventure.Update("coin", "", "", 1);
		Assert.True(second.done);
	}

	[Fact]
	public void BinaryExecutorSavesValuesInOrderAndLoadsThemBack() {
		Engine.Reset();
		BinaryExecutor executor = new GameObject("Binary").AddComponent<BinaryExecutor>();
		executor.SendMessage("Save");
		File.Copy(Path.Combine(Application.dataPath, "testBinary.bytes"), Path.Combine(Application.dataPath, "Resources", "testBinary.bytes"), true);
		executor.asset = (TextAsset)Resources.Load("testBinary", typeof(TextAsset));
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		executor.SendMessage("Load");
		Console.SetOut(console);
		Assert.Equal("3.141\n255\n15\n65\nHola Mundo\n", output.ToString().Replace("\r", ""));
	}

	[Fact]
	public void InventoryCountsEachProgressEntry() {
		Progress.instance = null;
		Progress.GetInstance();
		Progress.instance.Add("dragonBlue", Progress.AddType.Add);
		Progress.instance.Add("consumableWarp", Progress.AddType.Add);
		Progress.instance.Add("consumableWarp", Progress.AddType.Add);
		Progress.instance.entries.Add(new Progress.Entry { id = "null", amount = 1 });
		Inventory.GetInstance();
		Inventory.instance.Add("old");
		Inventory.instance.FillAcordingToProgress();
		Assert.Equal(new[] { 1, 1, 0, 0 }, new[] { Inventory.instance.Get("dragonBlue"), Inventory.instance.Get("consumableWarp"), Inventory.instance.Get("null"), Inventory.instance.Get("old") });
	}

	[Fact]
	public void RK4IntegratesASpring() {
		RK4Behavior rk4 = new RK4Behavior();
		rk4.Acceleration = (ref Vector3 pos, ref Vector3 vel, float t, out Vector3 accel) => { accel = -pos; };
		Vector3 p = new Vector3(1, 0, 0), v = Vector3.zero;
		for(int i = 0; i < 100; i++) rk4.Integrate(i * 0.01f, 0.01f, ref p, ref v);
		Assert.Equal(Math.Cos(1), p.x, 4);
		Assert.Equal(-Math.Sin(1), v.x, 4);
	}

	[Fact]
	public void CollisionTestTellsTheSideTheCircleTouchesInsideOrMissed() {
		Engine.Reset();
		Host.LoadScene("CollisionTestScene");
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		Host.Run(new StringReader("send CollisionTest OnDrawGizmos\n"));
		GameObject.Find("center").transform.position = new Vector3(0, 10, 0);
		Host.Run(new StringReader("send CollisionTest OnDrawGizmos\n"));
		GameObject.Find("center").transform.position = new Vector3(40, 10, 0);
		Host.Run(new StringReader("send CollisionTest OnDrawGizmos\n"));
		Console.SetOut(console);
		string[] lines = log.ToString().Trim().Split('\n');
		Assert.EndsWith("True   RIGHT", lines[0].Trim());
		Assert.EndsWith("True   INSIDE", lines[1].Trim());
		Assert.Contains("False", lines[2]);
	}
}
