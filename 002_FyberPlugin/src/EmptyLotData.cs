/*
 * Factory for the empty lot: CreateLot builds an EmptyLot view and CreateFooter an EmptyLotFooter,
 * each given this data.
 */
using UnityEngine;

public class EmptyLotData : LotData
{
    public EmptyLotData()
    {

    }
    
    public override Lot CreateLot(int index)
    {
        return new EmptyLot(this, index);
    }
    
    public override Footer CreateFooter()
    {
        return new EmptyLotFooter(this);
    }
}
