// Stand-in for the share plug-in: prints the caption and message that a share sheet would get.
using System;

public static class UM_ShareUtility
{
	public static void ShareMedia(string caption, string message)
	{
		Console.WriteLine("[share] " + caption + ": " + message);
	}
}
