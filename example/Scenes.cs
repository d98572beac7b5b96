// The scenes of the game, as the example host and the tests build them in place of Unity's scene
// files: only the objects, fields and wiring that the scripts and the player use, with blank art.
// Each scene is built under inactive roots, its fields set, then the roots activated.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Static builders for each scene. Engine.Awaken skips any script whose object is not active in the
/// hierarchy, so scripts built under an inactive root do not wake until the root is activated, and
/// every field set before that is already in place.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Engine.Register appends to Engine's scene list, so without this guard a second call would
	/// add every name again.
	/// </summary>
	static bool registered;

	/// <summary>Registers every scene once, in build order.</summary>
	public static void Register()
	{
		if (registered)
			return;
		registered = true;
		// Registration order sets the build index: FirstScene is 0, HelpScene 1, AreaScene 2,
		// BikeSelection 3, and "level1" through "level30" take 4 through 33.
		Engine.Register("FirstScene", FirstScene);
		Engine.Register("HelpScene", HelpScene);
		Engine.Register("AreaScene", AreaScene);
		Engine.Register("BikeSelection", BikeSelectionScene);
		for (int level = 1; level <= 30; level++)
		{
			string name = "level" + level;
			// name is declared inside the loop body, so each lambda keeps its own string: the one
			// made when level is 3 calls Level("level3").
			Engine.Register(name, () => Level(name));
		}
	}

	static void FirstScene()
	{
		// The sound player's object stays inactive until its clips are set, then wakes together
		// with the canvas at the end.
		GameObject music = new GameObject("PlaySound");
		music.SetActive(false);
		PlaySound sounds = music.AddComponent<PlaySound>();
		// Clip lengths are in seconds; 60 gives a 60-second mono clip of 2,646,000 samples.
		sounds.bgMusic = Clip("music", 60);
		sounds.swipeSound = Clip("swipe", .3f);
		sounds.newRecord = Clip("newRecord", 1);
		sounds.starSound_1 = Clip("star1", .5f);
		sounds.starSound_2 = Clip("star2", .5f);
		sounds.starSound_3 = Clip("star3", .5f);
		sounds.winSound = Clip("win", 2);
		sounds.stunt_Flip_sound = Clip("stuntFlip", 1);
		sounds.alertSound = Clip("alert", .5f);
		sounds.buttonSound = Clip("click", .2f);
		sounds.scoreSound = Clip("score", .5f);

		// The canvas is named after the scene and sits at the screen's centre, so each Ui offset
		// counts from the centre: on a 1024 by 768 screen, (-440, -320) lands at (72, 64).
		GameObject canvas = Root("FirstScene");
		ButtonHandler handler = Handler(canvas);

		// The Menu object has no graphic or Button of its own, so Engine.Hit never picks it; it
		// only carries Effects and groups the three menu buttons.
		GameObject menu = Ui("Menu", canvas, 0, 0, 1024, 768);
		Effects effects = menu.AddComponent<Effects>();
		// Effects gets the Image components, not the GameObjects, of the menu buttons.
		effects.play = MenuButton("Play", menu, 0, 50, handler.LoadAreaScene).GetComponent<Image>();
		effects.help = MenuButton("Help", menu, 0, -70, handler.LoadHelpScene).GetComponent<Image>();
		effects.upgrade = MenuButton("Upgrade", menu, 0, -190, handler.loadUpgradeScene).GetComponent<Image>();

		GameObject panel = Ui("SoundPanel", canvas, 0, 0, 500, 300, typeof(Image));
		// No listener is passed here, because SoundSetting only exists once Button has added its
		// components; its listener is attached on the next lines.
		SoundSetting setting = Button("Sound", canvas, -440, -320, 100, 100, null, typeof(Image), typeof(AkButtonResponder), typeof(SoundSetting)).GetComponent<SoundSetting>();
		setting.GetComponent<AkButtonResponder>().zoomType = AkButtonListener.ZoomType.zoomIn;
		setting.GetComponent<Button>().onClick.AddListener(setting.settingSound);
		// SoundSetting gets the same three Image components that Effects holds.
		setting.play = effects.play;
		setting.help = effects.help;
		setting.upgrade = effects.upgrade;
		setting.soundsGroup = panel.transform;
		// onText is the Text child of the Toggle button, not the button itself.
		setting.onText = Label("SoundLabel", Button("Toggle", panel, 0, 40, 200, 80, setting.setSound, typeof(Image)), "ON");
		Button("Back", panel, 0, -80, 200, 80, setting.backToPlay, typeof(Image));

		// With no Button or EventTrigger on them, Engine.Hit passes over these three objects.
		Ui("MoreApps", canvas, -440, 320, 100, 100, typeof(RawImage), typeof(MoreApps_Invoke));
		Ui("RateUs", canvas, -320, 320, 100, 100, typeof(RawImage), typeof(RateUs_Invoke));
		Ui("Share", canvas, -200, 320, 100, 100, typeof(RawImage), typeof(Share_Invoke));

		GameObject removeAds = Button("RemoveAds", canvas, 440, -320, 120, 100, handler.onRemoveAds, typeof(RawImage), typeof(AkButtonResponder));
		removeAds.GetComponent<RawImage>().texture = Art("removeAds");
		removeAds.GetComponent<AkButtonResponder>().heldTexture = Art("removeAdsHeld");

		// Store builds its objects into this canvas, and the InAppHandler it returns supplies the
		// Restore listener.
		Button("Restore", canvas, 300, -320, 120, 100, Store(canvas).onRestorePurchses, typeof(RawImage));
		// The loading image covers the whole screen, but it has no Button, so Hit ignores it and
		// presses still reach the buttons under it.
		handler.loadingImage = Ui("Loading", canvas, 0, 0, 1024, 768, typeof(RawImage)).GetComponent<RawImage>();
		music.SetActive(true);
		canvas.SetActive(true);
	}

	static void HelpScene()
	{
		GameObject canvas = Root("HelpScene");
		ButtonHandler handler = Handler(canvas);
		Label("HelpLabel", Button("Back", canvas, -440, 320, 100, 100, handler.LoadFirstScene, typeof(Image)), "Back");
		handler.loadingImage = Ui("Loading", canvas, 0, 0, 1024, 768, typeof(RawImage)).GetComponent<RawImage>();
		canvas.SetActive(true);
	}

	/// <summary>The level picker: a strip of three 1024-wide pages of ten levels each.</summary>
	static void AreaScene()
	{
		// Prefabs is never activated, so the LevelNumber template inside it never wakes, is never
		// hit and is skipped by Engine's active-object walk.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		GameObject canvas = Root("AreaScene");
		ButtonHandler handler = Handler(canvas);
		// 3072 is three 1024-wide pages side by side, centred on the canvas.
		GameObject strip = Ui("Levels", canvas, 0, 0, 3072, 768);
		ScrollLevel scroll = strip.AddComponent<ScrollLevel>();
		scroll.stars = true;
		scroll.mobile = false;
		scroll.levelImgTexture = new[] { Blank("locked"), Blank("stars0"), Blank("stars1"), Blank("stars2"), Blank("stars3") };
		scroll.levelsImage = new Image[30];
		// Ten levels to a page: five columns 160 apart and two rows. For i = 13, the page is 1, so
		// x = 1024 - 320 + 3 * 160 = 1184, and 13 % 10 < 5 puts y at 80.
		for (int i = 0; i < 30; i++)
		{
			// level is declared inside the loop, so each button's lambda calls setLevel with its
			// own number: 1 through 30.
			int level = i + 1;
			scroll.levelsImage[i] = Button("Level" + level, strip, i / 10 * 1024 - 320 + i % 5 * 160, i % 10 < 5 ? 80 : -100, 120, 120, () => scroll.setLevel(level), typeof(Image)).GetComponent<Image>();
		}
		GameObject number = new GameObject("LevelNumber", typeof(RectTransform), typeof(Text));
		number.transform.SetParent(prefabs.transform);
		scroll.textLeveNum = number.transform;
		scroll.leftButton = Button("Left", canvas, -470, 0, 80, 120, scroll.leftButtonPressed, typeof(Image)).GetComponent<Image>();
		scroll.rightButton = Button("Right", canvas, 470, 0, 80, 120, scroll.rightButtonPressed, typeof(Image)).GetComponent<Image>();
		Label("BackLabel", Button("Back", canvas, -440, 320, 100, 100, handler.LoadFirstScene, typeof(Image)), "Back");
		GameObject alert = Ui("LevelLocked", canvas, 0, 0, 600, 300, typeof(RawImage));
		Label("LockedLabel", alert, "Level Locked");
		Label("CancelLabel", Button("Cancel", alert, 0, -100, 200, 80, scroll.canceLevelLockedAlert, typeof(Image)), "OK");
		scroll.alertLevelLocked = alert.GetComponent<RawImage>();
		// One RawImage serves as both ScrollLevel's and ButtonHandler's loading image.
		scroll.loadingImage = handler.loadingImage = Ui("Loading", canvas, 0, 0, 1024, 768, typeof(RawImage)).GetComponent<RawImage>();
		canvas.SetActive(true);
	}

	/// <summary>The bike picker: six models on a stand, arrows, the buy and select buttons and the coin alert.</summary>
	static void BikeSelectionScene()
	{
		// The six bike models sit under an inactive Stand until the picker is wired; they are
		// empty objects with no art.
		GameObject stand = new GameObject("Stand");
		stand.SetActive(false);
		GameObject canvas = Root("BikeSelection");
		// The handler is not kept here, but its object still joins the scene.
		Handler(canvas);
		BikeSelection picker = Ui("BikePicker", canvas, 0, 0, 0, 0).AddComponent<BikeSelection>();
		picker.bikeModels = new Transform[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject model = new GameObject("Bike" + (i + 1));
			model.transform.SetParent(stand.transform);
			picker.bikeModels[i] = model.transform;
		}
		picker.leftButton = Button("Left", canvas, -440, 0, 80, 120, picker.leftButtonClicked, typeof(RawImage)).GetComponent<RawImage>();
		picker.rightButton = Button("Right", canvas, 440, 0, 80, 120, picker.rightButtonClicked, typeof(RawImage)).GetComponent<RawImage>();
		// Select, BuyWithCoins and Buy share one spot and one listener; Hit keeps the last
		// listening match it visits, so if more than one is active, the one visited last takes the
		// click.
		picker.selectBike = Button("Select", canvas, 0, -300, 200, 80, picker.onSelectedBike, typeof(Image)).transform;
		Label("SelectLabel", picker.selectBike.gameObject, "Select");
		picker.buyBikeWithCoins = Button("BuyWithCoins", canvas, 0, -300, 200, 80, picker.onSelectedBike, typeof(Image)).transform;
		Label("PriceLabel", picker.buyBikeWithCoins.gameObject, "");
		picker.buyBike = Button("Buy", canvas, 0, -300, 200, 80, picker.onSelectedBike, typeof(Image)).transform;
		Label("BuyLabel", picker.buyBike.gameObject, "Buy");
		picker.txt_totalCoins = Label("TotalCoins", Ui("Coins", canvas, 300, 320, 200, 60, typeof(Image)), "");
		// The tilt toggle always passes true to ButtonClickTouchTilt.
		picker.touchTiltButton = Button("TouchTilt", canvas, 440, 320, 160, 60, () => picker.ButtonClickTouchTilt(true), typeof(Image)).transform;
		Label("ControlLabel", picker.touchTiltButton.gameObject, "");
		Label("BackLabel", Button("Back", canvas, -440, 320, 100, 100, picker.onBack, typeof(Image)), "Back");
		GameObject alert = Ui("CoinAlert", canvas, 0, 0, 600, 300, typeof(RawImage));
		GameObject texts = Ui("AlertTexts", alert, 0, 0, 600, 300);
		// The title sits 80 above the message, which stays at the alert's centre.
		Label("AlertTitle", texts, "").transform.localPosition = new Vector3(0, 80, 0);
		Label("AlertMessage", texts, "");
		Label("CloseLabel", Button("Close", alert, 0, -100, 200, 80, () => picker.DisableCoinAlert(false), typeof(Image)), "OK");
		picker.notEnoughCoinsAlert = alert.transform;
		// The picker keeps no reference to the store; per JCBridge, they exchange requests and
		// answers through its static fields.
		Store(canvas);
		picker.loading = Ui("Loading", canvas, 0, 0, 1024, 768, typeof(RawImage)).GetComponent<RawImage>();
		stand.SetActive(true);
		canvas.SetActive(true);
	}

	/// <summary>A level: the bike, the track, camera and sounds, and the HUD, help screen, menus, doors and loading screen.</summary>
	static void Level(string name)
	{
		// The six bike prefabs wait under an inactive Prefabs root, so none of their
		// BikeControllers wakes here.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		GameObject world = new GameObject("World");
		world.SetActive(false);
		GameManager game = world.AddComponent<GameManager>();
		// PlacedBike marks the spot, (10, 2), that GameManager gets as oldBike.
		game.oldBike = new GameObject("PlacedBike");
		game.oldBike.transform.SetParent(world.transform);
		game.oldBike.transform.position = new Vector3(10, 2, 0);
		game.Bike = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject bike = new GameObject("Bike" + (i + 1));
			bike.transform.SetParent(prefabs.transform);
			BikeController controller = bike.AddComponent<BikeController>();
			foreach (string part in new[] { "Body", "Ragdoll", "Rider" })
				new GameObject(part).transform.SetParent(bike.transform);
			// Child 1 is Ragdoll, since the parts were added as Body, Ragdoll, Rider. It starts
			// inactive, and BikeController turns it on when the bike meets Ground.
			controller.characterRagdoll = bike.transform.GetChild(1).gameObject;
			controller.characterRagdoll.SetActive(false);
			game.Bike[i] = bike;
		}
		// The tags match the cases in BikeController.OnTriggerEnter2D. The host's touch command
		// finds these objects by name, for example "touch Coin2".
		Track("Ground", "Ground", world, 150, 0);
		for (int i = 1; i <= 3; i++)
			Track("Coin" + i, "Coin", world, 10 + 20 * i, 3);
		Track("CheckPoint", "CheckPoint", world, 100, 2);
		Track("Finish", "Finish", world, 300, 2);
		// Program.Show looks this object up by the name "Camera" to print its roll.
		GameObject camera = new GameObject("Camera");
		camera.transform.SetParent(world.transform);
		camera.AddComponent<BikePos>();
		camera.AddComponent<CameraRotation>();
		GameObject sounds = new GameObject("Sounds");
		sounds.transform.SetParent(world.transform);
		SoundManger manager = sounds.AddComponent<SoundManger>();
		manager.engineSound = Source(sounds, "engine");
		// Only the engine sound is set to loop.
		manager.engineSound.loop = true;
		manager.crackSound = Source(sounds, "crack");
		manager.crowdSound = Source(sounds, "crowd");
		manager.hitSound = Source(sounds, "hit");
		manager.coinSound = Source(sounds, "coin");
		manager.starsSound = Source(sounds, "stars");
		manager.checkPointSound = Source(sounds, "checkPoint");
		manager.tireLandSound = Source(sounds, "tireLand");

		GameObject canvas = Root(name);
		GamePlayUIManager ui = canvas.AddComponent<GamePlayUIManager>();
		ButtonHandler handler = Handler(canvas);
		// Per-level tables indexed by level minus one: i = 0 gives 1000 points, 20 coins and 60
		// seconds; i = 29 gives 8250, 165 and 350.
		ui.MIN_SCORE_PER_LEVEL = new int[30];
		ui.COINS_PER_LEVEL = new int[30];
		ui.BEATTIME_PER_LEVEL = new float[30];
		for (int i = 0; i < 30; i++)
		{
			ui.MIN_SCORE_PER_LEVEL[i] = 1000 + 250 * i;
			ui.COINS_PER_LEVEL[i] = 20 + 5 * i;
			ui.BEATTIME_PER_LEVEL[i] = 60 + 10 * i;
		}

		GameObject hud = Ui("HUD", canvas, 0, 0, 1024, 768);
		ui.gameplayInterface = hud.transform;
		ui.scoreText = Label("Score", hud, "");
		ui.scoreText.transform.localPosition = new Vector3(-300, 340, 0);
		ui.levelText = Label("Level", hud, "");
		ui.levelText.transform.localPosition = new Vector3(0, 340, 0);
		ui.coinText = Label("Coins", hud, "");
		ui.coinText.transform.localPosition = new Vector3(300, 340, 0);
		Button("Pause", hud, 470, 340, 80, 80, handler.PauseTheGame, typeof(Image));
		// Brake and Accelerate take EventTriggers rather than Buttons, so they are on while the
		// pointer is held and off when it is released.
		Hold(Ui("Brake", hud, 280, -300, 140, 140, typeof(Image)), ui.setBrake);
		Hold(Ui("Accelerate", hud, 440, -300, 140, 140, typeof(Image)), ui.setAccelerate);
		// The two steering buttons are grouped under one full-screen transform, which is handed to
		// ui.buttons.
		GameObject steering = Ui("SteeringButtons", hud, 0, 0, 1024, 768);
		ui.buttons = steering.transform;
		Hold(Ui("Left", steering, -440, -300, 140, 140, typeof(Image)), ui.SetLeft);
		Hold(Ui("Right", steering, -280, -300, 140, 140, typeof(Image)), ui.SetRight);

		// Hit keeps the last listening object under the pointer, so while this full-screen button
		// is active and its Image enabled, it takes every press meant for the HUD built before it.
		ui.helpScreen = Button("HelpScreen", canvas, 0, 0, 1024, 768, ui.setDeactiveHelpScreen, typeof(Image)).GetComponent<Image>();
		ui.helpScreenTextures = new[] { Blank("helpTouch"), Blank("helpTilt") };
		Label("HelpScreenLabel", ui.helpScreen.gameObject, "How to ride: tap to start");
		ui.loadingBg = Ui("LoadingBg", canvas, 0, 0, 1024, 768, typeof(Image)).transform;
		// LoadingBg starts inactive; BlackBg stays active.
		ui.loadingBg.gameObject.SetActive(false);
		ui.blackBg = Ui("BlackBg", canvas, 0, 0, 1024, 768, typeof(Image)).transform;

		GameObject pause = Ui("PauseMenu", canvas, 0, 0, 500, 400, typeof(Image));
		ui.pauseMenu = pause.transform;
		ui.resumeText = Label("ResumeText", pause, "Paused");
		ui.resumeText.transform.localPosition = new Vector3(0, 150, 0);
		Label("ResumeLabel", Button("Resume", pause, 0, 60, 200, 80, handler.ResumeTheGame, typeof(Image)), "Resume");
		Label("RestartLabel", Button("Restart", pause, 0, -40, 200, 80, handler.RestartGameNormal, typeof(Image)), "Restart");
		Label("HomeLabel", Button("Home", pause, 0, -140, 200, 80, handler.LoadFirstScene, typeof(Image)), "Home");

		ui.gameWinMenu = WinMenu(canvas, handler).transform;
		GameObject lose = Ui("LoseMenu", canvas, 0, 0, 500, 400, typeof(Image));
		ui.gameLooseMenu = lose.transform;
		// The crash menu offers a restart from the last checkpoint as well as a full restart.
		Label("LoseLabel", lose, "Crashed !").transform.localPosition = new Vector3(0, 150, 0);
		Label("CheckpointLabel", Button("Checkpoint", lose, 0, 60, 200, 80, ui.restartFromCheckPoint, typeof(Image)), "Checkpoint");
		Label("RestartLabel", Button("Restart", lose, 0, -40, 200, 80, handler.RestartGameNormal, typeof(Image)), "Restart");
		Label("HomeLabel", Button("Home", lose, 0, -140, 200, 80, handler.LoadFirstScene, typeof(Image)), "Home");

		// The two frames each cover one 512-wide half of a 1024-wide screen.
		ui.leftFrame = Ui("LeftFrame", canvas, -256, 0, 512, 768, typeof(Image)).transform;
		ui.rightFrame = Ui("RightFrame", canvas, 256, 0, 512, 768, typeof(Image)).transform;
		GameObject flipPrefab = new GameObject("FlipTextPrefab", typeof(RectTransform));
		flipPrefab.transform.SetParent(prefabs.transform);
		// The label inside the flip template starts inactive.
		Label("FlipLabel", flipPrefab, "").gameObject.SetActive(false);
		// BikeController.Flip calls FlipText.instance, so every level needs this object.
		Ui("FlipText", canvas, 0, 0, 0, 0).AddComponent<FlipText>().flipTextPrefab = flipPrefab.transform;
		handler.loadingImage = Ui("Loading", canvas, 0, 0, 1024, 768, typeof(RawImage)).GetComponent<RawImage>();
		handler.nextLevelLoadingImage = Ui("NextLevelLoading", canvas, 0, 0, 1024, 768, typeof(RawImage)).GetComponent<RawImage>();

		GameObject loading = Ui("LoadingScreen", canvas, 0, 0, 1024, 768, typeof(Image));
		// The bar starts 0 wide inside its 500-wide background.
		GameObject bar = Ui("LoadingBar", Ui("LoadingBarBg", loading, 0, -200, 500, 30, typeof(Image)), 0, 0, 0, 30, typeof(Image));
		LoadingBar loadingBar = bar.AddComponent<LoadingBar>();
		loadingBar.loadingText = Label("LoadingText", loading, "");
		loadingBar.durationText = Label("LoadingPercent", loading, "");
		loadingBar.durationText.transform.localPosition = new Vector3(0, -250, 0);

		// The world wakes before the canvas that holds GamePlayUIManager.
		world.SetActive(true);
		canvas.SetActive(true);
	}

	/// <summary>The win menu with GameOver: targets, stars, records and the running totals.</summary>
	static GameObject WinMenu(GameObject canvas, ButtonHandler handler)
	{
		GameObject win = Ui("WinMenu", canvas, 0, 0, 800, 600, typeof(Image));
		GameOver over = win.AddComponent<GameOver>();
		over.headingLabel = Label("Heading", win, "");
		over.headingLabel.transform.localPosition = new Vector3(0, 260, 0);
		over.descriptionLabel = Label("Description", win, "");
		over.descriptionLabel.transform.localPosition = new Vector3(0, 220, 0);
		over.totalCoins = Label("TotalCoins", win, "");
		over.totalCoins.transform.localPosition = new Vector3(300, 260, 0);
		over.emptyStarsArray = new RawImage[3];
		over.filledStarsArray = new RawImage[3];
		// Each filled star shares its empty star's spot, at x = -120, 0 and 120, and is created
		// after it.
		for (int i = 0; i < 3; i++)
		{
			over.emptyStarsArray[i] = Ui("EmptyStar" + (i + 1), win, -120 + 120 * i, 140, 100, 100, typeof(RawImage)).GetComponent<RawImage>();
			over.filledStarsArray[i] = Ui("Star" + (i + 1), win, -120 + 120 * i, 140, 100, 100, typeof(RawImage)).GetComponent<RawImage>();
		}
		string[] targets = { "TargetScore", "TargetCoins", "TargetTime", "BestScore", "BestCoins", "BestTime" };
		Text[] texts = new Text[6];
		// Column i % 3 gives x = -250, 0 or 250; the first three texts are targets at y 40 and the
		// last three are bests at y -60. BestCoins (i = 4) lands at (0, -60).
		for (int i = 0; i < 6; i++)
		{
			texts[i] = Label(targets[i], win, "");
			texts[i].transform.localPosition = new Vector3(-250 + 250 * (i % 3), i < 3 ? 40 : -60, 0);
		}
		// The assignments follow the order of the names in targets, so both must change together.
		over.txt_StuntScore = texts[0];
		over.txt_CoinsCollected = texts[1];
		over.txt_BeatTime = texts[2];
		over.txt_BestStuntScore = texts[3];
		over.txt_BestCoinsCollected = texts[4];
		over.txt_BestBeatTime = texts[5];
		// Each record pop-up sits under its column at y -160.
		over.newRecordScore = Record("NewScoreRecord", win, -250);
		over.newRecordCoins = Record("NewCoinsRecord", win, 0);
		over.newRecordTime = Record("NewTimeRecord", win, 250);
		// The badge shares BestTime's spot at (250, -60).
		over.bestTimeBadge = Ui("BestTimeBadge", win, 250, -60, 60, 60, typeof(Image)).transform;
		over.tickSound = Clip("tick", .1f);
		over.hitSound = Clip("hit", .3f);
		over.buttonsArray = new[]
		{
			Button("Home", win, -200, -250, 160, 80, handler.LoadFirstScene, typeof(Image)).GetComponent<Image>(),
			Button("Restart", win, 0, -250, 160, 80, handler.RestartGameNormal, typeof(Image)).GetComponent<Image>(),
			Button("Next", win, 200, -250, 160, 80, handler.loadNextLevel, typeof(Image)).GetComponent<Image>()
		};
		// button.name is its GameObject's name, so Home gets a child named "HomeLabel" that reads
		// "Home".
		foreach (Image button in over.buttonsArray)
			Label(button.name + "Label", button.gameObject, button.name);
		return win;
	}

	/// <summary>A new-record pop-up: an image whose first child is its Text.</summary>
	static Image Record(string name, GameObject parent, float x)
	{
		GameObject record = Ui(name, parent, x, -160, 200, 80, typeof(Image));
		Label(name + "Label", record, "");
		return record.GetComponent<Image>();
	}

	/// <summary>Something on the track that the bike can meet: tagged, with a collider.</summary>
	static void Track(string name, string tag, GameObject world, float x, float y)
	{
		// Engine.Touch only accepts objects that carry a Collider2D.
		GameObject go = new GameObject(name, typeof(Collider2D));
		go.tag = tag;
		go.transform.SetParent(world.transform);
		go.transform.position = new Vector3(x, y, 0);
	}

	static AudioSource Source(GameObject parent, string clip)
	{
		// Each source gets its own child object, named for example "engineSound", holding a
		// one-second clip.
		GameObject go = new GameObject(clip + "Sound");
		go.transform.SetParent(parent.transform);
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = Clip(clip, 1);
		return source;
	}

	/// <summary>The store's side of a scene: InAppHandler with its alerts, and LocalPaymentManager.</summary>
	static InAppHandler Store(GameObject canvas)
	{
		GameObject store = Ui("Store", canvas, 0, 0, 0, 0);
		// LocalPaymentManager and InAppHandler share one 0-by-0 object with no graphic.
		store.AddComponent<LocalPaymentManager>();
		InAppHandler inApp = store.AddComponent<InAppHandler>();
		GameObject purchased = Ui("Purchased", canvas, 0, 0, 600, 300, typeof(RawImage));
		Label("PurchasedLabel", purchased, "Purchase Successful");
		Label("PurchasedOkLabel", Button("PurchasedOk", purchased, 0, -100, 200, 80, inApp.setDeactiveAllAlerts, typeof(Image)), "OK");
		inApp.alert_PurchasedSucessful = purchased.GetComponent<RawImage>();
		// The store's own full-screen loading image is separate from the scene's other loading
		// images.
		inApp.loading = Ui("StoreLoading", canvas, 0, 0, 1024, 768, typeof(RawImage)).GetComponent<RawImage>();
		return inApp;
	}

	/// <summary>A menu image that zooms out when held, with its caption.</summary>
	static GameObject MenuButton(string name, GameObject parent, float x, float y, UnityEngine.Events.UnityAction onClick)
	{
		// Menu buttons are 300 by 100 and carry an AkButtonResponder as well as their Image.
		GameObject go = Button(name, parent, x, y, 300, 100, onClick, typeof(Image), typeof(AkButtonResponder));
		Label(name + "Label", go, name);
		return go;
	}

	static ButtonHandler Handler(GameObject canvas)
	{
		// A 0-by-0 object with no graphic, so Hit never picks the handler itself.
		ButtonHandler handler = Ui("ButtonHandler", canvas, 0, 0, 0, 0).AddComponent<ButtonHandler>();
		// The handler's click sound is 0.4 seconds long, unlike the 0.2-second one on PlaySound.
		handler.buttonSound = Clip("click", .4f);
		return handler;
	}

	/// <summary>A screen-sized canvas, inactive until the scene is built.</summary>
	static GameObject Root(string name)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.SetActive(false);
		// Setting position to the screen's centre makes every child's local offset count from the
		// middle of the screen.
		go.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		((RectTransform)go.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
		return go;
	}

	/// <summary>A UI object at (x, y) from its parent's centre, w by h pixels.</summary>
	static GameObject Ui(string name, GameObject parent, float x, float y, float w, float h, params Type[] components)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent.transform);
		go.transform.localPosition = new Vector3(x, y, 0);
		((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
		// The components are added in the order given, after the RectTransform.
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	static GameObject Button(string name, GameObject parent, float x, float y, float w, float h, UnityEngine.Events.UnityAction onClick, params Type[] components)
	{
		GameObject go = Ui(name, parent, x, y, w, h, components);
		// The Button comes after the caller's components, so an Image passed in is already there;
		// Hit skips the object whenever that graphic is disabled.
		Button button = go.AddComponent<Button>();
		if (onClick != null)
			button.onClick.AddListener(onClick);
		return go;
	}

	static Text Label(string name, GameObject parent, string text)
	{
		// Labels are 200 by 40 and centred on their parent; callers move them with localPosition.
		Text label = Ui(name, parent, 0, 0, 200, 40).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>Pointer down calls set(true) and pointer up set(false), as an EventTrigger gives them.</summary>
	static void Hold(GameObject go, Action<bool> set)
	{
		EventTrigger trigger = go.AddComponent<EventTrigger>();
		foreach (EventTriggerType id in new[] { EventTriggerType.PointerDown, EventTriggerType.PointerUp })
		{
			EventTrigger.Entry entry = new EventTrigger.Entry { eventID = id };
			// down is declared per pass, so the PointerDown entry calls set(true) and the
			// PointerUp entry calls set(false).
			bool down = id == EventTriggerType.PointerDown;
			entry.callback.AddListener(e => set(down));
			trigger.triggers.Add(entry);
		}
	}

	static AudioClip Clip(string name, float seconds)
	{
		// Mono clips at 44100 samples a second, with the length truncated to whole samples: 0.5
		// seconds gives 22050.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	static Texture2D Art(string name)
	{
		// A 1 by 1 texture with only a name, standing in for art.
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		return texture;
	}

	static Sprite Blank(string name)
	{
		// A 1 by 1 sprite with its pivot at the centre.
		Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(.5f, .5f));
		sprite.name = name;
		return sprite;
	}
}
