// Stand-in for RXRect (Futile framework): a mutable rectangle (x, y at the bottom left).
using UnityEngine;

public class RXRect
{
	public float x;
	public float y;
	public float width;
	public float height;

	public RXRect(float x, float y, float width, float height)
	{
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}

	public RXRect Clone()
	{
		return new RXRect(x, y, width, height);
	}

	public bool Contains(Vector2 point)
	{
		return point.x >= x && point.x <= x + width && point.y >= y && point.y <= y + height;
	}

	// True when the two overlap
	public bool CheckIntersect(RXRect other)
	{
		return x + width >= other.x && x <= other.x + other.width && y + height >= other.y && y <= other.y + other.height;
	}
}
