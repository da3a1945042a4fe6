// Stand-in for UnityEngine.Random (Unity engine): System.Random underneath.
using System;

namespace UnityEngine
{
	public static class Random
	{
		private static readonly System.Random _random = new System.Random();

		// 0..1
		public static float value { get { return (float)_random.NextDouble(); } }

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = _random.NextDouble() * Math.PI * 2.0;
				double radius = Math.Sqrt(_random.NextDouble());
				return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
			}
		}

		// min..max inclusive
		public static float Range(float min, float max)
		{
			return min + (float)_random.NextDouble() * (max - min);
		}

		// min inclusive, max exclusive (min when they meet)
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return _random.Next(min, max);
		}
	}
}
