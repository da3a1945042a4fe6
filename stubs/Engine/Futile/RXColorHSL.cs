// Stand-in for RXColorHSL (Futile framework): a colour as hue, saturation and lightness (0 to 1).
public class RXColorHSL
{
	public float h = 0f;
	public float s = 0f;
	public float l = 0f;
	public float a = 1f;

	public RXColorHSL(float h, float s, float l, float a)
	{
		this.h = h;
		this.s = s;
		this.l = l;
		this.a = a;
	}
}
