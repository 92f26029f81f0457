/*
 * Calls the game's data classes in-process: the node text parser, item purchases against the
 * economy, progress and saver persistence, the high score table, and the catalog loaded from its
 * resource. FreshSaves points the persistent data path at a new temp folder and resets the engine,
 * so saves from one test never reach another. Static instance fields are set to null before
 * GetInstance or CreateInstance. As a result, the second half of each persistence test really
 * reloads from disk instead of reusing the object in memory.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The text parser, the shop items over the wallet, the saves, the ranking and the catalog.
public class DataTests {
	/// <summary>
	/// Records each visited node as its path followed by key=value pairs joined with "|", so a
	/// whole parse can be compared as one list.
	/// </summary>
	class Recorder : Parser {
		public List<string> calls = new List<string>();
		protected override void CallOnNode(ref string name, List<ParserValue> pairs) {
			string s = name;
			foreach (ParserValue p in pairs) s += "|" + p.key + "=" + p.value;
			calls.Add(s);
		}
	}

	static List<string> Parse(string text) {
		Recorder r = new Recorder();
		r.Start(text);
		return r.calls;
	}

	static void FreshSaves() {
		Engine.persistentDataPath = Path.Combine(Path.GetTempPath(), "datatests-" + System.Guid.NewGuid());
		Engine.Reset();
	}

	[Fact]
	public void ParserWalksNodesParentFirstWithPathsAndKeepsQuotedText() {
		// Parents come before children, and nested names are joined with "/". Quoted values keep
		// commas, semicolons, colons and double spaces. Empty quotes give an empty value, and CR,
		// LF and tabs between tokens are skipped.
		Assert.Equal(new[] { "A|k=1", "A/B|x=a, b;c:d  e|y=", "A/B/C", "A/D|z=2" },
			Parse("A{ k=\"1\"\r\n\tB{x=\"a, b;c:d  e\"y=\"\" C{}} D{z=\"2\"} }"));
		// An unclosed brace, an unclosed quote, an unquoted value or a stray closing brace each
		// yield no nodes at all, not even those before the error.
		foreach (string bad in new[] { "A{k=\"1\"", "A{k=\"1}", "A{k=1}", "A}" })
			Assert.Empty(Parse(bad));

		Goal goal = new Goal();
		goal.AddTask("kill", "", 10, "");
		goal.AddTask("push", "", 5, "");
		GoalRestoreParser restore = new GoalRestoreParser();
		restore.goal = goal;
		// Task nodes are matched to the goal's tasks by id, and each amountCurrent is restored
		// into the matching task.
		restore.Start("Tasks{Task{id=\"kill\"amountCurrent=\"7\"}Task{id=\"push\"amountCurrent=\"3\"}}");
		Assert.Equal(7, goal.tasks[0].amountCurrent);
		Assert.Equal(3, goal.tasks[1].amountCurrent);
	}

	static Item NewItem(string cost, int levelMax, params string[] tags) {
		Item item = new Item();
		item.tags = tags;
		item.levelMax = levelMax;
		if (cost != null) item.ConvertCostFromString(cost);
		return item;
	}

	[Fact]
	public void ItemCanBuyAndBuyOverEconomy() {
		Economy economy = new Economy();
		// Add returns the id later passed to Get and Change; stars start at 100 within a range of
		// 0 to 999999.
		int stars = economy.Add(new ResourceStars(), "stars", 100, 0f, 999999f);

		// CanBuy reports HardCash for this pack rather than Ok, yet Buy succeeds and adds its
		// first value: 100 + 500 = 600.
		Item pack = NewItem("stars:0", 1, "hardCash");
		pack.values = new float[] { 500 };
		Assert.Equal(Item.BuyError.HardCash, pack.CanBuy());
		Assert.Equal(Item.BuyError.Ok, pack.Buy());
		Assert.Equal(600f, economy.Get(stars).current);

		Assert.Equal(Item.BuyError.NoCostAssigned, NewItem(null, 1).CanBuy());
		// An unknown resource name and a trailing semicolon both end in NoResourceId.
		Assert.Equal(Item.BuyError.NoResourceId, NewItem("gems:10", 1).CanBuy());
		Assert.Equal(Item.BuyError.NoResourceId, NewItem("stars:10;", 1).CanBuy());

		// Costs are per level, 200 and then 500. The first buy leaves 600 − 200 = 400. After 100
		// more the balance is 500, and the second buy takes it to 0 at level 2.
		Item item = NewItem("stars:200,500", 2, "consumable");
		Assert.Equal(Item.BuyError.Ok, item.Buy());
		Assert.Equal(400f, economy.Get(stars).current);
		economy.Change(stars, 100);
		Assert.Equal(Item.BuyError.Ok, item.Buy());
		Assert.Equal(2, item.level);
		Assert.Equal(0f, economy.Get(stars).current);
	}

	[Fact]
	public void ProgressAndSaverAreKeptAcrossANewLoad() {
		FreshSaves();
		Progress.instance = null;
		Saver.instance = null;
		Progress.GetInstance();
		// Two adds and one use leave a kept amount of 1.
		Progress.instance.Add("consumableBullRush", Progress.AddType.Add);
		Progress.instance.Add("consumableBullRush", Progress.AddType.Add);
		Progress.instance.Add("consumableBullRush", Progress.AddType.Use);
		Progress.instance.Save();
		// Braces, quotes, & and = in the value check that the saver returns the text unchanged.
		string goal = "Tasks{Task{id=\"a\"amountCurrent=\"5\"}} & x=y";
		Saver.GetInstance().Put("goal01", goal);
		Saver.instance.Save();

		// Resetting the engine and nulling the instances stands in for a fresh start, so Load can
		// only see what Save wrote.
		Engine.Reset();
		Progress.instance = null;
		Saver.instance = null;
		Progress.GetInstance();
		Progress.instance.Load();
		Saver.GetInstance().Load();
		Assert.Equal(new[] { "consumableBullRush:1" }, Progress.instance.entries.ConvertAll(e => e.id + ":" + e.amount));
		Assert.Equal(goal, Saver.instance.Get("goal01"));
		Saver.instance.Reset();
		Assert.Null(Saver.instance.Get("goal01"));
	}

	[Fact]
	public void HighScoreKeepsItsSizeSortedAndSaved() {
		FreshSaves();
		HighScore.instance = null;
		HighScore.CreateInstance();
		// Ten scores go into a table of eight. The ties at 300 keep their insertion order (p1
		// before p3), and 20 and 10 are pushed out by later scores. Once the table is full, 10 no
		// longer qualifies against the lowest kept score of 50.
		int[] scores = { 50, 300, 100, 300, 20, 70, 10, 90, 60, 80 };
		for (int i = 0; i < scores.Length; i++) {
			if (HighScore.instance.CheckForAddition(scores[i])) HighScore.instance.Add("p" + i, scores[i]);
		}
		Assert.False(HighScore.instance.CheckForAddition(10));
		HighScore.instance.Save();

		Engine.Reset();
		HighScore.instance = null;
		HighScore.CreateInstance();
		Assert.Equal(new[] { "p1:300", "p3:300", "p2:100", "p7:90", "p9:80", "p5:70", "p8:60", "p0:50" },
			System.Array.ConvertAll(HighScore.instance.entries, e => e.name + ":" + e.score));
		// After Reset the table is empty, so even a score of 1 qualifies.
		HighScore.instance.Reset();
		Assert.True(HighScore.instance.CheckForAddition(1));
	}

	[Fact]
	public void CatalogFromDataFileFollowsProgress() {
		Engine.Reset();
		Catalog.instance = null;
		Progress.instance = null;
		new CatalogParser().Start((Resources.Load("GameConfig/Catalog", typeof(TextAsset)) as TextAsset).text);
		Catalog catalog = Catalog.GetInstance();
		Assert.Equal(new[] { "dragonRed", "dragonBlue" }, catalog.GetItemsByTag("dragon").ConvertAll(i => i.id));
		StringParser sp = new StringParser();
		sp.Start((Resources.Load("GameConfig/ENStrings", typeof(TextAsset)) as TextAsset).text);
		// For every item in these tags there are levelMax + 1 description ids and levelMax cost
		// values, and every description id exists in the English strings.
		foreach (string tag in new[] { "dragon", "level", "consumable", "upgrade", "hardCash" })
			foreach (Item item in catalog.GetItemsByTag(tag)) {
				Assert.Equal(item.levelMax + 1, item.idDescriptions.Length);
				Assert.Equal(item.levelMax, item.cost[0].values.Length);
				Assert.All(item.idDescriptions, d => Assert.True(sp.entries.ContainsKey(d), d));
			}

		Progress.GetInstance();
		// Five bull rushes are added, yet the catalog item's level after FillAcordingToProgress
		// comes out as 3.
		for (int i = 0; i < 5; i++) Progress.instance.Add("consumableBullRush", Progress.AddType.Add);
		catalog.FillAcordingToProgress();
		Assert.Equal(3, catalog.Search("consumableBullRush").level);
	}
}
