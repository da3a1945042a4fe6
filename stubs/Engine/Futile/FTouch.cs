// Stand-in for FTouch (Futile framework): one finger's touch in points (origin at the screen centre).
using UnityEngine;

public class FTouch
{
	public int fingerId;
	public Vector2 position;
	public TouchPhase phase;
	public FTouchSlot slot;
}
