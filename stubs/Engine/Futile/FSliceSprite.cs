// Stand-in for FSliceSprite (Futile framework): a nine-slice sprite whose width and height are its
// own size (not a scale of the element).
using UnityEngine;

public class FSliceSprite : FSprite
{
	private float _width;
	private float _height;
	private float _insetTop;
	private float _insetRight;
	private float _insetBottom;
	private float _insetLeft;

	public bool shouldRemoveCenterSlice = false;

	public FSliceSprite(string elementName, float width, float height, float insetTop, float insetRight, float insetBottom, float insetLeft)
	{
		_width = width;
		_height = height;
		_insetTop = insetTop;
		_insetRight = insetRight;
		_insetBottom = insetBottom;
		_insetLeft = insetLeft;
		element = Futile.atlasManager.GetElementWithName(elementName);
	}

	protected override void UpdateLocalRect()
	{
		_localRect = new Rect(-_anchorX * _width, -_anchorY * _height, _width, _height);
	}

	public override float width
	{
		get { return _width; }
		set { _width = value; UpdateLocalRect(); }
	}

	public override float height
	{
		get { return _height; }
		set { _height = value; UpdateLocalRect(); }
	}
}
