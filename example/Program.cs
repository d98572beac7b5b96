// The example host: plays Unity's part. It registers a builder for every scene the scripts load,
// loads FirstScene and reads the player's commands from standard input until it ends:
// click NAME, hold NAME, move X Y, release, wait SECONDS, touch NAME (the bike meets NAME, in
// place of the physics), spin DEGREES (the bike turns, as the physics would) and tilt X (the
// device's tilt). After each it runs a few frames and prints the text of every active Text.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel("FirstScene");
		Engine.Run(0.4f);
		Show();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
				continue;
			string[] words = line.Trim().Split(' ', 2);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			Console.WriteLine("> " + line.Trim());
			try
			{
				switch (words[0])
				{
				case "click": Engine.Click(arg); break;
				case "hold": Engine.Press(arg); break;
				case "release": Engine.Release(); break;
				case "move": Move(arg); break;
				case "wait": Engine.Run(Number(arg)); break;
				case "touch": Engine.Touch(Bike("touch"), arg); break;
				case "spin": Engine.Spin(Bike("spin"), Number(arg)); break;
				case "tilt": Input.acceleration = new Vector3(Number(arg), 0, 0); break;
				default: Console.WriteLine("commands: click NAME, hold NAME, move X Y, release, wait SECONDS, touch NAME, spin DEGREES, tilt X"); continue;
				}
				Engine.Run(0.4f);
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException)
			{
				Console.WriteLine(e.Message);
			}
			Show();
		}
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>The pointer moves to (X, Y) in screen pixels, still pressed when it was.</summary>
	static void Move(string arg)
	{
		string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (xy.Length != 2)
			throw new FormatException("The input string '" + arg + "' was not in a correct format.");
		Engine.Hold(new Vector3(Number(xy[0]), Number(xy[1]), 0));
	}

	/// <summary>The bike that the physics' commands act on.</summary>
	static GameObject Bike(string command)
	{
		BikeController[] bikes = UnityEngine.Object.FindObjectsOfType<BikeController>();
		if (bikes.Length == 0)
			throw new ArgumentException("no bike here: " + command + " works in a level");
		return bikes[0].gameObject;
	}

	/// <summary>A caption's button shows that it is held by its scale.</summary>
	static string Scale(Transform button)
	{
		if (button == null || Math.Abs(button.localScale.x - 1) < .01f)
			return "";
		return " (scale " + button.localScale.x.ToString("0.##", CultureInfo.InvariantCulture) + ")";
	}

	static bool OnScreen(Vector3 p)
	{
		return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}

	static void Show()
	{
		Console.WriteLine("-- " + Application.loadedLevelName + " --");
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
			if (t.enabled && t.text.Length > 0 && OnScreen(t.transform.position))
				Console.WriteLine("  " + t.name + ": " + t.text.Replace("\n", " / ") + Scale(t.transform.parent));
		GameObject camera = GameObject.Find("Camera");
		if (camera != null)
			Console.WriteLine("  (camera roll " + Mathf.DeltaAngle(0, camera.transform.eulerAngles.z).ToString("0", CultureInfo.InvariantCulture) + " degrees)");
	}
}
