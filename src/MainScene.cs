/*
 * Load builds the scene in one pass, in dependency order. It adds the global components, the goals
 * asset, the goals minipopup and the loading screen, then the menu root and its windows, and
 * finally wires the Menu with the cameras, carousels, labels and screens made along the way. Go,
 * Label and Win are small builders: Win creates each window inactive before adding its component.
 * NewCarousel builds a carousel with two containers, each given an element template. GameScene is
 * added last, once the Menu is complete.
 */
using UnityEngine;

// The main scene, written as code (the Unity scene and its prefabs are data that are not here): it creates
// the scene's GameObjects, adds the game's components and sets the inspector values their code reads.
// Windows and prefabs start inactive. The host loads it by default.
public static class MainScene {

	public static void Load() {
		// Global objects, outside the menu root (the root is switched off during a run).
		// TouchManager comes first so that its Update runs before the carousels'.
		GameObject sys = Go("System", null);
		sys.AddComponent<TouchManager>();
		sys.AddComponent<AudioListenerController>();
		sys.AddComponent<PopupManager>();
		sys.AddComponent<Score>();
		sys.AddComponent<SpritePoolMenu>();
		sys.AddComponent<SwitcherPool>();
		sys.AddComponent<IPhoneGameUtil>();

		// The goals asset: quest i follows quest i-1; the task ids are those the code feeds.
		GoalsManager goals = ScriptableObject.CreateInstance<GoalsManager>();
		// Each call adds one quest with a single task, giving the task id, the amount needed and
		// the reward value. goalFinishChain, for example, needs finishChain three times and has
		// reward value 200.
		AddGoal(goals, "goalBuyBullRush", "itemBuyconsumableBullRush", 1, 50);
		AddGoal(goals, "goalUseBullRush", "itemUseBullRush", 1, 100);
		AddGoal(goals, "goalBuyDragon", "itemBuydragonBlue", 1, 100);
		AddGoal(goals, "goalBuyLevel", "itemBuylevel02", 1, 100);
		AddGoal(goals, "goalBuyScoreBonus", "itemBuyupgradeScoreBonus", 1, 150);
		AddGoal(goals, "goalPushInvincible", "pushEnemyInvincible", 5, 200);
		AddGoal(goals, "goalFinishChain", "finishChain", 3, 200);
		// The goals asset reaches the game only through GoalsController's goalsManagerPre.
		sys.AddComponent<GoalsController>().goalsManagerPre = goals;

		// This camera is shared: Menu receives the same one as cameraGoalsMinipopup.
		Camera miniCam = Go("GoalsMinipopupCamera", null).AddComponent<Camera>();
		GoalsMinipopupController mini = Go("GoalsMinipopup", null).AddComponent<GoalsMinipopupController>();
		mini.minipopupCamera = miniCam;
		mini.minipopupPanel = Go("MinipopupPanel", mini.transform).AddComponent<UIPanel>();
		// parentPopup is the panel's transform, so the title, description, reward label and star
		// icon all hang under the panel.
		mini.parentPopup = mini.minipopupPanel.transform;
		mini.minipopup = mini.minipopupPanel.gameObject;
		mini.title = Label("GoalPopupTitle", mini.parentPopup, "");
		mini.description = Label("GoalPopupDescription", mini.parentPopup, "");
		mini.labelReward = Label("GoalPopupReward", mini.parentPopup, "");
		mini.iconReward = Go("GoalPopupStar", mini.parentPopup).AddComponent<UISprite>();

		LoadingScreen loading = Go("LoadingScreen", null).AddComponent<LoadingScreen>();
		loading.cam = Go("LoadingCamera", loading.transform).AddComponent<Camera>();
		loading.panel = Go("LoadingPanel", loading.transform);
		// The loading panel starts inactive, and the icon and goal objects are created under it.
		loading.panel.SetActive(false);
		loading.icon = Go("LoadingIcon", loading.panel.transform).transform;
		loading.goal = Go("LoadingGoal", loading.panel.transform);
		loading.goalTitle = Label("LoadingGoalTitle", loading.goal.transform, "");
		loading.goalDescription = Label("LoadingGoalDescription", loading.goal.transform, "");

		// The menu: Menu and its windows under one root.
		GameObject root = Go("MenuRoot", null);
		GameObject menuGo = Go("Menu", root.transform);
		// Every window is a child of Windows, the same object that later carries the
		// WindowManager.
		Transform w = Go("Windows", root.transform).transform;
		Window mainMenu = Win<Window>("MainMenu", w);
		Window selectorDragon = Win<Window>("SelectorDragon", w);
		Window selectorLevel = Win<Window>("SelectorLevel", w);
		Window options = Win<Window>("MainOptions", w);
		Window goalsWin = Win<Window>("Goals", w);
		Window highScoreWin = Win<Window>("HighScore", w);
		Window finalScoreWin = Win<Window>("FinalScoreDetails", w);
		Window shopWin = Win<Window>("MainShop", w);
		Window carouselShopWin = Win<Window>("CarouselShop", w);
		// These windows are created without being kept in a variable, and no fields are set on
		// them.
		Win<Window>("MainPlay", w);
		Win<Window>("GoalsWindow", w);
		Win<Window>("Loading", w);
		Win<Window>("Story", w);
		Win<Window>("MainStory", w);
		Win<PopupExit>("PopupExit", w);
		// PopupRate is the only plain window given a value at creation, a fixed url string.
		Win<PopupRate>("PopupRate", w).url = "https://play.google.com/store/apps/details?id=com.examplestudio.game";
		Win<PopupDebug>("PopupDebug", w);
		PopupSimple popup = Win<PopupSimple>("PopupSimple", w);
		popup.label = Label("PopupSimpleText", popup.transform, "");
		PopupSimpleButton popupButton = Win<PopupSimpleButton>("PopupSimpleButton", w);
		popupButton.label = Label("PopupSimpleButtonText", popupButton.transform, "");
		popupButton.buttonLabel = Label("PopupSimpleButtonButton", popupButton.transform, "");
		PopupDailyBonus dailyBonus = Win<PopupDailyBonus>("PopupDailyBonus", w);
		dailyBonus.dayLabel = Label("DailyBonusDay", dailyBonus.transform, "");
		PopupReward reward = Win<PopupReward>("PopupReward", w);
		reward.amountLabel = Label("RewardAmount", reward.transform, "");
		// OptionsController sits on the MainOptions window, with its OptionsValues label as a
		// child.
		options.gameObject.AddComponent<OptionsController>().label = Label("OptionsValues", options.transform, "");

		Menu m = menuGo.AddComponent<Menu>();
		m.wManager = w.gameObject.AddComponent<WindowManager>();
		// Resources.Load returns null when the asset is missing, and the as-cast gives null for
		// anything that is not a TextAsset.
		m.catalogDefinitions = Resources.Load("GameConfig/Catalog", typeof(TextAsset)) as TextAsset;
		// The carousels differ in vertical offset and element type: the shop sits at 0 with
		// CarouselElementShop, the dragon selector 200 above and the level selector 200 below,
		// both with CarouselElementItem.
		m.carouselShop = NewCarousel(carouselShopWin.transform, 0f, typeof(CarouselElementShop));
		m.carouselSelectorDragon = NewCarousel(selectorDragon.transform, 200f, typeof(CarouselElementItem));
		m.carouselSelectorLevel = NewCarousel(selectorLevel.transform, -200f, typeof(CarouselElementItem));
		m.sourceCamera = Go("SourceCamera", root.transform).AddComponent<Camera>();
		m.sourceCamera.orthographic = true;
		// Unity's orthographicSize is half the visible height, so half the screen height gives one
		// unit per pixel; a height of 960 gives 480.
		m.sourceCamera.orthographicSize = Screen.height / 2f;
		// At z -10 the camera sits in front of objects at z 0, looking along +z.
		m.sourceCamera.transform.position = new Vector3(0f, 0f, -10f);
		// SplashCamera has no parent, so it is not switched off with the menu root.
		m.cameraSplash = Go("SplashCamera", null).AddComponent<Camera>();
		m.camera1 = Go("Camera1", root.transform).AddComponent<Camera>();
		m.camera2 = Go("Camera2", root.transform).AddComponent<Camera>();
		m.cameraGoalsMinipopup = miniCam;
		m.cameraShop1 = Go("ShopViewport1", root.transform).AddComponent<UIViewport>();
		m.cameraShop2 = Go("ShopViewport2", root.transform).AddComponent<UIViewport>();
		m.cameraShop3 = Go("ShopViewport3", root.transform).AddComponent<UIViewport>();
		m.cameraGoals = Go("GoalsViewport", root.transform).AddComponent<UIViewport>();
		m.loadingScreen = loading;

		// Main menu: the like button, the offer wall icon, the "got stars" badge.
		m.fbLikeButton = Go("FBLike", mainMenu.transform).AddComponent<FBLikeButton>();
		Label("FBLikeText", m.fbLikeButton.transform, "Like us");
		m.gotStars = Label("GotStars", mainMenu.transform, "+").gameObject;
		TapjoyController tapjoy = sys.AddComponent<TapjoyController>();
		// The offer-wall controller added to System uses the FreeOffers label under the main menu
		// as its icon.
		tapjoy.icon = Label("FreeOffers", mainMenu.transform, "Free stars").gameObject;

		// The shop: tabs with their badges, the selected item's description, the star count.
		m.shopWindow = shopWin;
		m.itemDescription = Label("ItemDescription", shopWin.transform, "");
		m.stars = Label("Stars", shopWin.transform, "");
		SellManager sell = sys.AddComponent<SellManager>();
		sell.carousel = m.carouselShop;
		// The badge template is a parentless label handed to Engine.Prefab; the tab badges below
		// are separate labels.
		sell.badgeOriginal = Engine.Prefab(Label("Badge", null, "!").gameObject);
		// The array order fixes index i for both tabSprites and tabIcons, so each tab keeps its
		// own badge: index 2 is Consumables in both.
		string[] tabs = { "Dragons", "Levels", "Consumables", "Upgrades", "Stars" };
		m.tabSprites = new UISprite[tabs.Length];
		sell.tabIcons = new GameObject[tabs.Length];
		for(int i = 0; i < tabs.Length; i++) {
			m.tabSprites[i] = Go("Tab" + tabs[i], shopWin.transform).AddComponent<UISprite>();
			// Each badge is a child of its tab sprite.
			sell.tabIcons[i] = Label("Badge" + tabs[i], m.tabSprites[i].transform, "!").gameObject;
		}

		// The score screen after a run; its end sends SetHighscoreScore to the Menu.
		ScoreScreen score = finalScoreWin.gameObject.AddComponent<ScoreScreen>();
		score.labelTime = Label("ScoreTime", finalScoreWin.transform, "");
		score.labelScore = Label("ScorePoints", finalScoreWin.transform, "");
		score.labelBonus = Label("ScoreBonus", finalScoreWin.transform, "");
		score.labelDistance = Label("ScoreDistance", finalScoreWin.transform, "");
		score.labelTotal = Label("ScoreTotal", finalScoreWin.transform, "");
		score.labelStarsScored = Label("ScoreStarsScored", finalScoreWin.transform, "");
		score.labelStarsGrabbed = Label("ScoreStarsGrabbed", finalScoreWin.transform, "");
		score.labelStarsGoals = Label("ScoreStarsGoals", finalScoreWin.transform, "");
		score.labelTotalStars = Label("ScoreTotalStars", finalScoreWin.transform, "");
		score.labelExtra = Label("ScoreExtra", finalScoreWin.transform, "");
		// The curve is linear from 0 to 1, and the high score screen reuses it.
		score.curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		score.target = menuGo;
		score.targetMethod = "SetHighscoreScore";
		m.finalScore = score;
		m.finalScoreReal = finalScoreWin.gameObject.AddComponent<FinalScore>();
		// labels is an empty array rather than null.
		m.finalScoreReal.labels = new UILabel[0];

		// The high score table: its rows are made in Awake, so it wakes while its window is briefly on.
		GameObject line = new GameObject("HighScoreLine");
		HighScoreLine hl = line.AddComponent<HighScoreLine>();
		hl.user = Label("HighScoreName", line.transform, "");
		hl.score = Label("HighScoreScore", line.transform, "");
		Engine.Prefab(line);
		GameObject table = Go("HighScoreTable", highScoreWin.transform);
		HighScoreScreen hs = table.AddComponent<HighScoreScreen>();
		hs.highScoreLine = line;
		hs.parent = table.transform;
		hs.label = Label("HighScoreMessage", table.transform, "");
		hs.curve = score.curve;
		// All of HighScoreScreen's fields are assigned above before the window is switched on, so
		// they are in place when its Awake runs.
		highScoreWin.gameObject.SetActive(true);
		highScoreWin.gameObject.SetActive(false);
		m.highScoreScreen = hs;
		m.playAgainHighscoreButton = Go("PlayAgain", highScoreWin.transform);

		GoalsCarouselController goalsList = Go("GoalsList", goalsWin.transform).AddComponent<GoalsCarouselController>();
		// The goal line template is a parentless label with empty text.
		goalsList.lineOriginal = Engine.Prefab(Label("GoalLine", null, "").gameObject);
		goalsList.parent = goalsList.transform;
		m.goalsCarouselController = goalsList;

		// The chunk objects from ChunkPrefabs.Build are kept on the Menu as chunksPreLoaderGO.
		m.chunksPreLoaderGO = ChunkPrefabs.Build();

		GameScene gameScene = sys.AddComponent<GameScene>();
		// GameScene receives the Menu only after every Menu field above has been set.
		gameScene.menu = m;

		// ApplicationHelper gets the same like-button component that the Menu holds.
		Go("ApplicationHelper", null).AddComponent<ApplicationHelper>().fbLikeButton = m.fbLikeButton;
	}

