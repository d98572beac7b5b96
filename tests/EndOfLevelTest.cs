/*
 * Checks what happens when a level ends by finishing or crashing: coin payouts into totalCoins,
 * the win and lose menus, checkpoint and restart, saved records and stars, and the staged results
 * screen. Results are written straight into GamePlayUIManager's static score, coin and time fields
 * before the Finish object is touched, so no riding is needed. Several checks touch Finish or
 * Ground twice and then a coin, to show that the end is handled once and later touches change
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndOfLevelTest : SceneTest
{
	/// <summary>Plays the level as a player coming from the picker and finishes with these results.</summary>
	static void Finish(int level, int score, int coins, float time)
	{
		ScrollLevel.selectedLevel = level;
		Load("level" + level);
		Engine.Run(3f);
		GamePlayUIManager.score = score;
		GamePlayUIManager.coinsCollected = GamePlayUIManager.totalCoinscollected = coins;
		GamePlayUIManager.timeTaken = time;
		Touch("Finish");
		Engine.Run(3f);
	}

	[Fact]
	public void ACoinCountsOnTheHudHidesAndIsPaidOnceAtTheFinishAfterWhichTouchesDoNothing()
	{
		PlayerPrefs.SetInt("totalCoins", 10);
		Load("level2");
		Engine.Step();
		Said();

		Touch("Coin1");
		Engine.Step();
		Assert.Equal("1/25", Text("Coins"));
		Assert.False(Shown("Coin1"));
		Assert.Contains("[sound] coin", Said());

		// After two Finish touches and a later coin, totalCoins is 10 + 1 = 11 and the coin count
		// stays 1.
		Touch("Finish");
		Touch("Finish");
		Touch("Coin2");
		Assert.Equal(11, PlayerPrefs.GetInt("totalCoins"));
		Assert.Equal(1, GamePlayUIManager.coinsCollected);
		Assert.True(Shown("WinMenu"));
	}

	[Fact]
	public void ACrashPaysTheCoinsOnceAndCheckpointOrRestartBringTheBikeBackAtTheCheckpoint()
	{
		PlayerPrefs.SetInt("totalCoins", 100);
		Load("level5");
		Engine.Step();
		GameObject ragdoll = BikeController.instance.characterRagdoll;
		Touch("Coin1");
		Touch("CheckPoint");
		// The ragdoll is inactive while riding, and the Ground touches below turn it on.
		Assert.False(ragdoll.activeSelf);
		Said();

		// Two Ground touches make one crash: totalCoins becomes 100 + 1 = 101, not 102, and Coin2
		// touched afterwards is not counted.
		Touch("Ground");
		Touch("Ground");
		Touch("Coin2");
		Assert.True(ragdoll.activeSelf);
		Assert.Contains("[sound] crack", Said());
		Assert.Equal(101, PlayerPrefs.GetInt("totalCoins"));
		Assert.Equal(1, GamePlayUIManager.coinsCollected);
		Assert.True(Shown("LoseMenu"));
		Assert.False(Shown("HUD"));
		Assert.False(GamePlayUIManager.isGameStart);

		// Checkpoint puts the bike back at the checkpoint's (100, 2, 0), not the level start at
		// (10, 2, 0). Play is on again .8 later.
		Engine.Click("Checkpoint");
		Assert.False(BikeController.instance.characterRagdoll.activeSelf);
		Assert.Equal(new Vector3(100, 2, 0), BikeController.instance.transform.position);
		Assert.True(Shown("HUD"));
		Assert.False(Shown("LoseMenu"));
		Assert.Contains("[sound] engine", Said());
		Engine.Run(.8f);
		Assert.True(GamePlayUIManager.isGameStart);

		Touch("Ground");
		Engine.Click("Restart");
		Engine.Step();
		Assert.Equal(new Vector3(100, 2, 0), BikeController.instance.transform.position);
		// Restart keeps the checkpoint and the coin already counted (1/40) and pays nothing more.
		// A fresh Load below goes back to the start and 0/40.
		Assert.Equal("1/40", Text("Coins"));
		Assert.Equal(101, PlayerPrefs.GetInt("totalCoins"));

		Load("level5");
		Assert.Equal(new Vector3(10, 2, 0), BikeController.instance.transform.position);
		Assert.Equal("0/40", Text("Coins"));
	}

	[Fact]
	public void WinningShowsTheResultsScreenAndSavesTheRecords()
	{
		// Level 3's targets as the results screen shows them are 1500 score, 20 coins and 80
		// seconds. A run of 2000, 25 and 75.5 beats all three, so level3 is saved as 3 stars,
		// totalCoins goes 40 + 25 = 65, and level4 moves from -1 (locked) to 0 (open).
		PlayerPrefs.SetInt("totalCoins", 40);
		PlayerPrefs.SetInt("level4", -1);
		ScrollLevel.selectedLevel = 3;
		Load("level3");
		Engine.Step();
		GamePlayUIManager.score = 2000;
		GamePlayUIManager.coinsCollected = GamePlayUIManager.totalCoinscollected = 25;
		GamePlayUIManager.timeTaken = 75.5f;
		Said();

		Touch("Finish");
		Assert.Contains("[sound] stars", Said());
		Assert.Equal(65, PlayerPrefs.GetInt("totalCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("level4"));
		Assert.Equal(3, PlayerPrefs.GetInt("level3"));
		Assert.Equal(2000, PlayerPrefs.GetInt("BestStuntScore_3"));
		Assert.Equal(25, PlayerPrefs.GetInt("BestCoinsCollected_3"));
		Assert.Equal(75.5f, PlayerPrefs.GetFloat("BestTimeTaken_3"));
		Assert.Equal("Y", Text("Heading"));
		Assert.Equal("Stunt Score \n1500", Text("TargetScore"));
		Assert.Equal("Collect Coins \n20", Text("TargetCoins"));
		// Times read minutes:seconds.milliseconds, so 80 s shows as 01:20.000 and 75.5 s as
		// 01:15.500.
		Assert.Equal("Beat Time \n01:20.000", Text("TargetTime"));

		Engine.Step();
		// The TotalCoins label counts up to 65 instead of jumping: one frame later it is not there
		// yet, and .6 later it is.
		Assert.NotEqual("65", Text("TotalCoins"));
		Engine.Run(.6f);
		Assert.Equal("65", Text("TotalCoins"));
		// The heading is written out a letter at a time. Midway it is a prefix of "You Win !"
		// longer than one letter and shorter than all nine.
		Assert.True(Text("Heading").Length > 1 && Text("Heading").Length < 9 && "You Win !".StartsWith(Text("Heading")));
		Assert.Equal("New Score Record\n2000", Text("NewScoreRecordLabel"));
		Assert.False(Shown("NewCoinsRecord"));
		// The stars come one by one: two are up at this point and the third after .9 more. Their
		// sounds play in the order star1, star2, star3.
		Assert.True(Shown("Star1") && Shown("Star2") && !Shown("Star3"));

		Engine.Run(.9f);
		Assert.Equal("You Win !", Text("Heading"));
		Assert.True(Shown("Star3"));
		Assert.Equal("New Coins Record\n25", Text("NewCoinsRecordLabel"));
		string said = Said();
		Assert.True(said.IndexOf("[sound] star1") < said.IndexOf("[sound] star2") && said.IndexOf("[sound] star2") < said.IndexOf("[sound] star3"));
		Assert.Contains("[sound] newRecord", said);

		bool described = Shown("Description");
		Engine.Run(.6f);
		Assert.NotEqual(described, Shown("Description"));
		Assert.Equal("New Time Record\n01:15.500", Text("NewTimeRecordLabel"));
		Assert.Equal("Current Stunt Score : 2000", Text("BestScore"));
		Assert.Equal("Current Time : 01:15.500", Text("BestTime"));
		Engine.Run(1.8f);
		// The labels read Current at first and switch to Best later in the animation.
		Assert.Equal("Best Stunt Score : 2000", Text("BestScore"));
		Assert.Equal("Best Coins : 25", Text("BestCoins"));
	}

	[Fact]
	public void AFirstFinishOnTargetEarnsThreeStarsThatThePickerShows()
	{
		Load("AreaScene");
		// The first AreaScene load writes the level keys, with level2 at -1. Level 2 is then
		// opened by setting it to 0.
		PlayerPrefs.SetInt("level2", 0);

		// Level 2's targets in these checks are 1250 score, 15 coins and 70 seconds. Meeting all
		// three gives 3 stars, while 71 seconds in the next test gives 2 and no Star3.
		Finish(2, 1250, 15, 70);
		Assert.Equal(3, PlayerPrefs.GetInt("level2"));

		Load("AreaScene");
		Assert.Equal("stars3", Obj("Level2").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void AFirstFinishSlowerThanTheBeatTimeGetsNoTimeStar()
	{
		Finish(2, 1250, 15, 71);

		Assert.Equal(2, PlayerPrefs.GetInt("level2"));
		Assert.False(Shown("Star3"));
	}

	[Fact]
	public void ALaterWorseRunKeepsTheBestsAndTheStars()
	{
		// A second, worse run of 100, 0 and 90 leaves the first run's bests and 3 stars in place,
		// and no new-record label shows.
		Finish(2, 1250, 15, 70);
		Finish(2, 100, 0, 90);

		Assert.Equal(3, PlayerPrefs.GetInt("level2"));
		Assert.Equal(1250, PlayerPrefs.GetInt("BestStuntScore_2"));
		Assert.Equal(15, PlayerPrefs.GetInt("BestCoinsCollected_2"));
		Assert.Equal(70f, PlayerPrefs.GetFloat("BestTimeTaken_2"));
		Assert.False(Shown("NewScoreRecord") || Shown("NewCoinsRecord") || Shown("NewTimeRecord"));
	}

	[Fact]
	public void NextLevelPicksABikeForTheFollowingLevelAndStopsAtThirty()
	{
		// Next after level 29 goes to the bike picker with level 30 picked. After level 30 the
		// pick stays at 30.
		Finish(29, 0, 0, 500);
		Engine.Click("Next");
		Engine.Run(.4f);
		Assert.Equal("BikeSelection", Application.loadedLevelName);
		Assert.Equal(30, ScrollLevel.selectedLevel);

		Finish(30, 0, 0, 500);
		Engine.Click("Next");
		Engine.Run(.4f);
		Assert.Equal("BikeSelection", Application.loadedLevelName);
		Assert.Equal(30, ScrollLevel.selectedLevel);
	}
}
