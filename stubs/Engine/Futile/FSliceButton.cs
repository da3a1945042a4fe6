// Stand-in for FSliceButton (Futile framework extra): a button drawn with a slice sprite of a given
// size; touch handling as FButton (press on a touch that begins inside, release if still inside).
using UnityEngine;

public class FSliceButton : FContainer, FSingleTouchableInterface
{
	public delegate void ButtonSignalDelegate(FSliceButton button);

	public event ButtonSignalDelegate SignalPress;
	public event ButtonSignalDelegate SignalRelease;
	public event ButtonSignalDelegate SignalReleaseOutside;

	protected FSliceSprite _sprite;
	protected FAtlasElement _upElement;
	protected FAtlasElement _downElement;
	protected Color _upColor = Color.white;
	protected Color _downColor = Color.white;
	protected bool _isTouchDown = false;
	// Colours follow the touch only once SetColors has given them
	private bool _hasColors = false;

	public bool isEnabled = true;
	public bool isTouchable = true;

	public FSliceButton(float width, float height, string upElementName, string downElementName)
	{
		_upElement = Futile.atlasManager.GetElementWithName(upElementName);
		_downElement = Futile.atlasManager.GetElementWithName(downElementName);
		_sprite = new FSliceSprite(upElementName, width, height, 4f, 4f, 4f, 4f);
		AddChild(_sprite);
		EnableSingleTouch();
	}

	public FSliceSprite sprite
	{
		get { return _sprite; }
	}

	public float width
	{
		get { return _sprite.width; }
		set { _sprite.width = value; }
	}

	public float height
	{
		get { return _sprite.height; }
		set { _sprite.height = value; }
	}

	public float anchorX
	{
		get { return _sprite.anchorX; }
		set { _sprite.anchorX = value; }
	}

	public float anchorY
	{
		get { return _sprite.anchorY; }
		set { _sprite.anchorY = value; }
	}

	public void SetColors(Color upColor, Color downColor)
	{
		_upColor = upColor;
		_downColor = downColor;
		_hasColors = true;
		_sprite.color = _isTouchDown ? _downColor : _upColor;
	}

	public void SetElements(string upElementName, string downElementName)
	{
		_upElement = Futile.atlasManager.GetElementWithName(upElementName);
		_downElement = Futile.atlasManager.GetElementWithName(downElementName);
		_sprite.element = _isTouchDown ? _downElement : _upElement;
	}

	// The sprite's bounds in this node's space
	private Rect GetHitRect()
	{
		Rect local = _sprite.localRect;
		return new Rect(_sprite.x + local.x, _sprite.y + local.y, local.width, local.height);
	}

	private void ShowDown(bool isDown)
	{
		_isTouchDown = isDown;
		_sprite.element = isDown ? _downElement : _upElement;
		if (_hasColors) _sprite.color = isDown ? _downColor : _upColor;
	}

	public bool HandleSingleTouchBegan(FTouch touch)
	{
		if (!isEnabled || !isTouchable || !IsAncestryVisible()) return false;
		if (!GetHitRect().Contains(GetLocalTouchPosition(touch))) return false;
		ShowDown(true);
		if (SignalPress != null) SignalPress(this);
		return true;
	}

	public void HandleSingleTouchMoved(FTouch touch)
	{
		ShowDown(GetHitRect().Contains(GetLocalTouchPosition(touch)));
	}

	public void HandleSingleTouchEnded(FTouch touch)
	{
		ShowDown(false);
		if (GetHitRect().Contains(GetLocalTouchPosition(touch)))
		{
			if (SignalRelease != null) SignalRelease(this);
		}
		else
		{
			if (SignalReleaseOutside != null) SignalReleaseOutside(this);
		}
	}

	// A taken-away touch counts as released outside, so a pressed look can be undone
	public void HandleSingleTouchCanceled(FTouch touch)
	{
		ShowDown(false);
		if (SignalReleaseOutside != null) SignalReleaseOutside(this);
	}

	// Centre of the touch area in this node's space (for the screen report)
	internal Vector2 GetHitCentre()
	{
		return GetHitRect().center;
	}
}
