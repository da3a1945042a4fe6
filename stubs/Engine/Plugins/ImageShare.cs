// Stand-in for ImageShare (native sharing plugin): the share sheet is a line on the host's output;
// keeps the last share.
// Cleared on engine reset.
using System;
using UnityEngine;

public static class ImageShare
{
	public static string lastImagePath;
	public static string lastMessage;
	public static int shareCount;

	static ImageShare()
	{
		EngineLoop.OnReset += Forget;
	}

	public static void DoShare(string imagePath, string message)
	{
		lastImagePath = imagePath;
		lastMessage = message;
		shareCount++;
		Console.Out.WriteLine("Share: " + message + " [" + imagePath + "]");
	}

	private static void Forget()
	{
		lastImagePath = null;
		lastMessage = null;
		shareCount = 0;
	}
}
