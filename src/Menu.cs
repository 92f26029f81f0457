/*
 * Drives the game's front end: it loads strings, catalog, progress and saved settings, wires each
 * menu state to its windows, and then routes button handlers and the Escape key into a state
 * machine. Handlers mostly set the state machine's nextState, and the state machine's own Update,
 * run every frame, carries out the change. Work that needs sprites loaded first (title,
 * background) is flagged and done on the following frame. Playing goes through the loading
 * screen's fade events into the game scene and back, and shop purchases update the catalog item,
 * progress, star economy and saved data together.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Menu : MonoBehaviour {



	/// <summary>
	/// Must be initialized in Start before any GetWindowByName lookup; every menu state and popup
	/// below is fetched from it by name.
	/// </summary>
	public WindowManager wManager;
	/// <summary>
	/// Shared by all shop tabs: CarouselShopSetting refills it with whichever item list is shown.
	/// </summary>
	public Carousel carouselShop;
	/// <summary>
	/// Sized to dragonItems.Count in Start; RefreshPlayCarousels and OnSelectorPlay index its
	/// elements in step with dragonItems.
	/// </summary>
	public Carousel carouselSelectorDragon;
	/// <summary>
	/// Same as the dragon selector but kept in step with levelItems.
	/// </summary>
	public Carousel carouselSelectorLevel;

	private TextAsset stringsDefinitions;
	/// <summary>
	/// Parsed once in Start by CatalogParser to fill the Catalog singleton the tag lists come from.
	/// </summary>
	public TextAsset catalogDefinitions;

	private MenuLoading loading;
	private MenuScore score;
	private MenuHighScore highScore;
	private MenuShop shop;
	private MenuStory story;

	public ScoreScreen finalScore;
	public FinalScore finalScoreReal;
	public HighScoreScreen highScoreScreen;

	public Camera sourceCamera;

	public UISprite[] tabSprites;
	public Window shopWindow;
	public UILabel itemDescription;
	public UILabel stars;

	public Camera cameraSplash;
	public Camera camera1;
	public Camera camera2;
	public Camera cameraGoalsMinipopup;
	public UIViewport cameraShop1;
	public UIViewport cameraShop2;
	public UIViewport cameraShop3;
	public UIViewport cameraGoals;

	public GoalsCarouselController goalsCarouselController;

	public LoadingScreen loadingScreen;
	public UIFont[] fontTmp;

	MeshContainer container;

	string strTest;

	public Economy economy;

	/// <summary>
	/// The tag lists are filled in Start from the Catalog and never rebuilt, so purchases change
	/// their items in place rather than the lists.
	/// </summary>
	[HideInInspector]
	public List<Item> dragonItems;
	[HideInInspector]
	public List<Item> levelItems;
	[HideInInspector]
	public List<Item> upgradeItems;
	[HideInInspector]
	public List<Item> consumableItems;
	[HideInInspector]
	public List<Item> starsItems;
	/// <summary>
	/// The list the shop is currently showing; set by each tab handler and read in Update and when
	/// refreshing icons after a purchase.
	/// </summary>
	[HideInInspector]
	public List<Item> items;

	public FBLikeButton fbLikeButton;

	public GameObject gotStars;
	public GameObject chunksPreLoaderGO;
	[HideInInspector]
	public ChunksPreLoader chunksPreLoader;
	public GameObject playAgainHighscoreButton;

	/// <summary>
	/// Tint for shop tabs that are not selected; the selected tab is drawn white.
	/// </summary>
	private Color darkGray = new Color(0.25f, 0.25f, 0.25f, 1f);

	/// <summary>
	/// State machine for the menu screens; setting nextState requests a change that its Update
	/// applies.
	/// </summary>
	ContextMenu contextMenu = new ContextMenu();

	/// <summary>
	/// Set in Awake so other scripts can reach the menu before Start runs.
	/// </summary>
	public static Menu instace = null;

	/// <summary>
	/// Offset applied to menu sprites so they sit apart from other scene content; for example the
	/// title's y becomes -2000 + 450 = -1550.
	/// </summary>
	public static Vector3 menuDelta = new Vector3(0f, -2000f, 0f);

	void Awake(){
		instace = this;
	}

	// Use this for initialization
	void Start ()
	{
		// The order below matters: catalog before progress, progress before the carousels are
		// filled, and the window manager before states look up their windows.
		Metrics.Start();
		chunksPreLoaderGO = Instantiate(chunksPreLoaderGO) as GameObject;
		chunksPreLoader = chunksPreLoaderGO.GetComponent<ChunksPreLoader>();

		Debug.Log ("Menu.Start - Started");

		Purchase.Init();
		// Store purchase results arrive through these callbacks after OnBuyItem starts a hard-cash
		// purchase.
		Purchase.controller.OnPurchaseSucceeded += new OnPurchaseSucceededDel(OnPurchaseSucceeded);
		Purchase.controller.OnPurchaseCancelled += new OnPurchaseCancelledDel(OnPurchaseCancelled);
		Purchase.controller.OnPurchaseFailed += new OnPurchaseFailedDel(OnPurchaseFailed);
		
		// Localization file ---------------------
		Localizator.GetInstance();

		// The string table loaded here is handed to the Localizator, which every Apply call below
		// uses.
		stringsDefinitions = Resources.Load("GameConfig/ENStrings", typeof(TextAsset)) as TextAsset;
		StringParser stringParser = new StringParser();
		
		stringParser.Start(stringsDefinitions.text);
		Localizator.instance.SetData(stringParser.entries);

		Debug.Log ("Menu.Start - Localization");

		// Catalog items --------------------------
		CatalogParser catalogParser = new CatalogParser();
		catalogParser.Start(catalogDefinitions.text);
		// Only the Catalog singleton keeps what the parser produced.
		catalogParser = null;

		Catalog catalog = Catalog.GetInstance();
		dragonItems = catalog.GetItemsByTag("dragon");
		levelItems = catalog.GetItemsByTag("level");
		consumableItems = catalog.GetItemsByTag("consumable");
		upgradeItems = catalog.GetItemsByTag("upgrade");
		starsItems = catalog.GetItemsByTag("hardCash");
		
		Debug.Log ("Menu.Start - Catalog items loaded");

		// Progress -------------------------------
		Progress.GetInstance();
		Progress.instance.Load();
		// Sets each catalog item's state from the loaded progress, so the tag lists above already
		// show owned and upgraded items.
		Catalog.instance.FillAcordingToProgress();

		Debug.Log ("Menu.Start - Fill Progress");

		// Carousels
		carouselSelectorDragon.SetAmount(dragonItems.Count);
		carouselSelectorLevel.SetAmount(levelItems.Count);
		RefreshPlayCarousels();

		Debug.Log ("Menu.Start - Refresh Play Carousels");

		// Save data ------------------------------
		// Loads saved data
		Saver saver = Saver.GetInstance();
		saver.Load();

		// Economy
		economy = new Economy();
		string tmp = saver.Get("stars");
		// A first run with no saved stars starts with 100; the economy clamps the value between 0
		// and 999999.
		if (tmp == null) { tmp = "100"; }
		economy.Add(new ResourceStars(), "stars", int.Parse(tmp), 0f, 999999f);

		Debug.Log ("Economy Added");

		// Carousel selectors
		string tmpDragon = saver.Get("indexDragon");
		string tmpLevel = saver.Get("indexLevel");

		// Options
		string tmpSens = saver.Get("sensibility");
		// Each option falls back to a default when nothing is saved: 0.5 for sensitivity, sound
		// and music, and tutorial on.
		if(string.IsNullOrEmpty(tmpSens)) {
			Options.sensibility = 0.5f;
		}
		else {
			Options.sensibility = float.Parse(tmpSens);
		}

		string tmpTutorial = saver.Get("tutorialActive");
		if(string.IsNullOrEmpty(tmpTutorial)) {
			Options.tutorialActive = true;
		}
		else {
			Options.tutorialActive = bool.Parse(tmpTutorial);
		}
		Debug.Log("Loaded Tut text: "+tmpTutorial+"   Opt: "+Options.tutorialActive);

		string tmpSound = saver.Get("sound");
		if(string.IsNullOrEmpty(tmpSound)) {
			Options.sound = 0.5f;
		}
		else {
			Options.sound = float.Parse(tmpSound);
		}

		string tmpMusic = saver.Get("music");
		if(string.IsNullOrEmpty(tmpMusic)) {
			Options.music = 0.5f;
		}
		else {
			Options.music = float.Parse(tmpMusic);
		}

		fbLikeButton.Check();

		GoalsController.instance.Init();

		AudioListenerController.instance.SetSoundVolume(Options.sound);
		AudioListenerController.instance.SetMusicVolume(Options.music);

		// Restores the dragon and level last played, saved by OnSelectorPlay; nothing is moved
		// when no index was saved.
		if(tmpDragon != null) {
			carouselSelectorDragon.StartAtPosition(int.Parse(tmpDragon));
		}

		if(tmpLevel != null) {
			carouselSelectorLevel.StartAtPosition(int.Parse(tmpLevel));
		}
		
		Debug.Log ("Menu.Start - Load Saved data");

		// Windows
		wManager.Initialize();

		// Each state gets its windows; only the first window's fade events are tied to the state's
		// fade handlers.
		MenuMain stateMain = (MenuMain)contextMenu.GetState(contextMenu.stateMain);
		stateMain.windows.Add(wManager.GetWindowByName("MainMenu"));
		stateMain.windows[0].onFadeIn = stateMain.OnFadeIn;
		stateMain.windows[0].onFadeOut = stateMain.OnFadeOut;

		MenuPlay statePlay = (MenuPlay)contextMenu.GetState(contextMenu.statePlay);
		statePlay.windows.Add(wManager.GetWindowByName("MainPlay"));
		statePlay.windows.Add(wManager.GetWindowByName("SelectorDragon"));
		statePlay.windows.Add(wManager.GetWindowByName("SelectorLevel"));
		statePlay.windows[0].onFadeIn = statePlay.OnFadeIn;
		statePlay.windows[0].onFadeOut = statePlay.OnFadeOut;

		MenuOptions stateOptions = (MenuOptions)contextMenu.GetState(contextMenu.stateOptions);
		stateOptions.windows.Add(wManager.GetWindowByName("MainOptions"));
		stateOptions.windows[0].onFadeIn = stateOptions.OnFadeIn;
		stateOptions.windows[0].onFadeOut = stateOptions.OnFadeOut;

		MenuGoals stateGoals = (MenuGoals)contextMenu.GetState(contextMenu.stateGoals);
		stateGoals.windows.Add(wManager.GetWindowByName("GoalsWindow"));
		stateGoals.windows.Add(wManager.GetWindowByName("Goals"));
		stateGoals.windows[0].onFadeIn = stateGoals.OnFadeIn;
		stateGoals.windows[0].onFadeOut = stateGoals.OnFadeOut;

		loading = contextMenu.GetState(contextMenu.stateLoading) as MenuLoading;
		loading.windows.Add(wManager.GetWindowByName("Loading"));
		// The loading state gets a back reference to this menu; no fade callbacks are wired for
		// it.
		loading.menu = this;

		highScore = (MenuHighScore)contextMenu.GetState(contextMenu.stateHighScore);
		highScore.windows.Add(wManager.GetWindowByName("HighScore"));
		highScore.windows[0].onFadeIn = highScore.OnFadeIn;
		highScore.windows[0].onFadeOut = highScore.OnFadeOut;

		score = (MenuScore)contextMenu.GetState(contextMenu.stateScore);
		score.windows.Add(wManager.GetWindowByName("FinalScoreDetails"));
		
		score.windows[0].onFadeIn = score.OnFadeIn;
		score.windows[0].onFadeOut = score.OnFadeOut;

		shop = (MenuShop)contextMenu.GetState(contextMenu.stateShop);
		shop.windows.Add(wManager.GetWindowByName("MainShop"));
		shop.windows.Add(wManager.GetWindowByName("CarouselShop"));
		shop.windows[0].onFadeIn = shop.OnFadeIn;
		shop.windows[0].onFadeOut = shop.OnFadeOut;

		story = (MenuStory)contextMenu.GetState(contextMenu.stateStory);
		story.windows.Add(wManager.GetWindowByName("Story"));
		story.windows.Add(wManager.GetWindowByName("MainStory"));
		story.windows[0].onFadeIn = story.OnFadeIn;
		story.windows[0].onFadeOut = story.OnFadeOut;
		
		// The menu opens in the story state; OnMenuStart or OnMenuSkip later move it to the main
		// state.
		contextMenu.SetState(contextMenu.stateStory);
		contextMenu.nextState = contextMenu.stateStory;
		
		Debug.Log ("Menu.Start - Windows");

		TouchManager.instance.SetCamera(sourceCamera);

		// Cached once so Update can show the star count each frame without a name lookup.
		resourceIndex = economy.GetIndexByName("stars");

		// Shop
		lastIndices = new int[tabSprites.Length];
		for(int i = 0; i < tabSprites.Length; i++) {
			lastIndices[i] = 0;
		}

		CreateBackground();

		Debug.Log ("Menu.Start - Create Backgrounds & Title");
		float cameraScale = 0;

		

		// On screens at least 640 by 960 the cameras get one world unit per pixel, half the height
		// in pixels.
		if (Screen.height >= 960 && Screen.width >= 640) {
			camera1.orthographicSize = Screen.height/2f;
			camera2.orthographicSize = Screen.height/2f;
			cameraGoalsMinipopup.orthographicSize = Screen.height/2f;
			loadingScreen.cam.orthographicSize = Screen.height/2f;
			cameraShop1.fullSize = Screen.height/2f;
			cameraShop2.fullSize = Screen.height/2f;
			cameraShop3.fullSize = Screen.height/2f;
			cameraGoals.fullSize = Screen.height/2f;
		}
		else{
			// Smaller screens scale against a 640-unit reference width. For a 320 by 480 screen
			// the scale is 640/320 = 2, so each size becomes 480/2 * 2 = 480, giving 960 visible
			// units vertically.
			if(Screen.width >= 640){
				cameraScale = Screen.width/640f;
			}
			else{
				cameraScale = 640f/Screen.width;
			}

			camera1.orthographicSize = Screen.height/2f*cameraScale;
			camera2.orthographicSize = Screen.height/2f*cameraScale;
			loadingScreen.cam.orthographicSize = Screen.height/2f*cameraScale;
			cameraGoalsMinipopup.orthographicSize = Screen.height/2f*cameraScale;
			cameraShop1.fullSize = Screen.height/2f*cameraScale;
			cameraShop2.fullSize = Screen.height/2f*cameraScale;
			cameraShop3.fullSize = Screen.height/2f*cameraScale;
			cameraGoals.fullSize = Screen.height/2f*cameraScale;
		}



		Debug.Log ("Menu.Start - Ended");

		DeactivateGotStars();

		TapjoyController.instance.showIcon = true;
		TapjoyController.instance.Check();

		AudioListenerController.instance.PlayMusic(GameSounds.menu);

		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	/// <summary>
	/// Loads the menu sprite set and only flags the title for creation; Update builds it on the
	/// next frame, and nothing is flagged while a title already exists.
	/// </summary>
	public void CreateTitle() {
		SpriteManager.GetInstance();
		SpriteManager.instance.Start("SpritesMenu");

		if(!titleCreated) {
			createTitle = true;
		}
	}

	/// <summary>
	/// Takes the title sprite from the pool, places it in the offset menu area and starts its intro
	/// once; AnimOnceTitle then chains the loops.
	/// </summary>
	private void CreateTitleEffective() {
		spTitle = SpritePoolMenu.instance.pools.Get(SpritePoolMenu.instance.pools.id_Title);
		spTitle.Begin();
		spTitle.position.x = -380;
		spTitle.position.y = menuDelta.y + 450;
		spTitle.position.z = 60;
		titleCreated = true;

		spTitle.OnAnimationOnce = AnimOnceTitle;
		spTitle.SetAnimation("intro", Sprite.WrapMode.Once);
	}

	/// <summary>
	/// Returns the title to the pool; the flag check keeps a second call from releasing the same
	/// sprite twice.
	/// </summary>
	public void ReleaseTitle() {
		if(titleCreated) {
			SpritePoolMenu.instance.pools.Release(spTitle);
			titleCreated = false;
		}
	}

	/// <summary>
	/// Set as the title's once-animation callback; chooses one of three loops with roughly equal
	/// chance. Random.value lies between 0 and 1 inclusive, so the last test always catches what
	/// the first two miss.
	/// </summary>
	private void AnimOnceTitle(AnimationRange animRange) {
		float rd = UnityEngine.Random.value;
		if(rd <= 0.33f) {
			spTitle.SetAnimation("loop01", Sprite.WrapMode.Once);
		}
		else if(rd <= 0.66f) {
			spTitle.SetAnimation("loop02", Sprite.WrapMode.Once);
		}
		else if(rd <= 1.0f) {
			spTitle.SetAnimation("loop03", Sprite.WrapMode.Once);
		}
	}

	private bool titleCreated;
	private Sprite spTitle;
	private Sprite spSplash;
	private SpriteTemplate splashTemplate;
	private AnimationRange splashAnim;

	private int resourceIndex;

	/// <summary>
	/// Takes the splash sprite from the pool, sets it fully opaque, loops its "anim" range and
	/// turns on the splash camera. Expects the menu sprite set to be loaded already.
	/// </summary>
	public void CreateBackground() {
		splashTemplate = SpriteManager.instance.GetTemplate("splash");
		splashAnim = splashTemplate.GetAnimationRangeFromLabel("anim");

		spSplash = SpritePoolMenu.instance.pools.Get(SpritePoolMenu.instance.pools.id_Splash);
		spSplash.Begin();
		spSplash.position.x = -384;
		spSplash.position.y = menuDelta.y + 512;
		spSplash.position.z = 200;

		Color newColor = spSplash.color;
		newColor.a = 1;
		spSplash.color = newColor;

		spSplash.SetAnimation(splashAnim, Sprite.WrapMode.Loop);

		cameraSplash.gameObject.SetActive(true);
	}

	private bool createBack;
	/// <summary>
	/// Loads the sprite set now and leaves the background build to Update on the next frame.
	/// </summary>
	public void CreateBackgroundDelay() {
		SpriteManager.GetInstance();
		SpriteManager.instance.Start("SpritesMenu");
		createBack = true;	
	}

	private bool createBackFadeIn;
	private float createBackCounter;
	/// <summary>
	/// Builds the background at once but fully transparent; Update raises its alpha over 0.4
	/// seconds and then shows the score screen.
	/// </summary>
	public void CreateBackgroundDelay_FadeIn() {
		SpriteManager.GetInstance();
		SpriteManager.instance.Start("SpritesMenu");
		createBackFadeIn = true;
		createBackCounter = 0;
		CreateBackground();
		Color newColor = spSplash.color;
		newColor.a = 0;
		spSplash.color = newColor;
	}

	/// <summary>
	/// Undoes CreateBackground; called when the loading screen has covered the menu.
	/// </summary>
	public void ReleaseBackground() {
		cameraSplash.gameObject.SetActive(false);
		SpritePoolMenu.instance.pools.Release(spSplash);
	}

	/// <summary>
	/// Leaves the story for the main menu, brings back the title and arms the daily bonus check
	/// that Update runs one second later.
	/// </summary>
	public void OnMenuStart() {
		contextMenu.nextState = contextMenu.stateMain;
		CreateTitle();
		checkDailyBonus = true;
	}

	public void OnMenuSkip() {
		contextMenu.nextState = contextMenu.stateMain;
		AudioListenerController.instance.PlaySound (GameSounds.button_released);
		CreateTitle();
		checkDailyBonus = true;
	}

	/// <summary>
	/// While set, Escape handling is off and Update counts toward the daily bonus check.
	/// </summary>
	private bool checkDailyBonus;
	private float dailyBonusPopupTimer;
	/// <summary>
	/// Returns true only when it queued the daily bonus popup. The first run saves the current time
	/// in ticks and a day counter of 0 without a popup. Later, once at least a whole day has
	/// passed, the time is saved again and the counter advances through 1 to 4 and wraps: a saved 4
	/// becomes 5 and is reset to 1.
	/// </summary>
	private bool CheckDailyBonus() {
		string currDateString = Saver.instance.Get("date");
		DateTime currDate = DateTime.Now;
		if(string.IsNullOrEmpty(currDateString)) {
			currDateString = currDate.Ticks.ToString();
			Saver.instance.Put("date", currDateString);

			Saver.instance.Put("dailyBonusDayCounter", "0");
		}
		else {
			long ticksDate = long.Parse(currDateString);
			DateTime oldDate = new DateTime(ticksDate);

			Debug.Log("diff days: " +(currDate-oldDate).TotalDays);
			if((currDate-oldDate).TotalDays >= 1.0) {
				currDateString = currDate.Ticks.ToString();
				Saver.instance.Put("date", currDateString);

				string strCounter = Saver.instance.Get("dailyBonusDayCounter");
				// With a date but no counter saved, the counter is started at 0 and no bonus is
				// given this time.
				if(string.IsNullOrEmpty(strCounter)) {
					Saver.instance.Put("dailyBonusDayCounter", "0");
					return false;
				}

				int counter = int.Parse(strCounter);
				counter ++;
				if(counter > 4) {
					counter = 1;
				}
				Saver.instance.Put("dailyBonusDayCounter", counter.ToString());

				PopupDailyBonus popup = (PopupDailyBonus)wManager.GetWindowByName("PopupDailyBonus");
				popup.SetDay(counter);

				PopupManager.instance.Add(popup);

				Metrics.DailyBonus(counter);

				GameUserSettings.Instance.dailyBonusCount = counter;

				return true;
			}
		}
		return false;
	}

	void Update()
	{
		// Escape on the main menu opens the exit popup; exitActive keeps it from opening again
		// until OK or Cancel clears it.
		if(!exitActive && !checkDailyBonus) {
			if(contextMenu.nextState == contextMenu.stateMain) {
				if(Input.GetKeyDown(KeyCode.Escape)) {
					exitActive = true;
					PopupManager.instance.OnClosed();
					popupExit = (PopupExit)wManager.GetWindowByName("PopupExit");
					popupExit.SetFade(Window.Fade.In);
				}
			}
		}

		if(!checkDailyBonus) {
			if(contextMenu.nextState == contextMenu.stateShop) {
				if(Input.GetKeyDown(KeyCode.Escape)) {
					PopupManager.instance.OnClosed();
					OnShopBack();
				}
			}
		}

		if(!checkDailyBonus) {
			if(contextMenu.nextState == contextMenu.statePlay) {
				if(Input.GetKeyDown(KeyCode.Escape)) {
					PopupManager.instance.OnClosed();
					OnPlayBack();
				}
			}
		}
		
		// The options screen goes back through OnScoreBack, so it returns to the main menu the
		// same way the high score screen does.
		if(!checkDailyBonus) {
			if(contextMenu.nextState == contextMenu.stateOptions) {
				if(Input.GetKeyDown(KeyCode.Escape)) {
					PopupManager.instance.OnClosed();
					OnScoreBack();
				}
			}
		}

		if(!checkDailyBonus) {
			if(contextMenu.nextState == contextMenu.stateHighScore) {
				if(Input.GetKeyDown(KeyCode.Escape)) {
					PopupManager.instance.OnClosed();
					OnScoreBack();
				}
			}
		}

		if(!checkDailyBonus) {
			if(contextMenu.nextState == contextMenu.stateGoals) {
				if(Input.GetKeyDown(KeyCode.Escape)) {
					PopupManager.instance.OnClosed();
					OnGoalsBack();
				}
			}
		}
		
		// The timer is not reset, so only the first check after start waits a full second; when no
		// bonus popup is shown, the rate prompt is checked instead.
		if(checkDailyBonus) {
			dailyBonusPopupTimer += Time.deltaTime;
			if(dailyBonusPopupTimer > 1.0f) {
				checkDailyBonus = false;
				if(!CheckDailyBonus()) {
					CheckRateApp();
				}
			}
		}

		if(createBackFadeIn) {
			// Dividing by 0.4 fills the alpha in 0.4 seconds; at 60 frames per second each frame
			// adds about 0.042, so about 24 frames.
			createBackCounter += Time.deltaTime/0.4f;
			if(createBackCounter >= 1.0f) {
				createBackCounter = 1.0f;
				createBackFadeIn = false;
				SetScoreScreen();
			}

			Color newColor = spSplash.color;
			newColor.a = createBackCounter;
			spSplash.color = newColor;
		}
		
		// Deferred builds run here, a frame after the sprite set was loaded by
		// CreateBackgroundDelay or CreateTitle.
		if(createBack) {
			createBack = false;
			CreateBackground();
		}
		
		if(createTitle) {
			createTitle = false;
			CreateTitleEffective();
		}

		if(Input.GetKeyDown(KeyCode.D)) {	//to clear player preferences
			OnResetSaves();
		}



		// Writes 100000 stars only to the save store; the in-memory economy is not changed here.
		if(Input.GetKeyDown(KeyCode.F)) {
			Saver.GetInstance();
			Saver.instance.Put("stars", "100000");
			Saver.instance.Save();
			Debug.Log("Money");
		}

		contextMenu.Update();

		// Records the shop carousel position each frame for the current tab so CarouselShopSetting
		// can restore it when the tab is shown again.
		lastIndices[tabIndex] = carouselShop.index;

		// Shop item description
		if(items != null) {
			if(selectedShopItem != null) {
				// The description shown depends on the item's current level, one entry per level.
				itemDescription.text = Localizator.instance.Apply(selectedShopItem.idDescriptions[selectedShopItem.level]);
			}
		}

		stars.text = string.Empty + economy.Get(resourceIndex).current;
	}

	private void OnMainPlay() {
		contextMenu.nextState = contextMenu.statePlay;
		ReleaseTitle();
		AudioListenerController.instance.PlaySound (GameSounds.button_released);
	}

	private void OnMainOptions() {
		contextMenu.nextState = contextMenu.stateOptions;
		ReleaseTitle();
		AudioListenerController.instance.PlaySound (GameSounds.button_released);
	}

	/// <summary>
	/// Clears the finished game scene before opening the shop from the score screen.
	/// </summary>
	private void OnMainShopFromFinalScore() {
		GameScene.instance.Reset();
		OnMainShop();
	}

	/// <summary>
	/// Decides from the first item's tags alone; an empty list is never a dragon list.
	/// </summary>
	private bool IsDragonsList(List<Item> items) {
		if(items.Count == 0) {
			return false;
		}
		foreach(string tag in items[0].tags) {
			if(tag == "dragon") {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same test as IsDragonsList, for the "level" tag.
	/// </summary>
	private bool IsLevelList(List<Item> items) {
		if(items.Count == 0) {
			return false;
		}
		foreach(string tag in items[0].tags) {
			if(tag == "level") {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The list last passed to CarouselShopSetting, so reopening the shop shows the tab used
	/// before; it starts as the dragon list.
	/// </summary>
	private List<Item> lastItems;
	private void OnMainShop() {
		if(lastItems == null) {
			lastItems = dragonItems;
		}

		items = lastItems;
		// Items are refreshed from progress before sorting, since sorting reads their level.
		Catalog.instance.FillAcordingToProgress();
		if(IsDragonsList(lastItems) || IsLevelList(lastItems)) {
			CarouselShopSetting(CalcSortedOwned(lastItems), tabIndex);
		}
		else {
			CarouselShopSetting(lastItems, tabIndex);
		}

		contextMenu.nextState = contextMenu.stateShop;
		ReleaseTitle();
		AudioListenerController.instance.PlaySound (GameSounds.shop_item_selected);
		DeactivateGotStars();

		TapjoyController.instance.showIcon = false;
		TapjoyController.instance.Check();
	}

	/// <summary>
	/// Plays only when both selected items are usable: tagged "preowned" or bought to level above
	/// 0. Otherwise a popup offers the shop, given the handler name and this object as target.
	/// </summary>
	private void OnSelectorPlay() {

		GameDependencies.NullReferences();

		Item d = dragonItems[carouselSelectorDragon.index];
		Item l = levelItems[carouselSelectorLevel.index];

		if(!d.HasTags(new string[] {"preowned"}) && d.level <= 0) {
			// Remembered so the shop handler can open the carousel on the item that blocked play.
			notNadElement = d.id;
			PopupSimpleButton popup = (PopupSimpleButton)wManager.GetWindowByName("PopupSimpleButton");
			popup.Fill(Localizator.instance.Apply("popupNeedToBuyDragon"), Localizator.instance.Apply("SHOP"), "GoToShopDragonsTab", this.gameObject);		//The dragon you selected isn't unlocked yet
			PopupManager.instance.Add(popup);
		}
		else if(!l.HasTags(new string[] {"preowned"}) && l.level <= 0) {
			notNadElement = l.id;
			PopupSimpleButton popup = (PopupSimpleButton)wManager.GetWindowByName("PopupSimpleButton");
			popup.Fill(Localizator.instance.Apply("popupNeedToBuyMap"), Localizator.instance.Apply("SHOP"), "GoToShopLevelsTab", this.gameObject);		//The map you selected isn't unlocked yet
			PopupManager.instance.Add(popup);
		}
		else {
			GameScene.instance.selectedDragonId = d.id;
			GameScene.instance.selectedLevelId = l.id;

			Saver saver = Saver.GetInstance();
			// Saved so Start can restore these selections; they are written to disk by a later
			// Save call.
			saver.Put("indexDragon", carouselSelectorDragon.index.ToString());
			saver.Put("indexLevel", carouselSelectorLevel.index.ToString());

			contextMenu.nextState = contextMenu.stateLoading;
			Score.instance.timeStart = Time.time;

			AudioListenerController.instance.PlaySound (GameSounds.button_released);

			Metrics.PlaySessionStart(d.id, l.id);

			GoalsController.instance.ResetCurrent();

			Goal goalTmp = GoalsController.instance.GetCurrent();
			if(goalTmp != null) {
				loadingScreen.IconUp();
				loadingScreen.SetGoal(goalTmp, Localizator.instance.Apply("currentGoal"), Localizator.instance.Apply(goalTmp.id));
			}
			else {
				loadingScreen.IconDown();
				loadingScreen.DeactiveGoal();
			}
			
			// The handler removes itself when called, so repeated plays don't stack subscriptions.
			loadingScreen.OnFadeIn += LoadingScreenFadeIn;
			loadingScreen.FadeIn();
		}
	}

	/// <summary>
	/// Runs once the loading screen fully covers the menu: the menu is hidden and the map load
	/// starts, finishing in OnLoadComplete.
	/// </summary>
	private void LoadingScreenFadeIn() {
		loadingScreen.OnFadeIn -= LoadingScreenFadeIn;

		ReleaseBackground();
		DeactivateMenu();

		AudioListenerController.instance.StopMusic();

		GameScene.instance.OnLoadComplete += OnLoadComplete;
		GameScene.instance.LoadMap(1);
	}

	/// <summary>
	/// Switches to the game state and fades the loading screen out; GameFadeOut then lets the
	/// dragon start.
	/// </summary>
	private void OnLoadComplete() {
		GameScene.instance.OnLoadComplete -= OnLoadComplete;
		contextMenu.nextState = contextMenu.stateGame;

		loadingScreen.OnFadeOut += GameFadeOut;
		loadingScreen.FadeOut();
	}

	private void GameFadeOut() {
		loadingScreen.OnFadeOut -= GameFadeOut;

		if(GameDependencies.dragon != null) {
			GameDependencies.dragon.StopWait();
		}
	}

	/// <summary>
	/// Linear search by id; returns -1 when no item matches.
	/// </summary>
	private int GetIndexById(List<Item> items, string id) {
		for(int i = 0; i < items.Count; i++) {
			if(items[i].id == id) {
				return i;
			}

		}
		return -1;
	}

	/// <summary>
	/// Opens the dragon tab on the item that blocked play. The index is found in the same sorted
	/// list the carousel gets, so position and item match.
	/// </summary>
	private void GoToShopDragonsTab() {

		items = dragonItems;
		Catalog.instance.FillAcordingToProgress();
		int idx = GetIndexById(CalcSortedOwned(items), notNadElement);

		if(idx >= 0) {
			tabIndex = 0;
			lastIndices[tabIndex] = idx;
		}
		
		CarouselShopSetting(CalcSortedOwned(items), 0);

		contextMenu.nextState = contextMenu.stateShop;
		ReleaseTitle();
		
		PopupManager.instance.OnClosed();
	}

	/// <summary>
	/// Same as GoToShopDragonsTab for the level tab, index 1.
	/// </summary>
	private void GoToShopLevelsTab() {

		items = levelItems;
		Catalog.instance.FillAcordingToProgress();
		int idx = GetIndexById(CalcSortedOwned(items), notNadElement);

		if(idx >= 0) {
			tabIndex = 1;
			lastIndices[tabIndex] = idx;
		}

		CarouselShopSetting(CalcSortedOwned(items), 1);
		
		contextMenu.nextState = contextMenu.stateShop;
		ReleaseTitle();
		
		PopupManager.instance.OnClosed();
	}

	/// <summary>
	/// Hides the whole menu by turning off this object's parent.
	/// </summary>
	public void DeactivateMenu() {
		transform.parent.gameObject.SetActive(false);
	}

	private void OnPlayBack() {
		contextMenu.nextState = contextMenu.stateMain;
		CreateTitle();
		AudioListenerController.instance.PlaySound (GameSounds.button_released);

		TapjoyController.instance.showIcon = true;
		TapjoyController.instance.Check();
	}

	/// <summary>
	/// Leaving the shop also removes the sale icons that CarouselShopSetting and purchases added.
	/// </summary>
	private void OnShopBack() {
		contextMenu.nextState = contextMenu.stateMain;
		SellManager.instance.DeleteTabIcons();
		SellManager.instance.DeleteCarouselIcons();
		CreateTitle();
		AudioListenerController.instance.PlaySound (GameSounds.button_released);

		TapjoyController.instance.showIcon = true;
		TapjoyController.instance.Check();
	}

	/// <summary>
	/// Covers the game with the loading screen before the menu is rebuilt in
	/// LoadingScreenFadeInFromGameToMenu.
	/// </summary>
	public void OnExitFromGameToMenu() {

		loadingScreen.IconDown();
		loadingScreen.DeactiveGoal();

		loadingScreen.OnFadeIn += LoadingScreenFadeInFromGameToMenu;
		loadingScreen.FadeIn();	
	}

	/// <summary>
	/// Re-enables the menu, jumps straight to the main state and resets pools and the scene.
	/// titleCreated is cleared before CreateTitle so a new title is always built.
	/// </summary>
	private void LoadingScreenFadeInFromGameToMenu() {
		loadingScreen.OnFadeIn -= LoadingScreenFadeInFromGameToMenu;
		
		GameScene.instance.DisableScene();
		transform.parent.gameObject.SetActive(true);

		wManager.Reset();
		contextMenu.SetState(contextMenu.stateMain);
		contextMenu.nextState = contextMenu.stateMain;
		TouchManager.instance.SetCamera(sourceCamera);
		SwitcherPool.instance.ReleaseAll();

		GameScene.instance.Reset();
		
		titleCreated = false;
		CreateBackgroundDelay();
		CreateTitle();

		DeactivateGotStars();

		TapjoyController.instance.showIcon = true;
		TapjoyController.instance.Check();

		AudioListenerController.instance.PlayMusic(GameSounds.menu);

		loadingScreen.FadeOut();

		fbLikeButton.Check();
	}

	public void CreateBackgroundFromGame__TEST() {
		
		instace.CreateBackgroundDelay();
		transform.parent.gameObject.SetActive(true);
		
		wManager.Reset();
	}

	/// <summary>
	/// Rebuilds the menu with the background fading in; when the fade ends Update calls
	/// SetScoreScreen.
	/// </summary>
	public void CreateBackgroundFromGame() {

		instace.CreateBackgroundDelay_FadeIn();
		transform.parent.gameObject.SetActive(true);
		
		wManager.Reset();

		fbLikeButton.Check();
	}

	/// <summary>
	/// Clears the game scene and switches to the score state at once rather than through nextState.
	/// </summary>
	public void SetScoreScreen() {
		DeactivateGotStars();

		GameScene.instance.DisableScene();
		SwitcherPool.instance.ReleaseAll();
		
		finalScore.ResetScoreLabels();
		finalScoreReal.ResetLabels();

		contextMenu.SetState(contextMenu.stateScore);
		contextMenu.nextState = contextMenu.stateScore;
		TouchManager.instance.SetCamera(sourceCamera);

		AudioListenerController.instance.PlayMusic(GameSounds.menu);
	}

	public void OnPlayAgain() {

		GameScene.instance.Reset();
		ReleaseTitle();
		
		OnSelectorPlay();
	}

	/// <summary>
	/// Shows the high score screen after a game, with the play-again button; OnMainRanking shows it
	/// from the menu without that button.
	/// </summary>
	public void SetHighscoreScore() {
		GameScene.instance.Reset();
		
		highScoreScreen.SetScore(false);
		
		playAgainHighscoreButton.SetActive(true);

		contextMenu.nextState = contextMenu.stateHighScore;
		ReleaseTitle();
	}

	public void OnMainRanking() {
		highScoreScreen.SetScore(true);
		
		playAgainHighscoreButton.SetActive(false);

		contextMenu.nextState = contextMenu.stateHighScore;
		ReleaseTitle();
		AudioListenerController.instance.PlaySound (GameSounds.button_released);
	}

	public void OnScoreRestart() {
		OnSelectorPlay();
	}

	/// <summary>
	/// Ignored while the high score screen is still adding an entry.
	/// </summary>
	public void OnScoreBack() {
		if(highScoreScreen.IsAdding()) {
			return;
		}

		contextMenu.nextState = contextMenu.stateMain;
		CreateTitle();
		AudioListenerController.instance.PlaySound (GameSounds.button_released);

		TapjoyController.instance.showIcon = true;
		TapjoyController.instance.Check();
	}

	/// <summary>
	/// Orders items for the shop: first those not preowned and below max level, then preowned or
	/// maxed ones only when their max level is 1. A maxed item with levelMax 3 is left out, while a
	/// preowned single-level item goes last.
	/// </summary>
	private List<Item> CalcSortedOwned(List<Item> list) {
		List<Item> owned = new List<Item>();
		foreach(Item item in list) {
			if(!item.HasTags(new string[] { "preowned" }) && item.level != item.levelMax) {
				owned.Add(item);
			}
		}
		foreach(Item item in list) {
			if(item.HasTags(new string[] { "preowned" }) || item.level == item.levelMax) {
				if(item.levelMax == 1) {
					owned.Add(item);
				}
			}
		}
		return owned;
	}

	/// <summary>
	/// The dragon and level tabs use the sorted list; the other tabs show their lists as they are.
	/// </summary>
	public void OnTabDragons() {
		tabIndex = 0;
		items = dragonItems;
		CarouselShopSetting(CalcSortedOwned(items), tabIndex);
		AudioListenerController.instance.PlaySound (GameSounds.button_pressed);
	}

	public void OnTabLevels() {
		tabIndex = 1;
		items = levelItems;
		CarouselShopSetting(CalcSortedOwned(items), tabIndex);
		AudioListenerController.instance.PlaySound (GameSounds.button_pressed);
	}

	public void OnTabConsumables() {
		tabIndex = 2;
		items = consumableItems;
		CarouselShopSetting(items, tabIndex);
		AudioListenerController.instance.PlaySound (GameSounds.button_pressed);
	}

	public void OnTabUpgrades() {
		tabIndex = 3;
		items = upgradeItems;
		CarouselShopSetting(items, tabIndex);
		AudioListenerController.instance.PlaySound (GameSounds.button_pressed);
	}

	public void OnTabStars() {
		tabIndex = 4;
		items = starsItems;
		CarouselShopSetting(items, tabIndex);
		AudioListenerController.instance.PlaySound (GameSounds.button_pressed);
	}

	/// <summary>
	/// The colorIndex only chooses the highlighted tab; the start position comes from lastIndices
	/// for the current tabIndex. Back and icon elements are filled by index, so the carousel must
	/// hold at least items.Count elements after SetAmount.
	/// </summary>
	public void CarouselShopSetting(List<Item> items, int colorIndex) {

		lastItems = items;

		for(int i = 0; i < tabSprites.Length; i++) {
			if(i == colorIndex) {
				shop.ChangeBaseColor(tabSprites[i], Color.white);
				tabSprites[i].color = Color.white;
			}
			else {
				shop.ChangeBaseColor(tabSprites[i], darkGray);
				tabSprites[i].color = darkGray;
			}
		}

		carouselShop.SetAmount(items.Count);
		CarouselContainer cs_back = carouselShop.GetContainerById("back");
		CarouselContainer cs_icons = carouselShop.GetContainerById("icon");
		for(int i = 0; i < items.Count; i++) {
			cs_back.elements[i].Fill(items[i]);
			cs_icons.elements[i].Fill(items[i]);
			cs_icons.ids[i] = items[i].id;
		}
		
		carouselShop.StartAtPosition(lastIndices[tabIndex]);

		shopWindow.GetWidgets(true);

		SellManager.instance.UpdateCarouselIcons(items);
	}

	Item selectedShopItem;
	/// <summary>
	/// Null selections are ignored, so the last item chosen stays selected.
	/// </summary>
	public void OnShopItemSelected(Item item) {
		if(item == null) {
			return;
		}
		selectedShopItem = item;
	}

	/// <summary>
	/// Acts on the item CanBuy reports. A successful buy updates goals, the item, progress and its
	/// two carousel elements, then saves the star balance; a hard-cash item goes to the store and
	/// finishes in the purchase callbacks.
	/// </summary>
	public void OnBuyItem() {
		Item.BuyError error = selectedShopItem.CanBuy();
		if(error == Item.BuyError.Ok) {
			Metrics.ItemBuy(selectedShopItem.id);

			GoalsController.instance.gm.UpdateGoals(GoalsController.itemBuy+selectedShopItem.id, string.Empty, 1, false);

			selectedShopItem.Buy();
			Progress.GetInstance();
			Progress.instance.Add(selectedShopItem.id, Progress.AddType.Add);
			Progress.instance.Save();

			CarouselContainer cs_back = carouselShop.GetContainerById("back");
			CarouselContainer cs_icons = carouselShop.GetContainerById("icon");
			// Only the elements showing the bought item are refilled, found by id.
			cs_back.elements.Find(obj => obj.Item.id == selectedShopItem.id).Fill(selectedShopItem);
			cs_icons.elements.Find(obj => obj.Item.id == selectedShopItem.id).Fill(selectedShopItem);
			
			RefreshPlayCarousels();
			SellManager.instance.DeleteTabIcons();
			SellManager.instance.UpdateTabIcons();
			SellManager.instance.UpdateCarouselIcons(items);

			//Saves and Hard button update
			int index = Economy.instance.GetIndexByName("stars");
			if(index >= 0) {
				Saver.GetInstance();
				// The balance is truncated to an int before saving.
				Saver.instance.Put("stars", ((int) Economy.instance.Get(index).current).ToString());
				Saver.instance.Save();
			}

			AudioListenerController.instance.PlaySound (GameSounds.purchase);
		}
		else if(error == Item.BuyError.HardCash) {
			if(Purchase.controller.PurchaseSupported()){
				Purchase.controller.PurchaseProduct(selectedShopItem.productId);
			}
			else {
				PopupSimple popup = (PopupSimple)wManager.GetWindowByName("PopupSimple");
				popup.Fill(Localizator.instance.Apply("purchaseUnavailable"));
				PopupManager.instance.Add(popup);
				AudioListenerController.instance.PlaySound (GameSounds.button_released);
			}
		}
		else if(error == Item.BuyError.NoResourceAmount) {
			PopupSimple popup = (PopupSimple)wManager.GetWindowByName("PopupSimple");
			popup.Fill(Localizator.instance.Apply("popupNeedMoreStars"));
			PopupManager.instance.Add(popup);
			AudioListenerController.instance.PlaySound (GameSounds.button_released);
		}
		else if(error == Item.BuyError.AlreadyBought) {
			PopupSimple popup = (PopupSimple)wManager.GetWindowByName("PopupSimple");
			popup.Fill(Localizator.instance.Apply("popupAlreadyOwn"));
			PopupManager.instance.Add(popup);
			AudioListenerController.instance.PlaySound (GameSounds.button_released);
		}
		else {
			Debug.LogError("This isn't supposed to happen " + error);
		}
	}

	private void OnFinalScoreSpeedUp() {
		finalScore.Tap();
	}

	/// <summary>
	/// Resets goals, saves, high scores and progress and sets stars back to 100 both in the save
	/// store and in the economy, then refills the open shop list and the selectors.
	/// </summary>
	public void OnResetSaves(){
		GoalsController.instance.Reset();
		goalsCarouselController.Reset();

		Saver.GetInstance();
		Saver.instance.Reset();
		Saver.instance.Put("stars", "100");
		int index = Economy.instance.GetIndexByName("stars");
		if(index >= 0) {
			Economy.instance.Get(index).Set(100f);
		}
		Saver.instance.Save();

		HighScore.CreateInstance();
		HighScore.instance.Reset();
		HighScore.instance.Save();

		Progress.instance.Reset();
		Progress.instance.Save();
		Catalog.instance.FillAcordingToProgress();

		CarouselContainer cs_back = carouselShop.GetContainerById("back");
		CarouselContainer cs_icons = carouselShop.GetContainerById("icon");
		if(lastItems != null) {
			for(int i = 0; i < lastItems.Count; i++) {
				cs_back.elements[i].Fill(lastItems[i]);
				cs_icons.elements[i].Fill(lastItems[i]);
			}
		}

		RefreshPlayCarousels();
	}

	private void OnOpenPopupDebug() {
		PopupDebug popup = (PopupDebug)wManager.GetWindowByName("PopupDebug");
		PopupManager.instance.Add(popup);
	}

	/// <summary>
	/// Refills both selector carousels from the current item state; each carousel needs as many
	/// elements as its list has items.
	/// </summary>
	private void RefreshPlayCarousels() {

		CarouselContainer cs_back_dragon = carouselSelectorDragon.GetContainerById("back");
		CarouselContainer cs_icons_dragon = carouselSelectorDragon.GetContainerById("icon");
		
		for(int i = 0; i < dragonItems.Count; i++) {
			cs_back_dragon.elements[i].Fill(dragonItems[i]);
			cs_icons_dragon.elements[i].Fill(dragonItems[i]);
			cs_icons_dragon.ids[i] = dragonItems[i].id;
		}
		
		CarouselContainer cs_back_level = carouselSelectorLevel.GetContainerById("back");
		CarouselContainer cs_icons_level = carouselSelectorLevel.GetContainerById("icon");
		for(int i = 0; i < levelItems.Count; i++) {
			cs_back_level.elements[i].Fill(levelItems[i]);
			cs_icons_level.elements[i].Fill(levelItems[i]);
			cs_icons_level.ids[i] = levelItems[i].id;
		}
	}

	/// <summary>
	/// Rechecks goals before the goal carousel refreshes so it shows current state.
	/// </summary>
	private void OnGoals() {
		ReleaseTitle();
		contextMenu.nextState = contextMenu.stateGoals;
		GoalsController.instance.gm.Check();
		goalsCarouselController.UpdateElements();
		AudioListenerController.instance.PlaySound (GameSounds.button_released);
	}
	
	private void OnGoalsBack() {
		CreateTitle();
		contextMenu.nextState = contextMenu.stateMain;
		AudioListenerController.instance.PlaySound (GameSounds.button_released);

		TapjoyController.instance.showIcon = true;
		TapjoyController.instance.Check();
	}

	private void DebugEntries() {
		Debug.Log("********************************");
		foreach(Progress.Entry e in Progress.instance.entries) {
			Debug.Log(e.id + ": " + e.amount);
		}
	}

	/// <summary>
	/// Finds the star pack by the store product id, applies it and saves the new star balance.
	/// </summary>
	private void OnPurchaseSucceeded(string id){
			
		Item item = starsItems.Find(obj => obj.productId == id);

		Metrics.HardCashItemBuy(item.id);

		item.Buy();

		//Saves and Hard button update
		int index = Economy.instance.GetIndexByName("stars");
		if(index >= 0) {
			Saver.GetInstance();
			Saver.instance.Put("stars", ((int) Economy.instance.Get(index).current).ToString());
			Saver.instance.Save();
		}

		SellManager.instance.DeleteTabIcons();
		SellManager.instance.UpdateTabIcons();
		SellManager.instance.UpdateCarouselIcons(starsItems);
		
		PopupSimple popup = (PopupSimple)wManager.GetWindowByName("PopupSimple");
		popup.Fill(Localizator.instance.Apply("purchaseSuccedded"));
		PopupManager.instance.Add(popup);
		AudioListenerController.instance.PlaySound (GameSounds.hard_cash_item);
	}

	private void OnPurchaseCancelled(string id){
		PopupSimple popup = (PopupSimple)wManager.GetWindowByName("PopupSimple");
		popup.Fill(Localizator.instance.Apply("purchaseCancelled"));
		PopupManager.instance.Add(popup);
	}

	private void OnPurchaseFailed(string id){
		PopupSimple popup = (PopupSimple)wManager.GetWindowByName("PopupSimple");
		popup.Fill(Localizator.instance.Apply("purchaseFailed"));
		PopupManager.instance.Add(popup);
	}

	[HideInInspector]
	public bool fbPressed = false;
	private void OnMainFBLike() {
		fbPressed = true;

		Metrics.FBPressed();
		AudioListenerController.instance.PlaySound (GameSounds.button_released);
		Application.OpenURL("https://www.facebook.com/pages/ExampleStudio/000000000000000");
	}

	private void OnTabFreeOffers() {
		Metrics.OfferWallPressed();
		TapjoyPlugin.ShowOffers();
		AudioListenerController.instance.PlaySound (GameSounds.button_released);
	}

	/// <summary>
	/// Called only when no daily bonus popup was shown. The first call stores rating as enabled
	/// with a count of 1; afterwards each call adds one, and reaching 3 stores 0 and shows the rate
	/// popup. For example a saved 2 becomes 3, which shows the popup. Nothing counts once "rate"
	/// holds false.
	/// </summary>
	private void CheckRateApp() {
		Saver saver = Saver.instance;
		string rateString = saver.Get("rate");
		string counterString = saver.Get("rateSessionCount");

		if(string.IsNullOrEmpty(rateString) || string.IsNullOrEmpty(counterString)) {
			saver.Put("rate", true.ToString());
			saver.Put("rateSessionCount", "1");
		}
		else {
			bool rateBool = bool.Parse(rateString);
			if(rateBool) {
				int counter = int.Parse(counterString);
				counter ++;
				saver.Put("rateSessionCount", counter.ToString());
				if(counter >= 3) {
					counter = 0;
					saver.Put("rateSessionCount", "0");

					PopupRate popup = (PopupRate)wManager.GetWindowByName("PopupRate");
					PopupManager.instance.Add(popup);
				}
			}

		}
	}

	public void ActivateGotStars() {
		gotStars.SetActive(true);
	}

	public void DeactivateGotStars() {
		gotStars.SetActive(false);
	}

	/// <summary>
	/// Closes the exit popup and lets Escape open it again.
	/// </summary>
	void OnExitMainCANCEL(){
		exitActive = false;
		AudioListenerController.instance.PlaySound (GameSounds.button_released);
		popupExit.SetFade(Window.Fade.Out);
	}
	
	void OnExitMainOK(){
		Debug.Log("QUIT");
		AudioListenerController.instance.PlaySound (GameSounds.button_released);
		exitActive = false;
		Application.Quit();
	}

	/// <summary>
	/// Set by CreateTitle and consumed by Update, which builds the title one frame later.
	/// </summary>
	private bool createTitle = false;
	private PopupExit popupExit;
	private bool exitActive;
	
	private string notNadElement;
	
	private int tabIndex = 0;
	/// <summary>
	/// Allocated in Start with one slot per tab sprite; Update writes it every frame, so it must
	/// exist before the first Update.
	/// </summary>
	private int[] lastIndices;
}
