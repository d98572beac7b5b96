/*
 * Drives the bike picker scene through its arrows and its Buy, BuyWithCoins, Select, Back and
 * TouchTilt buttons. It checks the shown model, the price label, the saved PlayerPrefs keys and
 * static fields such as BikeSelection.selectedItem. Model index n is saved under BikeStatus_(n+1),
 * so buying index 1 sets BikeStatus_2. Store purchases come back unpaid unless AnswerNextPaid is
 * called on UM_InAppPurchaseManager before the click.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BikePickerTest : SceneTest
{
	/// <summary>
	/// Each click is followed by .5 of run time so one slide ends before the next arrow is clicked,
	/// and the number of clicks equals the number of models moved.
	/// </summary>
	static void Browse(string arrow, int times)
	{
		for (int i = 0; i < times; i++)
		{
			Engine.Click(arrow);
			Engine.Run(.5f);
		}
	}

	[Fact]
	public void ArrowsSlideOneModelAtATimeAndShowHowEachBikeIsHad()
	{
		Load("BikeSelection");
		Assert.True(Shown("Select"));
		Assert.False(Shown("Left"));
		Said();

		Engine.Click("Right");
		// The second Right comes before any time has run, while the first slide is still under
		// way. The checks below expect it to be dropped, leaving selectedItem at 1, not 2.
		Engine.Click("Right");
		Assert.Contains("[sound] click", Said());
		Engine.Run(.5f);
		Assert.Equal(1, BikeSelection.selectedItem);
		// Prices step by 600 per index in these checks: 600 at index 1, 1800 at index 3, and 1200
		// at index 2 on the way back.
		Assert.Equal("Buy 600", Text("PriceLabel"));
		// After the slide, the chosen model sits at x 0 and the one before it at x 15, while
		// Bike3, two places on, is still hidden.
		Assert.Equal(15, Obj("Bike1").transform.localPosition.x, 3);
		Assert.Equal(0, Obj("Bike2").transform.localPosition.x, 3);
		Assert.False(Shown("Bike3"));

		Browse("Right", 2);
		Assert.Equal("Buy 1800", Text("PriceLabel"));
		Browse("Right", 1);
		// Index 4 is a store bike, so only the real-money Buy button shows.
		Assert.True(Shown("Buy") && !Shown("BuyWithCoins") && !Shown("Select"));
		Browse("Right", 1);
		// Index 5 is the last model, so the Right arrow hides and the store Buy button still
		// shows.
		Assert.False(Shown("Right"));
		Assert.True(Shown("Buy"));

		Browse("Left", 3);
		Assert.Equal("Buy 1200", Text("PriceLabel"));
	}

	[Fact]
	public void CoinsBuyABikeOnlyWhenEnoughAndThePurchaseSurvivesTheNextVisit()
	{
		PlayerPrefs.SetInt("totalCoins", 700);
		PlayerPrefs.SetInt("level1", 3);
		Load("BikeSelection");
		// Two steps right reaches index 2, priced 1200, which 700 coins cannot cover. Its key is
		// BikeStatus_3, which stays 0.
		Browse("Right", 2);

		Engine.Click("BuyWithCoins");
		Assert.Equal("Not Enough Coins !", Text("AlertTitle"));
		Assert.Equal(0, PlayerPrefs.GetInt("BikeStatus_3"));
		Assert.Equal(700, PlayerPrefs.GetInt("totalCoins"));
		Said();
		Engine.Click("Close");
		Assert.Contains("[sound] click", Said());
		Assert.False(Shown("CoinAlert"));

		// One step back is index 1 at 600, so 700 - 600 leaves 100 coins, which the TotalCoins
		// label then shows.
		Browse("Left", 1);
		Engine.Click("BuyWithCoins");
		Assert.Equal("Unlocked", Text("AlertTitle"));
		Assert.Equal(1, PlayerPrefs.GetInt("BikeStatus_2"));
		Assert.Equal(100, PlayerPrefs.GetInt("totalCoins"));
		Assert.Equal("100", Text("TotalCoins"));
		Assert.True(Shown("Select"));

		Load("BikeSelection");
		Engine.Step();
		Assert.True(Shown("Select"));
		Assert.Equal(0, PlayerPrefs.GetInt("BikeStatus_3"));
		Assert.Equal(3, PlayerPrefs.GetInt("level1"));
	}

	[Fact]
	public void SelectPlaysThePickedLevelWithThePickedBikeAndBackGoesToTheMenu()
	{
		PlayerPrefs.SetInt("flagNew", 1);
		PlayerPrefs.SetInt("BikeStatus_1", 1);
		PlayerPrefs.SetInt("BikeStatus_2", 1);
		ScrollLevel.selectedLevel = 4;
		Load("BikeSelection");
		// One step right picks index 1, whose BikeStatus_2 is set, so Select shows and loads
		// level4 from ScrollLevel.selectedLevel.
		Browse("Right", 1);

		Engine.Click("Select");
		Engine.Step();
		Assert.Equal("level4", Application.loadedLevelName);
		Assert.Equal(1, BikeSelection.selectedItem);

		Load("BikeSelection");
		Engine.Click("Back");
		Engine.Step();
		Assert.Equal("FirstScene", Application.loadedLevelName);
	}

	[Fact]
	public void ControlButtonSwitchesTouchAndTiltAndTheNextVisitKeepsIt()
	{
		Load("BikeSelection");
		Assert.Equal("Touch Control", Text("ControlLabel"));

		Engine.Click("TouchTilt");
		Assert.Equal("Tilt Control", Text("ControlLabel"));
		Assert.Equal(1, PlayerPrefs.GetInt("Buttons"));
		Assert.False(BikeSelection.accelButtons);

		Load("BikeSelection");
		Assert.Equal("Tilt Control", Text("ControlLabel"));
		Engine.Click("TouchTilt");
		Assert.Equal(0, PlayerPrefs.GetInt("Buttons"));
		Assert.True(BikeSelection.accelButtons);
	}

	[Fact]
	public void StoreBikesUnlockOnlyWhenPaid()
	{
		Load("BikeSelection");
		Browse("Right", 4);

		Engine.Click("Buy");
		Engine.Step();
		Assert.Contains("[store] purchase bike_5: not paid", Said());
		Assert.Equal(0, PlayerPrefs.GetInt("BikeStatus_5"));
		Assert.Equal(0, JCBridge.inAppResponse);
		Assert.False(Shown("Purchased"));

		// The earlier Buy on bike_5 ran without this call and came back unpaid. With it, the
		// bike_6 purchase is paid and BikeStatus_6 becomes 1.
		Browse("Right", 1);
		SA_Singleton<UM_InAppPurchaseManager>.instance.AnswerNextPaid();
		Engine.Click("Buy");
		Engine.Step();
		Assert.Contains("[store] purchase bike_6: paid", Said());
		Assert.Equal(1, PlayerPrefs.GetInt("BikeStatus_6"));
		Assert.True(Shown("Select"));
		Assert.True(Shown("Purchased"));
	}

	[Fact]
	public void RemoveAdsStopsInterstitialsOnlyWhenPaidAndRestoreUnlocksNothing()
	{
		Load("FirstScene");
		Engine.Run(1.2f);

		Engine.Click("RemoveAds");
		Engine.Step();
		Assert.Contains("[store] purchase remove_ads: not paid", Said());
		Assert.Equal(0, JCBridge.isAdsRemovedVal);
		JCBridge.LaunchAdInterstitial();
		Assert.Contains("[ad] interstitial", Said());

		// With inAppRequest already at 1, onRemoveAds is expected to leave it at 1. It is set back
		// to 0 before the paid attempt.
		JCBridge.inAppRequest = 1;
		ButtonHandler.instance.onRemoveAds();
		Assert.Equal(1, JCBridge.inAppRequest);
		JCBridge.inAppRequest = 0;

		SA_Singleton<UM_InAppPurchaseManager>.instance.AnswerNextPaid();
		Engine.Click("RemoveAds");
		Engine.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("isAdsRemoved"));
		Assert.Equal(1, JCBridge.isAdsRemovedVal);
		Assert.True(Shown("Purchased"));
		Said();
		JCBridge.LaunchAdInterstitial();
		Engine.Click("RemoveAds");
		Engine.Step();
		Assert.DoesNotContain("[ad]", Said());
		Assert.DoesNotContain("[store]", Said());

		Engine.Click("PurchasedOk");
		Engine.Click("Restore");
		Assert.Contains("[store] restore: nothing to restore", Said());
		Assert.Equal(0, PlayerPrefs.GetInt("BikeStatus_5") + PlayerPrefs.GetInt("BikeStatus_6"));
	}
}
