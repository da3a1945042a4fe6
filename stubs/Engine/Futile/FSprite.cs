// Stand-in for FSprite (Futile framework): an element shown at an anchor; width and height are
// the element's size times the scale (setting them sets the scale).
using UnityEngine;

public class FSprite : FFacetElementNode
{
	protected float _anchorX = 0.5f;
	protected float _anchorY = 0.5f;
	protected Color _color = Color.white;
	protected Rect _localRect;

	protected FSprite()
	{
	}

	public FSprite(string elementName) : this(Futile.atlasManager.GetElementWithName(elementName))
	{
	}

	public FSprite(FAtlasElement element)
	{
		this.element = element;
	}

	public override FAtlasElement element
	{
		get { return _element; }
		set
		{
			_element = value;
			UpdateLocalRect();
		}
	}

	// The unscaled bounds in this node's space, placed by the anchor
	protected virtual void UpdateLocalRect()
	{
		float w = _element == null ? 0f : _element.sourceSize.x;
		float h = _element == null ? 0f : _element.sourceSize.y;
		_localRect = new Rect(-_anchorX * w, -_anchorY * h, w, h);
	}

	public Rect localRect
	{
		get { return _localRect; }
	}

	public virtual float width
	{
		get { return _scaleX * _localRect.width; }
		set { _scaleX = _localRect.width == 0f ? 0f : value / _localRect.width; }
	}

	public virtual float height
	{
		get { return _scaleY * _localRect.height; }
		set { _scaleY = _localRect.height == 0f ? 0f : value / _localRect.height; }
	}

	public float anchorX
	{
		get { return _anchorX; }
		set { _anchorX = value; UpdateLocalRect(); }
	}

	public float anchorY
	{
		get { return _anchorY; }
		set { _anchorY = value; UpdateLocalRect(); }
	}

	public void SetAnchor(float newX, float newY)
	{
		_anchorX = newX;
		_anchorY = newY;
		UpdateLocalRect();
	}

	public void SetAnchor(Vector2 newAnchor)
	{
		SetAnchor(newAnchor.x, newAnchor.y);
	}

	public Vector2 GetAnchor()
	{
		return new Vector2(_anchorX, _anchorY);
	}

	public virtual Color color
	{
		get { return _color; }
		set { _color = value; }
	}
}
