// Stand-in for the Unity player (Unity engine host): builds the GameObject the game's scene would hold,
// runs frames at a fixed 1/60 s and plays the command script's input (see README: "Command script").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class GameHost
{
	// Exceptions the game threw during frames: Unity logs them and goes on, so does the host
	public static List<Exception> exceptions = new List<Exception>();

	public static GameObject gameObject;

	public static bool isQuit { get { return Application.quitRequested; } }

	// The scene: Futile, the start class and the MonoBehaviours the code looks up on Futile's GameObject
	public static void Boot()
	{
		EngineLoop.Reset();
		exceptions.Clear();
		gameObject = new GameObject("Futile");
		gameObject.AddComponent<Futile>();
		gameObject.AddComponent<DZMain>();
		gameObject.AddComponent<DZGiftClient>();
		gameObject.AddComponent<DZNews>();
		gameObject.AddComponent<DZStore>();
		gameObject.AddComponent<Purchaser>();
		RunFrames(1);
	}

	public static void RunFrames(int count)
	{
		for (int i = 0; i < count && !isQuit; i++)
		{
			try
			{
				EngineLoop.RunFrame();
			}
			catch (Exception e)
			{
				exceptions.Add(e);
				Console.Error.WriteLine("Exception: " + e);
			}
		}
	}

	// Futile points (origin at the centre, y up) to the screen's pixels, as touches give them
	static Vector2 ToPixels(float x, float y)
	{
		return new Vector2(x * Futile.displayScale + Screen.width / 2f, y * Futile.displayScale + Screen.height / 2f);
	}

	// A touch that begins at x,y (Futile points) and ends on the next frame
	public static void Tap(float x, float y)
	{
		Vector2 pixels = ToPixels(x, y);
		Input.SetTouches(new Touch(0, pixels, TouchPhase.Began));
		RunFrames(1);
		Input.SetTouches(new Touch(0, pixels, TouchPhase.Ended));
		RunFrames(1);
	}

	// A touch that begins at x1,y1, moves to x2,y2 over some frames and ends there, as a finger drags
	public static void Drag(float x1, float y1, float x2, float y2)
	{
		const int steps = 6;
		for (int i = 0; i <= steps; i++)
		{
			Vector2 pixels = ToPixels(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps);
			Input.SetTouches(new Touch(0, pixels, i == 0 ? TouchPhase.Began : i == steps ? TouchPhase.Ended : TouchPhase.Moved));
			RunFrames(1);
		}
	}

	public static bool TapLabel(string text)
	{
		Vector2 pos;
		if (!FScreenReport.TryFindLabel(text, out pos)) return false;
		Tap(pos.x, pos.y);
		return true;
	}

	public static void PressBack()
	{
		Input.PressKey(KeyCode.Escape);
		RunFrames(1);
	}

	public static void Pause()
	{
		EngineLoop.SendApplicationPause(true);
	}

	public static void Resume()
	{
		EngineLoop.SendApplicationPause(false);
		RunFrames(1);
	}

	// The numbers of a command's argument, or null when a part is not a number
	static float[] ParseNumbers(string arg)
	{
		string[] parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] numbers = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			if (!float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i])) return null;
		}
		return numbers;
	}

	// Runs one command of the script; false when the run should end
	public static bool RunCommand(string line, TextWriter output)
	{
		string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0 || parts[0].StartsWith("#")) return !isQuit;
		string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		switch (parts[0])
		{
			case "frames":
				RunFrames(int.Parse(arg, CultureInfo.InvariantCulture));
				break;
			case "tap":
				float[] xy = ParseNumbers(arg);
				if (xy != null && xy.Length == 2)
				{
					Tap(xy[0], xy[1]);
				}
				else if (!TapLabel(arg.Replace("\\n", "\n")))
				{
					output.WriteLine("no label \"" + arg + "\" on the screen");
				}
				break;
			case "drag":
				float[] points = ParseNumbers(arg);
				if (points != null && points.Length == 4) Drag(points[0], points[1], points[2], points[3]);
				else output.WriteLine("drag needs X1 Y1 X2 Y2");
				break;
			case "key":
				if (arg == "escape") PressBack();
				else output.WriteLine("unknown key: " + arg);
				break;
			case "pause":
				Pause();
				break;
			case "resume":
				Resume();
				break;
			case "show":
				foreach (string shown in FScreenReport.Describe()) output.WriteLine(shown);
				output.WriteLine("--");
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				output.WriteLine("unknown command: " + parts[0]);
				break;
		}
		return !isQuit;
	}

	public static void Run(TextReader script, TextWriter output)
	{
		Boot();
		string line;
		while (!isQuit && (line = script.ReadLine()) != null)
		{
			if (!RunCommand(line, output)) break;
		}
		// Android pauses an app before it closes it
		Pause();
		output.Flush();
	}
}
