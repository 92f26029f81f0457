/*
 * Each test feeds HostRunner.Run a text script of commands (send a message to an object, wait some
 * frames, press keys, touch points, show the current labels) and gets back everything the host
 * printed. It then passes expected fragments to MenuTests.InOrder in the order they should appear.
 * Buying tests pass a save folder from HostRunner.NewSave, so a second run can read what the first
 * one stored.
 */
using Xunit;

// The shop from the host: tabs, buying with stars, buying stars (the store answers unpaid), locked picks.
public class ShopTests {
	/// <summary>
	/// This is the shared prefix: the normal start script, then the shop opens and gets 30 frames
	/// to settle before a test appends its own steps.
	/// </summary>
	const string Shop = MenuTests.Start + "send Menu OnMainShop\nframes 30\n";

	[Fact]
	public void TabsLightAndShowTheSelectedItemStarsAndBadges() {
		// Each tab switch gets 5 frames before its show, so every dump shows the newly selected
		// tab rather than the old one.
		string o = HostRunner.Run(Shop + "show\nsend Menu OnTabLevels\nframes 5\nshow\nsend Menu OnTabConsumables\nframes 5\nshow\n"
			+ "send Menu OnTabUpgrades\nframes 5\nshow\nsend Menu OnTabStars\nframes 5\nshow\n");
		// The first expected block is the Dragons tab as it opens: 100 stars, a consumables badge,
		// and a locked 500-star dragon.
		MenuTests.InOrder(o, "Shop tab lit: TabDragons", "label ItemDescription: The blue dragon. Cool under pressure.\nlabel Stars: 100\nlabel BadgeConsumables: !\nlabel Price: 500\nlabel Locked: LOCKED\nlabel Price: 1/1\n",
			"Shop tab lit: TabLevels", "label ItemDescription: The sky tower", "Shop tab lit: TabConsumables", "label ItemDescription: Bull Rush",
			"Shop tab lit: TabUpgrades", "label ItemDescription: Score bonus: +5% to every final score.", "Shop tab lit: TabStars", "label ItemDescription: 500 stars", "label Price: +500");
	}

	[Fact]
	public void BuysWithStarsRefusesTooFewAndOwnedAndKeepsIt() {
		// One save folder serves both runs, so the second run starts from what the first one
		// bought.
		string save = HostRunner.NewSave();
		// The like reward raises the stars from 100 to 300, which is still short of the 500-star
		// dragon. The level item then costs all 300, and buying it a second time is refused as
		// already owned.
		string o = HostRunner.Run(MenuTests.Start + "send Menu OnMainFBLike\nsend ApplicationHelper OnApplicationPause False\nframes 5\nsend PopupReward OnClose\nframes 20\n"
			+ "send Menu OnMainShop\nframes 30\nsend Menu OnBuyItem\nframes 5\nshow\nsend PopupSimple OnClose\nframes 20\n"
			+ "send Menu OnTabLevels\nframes 5\nsend Menu OnBuyItem\nframes 5\nshow\nsend Menu OnBuyItem\nframes 5\nshow\nsend PopupSimple OnClose\nframes 20\nkey Escape\nframes 30\n" + MenuTests.Exit, save);
		MenuTests.InOrder(o, "label PopupSimpleText: You need more stars.", "label Stars: 300", "label Stars: 0\nlabel Price: 1/1", "label PopupSimpleText: You already own this.");
		// A fresh run on the same save checks that the owned level and the zero star balance were
		// both written and read back.
		o = HostRunner.Run(MenuTests.Start + "send Menu OnMainPlay\nframes 30\nshow\nkey Escape\nframes 30\nsend Menu OnMainShop\nframes 30\nshow\n", save);
		MenuTests.InOrder(o, "window MainPlay\nlabel Price: 1/1\nlabel Price: 500\nlabel Locked: LOCKED\nlabel Price: 1/1\nlabel Price: 1/1\n", "label Stars: 0");
	}

	[Fact]
	public void BuyingStarsEndsInTheFailedPopupAndNoInputAnswersForTheStore() {
		// The script sends OnPurchaseSucceeded itself; the host refuses it, so the balance must
		// stay at 100.
		string o = HostRunner.Run(Shop + "send Menu OnTabStars\nframes 5\nsend Menu OnBuyItem\nframes 20\nshow\nsend Menu OnPurchaseSucceeded stars_pack_500\nframes 5\nshow\n");
		MenuTests.InOrder(o, "BillingStore: purchase of stars_pack_500 failed", "window PopupSimple\n", "label PopupSimpleText: The purchase failed.", "label Stars: 100",
			"send: OnPurchaseSucceeded is the billing store's answer, not a button", "label Stars: 100");
	}

	[Fact]
	public void LockedPickOpensThePopupWhoseButtonGoesToThatShopTab() {
		// The first touch picks a locked dragon. The second round first touches at (40, 700), then
		// picks a locked map at (600, 300), so each popup's SHOP button can be checked against its
		// own tab.
		string o = HostRunner.Run(MenuTests.Start + "send Menu OnMainPlay\nframes 20\ntouch 600 700 down\ntouch 600 700 up\nframes 40\nsend Menu OnSelectorPlay\nframes 20\nshow\n"
			+ "send PopupSimpleButton OnButton\nframes 40\nshow\nkey Escape\nframes 30\nsend Menu OnMainPlay\nframes 20\n"
			+ "touch 40 700 down\ntouch 40 700 up\ntouch 600 300 down\ntouch 600 300 up\nframes 40\nsend Menu OnSelectorPlay\nframes 20\nshow\nsend PopupSimpleButton OnButton\nframes 40\nshow\n");
		MenuTests.InOrder(o, "label PopupSimpleButtonText: This dragon is locked. Buy it in the shop.\nlabel PopupSimpleButtonButton: SHOP", "Shop tab lit: TabDragons",
			"label ItemDescription: The blue dragon", "label PopupSimpleButtonText: This map is locked. Buy it in the shop.", "Shop tab lit: TabLevels", "label ItemDescription: The sky tower");
	}
}
