// Stand-in for GoKit's GoTweenUtils (GoKit tweens): ease functions and unclamped lerps.
using System;
using UnityEngine;

public static class GoTweenUtils
{
	private const float BACK_OVERSHOOT = 1.70158f;

	// Each function maps (time t, start b, change c, duration d) to a value going from b to b + c
	public static Func<float, float, float, float, float> easeFunctionForType(EaseType easeType)
	{
		switch (easeType)
		{
			case EaseType.QuadIn: return QuadIn;
			case EaseType.QuadOut: return QuadOut;
			case EaseType.QuintOut: return QuintOut;
			case EaseType.CircIn: return CircIn;
			case EaseType.CircOut: return CircOut;
			case EaseType.ExpoIn: return ExpoIn;
			case EaseType.ExpoOut: return ExpoOut;
			case EaseType.ExpoInOut: return ExpoInOut;
			case EaseType.BackIn: return BackIn;
			case EaseType.BackOut: return BackOut;
			default: return Linear;
		}
	}

	// start + diff * t, with t not clamped to 0..1 (back eases overshoot)
	public static Color unclampedColorLerp(Color start, Color diff, float t)
	{
		return new Color(start.r + diff.r * t, start.g + diff.g * t, start.b + diff.b * t, start.a + diff.a * t);
	}

	public static Vector2 unclampedVector2Lerp(Vector2 start, Vector2 diff, float t)
	{
		return new Vector2(start.x + diff.x * t, start.y + diff.y * t);
	}

	private static float Linear(float t, float b, float c, float d)
	{
		if (d <= 0f) return b + c;
		return c * t / d + b;
	}

	private static float QuadIn(float t, float b, float c, float d)
	{
		if (d <= 0f) return b + c;
		t /= d;
		return c * t * t + b;
	}

	private static float QuadOut(float t, float b, float c, float d)
	{
		if (d <= 0f) return b + c;
		t /= d;
		return -c * t * (t - 2f) + b;
	}

	private static float QuintOut(float t, float b, float c, float d)
	{
		if (d <= 0f) return b + c;
		t = t / d - 1f;
		return c * (t * t * t * t * t + 1f) + b;
	}

	private static float CircIn(float t, float b, float c, float d)
	{
		if (d <= 0f) return b + c;
		t /= d;
		return -c * ((float)Math.Sqrt(Math.Max(0f, 1f - t * t)) - 1f) + b;
	}

	private static float CircOut(float t, float b, float c, float d)
	{
		if (d <= 0f) return b + c;
		t = t / d - 1f;
		return c * (float)Math.Sqrt(Math.Max(0f, 1f - t * t)) + b;
	}

	private static float ExpoIn(float t, float b, float c, float d)
	{
		if (d <= 0f || t >= d) return b + c;
		if (t <= 0f) return b;
		return c * (float)Math.Pow(2.0, 10.0 * (t / d - 1f)) + b;
	}

	private static float ExpoOut(float t, float b, float c, float d)
	{
		if (d <= 0f || t >= d) return b + c;
		return c * (1f - (float)Math.Pow(2.0, -10.0 * t / d)) + b;
	}

	private static float ExpoInOut(float t, float b, float c, float d)
	{
		if (d <= 0f || t >= d) return b + c;
		if (t <= 0f) return b;
		t /= d / 2f;
		if (t < 1f) return c / 2f * (float)Math.Pow(2.0, 10.0 * (t - 1f)) + b;
		return c / 2f * (2f - (float)Math.Pow(2.0, -10.0 * (t - 1f))) + b;
	}

	private static float BackIn(float t, float b, float c, float d)
	{
		if (d <= 0f) return b + c;
		t /= d;
		return c * t * t * ((BACK_OVERSHOOT + 1f) * t - BACK_OVERSHOOT) + b;
	}

	private static float BackOut(float t, float b, float c, float d)
	{
		if (d <= 0f) return b + c;
		t = t / d - 1f;
		return c * (t * t * ((BACK_OVERSHOOT + 1f) * t + BACK_OVERSHOOT) + 1f) + b;
	}
}
