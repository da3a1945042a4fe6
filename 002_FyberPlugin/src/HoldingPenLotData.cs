/*
 * Factory that builds the holding-pen lot and its footer from this data.
 */
using UnityEngine;

public class HoldingPenLotData : LotData 
{
    public override Lot CreateLot(int index)
    {
        return new HoldingPenLot(this, index);
    }

    public override Footer CreateFooter()
    {
        return new HoldingPenLotFooter(this);
    }
}
