/*
 * Plays level scenes to check how play starts, which bike replaces the placed one, steering by
 * buttons or tilt, the HUD and clock, pause and restart, flip scoring, the flip label, sound
 * gating and the door frames. A level entered with ScrollLevel.isComingFromAreaScene set shows a
 * loading bar first. Loaded directly, play starts at once, except level 1 before any crash, which
 * waits on its help screen. Flip checks pass degree amounts to Spin, and only full turns made
 * during play score.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTest : SceneTest
{
	[Fact]
	public void FromThePickerTheLoadingBarFillsThenPlayStartsHalfASecondAfter()
	{
		ScrollLevel.selectedLevel = 3;
		ScrollLevel.isComingFromAreaScene = true;
		Load("level3");
		Assert.Equal("Level 3", GamePlayUIManager.instance.levelText.text);
		Assert.False(Shown("HUD"));
		Assert.False(Shown("HelpScreen"));
		Engine.Run(1f);
		// The bar grows toward a width of 500: after 1 second it is part full, and by 2.3 seconds
		// it reads 100% while play has not started yet.
		float width = ((RectTransform)Obj("LoadingBar").transform).sizeDelta.x;
		Assert.True(width > 0 && width < 500);

		Engine.Run(1.3f);
		Assert.Equal("100%", Text("LoadingPercent"));
		Assert.Equal(500, ((RectTransform)Obj("LoadingBar").transform).sizeDelta.x);
		Assert.False(GamePlayUIManager.isGameStart);

		// Within the next .6, about half a second after the bar fills, the loading screen hides
		// and play starts.
		Engine.Run(.6f);
		Assert.False(Shown("LoadingScreen"));
		Assert.True(GamePlayUIManager.isGameStart);
		Assert.Equal("Level 3", Text("Level"));
	}

	[Fact]
	public void LevelOneFromThePickerShowsTheHelpScreenForTheControlsFirst()
	{
		PlayerPrefs.SetInt("Buttons", 1);
		ScrollLevel.selectedLevel = 1;
		ScrollLevel.isComingFromAreaScene = true;
		Load("level1");
		// Buttons = 1 is tilt mode, so the help image is helpTilt. With the default of 0 it is
		// helpTouch.
		Assert.Equal("helpTilt", Obj("HelpScreen").GetComponent<Image>().sprite.name);

		Engine.Run(3f);
		Assert.False(GamePlayUIManager.isGameStart);
		Assert.False(Shown("HUD"));

		// Even after 3 seconds, play waits until the help screen itself is clicked.
		Engine.Click("HelpScreen");
		Assert.False(Shown("HelpScreen"));
		Assert.True(Shown("HUD"));
		Assert.True(GamePlayUIManager.isGameStart);
	}

	[Fact]
	public void LoadedDirectlyTheLevelComesFromTheNameAndPlayStartsExceptLevelOneUncrashed()
	{
		Load("level12");
		Assert.Equal("Level 12", Text("Level"));
		Assert.True(GamePlayUIManager.isGameStart);
		Assert.False(Shown("LoadingScreen"));
		Assert.False(Shown("HelpScreen"));

		Load("level1");
		Assert.Equal("helpTouch", Obj("HelpScreen").GetComponent<Image>().sprite.name);
		Assert.False(GamePlayUIManager.isGameStart);

		// With BikeController.crashed set, a direct load of level 1 skips the help screen and
		// starts play.
		BikeController.crashed = true;
		Load("level1");
		Assert.False(Shown("HelpScreen"));
		Assert.True(GamePlayUIManager.isGameStart);
	}

	[Fact]
	public void ThePickedBikeTakesThePlacedBikesPlaceAndTheCameraFollowsIt()
	{
		// selectedItem 2 spawns Bike3(Clone), so model index n uses Bike(n+1). It is set at the
		// start point (10, 2, 0), and PlacedBike hides.
		BikeSelection.selectedItem = 2;
		Load("level2");
		Engine.Step();
		GameObject bike = Obj("Bike3(Clone)");
		Assert.False(Shown("PlacedBike"));
		Assert.Equal(new Vector3(10, 2, 0), bike.transform.position);
		Assert.Same(bike.GetComponent<BikeController>(), BikeController.instance);
		// The new bike's child 1 becomes the ragdoll and child 2 the transform BikePos follows.
		// The camera ends at the bike's position.
		Assert.Same(bike.transform.GetChild(1).gameObject, BikeController.instance.characterRagdoll);
		Assert.Same(bike.transform.GetChild(2), BikePos.instance.bike);
		Assert.Equal(new Vector3(10, 2, 0), Obj("Camera").transform.position);
	}

	[Fact]
	public void SteeringRampsWhileHeldAndReturnsThrottleAndBrakeFollowTheButtonsAndTheCameraRolls()
	{
		Load("level2");
		Obj("Camera").transform.rotation = Quaternion.Euler(20, 0, 0);
		Engine.Press("Right");
		// Steering ramps instead of jumping: one press gives .135, and after 1 second of holding
		// it reaches 1.
		Assert.Equal(.135f, BikeController.instance.inputXValue, 3);
		Assert.True(BikeController.instance.right);
		Engine.Run(1f);
		Assert.Equal(1f, BikeController.instance.inputXValue);
		Quaternion roll = Quaternion.Euler(20, 0, 10);
		// At full right steering the camera rolls 10 degrees on z and keeps its x tilt of 20. The
		// tilt test shows 5 degrees at .5, so the roll is 10 degrees per unit of input.
		Assert.Equal(roll.z, Obj("Camera").transform.rotation.z, 2);
		Assert.Equal(20f, Obj("Camera").transform.eulerAngles.x, 2);
		Engine.Release();
		Engine.Run(.3f);
		Assert.Equal(0f, BikeController.instance.inputXValue);

		Engine.Press("Left");
		Engine.Run(.3f);
		Assert.Equal(-1f, BikeController.instance.inputXValue);
		Engine.Release();

		Engine.Press("Accelerate");
		// Accelerate and Brake follow the press directly: set while held and cleared on release,
		// with no frame run in between.
		Assert.True(BikeController.instance.accelerate);
		Engine.Release();
		Assert.False(BikeController.instance.accelerate);
		Engine.Press("Brake");
		Assert.True(BikeController.instance.brake);
		Engine.Release();
		Assert.False(BikeController.instance.brake);
	}

	[Fact]
	public void TiltModeHidesTheSteeringButtonsAndTheDevicesTiltSteers()
	{
		Load("level2");
		Assert.True(Shown("SteeringButtons"));
		Input.acceleration = new Vector3(.5f, 0, 0);
		Engine.Run(.2f);
		// In touch mode device tilt is ignored. In tilt mode the steering buttons hide, Accelerate
		// stays, and an acceleration x of .5 becomes the steering value.
		Assert.Equal(0f, BikeController.instance.inputXValue);

		PlayerPrefs.SetInt("Buttons", 1);
		Load("level2");
		Assert.False(Shown("SteeringButtons"));
		Assert.True(Shown("Accelerate"));
		Engine.Run(1f);
		Assert.Equal(.5f, BikeController.instance.inputXValue);
		Assert.Equal(Quaternion.Euler(0, 0, 5).z, Obj("Camera").transform.rotation.z, 2);
	}

	[Fact]
	public void HudFollowsScoreAndCoinsAndTheClockRunsOnlyInPlay()
	{
		Load("level3");
		GamePlayUIManager.score = 1500;
		GamePlayUIManager.coinsCollected = 7;
		Engine.Run(1f);
		Assert.Equal("Stunt Score :1500", Text("Score"));
		Assert.Equal("7/30", Text("Coins"));
		Assert.Equal(1f, GamePlayUIManager.timeTaken, 1);

		Engine.Click("Pause");
		// The time scale is put back to 1 after Pause, yet timeTaken stays at 1, so the clock is
		// stopped by the paused state and not only by slowed time.
		Time.timeScale = 1f;
		Engine.Run(1f);
		Assert.Equal(1f, GamePlayUIManager.timeTaken, 1);
	}

	[Fact]
	public void PauseStopsTimeAndTheEngineAndResumeAndRestartBringPlayBack()
	{
		Load("level4");
		Engine.Step();
		AudioSource engine = SoundManger.instance.engineSound;
		Assert.True(engine.isPlaying);
		Said();

		Engine.Click("Pause");
		Assert.Contains("[ad] interstitial", Said());
		Assert.True(Shown("PauseMenu"));
		Assert.False(Shown("HUD"));
		Assert.False(engine.isPlaying);
		// Pause uses a near-zero time scale of .000001, not 0, and also opens an interstitial.
		Assert.Equal(.000001f, Time.timeScale);

		Engine.Click("Resume");
		Assert.True(Shown("HUD"));
		Assert.True(engine.isPlaying);
		Assert.Equal(1f, Time.timeScale);

		GamePlayUIManager before = GamePlayUIManager.instance;
		Engine.Click("Pause");
		Engine.Click("Restart");
		Engine.Step();
		Assert.Equal("level4", Application.loadedLevelName);
		Assert.NotSame(before, GamePlayUIManager.instance);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AFullTurnInPlayIsAFlipThatScoresTowardTheStuntStarButNotAHalfTurnOrOneOutsidePlay()
	{
		ScrollLevel.isComingFromAreaScene = true;
		Load("level1");
		Engine.Run(3f);
		// Coming from the picker, level 1 is still on its help screen after 3 seconds, so this
		// turn happens outside play and scores nothing.
		Spin(360);
		Assert.Equal(0, GamePlayUIManager.score);
		Assert.False(Shown("FlipLabel"));

		Engine.Click("HelpScreen");
		Said();
		// Once the help screen is closed, +360 is a Back Flip worth 500. Then -355 and -365 add up
		// to -720, two turns the other way, which is a Front Flip bringing the total to 500 + 2 ×
		// 500 = 1500.
		Spin(360);
		Engine.Step();
		Assert.Equal("Back Flip", Text("FlipLabel"));
		Assert.Equal("Stunt Score :500", Text("Score"));
		Assert.Contains("[sound] stuntFlip", Said());
		Spin(-355);
		Spin(-365);
		Engine.Step();
		Assert.Equal("Front Flip", Text("FlipLabel"));
		Assert.Equal("Stunt Score :1500", Text("Score"));
		Said();
		// +180 then -180 never make a full turn, so nothing is added and no flip sound plays.
		Spin(180);
		Spin(-180);
		Assert.Equal("Stunt Score :1500", Text("Score"));
		Assert.DoesNotContain("stuntFlip", Said());

		Touch("Finish");
		Assert.Equal(1500, PlayerPrefs.GetInt("BestStuntScore_1"));
		Assert.Equal(2, PlayerPrefs.GetInt("level1"));

		Load("level2");
		// After a crash on the Ground, the same full turn scores nothing.
		Touch("Ground");
		Spin(360);
		Assert.Equal(0, GamePlayUIManager.score);
	}

	[Fact]
	public void FlipTextGrowsThenShrinksAwayAndHides()
	{
		Load("level2");

		Spin(360);
		Assert.Equal("Back Flip", Text("FlipLabel"));
		Transform label = Obj("FlipLabel").transform;
		float largest = 0;
		for (int frame = 0; frame < 60; frame++)
		{
			Engine.Step();
			largest = System.Math.Max(largest, label.localScale.x);
		}
		// Over 60 frames the label's x scale peaks at 1.5 before shrinking, and .1 later the label
		// is hidden.
		Assert.Equal(1.5f, largest, 3);
		Engine.Run(.1f);

		Assert.False(Shown("FlipLabel"));
	}

	[Fact]
	public void GameSoundsPlayOnlyWithSoundOnButTheEnginePausesAlways()
	{
		Load("level2");
		Engine.Step();
		SoundSetting.isSoundOn = false;
		Said();

		SoundManger.instance.CoinSound();
		SoundManger.instance.StarSound();
		SoundManger.instance.PlayCheckPointSound();
		SoundManger.instance.PlayTireLandSound();
		SoundManger.instance.GameOverSound();
		// With isSoundOn false every effect call is silent, yet the engine sound keeps playing
		// until PauseEngineSound stops it.
		Assert.DoesNotContain("[sound]", Said());
		Assert.True(SoundManger.instance.engineSound.isPlaying);
		SoundManger.instance.PauseEngineSound();
		Assert.False(SoundManger.instance.engineSound.isPlaying);

		SoundSetting.isSoundOn = true;
		SoundManger.instance.CoinSound();
		Assert.Contains("[sound] coin", Said());
	}

	[Fact]
	public void DoorsOpenAtTheStartAndCloseToTheCentre()
	{
		Load("level2");
		Engine.Run(.6f);
		// Once open, the frames stand at x -512 and 1536, each 1024 from the centre x 512.
		// closeDoor brings both to 512.
		Assert.Equal(new Vector3(-512, 384, 0), Obj("LeftFrame").transform.position);
		Assert.Equal(new Vector3(1536, 384, 0), Obj("RightFrame").transform.position);

		GamePlayUIManager.instance.closeDoor();
		Engine.Run(.6f);
		Assert.Equal(new Vector3(512, 384, 0), Obj("LeftFrame").transform.position);
		Assert.Equal(new Vector3(512, 384, 0), Obj("RightFrame").transform.position);
	}
}
