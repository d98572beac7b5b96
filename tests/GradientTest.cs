/*
 * Checks the Gradient UI effect: on an active object, ModifyVertices replaces each vertex colour
 * with a grey that runs from black at the lowest y to white at the highest, with alpha left at
 * 255. On an inactive object it changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GradientTest : SceneTest
{
	static List<UIVertex> Quad()
	{
		List<UIVertex> quad = new List<UIVertex>();
		// Four red vertices at heights 0, 100, 50 and 100. The one at 50 sits halfway and is
		// expected at 127, half of 255 rounded down.
		foreach (float y in new float[] { 0, 100, 50, 100 })
			quad.Add(new UIVertex { position = new Vector3(0, y, 0), color = new Color32(255, 0, 0, 255) });
		return quad;
	}

	[Fact]
	public void TintsFromBlackAtTheBottomToWhiteAtTheTop()
	{
		GameObject go = new GameObject("Panel", typeof(RectTransform), typeof(Image), typeof(Gradient));
		List<UIVertex> quad = Quad();

		go.GetComponent<Gradient>().ModifyVertices(quad);

		Assert.Equal(new Color32(0, 0, 0, 255), quad[0].color);
		Assert.Equal(new Color32(255, 255, 255, 255), quad[1].color);
		Assert.Equal(new Color32(127, 127, 127, 255), quad[2].color);
		Assert.Equal(new Color32(255, 255, 255, 255), quad[3].color);
	}

	[Fact]
	public void LeavesTheColoursAloneOnAnInactiveObject()
	{
		GameObject go = new GameObject("Panel", typeof(RectTransform), typeof(Image), typeof(Gradient));
		go.SetActive(false);
		List<UIVertex> quad = Quad();

		go.GetComponent<Gradient>().ModifyVertices(quad);

		Assert.All(quad, v => Assert.Equal(new Color32(255, 0, 0, 255), v.color));
	}
}
