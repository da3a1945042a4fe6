/// <summary>
/// Lot data that creates a SideLot and its empty footer.
/// </summary>
public class SideLotData : LotData
{
	public SideLotData()
	{
	}

	public override Lot CreateLot(int index)
	{
		return new SideLot(this, index);
	}

	public override Footer CreateFooter()
	{
		return new SideLotFooter(this);
	}
}