	internal static GameObject Go(string name, Transform parent) {
		GameObject go = new GameObject(name);
		// A null parent leaves the object at the scene root.
		go.transform.parent = parent;
		return go;
	}

	internal static UILabel Label(string name, Transform parent, string text) {
		UILabel label = Go(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static T Win<T>(string name, Transform parent) where T : Window {
		GameObject go = Go(name, parent);
		// Every window is inactive before its component is added, so the component's Awake waits
		// until the window is first switched on.
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	static void AddGoal(GoalsManager goals, string id, string task, int amount, int reward) {
		Goal goal = new Goal();
		goal.id = id;
		goal.rewardValue = reward;
		// Both extra string arguments of the task are empty.
		goal.AddTask(task, string.Empty, amount, string.Empty);
		// Quests are appended in call order, and that order decides which quest follows which.
		goals.quests.Add(goal);
	}

	// A carousel in its window: the touch area spans the screen's width around y (menu space), the camera
	// moves in x; container "back" holds the item's price and lock, "icon" its sprite.
	static Carousel NewCarousel(Transform window, float y, System.Type backType) {
		Carousel c = Go("Carousel", window).AddComponent<Carousel>();
		c.cam = Go("CarouselCamera", c.transform).transform;
		c.topLeft = Go("TopLeft", c.transform).transform;
		// With menuDelta.y 0 and y 200, the corners fall at (-320, 350) and (320, 50), a 640 by
		// 300 area.
		c.topLeft.position = new Vector3(-320f, Menu.menuDelta.y + y + 150f, 0f);
		c.bottomRight = Go("BottomRight", c.transform).transform;
		c.bottomRight.position = new Vector3(320f, Menu.menuDelta.y + y - 150f, 0f);
		// There are always two containers: index 0 "back" holds the price and lock, index 1 "icon"
		// holds the sprite.
		c.containers = new CarouselContainer[2];
		for(int k = 0; k < 2; k++) {
			CarouselContainer cc = Go(k == 0 ? "back" : "icon", c.transform).AddComponent<CarouselContainer>();
			// The id equals the object's name, so it is "back" or "icon".
			cc.id = cc.name;
			cc.parent = cc.transform;
			GameObject e = new GameObject("Element");
			if(k == 0) {
				// backType must be CarouselElementItem or derive from it, or this cast throws
				// InvalidCastException.
				CarouselElementItem item = (CarouselElementItem)e.AddComponent(backType);
				item.price = Label("Price", e.transform, "");
				// The lock is a label reading LOCKED, kept as a GameObject reference.
				item.locked = Label("Locked", e.transform, "LOCKED").gameObject;
			}
			else {
				e.AddComponent<CarouselElementIcon>().icon = Go("Icon", e.transform).AddComponent<UISprite>();
			}
			// The element has no parent and becomes the container's template through
			// Engine.Prefab.
			cc.elementOriginal = Engine.Prefab(e);
			c.containers[k] = cc;
		}
		return c;
	}
}
