// Stand-in for FWipeSprite (Futile framework extra): a sprite shown only in part; wipeLeftAmount
// is the shown fraction (0 to 1) from the left edge.
using UnityEngine;

public class FWipeSprite : FSprite
{
	private float _wipeLeftAmount = 1f;

	public FWipeSprite(string elementName) : base(elementName)
	{
	}

	public float wipeLeftAmount
	{
		get { return _wipeLeftAmount; }
		set { _wipeLeftAmount = Mathf.Clamp01(value); }
	}
}
