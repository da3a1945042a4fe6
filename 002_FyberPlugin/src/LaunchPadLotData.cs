/*
 * Factory that builds the launch-pad lot and its footer from this data.
 */
using UnityEngine;

public class LaunchPadLotData : LotData 
{
    public override Lot CreateLot(int index)
    {
        return new LaunchPadLot(this, index);
    }

    public override Footer CreateFooter()
    {
        return new LaunchPadLotFooter(this);
    }
}
