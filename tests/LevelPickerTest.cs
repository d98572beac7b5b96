/*
 * Checks the level picker. On first run level1 is saved as 0 and the others as -1, where -1 shows
 * a locked tile with no number and 0 or more shows a stars sprite with the level number. Tapping
 * an open tile sets ScrollLevel.selectedLevel and loads BikeSelection, while a locked one opens an
 * alert that blocks scrolling. The Levels strip moves in pages of 1024 and snaps to the nearest
 * page after a drag; StripX reads its local x.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelPickerTest : SceneTest
{
	static float StripX()
	{
		return Obj("Levels").transform.localPosition.x;
	}

	static string Sprite(int level)
	{
		return Obj("Level" + level).GetComponent<Image>().sprite.name;
	}

	[Fact]
	public void FirstRunOpensLevelOneOnlyOnceAndShowsStarsAndNumbersOfOpenLevels()
	{
		Load("AreaScene");
		Assert.Equal(0, PlayerPrefs.GetInt("level1"));
		Assert.Equal(-1, PlayerPrefs.GetInt("level2"));
		Assert.Equal(-1, PlayerPrefs.GetInt("level30"));
		Assert.Equal("stars0", Sprite(1));
		Assert.Equal("1", Obj("Level1").transform.GetChild(0).GetComponent<Text>().text);
		Assert.Equal("locked", Sprite(2));
		Assert.Equal(0, Obj("Level2").transform.childCount);

		PlayerPrefs.SetInt("level1", 2);
		// A second load keeps the saved values: level1's 2 shows as stars2, a stored 5 shows as
		// stars3, and level4 is still -1.
		PlayerPrefs.SetInt("level2", 5);
		PlayerPrefs.SetInt("level3", 0);
		Load("AreaScene");

		Assert.Equal(-1, PlayerPrefs.GetInt("level4"));
		Assert.Equal("stars2", Sprite(1));
		Assert.Equal("stars3", Sprite(2));
		Assert.Equal("stars0", Sprite(3));
		Assert.Equal("3", Obj("Level3").transform.GetChild(0).GetComponent<Text>().text);
	}

	[Fact]
	public void TappingAnOpenLevelPicksItAndLoadsTheBikePicker()
	{
		Load("AreaScene");

		Engine.Click("Level1");
		Engine.Run(.1f);

		Assert.Equal(1, ScrollLevel.selectedLevel);
		Assert.True(ScrollLevel.isComingFromAreaScene);
		Assert.Equal("BikeSelection", Application.loadedLevelName);
	}

	[Fact]
	public void TappingALockedLevelAlertsAndBlocksScrollingUntilCancelled()
	{
		Load("AreaScene");
		ScrollLevel.selectedLevel = 7;
		Said();

		Engine.Click("Level2");
		Engine.Run(.1f);
		Assert.True(Shown("LevelLocked"));
		Assert.Contains("[sound] alert", Said());
		Assert.Equal(7, ScrollLevel.selectedLevel);

		// While the alert is up, neither the arrow nor a 400-pixel drag moves the strip from 0.
		Engine.Click("Right");
		Engine.Press(new Vector3(900, 384, 0));
		Engine.Hold(new Vector3(500, 384, 0));
		Engine.Release();
		Engine.Run(.6f);
		Assert.Equal(0, StripX());

		Engine.Click("Cancel");
		Assert.False(Shown("LevelLocked"));
		Assert.Equal("AreaScene", Application.loadedLevelName);
	}

	[Fact]
	public void ArrowsTurnAPageWithAClickAndHideAtTheEnds()
	{
		Load("AreaScene");
		Assert.False(Shown("Left"));
		Said();

		Engine.Click("Right");
		Engine.Run(.3f);
		// A page turn takes about .6: halfway the strip is between 0 and -1024, then it settles on
		// -1024. With pages at 0, -1024 and -2048, Right hides on the last.
		Assert.True(StripX() > -1024 && StripX() < 0);
		Engine.Run(.3f);
		Assert.Equal(-1024, StripX());
		Assert.Contains("[sound] click", Said());
		Assert.True(Shown("Left"));

		Engine.Click("Right");
		Engine.Run(.6f);
		Assert.Equal(-2048, StripX());
		Assert.False(Shown("Right"));

		Engine.Click("Left");
		Engine.Run(.6f);
		Assert.Equal(-1024, StripX());
	}

	[Fact]
	public void MouseDragFollowsThePointerAndSnapsToTheNearestPage()
	{
		Load("AreaScene");

		Engine.Press(new Vector3(900, 384, 0));
		Engine.Hold(new Vector3(600, 384, 0));
		// The strip follows the pointer one to one. On release, -600 is nearer -1024 than 0 (424
		// against 600), so it snaps to the next page.
		Assert.Equal(-300, StripX());
		Engine.Hold(new Vector3(300, 384, 0));
		Assert.Equal(-600, StripX());
		Engine.Release();
		Engine.Run(.5f);

		Assert.Equal(-1024, StripX());
	}

	[Fact]
	public void TouchDragFollowsTheFingerSlowsPastTheEndAndSnapsBackWhenShortAndAFingerFromOutsideMovesNothing()
	{
		Load("AreaScene");
		ScrollLevel.instance.mobile = true;

		Engine.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(512, 384) });
		Engine.Step();
		Engine.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(312, 384), deltaPosition = new Vector2(-200, 0) });
		Engine.Step();
		// A -200 drag is nearer 0 than -1024, so after release the strip snaps back to 0.
		Assert.Equal(-200, StripX());
		Engine.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(312, 384) });
		Engine.Step();
		Engine.SetTouches();
		Engine.Run(.5f);

		Assert.Equal(0, StripX());

		Engine.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(512, 384) });
		Engine.Step();
		Engine.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(612, 384), deltaPosition = new Vector2(100, 0) });
		Engine.Step();
		Engine.Step();
		// Past the first page the drag is damped: 100 pixels of finger movement gives 120 after
		// two frames, not 200, and the strip then returns to 0.
		Assert.Equal(120, StripX());
		Engine.SetTouches();
		Engine.Run(.5f);
		Assert.Equal(0, StripX());

		// A touch that begins at x 50 moves nothing, even with a -200 delta.
		Engine.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(50, 384) });
		Engine.Step();
		Engine.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(50, 184), deltaPosition = new Vector2(-200, 0) });
		Engine.Step();
		Engine.SetTouches();
		Engine.Run(.5f);
		Assert.Equal(0, StripX());
	}
}
