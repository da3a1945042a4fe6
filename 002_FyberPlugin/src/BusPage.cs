/*
 * Base page sized to the section; Show does nothing by default, and Close detaches the page from
 * its parent.
 */
using UnityEngine;

public class BusPage : FContainer
{
	public float width;
	public float height;
	
	public BusPage()
	{
	    width = Config.WIDTH;
	    height = Config.SECTION_HEIGHT;
	}
	
	public virtual void Show(float delay)
	{
	}
	
	public virtual void Close()
	{
		RemoveFromContainer();
	}
}
