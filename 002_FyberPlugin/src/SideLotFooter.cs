/// <summary>
/// Footer for side lots that adds only a typed data reference.
/// </summary>
public class SideLotFooter : Footer 
{
	public SideLotData lotData;

	public SideLotFooter(SideLotData lotData) : base(lotData)
	{
		this.lotData = lotData;
	}

	public override void Destroy()
	{
	}
}
