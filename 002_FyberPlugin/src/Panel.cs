/*
 * Base for full-screen panels. It puts contentContainer inside innerContainer, adds a sliced
 * background through Setup, and can scroll innerContainer vertically. EnableScrolling claims touch
 * slot 0, creates an RXScroller ranging from minus the scroll amount to zero, and starts
 * HandleUpdate. HandleUpdate polls that slot directly instead of capturing the touch. A touch that
 * starts inside the panel on a touchable with lower priority than topNode becomes a drag once it
 * moves more than 5 units, which cancels that touchable. The drag is dropped whenever
 * isOtherThingDragging is set.
 */
using System;
using UnityEngine;

public class Panel : FContainer
{
	protected FSliceButton _bg;

	public string panelBGElementName = "UI/PanelBG";

	public PanelType panelType;

	public float width;

	public float height;

	public float extraHeight = 100f;

	public FContainer innerContainer;

	public FContainer contentContainer;

	public FNode topNode;

	public FTouchSlot touchSlot;

	public bool canScroll;

	public float startTouchY;

	public RXScroller scroller;

	public bool isPotentialDrag;

	public bool shouldShowShare;

	public bool isOtherThingDragging;

	public Panel(PanelType panelType)
	{
		base.AddChild(this.innerContainer = new FContainer());
		this.innerContainer.AddChild(this.contentContainer = new FContainer());
		this.panelType = panelType;
	}

	public virtual void Setup(float width, float height)
	{
		this.width = width;
		this.height = height;
		// The background is extraHeight taller than the panel and anchored at its top, so it
		// reaches extraHeight below the panel's bottom edge.
		this.innerContainer.AddChildAtBack(this._bg = new FSliceButton(width, height + this.extraHeight, this.panelBGElementName, this.panelBGElementName));
		this._bg.anchorY = 1f;
	}

	public virtual void Disable()
	{
		this.canScroll = false;
	}

	public void EnableScrolling(float scrollAmount)
	{
		// Zero or negative amounts leave scrolling off. A second call while scrolling is already
		// on is ignored, so the range from the first successful call is kept.
		if (scrollAmount > 0f && !this.canScroll)
		{
			this.touchSlot = Futile.touchManager.GetTouchSlot(0);
			this.scroller = new RXScroller(0f, -scrollAmount, 0f);
			this.canScroll = true;
			this.topNode = new FNode();
			base.AddChild(this.topNode);
			ListenForUpdate(HandleUpdate);
		}
	}

	protected virtual void HandleUpdate()
	{
		if (this.canScroll)
		{
			if (this.touchSlot.doesHaveTouch)
			{
				Vector2 localTouchPosition = this.GetLocalTouchPosition(this.touchSlot.touch);
				float y = localTouchPosition.y;
				if (this.touchSlot.didJustBegin)
				{
					this.isPotentialDrag = false;
					// Only a touch held by a touchable with lower priority than topNode, landing
					// inside the panel rect (x from -width/2 to width/2, y from -height to 0), can
					// start a scroll.
					if (this.touchSlot.touchable != null && this.touchSlot.touchable.touchPriority < this.topNode.touchPriority)
					{
						Rect other = new Rect(-this.width / 2f, -this.height, this.width, this.height);
						if (other.Contains(localTouchPosition))
						{
							this.startTouchY = localTouchPosition.y;
							this.isPotentialDrag = true;
						}
					}
				}
				else if (this.isPotentialDrag && this.isOtherThingDragging)
				{
					// A nested scroller such as the holding-pen strip has taken the gesture, so
					// this panel drops its own drag for the rest of the touch.
					this.scroller.CancelDrag();
					this.isPotentialDrag = false;
				}
				else if (this.touchSlot.didJustMove)
				{
					if (this.isPotentialDrag)
					{
						if (!this.scroller.isDragging)
						{
							// The distance is measured from the touch-down y, and the drag begins
							// at that point so the content does not jump by the 5-unit threshold.
							float distance = y - this.startTouchY;
							if (Mathf.Abs(distance) > 5f)
							{
								this.scroller.BeginDrag(this.startTouchY);
								this.scroller.UpdateDrag(y);
								if (this.touchSlot.touchable != null)
								{
									// Cancels the touched control once the drag starts, so a
									// button under the finger does not also fire on release.
									this.touchSlot.Cancel();
								}
							}
						}
						else
						{
							this.scroller.UpdateDrag(y);
						}
					}
				}
				else if (this.touchSlot.didJustEnd)
				{
					if (this.isPotentialDrag)
					{
						this.scroller.EndDrag(y);
						this.isPotentialDrag = false;
					}
				}
				else if (this.touchSlot.didJustCancel && !this.touchSlot.wasArtificiallyCanceled && this.isPotentialDrag)
				{
					this.scroller.CancelDrag();
					this.isPotentialDrag = false;
				}
			}
			this.scroller.Update();
			// The scroller position runs from -scrollAmount to 0 and is negated onto
			// innerContainer.y; for example, position -40 places the content at y 40.
			this.innerContainer.y = -this.scroller.GetPos();
		}
	}

	public virtual void DoShare()
	{
	}

	public virtual void HandleCloseTapped()
	{
		Core.panelManager.CloseOpenPanels();
	}
}
