/// <summary>
/// Creates the entrance lot and its footer from this data.
/// </summary>
public class EntranceLotData : LotData
{
	public override Lot CreateLot(int index)
	{
		return new EntranceLot(this, index);
	}

	public override Footer CreateFooter()
	{
		return new EntranceLotFooter(this);
	}
}
