/// <summary>
/// Base lot description whose factory methods return null unless overridden.
/// </summary>
public class LotData
{
	public Lot lot;
	public Footer footer;

	public LotData()
	{
		
	}
	
	public virtual Lot CreateLot(int index)
	{
		return null;
	}
	
	public virtual Footer CreateFooter()
	{
		return null;
	}
}
