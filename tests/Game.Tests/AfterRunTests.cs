/*
 * Drives whole runs through the host process with text scripts and reads its printed show dumps to
 * check the end-of-run score screen and the high score table. Each test first writes a save folder
 * holding a progress string of owned items and the tutorial turned off, so the run starts straight
 * away. A second host run on the same folder then proves what was persisted. Scripts are joined
 * from shared fragments: start the menu and play, warp and crash, and tap the score screen.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// After the run, from the host: the score screen's count-up and the stars it credits; the high score table.
public class AfterRunTests {
	const string Play = MenuTests.Start + "send Menu OnMainPlay\nframes 30\nsend Menu OnSelectorPlay\nframes 150\n";
	// A warp (past 1000 m), then into the wall: the run ends and the score screen counts.
	const string WarpCrash = "send WarpButton OnPressed\nframes 60\ntilt 1\nframes 130\n";
	/// <summary>
	/// The first tap ends the count-up at once; a second tap moves on from the score screen to the
	/// name entry.
	/// </summary>
	const string Tap = "send Menu OnFinalScoreSpeedUp\n";

	static string Save(string progress) {
		string save = HostRunner.NewSave();
		// Each line is a tab-separated type tag, key and value; progress lists id:amount pairs
		// joined by semicolons.
		File.WriteAllText(Path.Combine(save, "PlayerPrefs.txt"), "s\tprogress\t" + progress + "\ns\tsaver\ttutorialActive=False\n");
		return save;
	}

	static int N(string o, string pattern) {
		// Only the first match counts, so callers split the output per show before reading a
		// label.
		return int.Parse(Regex.Match(o, pattern + @"(\d+)").Groups[1].Value);
	}

	[Fact]
	public void ScoreCountsUpWithTheBonusATapEndsItTheNextGoesOnAndTheStarsAreCreditedAndKept() {
		string save = Save("consumableWarp:1;upgradeScoreBonus:1");
		string o = HostRunner.Run(Play + WarpCrash + "show\n" + Tap + "frames 15\nshow\n" + Tap + "frames 60\nshow\n"
			+ "type Ann\nframes 5\nsend Menu OnScoreBack\nframes 30\nsend Menu OnMainShop\nframes 30\nshow\n", save);
		// s[1] is the show before any tap, where no stars are counted yet. s[2] runs from the show
		// after the first tap to the end of the output, because later shows no longer list this
		// window.
		string[] s = o.Split("window FinalScoreDetails\n");
		Assert.Equal(0, N(s[1], "label ScoreTotalStars: "));
		int p = N(s[2], "label ScorePoints: "), b = N(s[2], "label ScoreBonus: "), d = N(s[2], "label ScoreDistance: ");
		int t = N(s[2], "label ScoreTotal: "), stars = N(s[2], "label ScoreTotalStars: ");
		Assert.True(p > 0 && d > 1000 && stars > 0);
		Assert.Contains("(5%)", s[2]);
		// The bonus is 5% of the points, truncated. For example, p = 1234 gives 6170 / 100f =
		// 61.7, so the bonus is 61.
		Assert.Equal((int)(p * 5 / 100f), b);
		Assert.Equal(p + b + d, t);
		// Integer division: a total of 2000 gives 5 stars, and the scored and credited counts must
		// agree.
		Assert.Equal(t / 377, N(s[2], "label ScoreStarsScored: "));
		Assert.Equal(t / 377, stars);
		// The wallet starts at 100 stars, so the shop balance is 100 plus the stars credited by
		// this run.
		MenuTests.InOrder(s[2], "label ScoreExtra: Nice!", "PlaySessionEnd total=" + t, "window HighScore\n", "label Stars: " + (100 + stars) + "\n");
		// A fresh host run on the same save shows the same balance, so the stars were written to
		// disk.
		Assert.Contains("label Stars: " + (100 + stars) + "\n", HostRunner.Run(MenuTests.Start + "send Menu OnMainShop\nframes 30\nshow\n", save));
	}

	[Fact]
	public void AQualifyingScoreAsksANameEntersTheSortedTableKeptRankingShowsItPlayAgainAndShop() {
		string save = Save("consumableWarp:1");
		// The first run tilts into the wall without a warp for a small score. After typing a name
		// it plays again with a warp, so its second total is higher.
		string o = HostRunner.Run(Play + "tilt 1\nframes 400\n" + Tap + "frames 60\nsend Menu OnScoreBack\nframes 30\nshow\ntype Ann\nframes 5\nshow\n"
			+ "tilt 0\nsend Menu OnPlayAgain\nframes 150\n" + WarpCrash + "frames 300\n" + Tap + "frames 60\ntype Bob\nframes 5\n"
			+ "send Menu OnMainShopFromFinalScore\nframes 30\nshow\nsend Menu OnShopBack\nframes 30\nsend Menu OnMainRanking\nframes 30\nshow\n", save);
		MatchCollection ends = Regex.Matches(o, @"PlaySessionEnd total=(\d+)");
		int t1 = int.Parse(ends[0].Groups[1].Value), t2 = int.Parse(ends[1].Groups[1].Value);
		Assert.True(t2 > t1 && t1 > 0);
		// The expected ranking lists the higher score first, then the lower one, then a dash row
		// for the first empty slot.
		string table = "label HighScoreMessage: Try to beat them!\nlabel HighScoreName: Bob\nlabel HighScoreScore: " + t2
			+ "\nlabel HighScoreName: Ann\nlabel HighScoreScore: " + t1 + "\nlabel HighScoreName: ---\n";
		// The keyboard opens empty the first time, and the table then gains the typed name. The
		// second time the keyboard opens already holding the last name typed.
		MenuTests.InOrder(o, "TouchScreenKeyboard open: \n", "window HighScore\nlabel HighScoreMessage: " + t1 + "\nlabel HighScoreName: ---\n",
			"label HighScoreName: Ann\nlabel HighScoreScore: " + t1 + "\nlabel HighScoreName: ---\n", "TouchScreenKeyboard open: Ann\n", "window MainShop\n", table);
		o = HostRunner.Run(MenuTests.Start + "send Menu OnMainRanking\nframes 30\nshow\n", save);
		Assert.Contains(table, o);
		// Opening the ranking from the menu shows the kept table and never asks for a name.
		Assert.DoesNotContain("TouchScreenKeyboard", o);
	}
}
