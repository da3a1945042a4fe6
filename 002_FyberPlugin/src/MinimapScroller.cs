/*
 * Builds a horizontal minimap strip with one tile per lot from ZooSection, inside a content
 * container whose x is driven by an RXScroller. Each frame HandleUpdate copies the scroller
 * position into the content, and every 30th frame it refreshes each plot's badges. A touch starts
 * as a possible tap on one plot. If it moves more than 6 units or leaves that plot, it becomes a
 * drag handed to the scroller. A tap released on the same plot goes to that lot and slides the
 * selection highlight there.
 */
using UnityEngine;

public class MinimapScroller : FContainer, FCapturedTouchableInterface, FSingleTouchableInterface
{
	public const float EDGE_PADDING = 1;
	
	public float width;
	public float height;

	float _touchStartX;

	FContainer _outer;
	FContainer _content;

	System.Collections.Generic.List<LotData> _lotDatas;

	float _totalWidth;

	Plot _tapPlot;

	RXScroller _scroller;
	bool _isDragging;

	FSprite _highlight;

	System.Collections.Generic.List<Plot> _plots = new System.Collections.Generic.List<Plot>();
	
	public MinimapScroller()
	{
		width = Config.WIDTH;
		height = 44;

		AddChild(_outer = new FContainer());

		_outer.AddChild(_content = new FContainer());

		// Plots

		_lotDatas = ZooSection.instance.GetLotDatas();
		
		for (int i = 0; i < _lotDatas.Count; i++)
		{
			var lotData = _lotDatas[i];

			Plot plot;

			if (lotData is PenLotData)
			{
				plot = new PenPlot(lotData as PenLotData, i);
			}
			else if (lotData is GardenLotData)
			{
				plot = new GardenPlot(lotData as GardenLotData, i);
			}
			else
			{
				plot = new GeneralPlot(lotData, i);
			}
			
			// Centres plot i in its 29-wide column, so index 2 sits at 29*2+14 = 72, which is the
			// value GetPlotAtTouch maps back to column 2.
			plot.x = Plot.WIDTH * i + Plot.HALF_WIDTH;

			_content.AddChild(plot);
			_totalWidth += Plot.WIDTH;
			_plots.Add(plot);
		}

		var activeLotIndex = ZooSection.instance.GetActiveLotIndex();

		// Highlight

		_highlight = new FSprite("Minimap/PlotSelection");
		_content.AddChild(_highlight);
		_highlight.SetPosition(_plots[activeLotIndex].GetPosition());
		
		// Scroller
		
		_outer.x = -width / 2 + EDGE_PADDING;
		
		var scrollMin = 0f;
		// The visible span is the width minus padding on both sides, plus one. If width were 200
		// and there were five plots (145 wide), scrollMax would be 145-199 = -54.
		var scrollMax = _totalWidth - (width - EDGE_PADDING * 2 + 1);
		
		// When the strip is narrower than the view, it is centred instead of scrolled. In the
		// example above, _outer shifts right by 27 and scrolling is locked at 0.
		if (scrollMax < 0)
		{
			_outer.x += -scrollMax / 2;
			scrollMax = 0;
		}

		_scroller = new RXScroller(0, scrollMin, scrollMax);

		_scroller.WEAK_FRICTION = 0.93f;
		_scroller.STRONG_FRICTION = 0.79f;

		// Initial content position

		var initialPos = 1 + activeLotIndex * Plot.WIDTH + Plot.HALF_WIDTH - width / 2;
		initialPos = Mathf.Max(_scroller.boundsMin, Mathf.Min(_scroller.boundsMax, initialPos));

		_scroller.SetPos(initialPos);

		// Input

		EnableSingleTouch();

		// Update

		ListenForUpdate(HandleUpdate);

		// Runs one update before the first frame so the plots and the scroller start in step.
		HandleUpdate();

		// Set unconditionally because the HandleUpdate call above only moves the content when the
		// scroller reports a change.
		_content.x = -_scroller.GetPos();
	}

	void HandleUpdate()
	{
		var didUpdate = _scroller.Update();

		if (didUpdate)
		{
			_content.x = -_scroller.GetPos();
		}

		if (Time.frameCount % 30 == 0)
		{
			for (int i = _plots.Count, n = 0; n < i; n++)
			{
				_plots[n].Update();
			}
		}
	}

	public bool HandleSingleTouchBegan(FTouch touch)
	{
		_touchStartX = _outer.GetLocalTouchPosition(touch).x;

		_tapPlot = GetPlotAtTouch(touch);

		if (_tapPlot != null)
		{
			_tapPlot.ShowHighlight();

			// The touch is taken only when it starts over a plot, so the move, end and cancel
			// handlers assume a tap plot was found here.
			return true;
		}

		return false;
	}

	public void HandleSingleTouchMoved(FTouch touch)
	{
		var localTouchPos = _outer.GetLocalTouchPosition(touch);

		///
		/// Already dragging?
		///
		if (_isDragging)
		{
			_scroller.UpdateDrag(localTouchPos.x);
			return;
		}
		
		var distance = Mathf.Abs(localTouchPos.x - _touchStartX);

		///
		/// Moved enough to count as drag and cancel?
		///
		if (distance > 6 || _tapPlot != GetPlotAtTouch(touch))
		{
			_isDragging = true;

			_scroller.BeginDrag(_touchStartX);
			_scroller.UpdateDrag(localTouchPos.x);

			_tapPlot.HideHighlight();
		}
	}

	public void HandleSingleTouchEnded(FTouch touch)
	{
		var localTouchPos = _outer.GetLocalTouchPosition(touch);

		if (_isDragging)
		{
			_isDragging = false;
			_scroller.EndDrag(localTouchPos.x);
		}
		else if (_tapPlot != null)
		{
			_tapPlot.HideHighlight();

			// Counts as a tap only if the touch ends on the same plot it started on.
			if (_tapPlot == GetPlotAtTouch(touch))
			{
				FXPlayer.MinimapPlotTap();

				Core.panelManager.CloseOpenPanels();

				if (ZooSection.instance != null)
				{
					// Go to lot from minimap

					ZooSection.instance.GoToLot(_tapPlot.index, false);
				}

				var to = _tapPlot.x;
				
				Go.to(_highlight, 0.15f, new TweenConfig().x(to).expoIn());
			}
		}

		_tapPlot = null;
	}

	public void HandleSingleTouchCanceled(FTouch touch)
	{
		if (_isDragging)
		{
			_isDragging = false;
			_scroller.CancelDrag();
		}
		else if (_tapPlot != null)
		{
			_tapPlot.HideHighlight();
		}

		_tapPlot = null;
	}

	Plot GetPlotAtTouch(FTouch touch)
	{
		var localTouchPos = _content.GetLocalTouchPosition(touch);

		// Touches outside the strip's vertical band, ±half the height around the content origin,
		// hit no plot.
		if (localTouchPos.y > height / 2 || localTouchPos.y < - height / 2)
		{
			return null;
		}

		// Column is taken from the content-local x, so it already includes the scroll offset.
		var column = Mathf.FloorToInt(localTouchPos.x / Plot.WIDTH);

		if (column < 0)
		{
			return null;
		}

		if (column >= _plots.Count)
		{
			return null;
		}

		return _plots[column];
	}
}
