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
	string said = "";

	protected SceneTest()
	{
		Scenes.Register();
		if (PlaySound.instance == null)
			Load("FirstScene");
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		SoundSetting.isSoundOn = true;
		ScrollLevel.selectedLevel = 1;
		ScrollLevel.isComingFromAreaScene = false;
		ScrollLevel.isSetScrollable = true;
		BikeSelection.selectedItem = 0;
		BikeController.crashed = false;
		JCBridge.inAppRequest = JCBridge.inAppResponse = JCBridge.isAdsRemovedVal = 0;
		Console.SetOut(output);
	}

	/// <summary>A script's exception is printed, as Unity logs it; any fails the test.</summary>
	public void Dispose()
	{
		Console.SetOut(console);
		Assert.DoesNotContain("Exception: ", said + output.ToString());
	}

	/// <summary>Loads the scene as the game does and runs its first frame.</summary>
	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Step();
	}

	/// <summary>The bike meets the named object, as the physics would report it.</summary>
	protected static void Touch(string name)
	{
		Engine.Touch(BikeController.instance.gameObject, name);
	}

	/// <summary>The bike turns by that many degrees (negative: clockwise), as the physics would turn it.</summary>
	protected static void Spin(float degrees)
	{
		Engine.Spin(BikeController.instance.gameObject, degrees);
	}

	protected static GameObject Obj(string name)
	{
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, "no active " + name);
		return go;
	}

	protected static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	protected static string Text(string name)
	{
		return Obj(name).GetComponent<UnityEngine.UI.Text>().text;
	}

	/// <summary>What the game printed since the last call.</summary>
	protected string Said()
	{
		string s = output.ToString();
		said += s;
		output.GetStringBuilder().Clear();
		return s;
	}
}
