// Stand-in for UnityEngine.Rect (Unity engine): only the members the game and the Futile stand-in call.
using System;

namespace UnityEngine
{
	public struct Rect : IEquatable<Rect>
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		// Setting a min keeps the max where it was, like Unity
		public float xMin
		{
			get { return x; }
			set { float oldMax = xMax; x = value; width = oldMax - x; }
		}

		public float yMin
		{
			get { return y; }
			set { float oldMax = yMax; y = value; height = oldMax - y; }
		}

		public float xMax
		{
			get { return x + width; }
			set { width = value - x; }
		}

		public float yMax
		{
			get { return y + height; }
			set { height = value - y; }
		}

		public Vector2 center
		{
			get { return new Vector2(x + width / 2f, y + height / 2f); }
			set { x = value.x - width / 2f; y = value.y - height / 2f; }
		}

		public Vector2 position
		{
			get { return new Vector2(x, y); }
			set { x = value.x; y = value.y; }
		}

		// Inclusive of min, exclusive of max
		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Overlaps(Rect other)
		{
			return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
		}

		public static bool operator ==(Rect a, Rect b)
		{
			return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		}
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }

		public bool Equals(Rect other) { return this == other; }
		public override bool Equals(object other) { return other is Rect && Equals((Rect)other); }
		public override int GetHashCode() { return HashCode.Combine(x, y, width, height); }

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}
}
