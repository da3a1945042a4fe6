/*
 * Container base for moving game objects; Advance does nothing until a subclass such as LiveBus
 * overrides it.
 */
using UnityEngine;

public class FunkyEntity : FContainer
{
	public FunkyEntity()
	{
	}
	
	public virtual void Advance()
	{
		
	}
}
