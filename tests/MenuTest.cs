/*
 * Drives the first scene's menu through the SceneTest helpers, then checks button positions,
 * scales, textures and printed sounds: the intro slide-in, a pressed button that shrinks, and one
 * that grows.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTest : SceneTest
{
	[Fact]
	public void IntroSlidesTheButtonsInWithASwipeEachThenAllowsTaps()
	{
		Load("FirstScene");
		// Buttons start 300 past the 512 edge: Play and Upgrade off the left, Help off the right.
		Assert.Equal(-512 - 300, Obj("Play").transform.localPosition.x);
		Assert.Equal(512 + 300, Obj("Help").transform.localPosition.x);
		Assert.Equal(-512 - 300, Obj("Upgrade").transform.localPosition.x);

		// At 0.9 seconds taps are still blocked; by 1.1 they are allowed.
		Engine.Run(.9f);
		Assert.False(ButtonHandler.isPressedable);
		Engine.Run(.2f);

		Assert.True(ButtonHandler.isPressedable);
		Assert.Equal(new Vector3(0, 50, 0), Obj("Play").transform.localPosition);
		Assert.Equal(new Vector3(0, -70, 0), Obj("Help").transform.localPosition);
		Assert.Equal(new Vector3(0, -190, 0), Obj("Upgrade").transform.localPosition);
		// Three swipes split the text into four pieces, so pieces minus one counts them.
		Assert.Equal(3, Said().Split("[sound] swipe").Length - 1);
	}

	[Fact]
	public void HeldButtonShrinksShowsItsHeldTextureAndClicksOnRelease()
	{
		Load("FirstScene");
		GameObject button = Obj("RemoveAds");
		Texture resting = button.GetComponent<RawImage>().texture;

		Engine.Press("RemoveAds");
		Engine.Run(.2f);
		Assert.Equal(.9f, button.transform.localScale.x, 3);
		Assert.Same(button.GetComponent<AkButtonResponder>().heldTexture, button.GetComponent<RawImage>().texture);

		// Clears the press's output, so the click must come from the release.
		Said();
		Engine.Release();
		Engine.Run(.2f);
		Assert.Equal(1f, button.transform.localScale.x, 3);
		Assert.Same(resting, button.GetComponent<RawImage>().texture);
		Assert.Contains("[sound] click", Said());
	}

	[Fact]
	public void ZoomInButtonGrowsWhileHeld()
	{
		Load("FirstScene");

		Engine.Press("Sound");
		Engine.Run(.2f);

		Assert.Equal(1.2f, Obj("Sound").transform.localScale.x, 3);
	}
}
