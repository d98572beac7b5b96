// The example host: plays Unity's part. It registers a builder for every scene the scripts load,
// loads FirstScene and reads the player's commands from standard input until it ends:
// click NAME, hold NAME, release, wait SECONDS. After each it runs a few frames and prints the
// text of every active Text.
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
		Engine.Run(0.1f);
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
				case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				default: Console.WriteLine("commands: click NAME, hold NAME, release, wait SECONDS"); continue;
				}
				Engine.Run(0.1f);
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException)
			{
				Console.WriteLine(e.Message);
			}
			Show();
		}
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
			Console.WriteLine("  (camera roll " + (2 * Math.Asin(camera.transform.rotation.z) * 180 / Math.PI).ToString("0", CultureInfo.InvariantCulture) + " degrees)");
	}
}
