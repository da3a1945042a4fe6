//
// AdminLotData.cs
//
using UnityEngine;

public class AdminLotData : LotData
{
	public AdminLotData()
	{
	}

	/// <summary>
	/// Factory used to build this lot's scene object for a given lot index.
	/// </summary>
	public override Lot CreateLot(int index)
	{
		return new AdminLot(this, index);
	}

	public override Footer CreateFooter()
	{
		return new AdminLotFooter(this);
	}
}
