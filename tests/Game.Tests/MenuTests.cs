/*
 * Tests the menu through the host's text scripts of frames, sends (a message to a named object,
 * with an optional argument), key presses, typing and show dumps. Printed logs are checked with
 * InOrder, so each expected part must follow the one before it. Tests that need kept state share
 * one save folder across several host runs. The last two tests load the scene in-process with
 * Host.LoadScene and feed Host.Run a StringReader, so they can read the game objects directly.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// The menu from the host: boot, navigation, daily bonus, rate prompt, like reward, offer wall, options, debug keys, goals.
// A show lists windows in scene order, then labels; so "window A\nlabel" means A is the last window shown.
public class MenuTests {
	/// <summary>
	/// Boot frames, the menu start message, then a wait for the main menu.
	/// </summary>
	public const string Start = "frames 10\nsend Menu OnMenuStart\nframes 40\n";
	/// <summary>
	/// Escape opens the exit popup and OK quits.
	/// </summary>
	public const string Exit = "key Escape\nframes 10\nsend Menu OnExitMainOK\n";
	/// <summary>
	/// The main menu is the last window shown, followed by its labels.
	/// </summary>
	const string Main = "window MainMenu\nlabel FBLikeText";

	// Each part occurs after the previous one.
	public static void InOrder(string output, params string[] parts) {
		int at = 0;
		foreach(string p in parts) {
			// Ordinal search starting past the previous match; on failure, the message carries the
			// whole output.
			int i = output.IndexOf(p, at, StringComparison.Ordinal);
			Assert.True(i >= 0, "missing in order: " + p + "\n---\n" + output);
			at = i + p.Length;
		}
	}

	[Fact]
	public void BootsToStoryWithMusicAndNavigatesEveryScreenAndBackThenQuits() {
		string o = HostRunner.Run("frames 10\nshow\nsend Menu OnMenuStart\nframes 40\nshow\n"
			+ "send Menu OnMainPlay\nframes 30\nshow\nkey Escape\nframes 30\nshow\n"
			+ "send Menu OnMainOptions\nframes 30\nshow\nkey Escape\nframes 30\nshow\n"
			+ "send Menu OnMainShop\nframes 30\nshow\nsend Menu OnShopBack\nframes 30\nshow\n"
			+ "send Menu OnGoals\nframes 30\nshow\nsend Menu OnGoalsBack\nframes 30\nshow\n"
			+ "send Menu OnMainRanking\nframes 30\nshow\nkey Escape\nframes 30\nshow\n"
			+ "key Escape\nframes 30\nshow\nsend Menu OnExitMainCANCEL\nframes 30\nshow\n" + Exit + "frames 5\nshow\n");
		// Each screen visited is followed by Main once the test goes back.
		InOrder(o, "Music: menu\nwindow Story\nwindow MainStory\n", Main,
			"window SelectorDragon\nwindow SelectorLevel\nwindow MainPlay\nlabel", Main,
			"window MainOptions\nlabel", Main, "window MainShop\nwindow CarouselShop\nlabel", Main,
			"window Goals\nwindow GoalsWindow\nlabel GoalLine", Main, "window HighScore\nlabel HighScoreMessage: Try to beat them!", Main,
			"window MainMenu\nwindow PopupExit\nlabel", Main, "QUIT\n");
		// After the quit log, HostRunner appends the empty error text and the exit code.
		Assert.EndsWith("OnApplicationQuit\n\nexit 0", o);
	}

	[Fact]
	public void DailyBonusAfterADay() {
		string save = HostRunner.NewSave();
		// The first start on a new save shows no daily bonus, but the run writes a date into the
		// prefs.
		Assert.DoesNotContain("PopupDailyBonus", HostRunner.Run(Start + "show\n" + Exit, save));
		string prefs = Path.Combine(save, "PlayerPrefs.txt");
		// The saved date is moved back by a day and a minute, in DateTime ticks, so the next start
		// sees a full day passed.
		File.WriteAllText(prefs, Regex.Replace(File.ReadAllText(prefs), @"date=\d+", "date=" + DateTime.Now.AddDays(-1).AddMinutes(-1).Ticks));
		string o = HostRunner.Run(Start + "show\n", save);
		InOrder(o, "window PopupDailyBonus\n", "label DailyBonusDay: 1\n");
	}

	[Fact]
	public void OptionsKeptAndRatePromptOnThirdStart() {
		string save = HostRunner.NewSave();
		string first = HostRunner.Run(Start + "send Menu OnMainOptions\nframes 30\nsend MainOptions OnSoundChange 0.3\nsend MainOptions OnTutorialChange False\nkey Escape\nframes 30\n" + Exit, save);
		string second = HostRunner.Run(Start + "send Menu OnMainOptions\nframes 30\nshow\nkey Escape\nframes 30\n" + Exit, save);
		// The sound and tutorial changes are kept, and music and sensibility keep 0.5.
		Assert.Contains("label OptionsValues: sound 0.3 music 0.5 sensibility 0.5 tutorial False", second);
		Assert.Contains("Loaded Tut text: False", second);
		Assert.DoesNotContain("PopupRate", first + second);
		// The prompt first appears on the third start, and rating from it opens the store page. A
		// fourth start does not show it again.
		InOrder(HostRunner.Run(Start + "show\nsend PopupRate OnRate\n", save), "window PopupRate\n", "OpenURL https://play.google.com/store/apps/details?id=com.examplestudio.game\n");
		Assert.DoesNotContain("PopupRate", HostRunner.Run(Start + "show\n", save));
	}

	[Fact]
	public void LikeRewardOnResumeAndOfferWall() {
		string o = HostRunner.Run(Start + "show\nsend Menu OnMainFBLike\nsend ApplicationHelper OnApplicationPause True\nsend ApplicationHelper OnApplicationPause False\nframes 30\nshow\n"
			+ "send PopupReward OnClose\nframes 30\nsend Menu OnTabFreeOffers\nsend Menu OnMainShop\nframes 30\nshow\n");
		// Pausing and resuming after the like button give the +200 reward popup, so the shop later
		// shows 100 + 200 = 300 stars.
		InOrder(o, Main, "OpenURL https://www.facebook.com/", "OnApplicationPause: False", "window MainMenu\nwindow PopupReward\nlabel RewardAmount: +200\nlabel GotStars: +\n",
			"Tapjoy: offer wall", "label Stars: 300");
	}

	[Fact]
	public void ResetSavesDebugStarsAndDebugPopup() {
		string save = HostRunner.NewSave();
		// Key F in this run changes the save so the next run can buy the blue dragon and still
		// hold 99500 stars. In that run, key D resets the save back to 100 stars with the dragon
		// unowned.
		HostRunner.Run(Start + "key F\nframes 2\n" + Exit, save);
		string o = HostRunner.Run(Start + "send Menu OnMainShop\nframes 30\nsend Menu OnBuyItem\nframes 5\nshow\n"
			+ "key D\nframes 5\nshow\nsend Menu OnShopBack\nframes 30\nsend Menu OnOpenPopupDebug\nframes 20\nshow\n", save);
		InOrder(o, "label ItemDescription: The blue dragon. [00ff00]Owned[-]\nlabel Stars: 99500\n", "**** RESET ****",
			"label ItemDescription: The blue dragon. Cool under pressure.\nlabel Stars: 100\n", "window PopupDebug");
	}

	[Fact]
	public void GoalFedByPurchaseRewardsShowsNextIsMetByPlayAndIsRestored() {
		string save = HostRunner.NewSave();
		string o = HostRunner.Run(Start + "send Menu OnMainShop\nframes 30\nsend Menu OnTabConsumables\nframes 5\nsend Menu OnBuyItem\nframes 5\nshow\nframes 200\nshow\n"
			+ "send Menu OnShopBack\nframes 30\nsend Menu OnMainOptions\nframes 30\nsend MainOptions OnTutorialChange False\nkey Escape\nframes 30\n"
			+ "send Menu OnMainPlay\nframes 30\nsend Menu OnSelectorPlay\nframes 130\nshow\nsend BullRushButton OnPressed\nframes 5\nquit\n", save);
		// Buying a bull rush completes the first goal and shows the next, and using one in a run
		// completes that goal too.
		InOrder(o, "GOAL COMPLETED: goalBuyBullRush   CURRENT: goalUseBullRush", "label GoalPopupTitle: Goal completed!\nlabel GoalPopupDescription: Buy a Bull Rush in the shop\nlabel GoalPopupReward:  +50",
			"label Stars: 100", "label GoalPopupTitle: Current goal\nlabel GoalPopupDescription: Use a Bull Rush in a run",
			"label BullRushButtonLabel: Bull rush", "GOAL COMPLETED: goalUseBullRush   CURRENT: goalBuyDragon");
		o = HostRunner.Run(Start + "send Menu OnGoals\nframes 30\nshow\n", save);
		// A new run restores the goals: the two met ones are colour-tagged, and the dragon goal
		// still reads 0/1.
		InOrder(o, "current: goalBuyDragon", "label GoalLine(Clone): [00ff00]Buy a Bull Rush in the shop[-]\nlabel GoalLine(Clone): [00ff00]Use a Bull Rush in a run[-]\nlabel GoalLine(Clone): Buy the blue dragon 0/1");
	}

	// A popup cut short by Reset (a run ends while it shows) lets the queue go on to the next one.
	[Fact]
	public void GoalPopupQueueGoesOnAfterAReset() {
		// Reset and a new save folder keep statics and prefs from earlier tests out of this one.
		UnityEngine.Engine.Reset();
		UnityEngine.Engine.persistentDataPath = HostRunner.NewSave();
		Host.LoadScene("MainScene");
		Host.Run(new StringReader(Start));
		GoalsMinipopupController popup = GoalsMinipopupController.instance;
		popup.Show(new Goal(), false, "First", "");
		popup.Show(new Goal(), false, "Second", "");
		Host.Run(new StringReader("frames 10\n"));
		// The popups queue, so only the first is showing after 10 frames.
		Assert.Equal("First", popup.title.text);
		popup.Reset();
		Host.Run(new StringReader("frames 10\n"));
		Assert.Equal("Second", popup.title.text);
	}

	// The device setup (IPhoneGameUtil) is done as the scene loads; the menu's Start later gives the sleep
	// timeout back to the system.
	[Fact]
	public void DeviceSetUpWhenTheSceneLoads() {
		UnityEngine.Engine.Reset();
		UnityEngine.Engine.persistentDataPath = HostRunner.NewSave();
		Host.LoadScene("MainScene");
		// No frames have run, so these values come from loading the scene alone.
		Assert.Equal(60, UnityEngine.Application.targetFrameRate);
		Assert.Equal(0, UnityEngine.Screen.sleepTimeout);
	}
}
