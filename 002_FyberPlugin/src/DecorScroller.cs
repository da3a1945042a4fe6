/*
 * Shows one ScrollerDecorChip per buyable decor in a horizontal strip that can be flung sideways,
 * and hands a chip to its listener when the touch pulls down off it. Chips live in _content inside
 * _outer; RXScroller owns the scroll position, and HandleUpdate shifts _content left by that
 * amount. The touch handlers choose between three outcomes. A downward move of more than 4 units
 * on a chip with stock fires SignalDragDownwards and cancels the touch. A sideways move of more
 * than 6 units, or sliding onto another chip, starts scrolling; anything else leaves the strip
 * still.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

// used in the DecorConfigPanel
// which allows a player to reconfigure the decors for a particular pen
// specifically this handles the scrollable list of buyable decors
// and how many of each the player owns
// to drag into the pen's decor slots
public class DecorScroller : FContainer, FCapturedTouchableInterface, FSingleTouchableInterface
{
    public const float EDGE_PADDING = 1f;
    public float width;
    public float height;
    public AnimalData animal;
    private List<ScrollerDecorChip> _chips = new List<ScrollerDecorChip>();
    private float _touchStartX;
    private float _touchStartY;
    private FContainer _outer;
    private FContainer _content;
    private List<DecorData> _decorDatas;
    private float _totalWidth;
    private ScrollerDecorChip _tapChip;
    private RXScroller _scroller;
    private bool _isDragging;
    public Action<ScrollerDecorChip> SignalDragDownwards;

    public DecorScroller(AnimalData animal)
    {
        this.animal = animal;
        this.width = Config.WIDTH;
        this.height = ScrollerHatChip.HEIGHT + 2f;
        this.AddChild(this._outer = new FContainer());
        this._outer.AddChild(this._content = new FContainer());
        this._decorDatas = Core.decorator.buyableDecorDatas;
        int count = this._decorDatas.Count;
        for (int i = 0; i < count; i++)
        {
            DecorData decorData = this._decorDatas[i];
            ScrollerDecorChip scrollerDecorChip = new ScrollerDecorChip(decorData, animal);
            // Chips are WIDTH apart starting at half a width, so chip i covers x from i*WIDTH to
            // (i+1)*WIDTH in _content space, which GetDecorChipAtTouch relies on.
            scrollerDecorChip.x = ScrollerDecorChip.WIDTH * i + ScrollerDecorChip.WIDTH / 2f;
            this._content.AddChild(scrollerDecorChip);
            this._totalWidth += ScrollerDecorChip.WIDTH;
            this._chips.Add(scrollerDecorChip);
        }
        int activeLotIndex = ZooSection.instance.GetActiveLotIndex();
        this._outer.x = -this.width / 2f + 1f;
        // Range is content width minus visible width (width - 1). If negative, everything fits, so
        // the strip is centred by half the spare space and scrolling is disabled. Example: 10
        // chips of 30 give 300; with width 480 the range is -179 and _outer shifts right by 89.5.
        float scrollRange = this._totalWidth - (this.width - 2f + 1f);
        if (scrollRange < 0f)
        {
            this._outer.x += -scrollRange / 2f;
            scrollRange = 0f;
        }
        this._scroller = new RXScroller(0f, 0f, scrollRange);
        this._scroller.WEAK_FRICTION = 0.93f;
        this._scroller.STRONG_FRICTION = 0.79f;
        base.EnableSingleTouch();
        base.ListenForUpdate(new Futile.FutileUpdateDelegate(this.HandleUpdate));
        // Runs one update at once and sets the content offset so the strip is placed correctly
        // before the first frame.
        this.HandleUpdate();
        this._content.x = -this._scroller.GetPos();
    }

    private void HandleUpdate()
    {
        bool pos = this._scroller.Update();
        if (pos)
        {
            this._content.x = -this._scroller.GetPos();
            return;
        }
    }

    public bool HandleSingleTouchBegan(FTouch touch)
    {
        this._touchStartX = this._outer.GetLocalTouchPosition(touch).x;
        this._touchStartY = this._outer.GetLocalTouchPosition(touch).y;
        this._tapChip = this.GetDecorChipAtTouch(touch);
        // Claims the touch only when it starts on a chip, so presses on empty space are not
        // captured.
        return this._tapChip != null;
    }

    public void HandleSingleTouchMoved(FTouch touch)
    {
        Vector2 localTouchPosition = this._outer.GetLocalTouchPosition(touch);
        if (this._isDragging)
        {
            this._scroller.UpdateDrag(localTouchPosition.x);
            return;
        }
        float deltaX = Mathf.Abs(this._touchStartX - localTouchPosition.x);
        // Signed on purpose: positive means the finger moved down from its start point, since y
        // grows upward.
        float deltaY = this._touchStartY - localTouchPosition.y;
        if (this._tapChip != null && deltaY > 4f && this._tapChip.count > 0)
        {
            if (this.SignalDragDownwards != null)
            {
                this.SignalDragDownwards(this._tapChip);
            }
            // Cancelling ends this touch for the scroller so the panel can take over the rest of
            // the drag.
            touch.slot.Cancel();
            return;
        }
        if (deltaX > 6f || this._tapChip != this.GetDecorChipAtTouch(touch))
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
        this._tapChip = null;
    }

    public void HandleSingleTouchCanceled(FTouch touch)
    {
        if (this._isDragging)
        {
            this._isDragging = false;
            this._scroller.CancelDrag();
        }
        this._tapChip = null;
    }

    private ScrollerDecorChip GetDecorChipAtTouch(FTouch touch)
    {
        Vector2 localTouchPosition = this._content.GetLocalTouchPosition(touch);
        // Touches above or below the strip's height hit no chip even when x lies inside one.
        if (localTouchPosition.y > this.height / 2f || localTouchPosition.y < -this.height / 2f)
        {
            return null;
        }
        // Floor division of the content-space x picks the chip; example: x = 65 with WIDTH 30
        // gives index 2.
        int chipIndex = Mathf.FloorToInt(localTouchPosition.x / ScrollerDecorChip.WIDTH);
        if (chipIndex < 0)
        {
            return null;
        }
        if (chipIndex >= this._chips.Count)
        {
            return null;
        }
        return this._chips[chipIndex];
    }

    /// <summary>
    /// Adds one to each chip holding the same DecorData reference; decor with no chip in this
    /// scroller changes nothing.
    /// </summary>
    public void AddDecor(DecorData decorData)
    {
        int count = this._chips.Count;
        for (int i = 0; i < count; i++)
        {
            ScrollerDecorChip scrollerDecorChip = this._chips[i];
            if (scrollerDecorChip.decorData == decorData)
            {
                scrollerDecorChip.ModifyDecorCount(1);
            }
        }
    }
}
