/*
 * Describes one sprite-backed obstacle: its sprite path, rectangle, type, anchor and offset, plus
 * optional flipbook and light sprites. The shorter constructors forward to the three-argument one
 * and default the type to Standard. When no path is given, the sprite path is an empty string.
 * Every setter returns the same instance, so a caller can chain them after construction.
 */
using UnityEngine;

public class CollidableData
{
	public string spritePath;
	public RXRect rect;
	public bool shouldBeAtBack;
	/// <summary>
	/// Starts at (0.5, 0.1) unless SetAnchor replaces it; offset starts at zero.
	/// </summary>
	public Vector2 anchor = new Vector2(0.5f, 0.1f);
	public Vector2 offset = new Vector2(0f, 0f);
	public CollidableDataType type;
	public string[] flipbookSprites;
	public int[] flipbookFrames;
	public string lightSpritePath;
	public string[] lightFlipbookSprites;
	public int[] lightFlipbookFrames;
	public float animFrameTime;

	public CollidableData(RXRect rect) : this(string.Empty, rect, CollidableDataType.Standard)
	{
	}
	
	public CollidableData(string path, RXRect rect) : this(path, rect, CollidableDataType.Standard)
	{
	}
	
	public CollidableData(string path, RXRect rect, CollidableDataType type)
	{
		this.spritePath = path;
		this.rect = rect;
		this.type = type;
	}
	
	public CollidableData SetShouldBeAtBack(bool shouldBeAtBack)
	{
		this.shouldBeAtBack = shouldBeAtBack;
		return this;
	}
	
	public CollidableData SetAnchor(float anchorX, float anchorY)
	{
		this.anchor = new Vector2(anchorX, anchorY);
		return this;
	}
	
	public CollidableData SetOffset(float x, float y)
	{
		this.offset = new Vector2(x, y);
		return this;
	}
	
	/// <summary>
	/// Stores the caller's array reference as is, so later changes to that array show up here; the
	/// other array setters behave the same way.
	/// </summary>
	public CollidableData SetFlipbookSprites(string[] sprites)
	{
		this.flipbookSprites = sprites;
		return this;
	}
	
	public CollidableData SetFlipbookFrames(int[] frames)
	{
		this.flipbookFrames = frames;
		return this;
	}
	
	public CollidableData SetLightSprite(string path)
	{
		this.lightSpritePath = path;
		return this;
	}
	
	public CollidableData SetLightFlipbookSprites(string[] sprites)
	{
		this.lightFlipbookSprites = sprites;
		return this;
	}
	
	public CollidableData SetLightFlipbookFrames(int[] frames)
	{
		this.lightFlipbookFrames = frames;
		return this;
	}
	
	public CollidableData SetAnimFrameTime(float time)
	{
		this.animFrameTime = time;
		return this;
	}
}
