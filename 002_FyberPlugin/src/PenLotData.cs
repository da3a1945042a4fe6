/*
 * Describes a pen lot. While the pen's build timer has ticks left it creates a construction lot,
 * afterwards a pen lot, and it always creates a PenLotFooter.
 */
using UnityEngine;

public class PenLotData : LotData
{
	public PenData penData;

	public PenLotData (PenData penData)
	{
		this.penData = penData;
	}

	public override Lot CreateLot (int index)
	{
		if ( penData.buildTimer.ticksLeft > 0 ) {
			return new ConstructionLot(this, index);
		} else {
			return new PenLot(this, index);
		}
	}
	
	public override Footer CreateFooter ()
	{
		return new PenLotFooter(this);
	}

}
