/*
 * Shows a horizontal strip of HoldingPenPlot tiles, one for each animal the quest manager holds
 * more than zero of, spaced 29 units apart and scrolled by an RXScroller. A touch that begins on a
 * plot is captured and counts as a tap until it moves more than 6 units or onto another plot;
 * after that it becomes a drag that feeds the scroller. When the touch ends, a tap fires
 * SignalPlotTapped and a drag passes its final x to the scroller. Each frame, HandleUpdate shifts
 * _content by the scroller position and tells the open panel whether this strip is dragging, so
 * that panel's vertical scroll can stand aside.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HoldingPenScroller : FContainer, FCapturedTouchableInterface, FSingleTouchableInterface
{
	public const float EDGE_PADDING = 1f;

	public float width;

	public float height;

	private float _touchStartX;

	private List<HoldingPenPlot> _plots = new List<HoldingPenPlot>();

	private FContainer _outer;

	private FContainer _content;

	private List<AnimalData> _animalDatas;

	private float _totalWidth;

	private HoldingPenPlot _tapPlot;

	private RXScroller _scroller;

	private bool _isDragging;

	public Action<HoldingPenPlot> SignalPlotTapped;

	public HoldingPenScroller(float startScroll)
	{
		this.width = Config.WIDTH;
		this.height = 44f;
		base.AddChild(this._outer = new FContainer());
		this._outer.AddChild(this._content = new FContainer());
		Dictionary<AnimalData, int> heldAnimals = Core.questManager.heldAnimals;
		this._animalDatas = new List<AnimalData>();
		foreach (KeyValuePair<AnimalData, int> held in Core.questManager.heldAnimals)
		{
			if (held.Value > 0)
			{
				this._animalDatas.Add(held.Key);
			}
		}
		// Sorting by allIndex gives a fixed order that does not depend on the dictionary's
		// enumeration order.
		this._animalDatas.Sort((AnimalData a, AnimalData b) => a.allIndex - b.allIndex);
		for (int i = 0; i < this._animalDatas.Count; i++)
		{
			AnimalData animalData = this._animalDatas[i];
			HoldingPenPlot holdingPenPlot = new HoldingPenPlot(animalData, heldAnimals[animalData], i);
			// Plot i is centred at 29*i + 14, so its cell covers x from 29*i to 29*(i+1) in
			// _content space, which the index maths in GetPlotAtTouch depends on.
			holdingPenPlot.x = 29f * i + 14f;
			this._content.AddChild(holdingPenPlot);
			this._totalWidth += 29f;
			this._plots.Add(holdingPenPlot);
		}
		this._outer.x = -this.width / 2f + 1f;
		// maxScroll is how far the content overflows the visible width. For example, with width
		// 320 and 12 plots: 348 - 319 = 29.
		float maxScroll = this._totalWidth - (this.width - 2f + 1f);
		// When the content is narrower than the view, it is centred by moving _outer half the
		// shortfall to the right, and scrolling is pinned to zero.
		if (maxScroll < 0f)
		{
			this._outer.x += -maxScroll / 2f;
			maxScroll = 0f;
		}
		this._scroller = new RXScroller(0f, 0f, maxScroll);
		this._scroller.WEAK_FRICTION = 0.93f;
		this._scroller.STRONG_FRICTION = 0.79f;
		// Clamps the saved position so that a shorter list after a rebuild never starts past its
		// new end.
		startScroll = Mathf.Max(this._scroller.boundsMin, Mathf.Min(this._scroller.boundsMax, startScroll));
		this._scroller.SetPos(startScroll);
		this.EnableSingleTouch();
		ListenForUpdate(HandleUpdate);
		this.HandleUpdate();
		this._content.x = -this._scroller.GetPos();
	}

	public float GetScroll()
	{
		return this._scroller.GetPos();
	}

	private void HandleUpdate()
	{
		if (this._scroller.Update())
		{
			this._content.x = -this._scroller.GetPos();
		}
		if (Core.panelManager.currentPanel != null)
		{
			Core.panelManager.currentPanel.isOtherThingDragging = this._scroller.isDragging;
		}
	}

	public void UpdatePlotForAnimal(AnimalData animal)
	{
		int count = this._plots.Count;
		for (int i = 0; i < count; i++)
		{
			if (this._plots[i].animal == animal)
			{
				this._plots[i].UpdateCount();
			}
		}
	}

	public bool HandleSingleTouchBegan(FTouch touch)
	{
		// The start x is taken in _outer space, which does not move with the scroll, so drag
		// coordinates stay stable while _content shifts.
		this._touchStartX = this._outer.GetLocalTouchPosition(touch).x;
		this._tapPlot = this.GetPlotAtTouch(touch);
		// Returning false leaves touches that miss every plot uncaptured, so a drag never starts
		// from empty space.
		return this._tapPlot != null;
	}

	public void HandleSingleTouchMoved(FTouch touch)
	{
		Vector2 localTouchPosition = this._outer.GetLocalTouchPosition(touch);
		if (this._isDragging)
		{
			this._scroller.UpdateDrag(localTouchPosition.x);
			return;
		}
		float distance = Mathf.Abs(localTouchPosition.x - this._touchStartX);
		// Moving more than 6 units, or sliding onto a different plot, turns the touch into a drag
		// that begins at the original x, so the content does not jump.
		if (distance > 6f || this._tapPlot != this.GetPlotAtTouch(touch))
		{
			this._isDragging = true;
			this._scroller.BeginDrag(this._touchStartX);
			this._scroller.UpdateDrag(localTouchPosition.x);
		}
	}

	public void HandleSingleTouchEnded(FTouch touch)
	{
		float x = this._outer.GetLocalTouchPosition(touch).x;
		if (this._isDragging)
		{
			this._isDragging = false;
			this._scroller.EndDrag(x);
		}
		else if (this._tapPlot != null && this.SignalPlotTapped != null)
		{
			this.SignalPlotTapped(this._tapPlot);
		}
		this._tapPlot = null;
	}

	public void HandleSingleTouchCanceled(FTouch touch)
	{
		if (this._isDragging)
		{
			this._isDragging = false;
			this._scroller.CancelDrag();
		}
		this._tapPlot = null;
	}

	private HoldingPenPlot GetPlotAtTouch(FTouch touch)
	{
		Vector2 localTouchPosition = this._content.GetLocalTouchPosition(touch);
		// Touches more than half the strip height above or below its centre miss every plot.
		if (localTouchPosition.y > this.height / 2f || localTouchPosition.y < -this.height / 2f)
		{
			return null;
		}
		// For example, local x 70 gives index 2, since 70 / 29 = 2.41.
		int index = Mathf.FloorToInt(localTouchPosition.x / 29f);
		if (index < 0)
		{
			return null;
		}
		if (index >= this._plots.Count)
		{
			return null;
		}
		return this._plots[index];
	}
}
