/*
 * A bar of numDashes slots inside a border; SetupDashes fills the first slots with coloured dashes.
 * barContainer holds the border, the dashes and any labels the owner adds; dashOffset is where the
 * first slot's left edge sits in it, and totalWidth is the width of all slots together. For a new
 * dash, PrepForShow empties the last one and ShowLastDash grows it back in.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelBar : FContainer
{
	public const float TOTAL_WIDTH = 75f;
	public const float DASH_GAP = 1f;
	public const float DASH_HEIGHT = 5f;
	
	/// <summary>
	/// Slots per level label: the multi-level bar marks a level every five dashes.
	/// </summary>
	public const int DASHES_PER_LABEL = 5;
	
	public int numDashes;
	public FContainer barContainer;
	public FSprite borderSprite;
	public List<FSprite> dashes = new List<FSprite>();
	public Vector2 dashOffset;
	public float totalWidth;
	
	private float _dashWidth;
	
	public LevelBar (int numDashes)
	{
		this.numDashes = numDashes;
		
		totalWidth = TOTAL_WIDTH;
		_dashWidth = (totalWidth - DASH_GAP * (numDashes - 1)) / numDashes;
		dashOffset = new Vector2(-totalWidth / 2f, 5.5f);
		
		AddChild(barContainer = new FContainer());
		
		barContainer.AddChild(borderSprite = new FSprite("UI/Stats/LevelBar_" + numDashes));
		borderSprite.SetPosition(0, dashOffset.y);
	}
	
	/// <summary>
	/// One dash per entry, from the left, in the entry's colour; earlier dashes are replaced.
	/// </summary>
	public void SetupDashes (List<DashData> dashDatas)
	{
		for(int i = 0; i < dashes.Count; i++) dashes[i].RemoveFromContainer();
		dashes.Clear();
		
		int count = Mathf.Min(dashDatas.Count, numDashes);
		for(int i = 0; i < count; i++)
		{
			FSprite dash = new FSprite("Box");
			dash.SetAnchor(0, 0.5f);
			dash.width = _dashWidth;
			dash.height = DASH_HEIGHT;
			dash.color = dashDatas[i].color;
			dash.SetPosition(dashOffset.x + i * (_dashWidth + DASH_GAP), dashOffset.y);
			barContainer.AddChild(dash);
			dashes.Add(dash);
		}
	}
	
	/// <summary>
	/// Where a label for level index goes: above the bar, at the slot where that level starts.
	/// </summary>
	public Vector2 GetLabelPos (int index)
	{
		float x = dashOffset.x + index * DASHES_PER_LABEL * (_dashWidth + DASH_GAP);
		return new Vector2(x, dashOffset.y + 8f);
	}
	
	/// <summary>
	/// Empties the last dash so ShowLastDash can grow it in.
	/// </summary>
	public void PrepForShow ()
	{
		if(dashes.Count == 0) return;
		
		dashes[dashes.Count - 1].width = 0;
	}
	
	public void ShowLastDash ()
	{
		if(dashes.Count == 0) return;
		
		FSprite lastDash = dashes[dashes.Count - 1];
		Go.killAllTweensWithTarget(lastDash);
		Go.to(lastDash, 0.4f, new TweenConfig().floatProp("width", _dashWidth).setDelay(0.2f).setEaseType(EaseType.QuadOut));
	}
}
