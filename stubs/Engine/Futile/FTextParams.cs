// Stand-in for FTextParams (Futile framework): spacing settings for a label (none are read).
public class FTextParams
{
	public FTextParams()
	{
	}
}
