using UnityEngine;

public class Lot : FContainer
{
	//can be Farm, Forest, etc
	public LotData lotData;
	
	//what index this lot is if we're thinking of them lined up in a row, 0 is first, 1 is next etc.
	public int index;
	
	public int cols;
	public int rows;
	
	protected ZooMode _zooMode;
	
	public Lot(LotData lotData, int index)
	{
		this.lotData = lotData;
		this.index = index;
		this.cols = Config.LOT_COLS;
		this.rows = Config.LOT_ROWS;
	}
	
	public virtual void Destroy()
	{
		
	}
	
	public virtual string GetVisitorSaying()
	{
		return "PLACEHOLDER";
	}
	
	public virtual void UpdateMode(float duration)
	{
		
	}
	
	public virtual void SetZooMode(ZooMode zooMode, float duration)
	{
		if(_zooMode == zooMode) return;
		
		_zooMode = zooMode;
		
		UpdateMode(duration);
	}
	
	public ZooMode zooMode
	{
		get
		{
			return _zooMode;
		}
	}
}
