/*
 * A row of DualLabels (for example a bold word followed by plain text, or an amount followed by
 * its currency icon) laid out left to right with spacing points between them. Align places the
 * row so that anchorX of its total width sits on the origin: 0 starts at the origin, 0.5 centres
 * it, 1 ends at it. Call Align again after changing a label's text.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiDualLabel : FContainer
{
	public List<DualLabel> labels = new List<DualLabel>();
	public float spacing;
	
	/// <summary>
	/// The total width of the row at the last Align, spacing included.
	/// </summary>
	public float textWidth;
	
	public MultiDualLabel ()
	{
	}
	
	public void AddLabel (DualLabel label)
	{
		labels.Add(label);
		AddChild(label);
	}
	
	public void Align ()
	{
		Align(0.5f);
	}
	
	public void Align (float anchorX)
	{
		float totalWidth = 0;
		for(int i = 0; i < labels.Count; i++)
		{
			if(i > 0) totalWidth += spacing;
			totalWidth += labels[i].textWidth;
		}
		textWidth = totalWidth;
		
		float labelX = -totalWidth * anchorX;
		for(int i = 0; i < labels.Count; i++)
		{
			DualLabel label = labels[i];
			label.SetAnchor(0, 0.5f);
			label.x = labelX;
			labelX += label.textWidth + spacing;
		}
	}
}
