/*
 * Lot data tied to a region, producing garden lots and a footer that each receive this object.
 */
using UnityEngine;

public class GardenLotData : LotData 
{
	public RegionData region;

	public GardenLotData(RegionData region)
	{
		this.region = region;
	}

	public override Lot CreateLot(int index)
	{
		return new GardenLot(this, index);
	}

	public override Footer CreateFooter()
	{
		return new GardenLotFooter(this);
	}
}
