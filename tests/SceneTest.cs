using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh player: no saved prefs, no scene, the game's statics as at launch,
/// and the console captured so that sounds and prints can be read back.
/// </summary>
public abstract class SceneTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	protected SceneTest()
	{
		Scenes.Register();
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	/// <summary>What the game printed since the last call.</summary>
	protected string Said()
	{
		string s = output.ToString();
		output.GetStringBuilder().Clear();
		return s;
	}
}
