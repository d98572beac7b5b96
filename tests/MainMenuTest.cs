/*
 * Checks the main menu: the sound panel and its toggle, one music player kept across scene loads,
 * the Play, Upgrade and Help buttons, the help scene's Back button, and the external links. Music
 * picks the one looping AudioSource on PlaySound's object, so a second looping source would make
 * Single throw.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTest : SceneTest
{
	static AudioSource Music()
	{
		return PlaySound.instance.gameObject.GetComponents<AudioSource>().Single(a => a.loop);
	}

	[Fact]
	public void SoundPanelTogglesSoundAndSilencesEffectsAndMusic()
	{
		Load("FirstScene");
		// 1.2 seconds are run first so the intro is over. During the intro a Help click plays its
		// sound but loads nothing.
		Engine.Run(1.2f);

		Engine.Click("Sound");
		Assert.False(Shown("Play"));
		Assert.False(Shown("Help"));
		Assert.False(Shown("Upgrade"));
		Engine.Click("Toggle");
		Engine.Step();
		Assert.False(SoundSetting.isSoundOn);
		Assert.Equal("OFF", Text("SoundLabel"));
		Assert.False(Music().isPlaying);

		Said();
		PlaySound.instance.playSwipeSound();
		Engine.Click("Back");
		// With sound off, the swipe sound and the Back click are silent. Once turned on again,
		// Back plays its click.
		Assert.DoesNotContain("[sound]", Said());
		Assert.True(Shown("Play"));
		Assert.False(Shown("SoundPanel"));

		Engine.Click("Sound");
		Engine.Click("Toggle");
		Engine.Step();
		Assert.True(SoundSetting.isSoundOn);
		Assert.Equal("ON", Text("SoundLabel"));
		Assert.True(Music().isPlaying);
		Said();
		Engine.Click("Back");
		Assert.Contains("[sound] click", Said());
	}

	[Fact]
	public void OneMusicPlayerIsKeptAcrossLoadsAndLoopsFromTheFirstFrame()
	{
		Load("FirstScene");
		Assert.True(Music().isPlaying);
		PlaySound first = PlaySound.instance;

		Load("HelpScene");
		Load("FirstScene");
		Engine.Step();

		// After leaving and coming back, the same PlaySound is in use and only one exists.
		Assert.Same(first, PlaySound.instance);
		Assert.Single(Object.FindObjectsOfType<PlaySound>());
		Assert.Equal("music", Music().clip.name);
		Assert.True(Music().isPlaying);
	}

	[Theory]
	[InlineData("Play", "AreaScene")]
	[InlineData("Upgrade", "BikeSelection")]
	[InlineData("Help", "HelpScene")]
	public void MenuButtonShowsLoadingAndLoadsItsSceneAfterTheClick(string button, string scene)
	{
		Load("FirstScene");
		Engine.Run(1.2f);
		Said();

		Engine.Click(button);
		Assert.Contains("[sound] click", Said());
		Assert.True(Shown("Loading"));
		// The scene changes between .2 and .35 after the click, and the loading image shows in the
		// meantime.
		Engine.Run(.2f);
		Assert.Equal("FirstScene", Application.loadedLevelName);
		Engine.Run(.15f);

		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void HelpDuringTheIntroPlaysTheClickAndLoadsNothing()
	{
		Load("FirstScene");
		Said();

		Engine.Click("Help");
		Engine.Run(.5f);

		Assert.Contains("[sound] click", Said());
		Assert.Equal("FirstScene", Application.loadedLevelName);
	}

	[Fact]
	public void BackToTheMenuRestoresTime()
	{
		Load("HelpScene");
		Time.timeScale = 0.000001f;

		Engine.Click("Back");
		Engine.Run(.4f);

		// Back from the help scene restores a time scale of 1, even from the near-zero value that
		// pause uses.
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("FirstScene", Application.loadedLevelName);
	}

	[Fact]
	public void MoreAppsRateUsAndShareOpenOnAClickAndNotOnADragOff()
	{
		Load("FirstScene");
		Said();

		Engine.Click("MoreApps");
		Engine.Click("RateUs");
		Engine.Click("Share");
		string said = Said();
		Assert.Contains("OpenURL https://itunes.apple.com/us/developer/", said);
		Assert.Contains("OpenURL https://itunes.apple.com/app/", said);
		Assert.Contains("[share] Title: I am Playing ", said);

		// Pressing MoreApps and releasing after the pointer has moved off it opens no link.
		Engine.Press("MoreApps");
		Engine.Hold(new Vector3(512, 384, 0));
		Engine.Release();
		Assert.DoesNotContain("OpenURL", Said());
	}
}
