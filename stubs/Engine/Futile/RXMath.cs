// Stand-in for RXMath (Futile framework): small maths helpers.
using System;
using UnityEngine;

public static class RXMath
{
	// The point at distance from the origin along an angle in degrees, clockwise from +x (as node
	// rotation)
	public static Vector2 GetOffsetFromAngle(float angle, float distance)
	{
		float radians = angle * Mathf.Deg2Rad;
		return new Vector2((float)Math.Cos(radians) * distance, -(float)Math.Sin(radians) * distance);
	}

	// Never negative for a positive divisor
	public static int Mod(int dividend, int divisor)
	{
		if (divisor == 0) return 0;
		int result = dividend % divisor;
		return result < 0 ? result + Math.Abs(divisor) : result;
	}

	// Called as RXMath.RoundUpToNearest(value, step) and as value.RoundUpToNearest(step)
	public static int RoundUpToNearest(this float value, float step)
	{
		if (step == 0f) return (int)Math.Ceiling(value);
		return (int)(Math.Ceiling(value / step) * step);
	}

	// Triangle wave from 0 to 1 and back, period 1
	public static float Saw(float input)
	{
		float t = input - (float)Math.Floor(input);
		return t < 0.5f ? t * 2f : 2f - t * 2f;
	}
}
