// Stand-in for FCharInfo (Futile framework): one font character's texture corners.
using UnityEngine;

public class FCharInfo
{
	public Vector2 uvTopLeft;
	public Vector2 uvTopRight;
	public Vector2 uvBottomRight;
	public Vector2 uvBottomLeft;
}
