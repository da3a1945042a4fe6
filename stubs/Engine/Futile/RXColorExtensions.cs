// Stand-in for RXColorExtensions (Futile framework): colour extension methods.
using UnityEngine;

public static class RXColorExtensions
{
	public static Color CloneWithNewAlpha(this Color color, float alpha)
	{
		return new Color(color.r, color.g, color.b, alpha);
	}
}
