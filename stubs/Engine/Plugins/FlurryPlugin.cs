// Stand-in for FlurryPlugin (Flurry analytics plugin): keeps the logged events; sends nothing.
// A new instance (with no events) after an engine reset.
using System.Collections.Generic;
using UnityEngine;

public class FlurryPlugin
{
	private static FlurryPlugin _instance;

	static FlurryPlugin()
	{
		EngineLoop.OnReset += Forget;
	}

	public static FlurryPlugin instance
	{
		get
		{
			if (_instance == null) _instance = new FlurryPlugin();
			return _instance;
		}
	}

	// Each event as { name, parameter name, parameter value }, in order
	public readonly List<string[]> events = new List<string[]>();

	public void LogEvent(string eventName, string paramName, string paramValue)
	{
		events.Add(new string[] { eventName, paramName, paramValue });
	}

	private static void Forget()
	{
		_instance = null;
	}
}
