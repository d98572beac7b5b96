// The scenes of the game, as the example host and the tests build them in place of Unity's scene
// files: only the objects, fields and wiring that the scripts and the player use, with blank art.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	static bool registered;

	/// <summary>Registers every scene once, in build order.</summary>
	public static void Register()
	{
		if (registered)
			return;
		registered = true;
		Engine.Register("FirstScene", FirstScene);
	}

	static void FirstScene()
	{
	}
}
