// Stand-in for UnityEngine.Application (Unity engine): data folder, platform, URLs and quit, seen by the host.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		// Host: URLs the game asked to open, in order
		public static List<string> openedURLs = new List<string>();

		// Host: set when the game asks to quit
		public static bool quitRequested;

		// PERSISTENT_DATA_PATH, else ./data; read on every call and created if missing
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = "./data";
				path = Path.GetFullPath(path);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void OpenURL(string url)
		{
			Console.Out.WriteLine("OpenURL: " + url);
			openedURLs.Add(url);
		}

		public static void Quit()
		{
			quitRequested = true;
		}

		internal static void ResetHostState()
		{
			openedURLs.Clear();
			quitRequested = false;
		}
	}
}
