// Stand-in for RXScroller (Futile framework): one-axis drag scrolling with momentum. The position
// moves against the finger (dragging towards + lowers it); past the bounds a drag gives half as
// much and, once let go, the position springs back. Update, called each frame, returns true while
// the position changes.
using UnityEngine;

public class RXScroller
{
	// Speed kept per frame inside the bounds and outside them
	public float WEAK_FRICTION = 0.9f;
	public float STRONG_FRICTION = 0.5f;

	private const float SPRING_STRENGTH = 0.15f;
	private const float MIN_SPEED = 0.01f;
	private const float MIN_MOVE = 0.001f;
	private const float SNAP_DISTANCE = 0.01f;

	public float boundsMin;
	public float boundsMax;
	public bool isDragging = false;

	private float _pos;
	private float _speed = 0f;
	private float _lastUpdatePos;
	private float _dragStartPos;
	private float _dragStartTouch;
	private float _lastDragPos;

	public RXScroller(float pos, float boundsMin, float boundsMax)
	{
		_pos = pos;
		_lastUpdatePos = pos;
		this.boundsMin = boundsMin;
		this.boundsMax = boundsMax;
	}

	public void SetBounds(float boundsMin, float boundsMax)
	{
		this.boundsMin = boundsMin;
		this.boundsMax = boundsMax;
	}

	public float GetPos()
	{
		return _pos;
	}

	public void SetPos(float pos)
	{
		_pos = pos;
	}

	public void SetSpeed(float speed)
	{
		_speed = speed;
	}

	public void BeginDrag(float touchPos)
	{
		isDragging = true;
		_speed = 0f;
		_dragStartPos = _pos;
		_dragStartTouch = touchPos;
		_lastDragPos = _pos;
	}

	public void UpdateDrag(float touchPos)
	{
		if (!isDragging) return;
		float target = _dragStartPos - (touchPos - _dragStartTouch);
		// Resistance past the bounds
		if (target < boundsMin) target = boundsMin - (boundsMin - target) * 0.5f;
		else if (target > boundsMax) target = boundsMax + (target - boundsMax) * 0.5f;
		_pos = target;
	}

	// Lets go with the speed of the last frame's drag
	public void EndDrag(float touchPos)
	{
		if (!isDragging) return;
		UpdateDrag(touchPos);
		isDragging = false;
		_speed = _pos - _lastDragPos;
	}

	public void CancelDrag()
	{
		isDragging = false;
		_speed = 0f;
	}

	public bool Update()
	{
		if (isDragging)
		{
			// The position the next frame's drag speed is measured from
			_lastDragPos = _pos;
		}
		else
		{
			bool isOutside = _pos < boundsMin || _pos > boundsMax;
			_speed *= isOutside ? STRONG_FRICTION : WEAK_FRICTION;
			if (Mathf.Abs(_speed) < MIN_SPEED) _speed = 0f;
			_pos += _speed;

			// Spring back to the nearest bound
			if (_pos < boundsMin)
			{
				_pos += (boundsMin - _pos) * SPRING_STRENGTH;
				if (boundsMin - _pos < SNAP_DISTANCE) _pos = boundsMin;
			}
			else if (_pos > boundsMax)
			{
				_pos -= (_pos - boundsMax) * SPRING_STRENGTH;
				if (_pos - boundsMax < SNAP_DISTANCE) _pos = boundsMax;
			}
		}

		bool didMove = Mathf.Abs(_pos - _lastUpdatePos) > MIN_MOVE;
		_lastUpdatePos = _pos;
		return didMove;
	}
}
