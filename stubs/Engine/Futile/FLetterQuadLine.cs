// Stand-in for FLetterQuadLine (Futile framework): one laid-out line of a label.
public class FLetterQuadLine
{
	public FLetterQuad[] quads = new FLetterQuad[0];
}
