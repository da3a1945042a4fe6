// Stand-in for FScreen (Futile framework): the screen size in points (pixels / Futile.displayScale).
using UnityEngine;

public class FScreen
{
	public float width;
	public float height;
	public float halfWidth;
	public float halfHeight;
	public float pixelWidth;
	public float pixelHeight;

	public FScreen()
	{
		pixelWidth = Screen.width;
		pixelHeight = Screen.height;
		width = pixelWidth * Futile.displayScaleInverse;
		height = pixelHeight * Futile.displayScaleInverse;
		halfWidth = width * 0.5f;
		halfHeight = height * 0.5f;
	}
}
