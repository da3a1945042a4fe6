/*
 * Shows a horizontal strip with one ScrollerHatChip per buyable hat, scrolled by an RXScroller
 * that HandleUpdate steps each frame. On a touch, Began records the start point and the chip under
 * it. Moved then takes one of two paths. A downward pull of more than 4 units on a chip with a
 * positive count goes out through SignalDragDownwards and cancels the touch. A sideways move over
 * 6 units, or leaving the chip, starts a scroll drag. Ended and Canceled finish or cancel the
 * scroll and forget the chip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HatScroller : FContainer, FCapturedTouchableInterface, FSingleTouchableInterface
{
	public const float EDGE_PADDING = 1.0f;
	
	public float width;
	public float height;
	public AnimalData animal;
	
	/// <summary>
	/// Kept in the same order as _hatDatas, with chip i centred at WIDTH*i + WIDTH/2;
	/// GetHatChipAtTouch relies on this layout to find a chip by division.
	/// </summary>
	private List<ScrollerHatChip> _chips = new List<ScrollerHatChip>();

	private float _touchStartX;
	private float _touchStartY;

	private FContainer _outer;
	private FContainer _content;
	private List<HatData> _hatDatas;
	private float _totalWidth; 

	private ScrollerHatChip _tapChip;

	private RXScroller _scroller;

	private bool _isDragging = false;
	
	public Action<ScrollerHatChip> SignalDragDownwards;
	
	public HatScroller(AnimalData animal) : base()
	{
		this.animal = animal;
		
		this.width = Config.WIDTH;
		this.height = ScrollerHatChip.HEIGHT + 2.0f;
		
		this.AddChild(this._outer = new FContainer());
		this._outer.AddChild(this._content = new FContainer());
		
		this._hatDatas = Core.hatter.buyableHatDatas;
		
		for (int i = 0; i < this._hatDatas.Count; i++)
		{
			HatData hatData = this._hatDatas[i];
			
			ScrollerHatChip hatChip = new ScrollerHatChip(hatData, animal);
			hatChip.x = ScrollerHatChip.WIDTH * i + (ScrollerHatChip.WIDTH / 2.0f);
			
			this._content.AddChild(hatChip);
			this._totalWidth += ScrollerHatChip.WIDTH;
			
			this._chips.Add(hatChip);
		}

		int activeLotIndex = ZooSection.instance.GetActiveLotIndex();

		this._outer.x = -this.width / 2.0f + EDGE_PADDING;

		// Works out to totalWidth - (width - EDGE_PADDING). With a width of 320 and content 300
		// wide this is -19, so the content is shifted right by 9.5 to centre it and scrolling is
		// clamped to 0.
		float maxScrollerX = this._totalWidth - (this.width - EDGE_PADDING * 2.0f + EDGE_PADDING);
		
		if (maxScrollerX < 0.0f)
		{
			this._outer.x += (-maxScrollerX / 2.0f);
			maxScrollerX = 0.0f;
		}
		
		this._scroller = new RXScroller(0.0f, 0.0f, maxScrollerX);
		this._scroller.WEAK_FRICTION = 0.93f;
		this._scroller.STRONG_FRICTION = 0.79f;
		
		this.EnableSingleTouch();
		
		this.ListenForUpdate(HandleUpdate);		
		
		// One manual update, then syncing _content.x, puts the content in its start position
		// before the first frame.
		this.HandleUpdate();
		
		this._content.x = -this._scroller.GetPos();
	}

	#region FCapturedTouchableInterface implementation
	

	private void HandleUpdate()
	{
		bool scrollerDidMove = this._scroller.Update();

		if (scrollerDidMove)
		{
			this._content.x = -this._scroller.GetPos();
		}
		else
		{
		
		}
	}
	

	/// <summary>
	/// Returns true only when a chip lies under the touch.
	/// </summary>
	public bool HandleSingleTouchBegan (FTouch touch)
	{		
		this._touchStartX = this._outer.GetLocalTouchPosition(touch).x;
		this._touchStartY = this._outer.GetLocalTouchPosition(touch).y;
		
		this._tapChip = this.GetHatChipAtTouch(touch);

		if (this._tapChip != null)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public void HandleSingleTouchMoved (FTouch touch)
	{
		Vector2 pos = this._outer.GetLocalTouchPosition(touch);		

		if (this._isDragging)
		{
			this._scroller.UpdateDrag(pos.x);
		}
		else
		{	
			float xDiff = Mathf.Abs(this._touchStartX - pos.x);
			// Signed value, positive when the touch has moved down, since y grows upward.
			float yDiff = this._touchStartY - pos.y;
				
			if (this._tapChip != null && 
				yDiff > 4.0f && 
				this._tapChip.count > 0)
			{
				if (this.SignalDragDownwards != null)
				{
					this.SignalDragDownwards(this._tapChip);
				}
				
				touch.slot.Cancel();
				return;
			}
				
			// Passing the start x to BeginDrag and then the current x means the distance already
			// moved is applied, so the strip doesn't lag behind the finger.
			if (xDiff > 6.0f ||
				this._tapChip != this.GetHatChipAtTouch(touch))
			{
				this._isDragging = true;
				this._scroller.BeginDrag(this._touchStartX);
				this._scroller.UpdateDrag(pos.x);
			}
		}					
	}
	
	public void HandleSingleTouchEnded (FTouch touch)
	{	
		float targetX = this._outer.GetLocalTouchPosition(touch).x;
			
		if (this._isDragging)
		{
			this._isDragging = false;
			this._scroller.EndDrag(targetX);
		}
		else if (this._tapChip != null)
		{
			
		}				
		
		this._tapChip = null;
		
	}
	
	public void HandleSingleTouchCanceled (FTouch touch)
	{		
		if (this._isDragging)
		{
			this._isDragging = false;
			this._scroller.CancelDrag();
		}
		else if (this._tapChip != null)
		{
			
		}				
			
		this._tapChip = null;		
	}
	
	/// <summary>
	/// Tests the touch against the content's local coordinates. Touches outside the vertical band
	/// return null; otherwise the index is floor(x / WIDTH). For example, x = 1.5*WIDTH gives chip
	/// 1, while any negative x floors below 0 and returns null.
	/// </summary>
	private ScrollerHatChip GetHatChipAtTouch(FTouch touch)
	{
		Vector2 pos = this._content.GetLocalTouchPosition(touch);
		
		if (pos.y > height/2 || pos.y < -height/2)
		{
			return null;
		}
		
		int index = Mathf.FloorToInt(pos.x / ScrollerHatChip.WIDTH);
		if (index < 0)
		{
			return null;
		}
		
		else if (index >= _chips.Count)
		{
			return null;
		}
		
		else
		{
			return _chips[index];
		}
	}
	
	/// <summary>
	/// Raises the count of every chip whose hat matches by reference; an unknown hat changes
	/// nothing.
	/// </summary>
	public void AddHat(HatData hatData)
	{
		var chips = this._chips;
		int chipCount = chips.Count;
		
		for (int i = 0; i < chipCount; i++)
		{
			var chip = chips[i];
			if (chip.hatData == hatData)
			{
				chip.ModifyHatCount(1);
			}
		}
	}
	
	

	#endregion
}
