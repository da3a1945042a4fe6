/*
 * Takes the screenshot that SharingManager shares. The image is saved as "<name>.png" in the
 * persistent data folder, then the share step gets the file's path and the message, and the
 * completion action (if any) runs after it. Nothing is rendered, so the screenshot is a blank
 * 1x1 PNG.
 */
using System;
using System.IO;
using UnityEngine;

public class Photographer
{
	private static Photographer _instance;

	// A valid 1x1 white PNG: the renderer's stand-in draws nothing.
	private static readonly byte[] BLANK_PNG = new byte[]
	{
		0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52,
		0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x08, 0x02, 0x00, 0x00, 0x00, 0x90, 0x77, 0x53,
		0xDE, 0x00, 0x00, 0x00, 0x0C, 0x49, 0x44, 0x41, 0x54, 0x78, 0x9C, 0x63, 0xF8, 0xFF, 0xFF, 0x3F,
		0x00, 0x05, 0xFE, 0x02, 0xFE, 0x0D, 0xEF, 0x46, 0xB8, 0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E,
		0x44, 0xAE, 0x42, 0x60, 0x82
	};

	public static Photographer instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Photographer();
			}
			return _instance;
		}
	}

	public void TakeScreenshotWithMessage(string imgName, string message, Action<string, string> onShare, Action onComplete)
	{
		string path = Path.Combine(Application.persistentDataPath, imgName + ".png");
		File.WriteAllBytes(path, BLANK_PNG);

		if (onShare != null)
		{
			onShare(path, message);
		}
		if (onComplete != null)
		{
			onComplete();
		}
	}
}
