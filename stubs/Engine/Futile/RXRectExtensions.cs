// Stand-in for RXRectExtensions (Futile framework): Rect extension methods.
using UnityEngine;

public static class RXRectExtensions
{
	// Grown by expansion on every side
	public static Rect CloneWithExpansion(this Rect rect, float expansion)
	{
		return new Rect(rect.x - expansion, rect.y - expansion, rect.width + expansion * 2f, rect.height + expansion * 2f);
	}
}
