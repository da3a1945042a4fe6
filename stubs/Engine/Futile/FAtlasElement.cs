// Stand-in for FAtlasElement (Futile framework): a named image; no art ships, so every element is
// a blank placeholder of a fixed size (in points).
using UnityEngine;

public class FAtlasElement
{
	public const float PLACEHOLDER_SIZE = 16f;

	public string name;
	// The trimmed image inside the source image, in points
	public Rect sourceRect;
	// The untrimmed image size, in points
	public Vector2 sourceSize;

	public FAtlasElement(string name)
	{
		this.name = name;
		sourceRect = new Rect(0f, 0f, PLACEHOLDER_SIZE, PLACEHOLDER_SIZE);
		sourceSize = new Vector2(PLACEHOLDER_SIZE, PLACEHOLDER_SIZE);
	}

	// The trimmed size becomes the bounds (a placeholder has nothing trimmed)
	public void UseTrimmedSizeAsBounds()
	{
		sourceSize = new Vector2(sourceRect.width, sourceRect.height);
		sourceRect = new Rect(0f, 0f, sourceRect.width, sourceRect.height);
	}
}
