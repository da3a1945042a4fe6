// Stand-in for RXRandom (Futile framework): random values from a System.Random. The base generator
// is seeded at each engine reset from the clock, or from RANDOM_SEED when set (then runs repeat);
// PushSeed/PopSeed switch to a generator seeded with a given number and back.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class RXRandom
{
	private const string RANDOM_STRING_CHARS = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

	private static System.Random _randomSource = NewBaseSource();
	private static readonly Stack<System.Random> _seedStack = new Stack<System.Random>();

	static RXRandom()
	{
		EngineLoop.OnReset += HandleEngineReset;
	}

	private static void HandleEngineReset()
	{
		_seedStack.Clear();
		_randomSource = NewBaseSource();
	}

	private static System.Random NewBaseSource()
	{
		string seed = Environment.GetEnvironmentVariable("RANDOM_SEED");
		return new System.Random(string.IsNullOrEmpty(seed) ? (int)DateTime.Now.Ticks : int.Parse(seed));
	}

	public static void PushSeed(int seed)
	{
		_seedStack.Push(_randomSource);
		_randomSource = new System.Random(seed);
	}

	public static void PopSeed()
	{
		if (_seedStack.Count > 0) _randomSource = _seedStack.Pop();
	}

	// 0 (inclusive) to 1 (exclusive)
	public static float Float()
	{
		return (float)_randomSource.NextDouble();
	}

	// The same value every time for a seed, between min and max
	public static float SeedRange(int seed, float min, float max)
	{
		return min + (float)new System.Random(seed).NextDouble() * (max - min);
	}

	public static int Int()
	{
		return _randomSource.Next();
	}

	// 0 (inclusive) to max (exclusive)
	public static int Int(int max)
	{
		if (max <= 0) return 0;
		return _randomSource.Next(max);
	}

	public static bool Bool()
	{
		return _randomSource.NextDouble() < 0.5;
	}

	public static float Range(float min, float max)
	{
		return min + (float)_randomSource.NextDouble() * (max - min);
	}

	// min (inclusive) to max (exclusive), as Unity's int Range
	public static int Range(int min, int max)
	{
		if (max <= min) return min;
		return _randomSource.Next(min, max);
	}

	public static T GetRandomItem<T>(List<T> items)
	{
		if (items == null || items.Count == 0) return default(T);
		return items[_randomSource.Next(items.Count)];
	}

	public static T GetRandomItem<T>(params T[] items)
	{
		if (items == null || items.Length == 0) return default(T);
		return items[_randomSource.Next(items.Length)];
	}

	public static object GetRandomItem(params object[] items)
	{
		if (items == null || items.Length == 0) return null;
		return items[_randomSource.Next(items.Length)];
	}

	public static string GetRandomString(params string[] strings)
	{
		if (strings == null || strings.Length == 0) return null;
		return strings[_randomSource.Next(strings.Length)];
	}

	public static T GetRandom<T>(this List<T> items)
	{
		return GetRandomItem(items);
	}

	// Letters and digits
	public static string GenerateRandomString(int length)
	{
		StringBuilder builder = new StringBuilder(length);
		for (int i = 0; i < length; i++)
		{
			builder.Append(RANDOM_STRING_CHARS[_randomSource.Next(RANDOM_STRING_CHARS.Length)]);
		}
		return builder.ToString();
	}

	// In place (Fisher-Yates)
	public static void Shuffle<T>(this List<T> items)
	{
		for (int i = items.Count - 1; i > 0; i--)
		{
			int j = _randomSource.Next(i + 1);
			T temp = items[i];
			items[i] = items[j];
			items[j] = temp;
		}
	}
}
