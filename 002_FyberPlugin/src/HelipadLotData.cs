/*
 * Creates the helipad scene lot and its footer through its two factory overrides.
 */
using UnityEngine;

public class HelipadLotData : LotData
{
	public HelipadLotData() : base()
	{
		
	}
	
	public override Lot CreateLot (int index)
	{
		return new HelipadLot(this, index);
	}
	
	public override Footer CreateFooter()
	{
		return new HelipadLotFooter(this);
	}
}
