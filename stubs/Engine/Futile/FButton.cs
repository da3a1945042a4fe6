// Stand-in for FButton (Futile framework): a sprite that takes a touch that begins inside hitRect
// (SignalPress), shows its down element while held, and on lift sends SignalRelease if the touch
// is still inside, else SignalReleaseOutside.
using UnityEngine;

public class FButton : FContainer, FSingleTouchableInterface
{
	public delegate void ButtonSignalDelegate(FButton button);

	public event ButtonSignalDelegate SignalPress;
	public event ButtonSignalDelegate SignalRelease;
	public event ButtonSignalDelegate SignalReleaseOutside;

	protected FSprite _sprite;
	protected FAtlasElement _upElement;
	protected FAtlasElement _downElement;
	protected FAtlasElement _overElement;
	protected bool _isTouchDown = false;
	private bool _hasHitRect = false;
	private Rect _hitRect;

	public bool isEnabled = true;
	public bool isTouchable = true;

	public FButton(string upElementName) : this(upElementName, upElementName)
	{
	}

	public FButton(string upElementName, string downElementName)
	{
		_upElement = Futile.atlasManager.GetElementWithName(upElementName);
		_downElement = Futile.atlasManager.GetElementWithName(downElementName);
		_sprite = new FSprite(_upElement);
		AddChild(_sprite);
		EnableSingleTouch();
	}

	public FSprite sprite
	{
		get { return _sprite; }
	}

	// The touch area in this node's space; until set, the sprite's current bounds
	public Rect hitRect
	{
		get { return _hasHitRect ? _hitRect : GetSpriteBounds(); }
		set { _hitRect = value; _hasHitRect = true; }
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

	public void SetAnchor(float x, float y)
	{
		_sprite.SetAnchor(x, y);
	}

	public void SetElements(FAtlasElement upElement, FAtlasElement downElement, FAtlasElement overElement)
	{
		_upElement = upElement;
		_downElement = downElement;
		_overElement = overElement;
		_sprite.element = _isTouchDown && _downElement != null ? _downElement : _upElement;
	}

	private Rect GetSpriteBounds()
	{
		Rect local = _sprite.localRect;
		float x0 = _sprite.x + local.xMin * _sprite.scaleX;
		float x1 = _sprite.x + local.xMax * _sprite.scaleX;
		float y0 = _sprite.y + local.yMin * _sprite.scaleY;
		float y1 = _sprite.y + local.yMax * _sprite.scaleY;
		return new Rect(Mathf.Min(x0, x1), Mathf.Min(y0, y1), Mathf.Abs(x1 - x0), Mathf.Abs(y1 - y0));
	}

	private void ShowDown(bool isDown)
	{
		_isTouchDown = isDown;
		FAtlasElement shown = isDown && _downElement != null ? _downElement : _upElement;
		if (shown != null && _sprite.element != shown) _sprite.element = shown;
	}

	public bool HandleSingleTouchBegan(FTouch touch)
	{
		if (!isEnabled || !isTouchable || !IsAncestryVisible()) return false;
		if (!hitRect.Contains(GetLocalTouchPosition(touch))) return false;
		ShowDown(true);
		if (SignalPress != null) SignalPress(this);
		return true;
	}

	public void HandleSingleTouchMoved(FTouch touch)
	{
		ShowDown(hitRect.Contains(GetLocalTouchPosition(touch)));
	}

	public void HandleSingleTouchEnded(FTouch touch)
	{
		ShowDown(false);
		if (hitRect.Contains(GetLocalTouchPosition(touch)))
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
		return hitRect.center;
	}
}
