// Stand-in for FLetterQuad (Futile framework): one laid-out character of a label.
using UnityEngine;

public class FLetterQuad
{
	public FCharInfo charInfo;
	public Rect rect;
}
