/*
 * Builds a horizontal strip with one plot per pen lot in the zoo, scrolled by a friction scroller
 * and tapped to pick a pen. Touch handling decides between a tap and a drag. A touch that stays on
 * the same plot and moves no more than 6 units is a tap: it moves the selection highlight and
 * raises SignalPlotTapped. Anything else becomes a drag fed to the scroller. HandleUpdate copies
 * the scroller position into the content every frame and tells the open panel whether a drag is
 * running. Construction needs ZooSection.instance and at least one pen lot, because it reads
 * _plots[0].
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PenLotToyScroller : FContainer, FCapturedTouchableInterface, FSingleTouchableInterface {
	public float width;
	public float height;
	
	private FContainer _outer;
	private FContainer _content;
	
	private List<PenToyPlot> _plots = new List<PenToyPlot>();
	
	private List<LotData> _lotDatas;
	private float _touchStartX;
	private float _totalWidth;
	
	public const float EDGE_PADDING = 1;
	
	private PenToyPlot _tapPlot;
	
	private RXScroller _scroller;
	private bool _isDragging;
	
	public Action<PenToyPlot> SignalPlotTapped;
	
	private FSprite _highlight;
	
	public PenLotToyScroller() {
		width = Config.WIDTH;
		height = 44;
		
		AddChild(_outer = new FContainer());
		_outer.AddChild(_content = new FContainer());
		
		//
		// Add plots
		//
		List<LotData> lotDatas = ZooSection.instance.GetLotDatas();
		_lotDatas = new List<LotData>();
		foreach(LotData lotData in lotDatas) {
			if (lotData is PenLotData) _lotDatas.Add(lotData);
		}
		
		for (int i = 0, l = _lotDatas.Count; i < l; i++) {
			LotData lotData = _lotDatas[i];
			PenToyPlot plot = new PenToyPlot(lotData as PenLotData, i);
			// Plot i is centred at WIDTH * i + WIDTH / 2, so it covers content x from WIDTH * i up
			// to WIDTH * (i + 1), which GetPlotAtTouch relies on.
			plot.x = PenToyPlot.WIDTH * i + PenToyPlot.WIDTH/2;
			_content.AddChild(plot);
			_totalWidth += PenToyPlot.WIDTH;
			
			_plots.Add(plot);
		}
		
		int currentPlotIndex = 0;
		
		_highlight = new FSprite("Minimap/PlotSelection");
		_content.AddChild(_highlight);
		_highlight.SetPosition(_plots[currentPlotIndex].GetPosition());
		
		_outer.x = -width/2 + EDGE_PADDING;
		// The scroll range is the total plot width minus the view width less one padding. When the
		// plots are narrower than the view, the negative result is halved into a right shift that
		// centres them: with 200 of plots in a 321-wide view, scrollWidth is -120 and the strip
		// moves 60 right.
		float scrollWidth = _totalWidth - (width - EDGE_PADDING * 2 + EDGE_PADDING);
		if (scrollWidth < 0) {
			_outer.x += -scrollWidth / 2;
			scrollWidth = 0;
		}
		
		
		_scroller = new RXScroller(0, 0, scrollWidth);
		_scroller.WEAK_FRICTION = 0.93f;
		_scroller.STRONG_FRICTION = 0.79f;
		
		// With the first plot selected this aims to centre it in the view, then clamps the result
		// into the scroller bounds.
		float scrollX = EDGE_PADDING + currentPlotIndex * PenToyPlot.WIDTH + PenToyPlot.WIDTH / 2 - width / 2; 
		scrollX = Mathf.Max(_scroller.boundsMin, Mathf.Min(_scroller.boundsMax, scrollX));
		
		_scroller.SetPos(scrollX);
		
		EnableSingleTouch();
		
		ListenForUpdate(HandleUpdate);
		HandleUpdate();
		
		// Set directly because HandleUpdate only copies the position when the scroller reports a
		// change.
		_content.x = -_scroller.GetPos();
	}
	
	private void HandleUpdate() {
		bool hasUpdated = _scroller.Update();
		if (hasUpdated) {
			_content.x = -_scroller.GetPos();
		}
		
		if (Core.panelManager.currentPanel != null) Core.panelManager.currentPanel.isOtherThingDragging = _scroller.isDragging;
	}
	
	public void UpdatePlotForPenData(PenData penData) {
		for (int i = 0, l = _plots.Count; i < l; i++) {
			if (_plots[i].penLotData.penData == penData) {
				_plots[i].UpdateToy();
			}
		}
	}
	
	// Input...

	private const float DRAG_TRIGGER_DISTANCE = 6;

	public bool HandleSingleTouchBegan (FTouch touch) {
		_touchStartX = _outer.GetLocalTouchPosition(touch).x;
		_tapPlot = GetPlotAtTouch(touch);
		// Returning false leaves the touch unclaimed, so the moved, ended and canceled handlers
		// only run for touches that began on a plot.
		if (_tapPlot != null) {
			_tapPlot.ShowHighlight();
			return true;
		}
		return false;
	}
	
	public void HandleSingleTouchMoved (FTouch touch) {
		Vector2 touchPos = _outer.GetLocalTouchPosition(touch);
		
		if (_isDragging) {
			_scroller.UpdateDrag(touchPos.x);
		} else {
			float distance = Mathf.Abs(touchPos.x - _touchStartX);
			
			// Moving more than 6 units or onto a different plot starts a drag. The drag begins at
			// the original touch x, so the movement already made is not lost.
			if (distance > DRAG_TRIGGER_DISTANCE || _tapPlot != GetPlotAtTouch(touch)) {
				_isDragging = true;
				_scroller.BeginDrag(_touchStartX);
				_scroller.UpdateDrag(touchPos.x);
				_tapPlot.HideHighlight();
			}
		}
	}
	
	public void HandleSingleTouchEnded (FTouch touch) {
		float touchX = _outer.GetLocalTouchPosition(touch).x;
		
		if (_isDragging) {
			_isDragging = false;
			_scroller.EndDrag(touchX);
		} else {
			if (_tapPlot != null) {
				_tapPlot.HideHighlight();
				// A tap counts only if the touch ends on the plot where it began.
				if (_tapPlot == GetPlotAtTouch(touch)) {
					FXPlayer.MinimapPlotTap();
					_highlight.x = _tapPlot.x;
					if (SignalPlotTapped != null) SignalPlotTapped(_tapPlot);
				}
			}
		}
		_tapPlot = null;
	}
	
	public void HandleSingleTouchCanceled (FTouch touch) {

		if (_isDragging) {
			_isDragging = false;
			_scroller.CancelDrag();
		} else {
			if (_tapPlot != null) {
				_tapPlot.HideHighlight();
			}
		}
		_tapPlot = null;
	}
	
	private PenToyPlot GetPlotAtTouch(FTouch touch) {
		Vector2 localPos = _content.GetLocalTouchPosition(touch);
		// Touches above or below the strip's half-height hit nothing; otherwise floor(x / WIDTH)
		// picks the plot, so x at 2.5 widths gives index 2.
		if (localPos.y > height/2 || localPos.y < -height/2) return null;
		
		int index = Mathf.FloorToInt(localPos.x / PenToyPlot.WIDTH);
		if (index < 0) return null;
		if (index >= _plots.Count) return null;
		
		return _plots[index];
	}
}
