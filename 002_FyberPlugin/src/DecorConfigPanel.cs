/*
 * Lets the player rearrange the decor of the pen held in the static penData by dragging between a
 * 2x2 grid of slot chips and a horizontal scroller of owned decor. Each frame HandleUpdate watches
 * touch slot 0, and pressing a filled slot chip then moving more than 4 units starts a drag from
 * that slot. The scroller starts a drag from storage through its SignalDragDownwards callback
 * instead. One DragDecorChip follows the finger, and EndDrag resolves the drop by writing
 * penData.decorSet, updating chips and scroller counts, and refreshing visible pens in the zoo.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

// this panel handles changing the decor for a particular pen
public class DecorConfigPanel : Panel
{
	/// <summary>
	/// Static, so it must be assigned before construction: the constructor reads penData.animalData
	/// and penData.decorSet straight away.
	/// </summary>
	public static PenData penData;
	public ZooSection zooSection;
	public FSliceButton bg;
	public FSliceSprite scrollerBG;
	public DecorScroller decorScroller;
	public SimpleButton buyDecorButton;
	public List<AnimalDecorChip> animalDecorChips;
	public FContainer animalDecorChipContainer;

	public FTouchSlot touchSlot;
	public Vector2 startDragPos = Vector2.zero;
	/// <summary>
	/// Drag state: dragAnimalChip is the pressed slot chip (set before any movement),
	/// dragScrollerChip is the storage chip a drag came from, and dragChip is the floating copy;
	/// EndDrag clears all three.
	/// </summary>
	public AnimalDecorChip dragAnimalChip;
	public ScrollerDecorChip dragScrollerChip;
	public DragDecorChip dragChip;
	/// <summary>
	/// Bounds of the scroller background in panel space; dropping a slot's decor inside it returns
	/// that decor to storage.
	/// </summary>
	public Rect scrollerRect;

	public DecorConfigPanel() : base(PanelType.DecorConfig)
	{
		this.zooSection = ZooSection.instance;
		this.width = Config.WIDTH;
		this.height = Config.HEIGHT - Config.NAVBAR_HEIGHT;
		this.touchSlot = Futile.touchManager.GetTouchSlot(0);
		this.animalDecorChips = new List<AnimalDecorChip>();
		this.AddChild(this.animalDecorChipContainer = new FContainer());

		float panelBGOffsetY = 100f;
		base.AddChildAtBack(bg = new FSliceButton(this.width + 10f, this.height + panelBGOffsetY, "HatConfig/HatConfigBG", "HatConfig/HatConfigBG"));
		this.bg.anchorY = 1f;
		this.bg.SetPosition(0.25f, 0.33f);
		float y = -14f;
		DualLabel titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, penData.animalData.title + " Decor", Color.white, DZColors.TEXT_SHADOW);
		titleLabel.SetAnchor(0f, 0.5f);
		this.AddChild(titleLabel);
		titleLabel.x = -this.width / 2f + 7f;
		titleLabel.y = y;

		this.buyDecorButton = new SimpleButton("BUY DECOR", 56f, 26f, SimpleButtonColor.Pink, false, DZFonts.SMALL);
		this.AddChild(this.buyDecorButton);
		this.buyDecorButton.SignalTap += delegate(SimpleButton b)
		{
			this.buyDecorButton.button.isTouchable = false;
			Core.panelManager.ShowPanel(PanelType.DecorStore);
		};
		this.buyDecorButton.SetPosition(this.width / 2f - 30f, y - 2f);
		float localScrollerHeight = -51f;
		float localAvailableLabelY = localScrollerHeight + 15f;

		this.scrollerBG = new FSliceSprite("UI/Rounded2_InnerShadow_Dark", this.width + 10f, ScrollerHatChip.HEIGHT + 16f, 4f, 4f, 4f, 4f);
		this.AddChild(this.scrollerBG);
		this.scrollerBG.alpha = 0.7f;
		this.scrollerBG.y = localScrollerHeight;
		// The sprite is centred on its position, so the rect's corner is the centre minus half the
		// width and height.
		this.scrollerRect = new Rect(this.scrollerBG.x - this.scrollerBG.width / 2f, this.scrollerBG.y - this.scrollerBG.height / 2f, this.scrollerBG.width, this.scrollerBG.height);
		
		this.decorScroller = new DecorScroller(penData.animalData);
		this.AddChild(this.decorScroller);
		this.decorScroller.y = localScrollerHeight - 5;
		this.decorScroller.SignalDragDownwards += this.HandleSignalDecorDragDownwards;
		DualLabel availableDecorLabel = new DualLabel(DZFonts.SMALL_NARROW, "AVAILABLE DECOR", RXUtils.GetColorFromHex(7038600u), DZColors.TEXT_SHADOW);
		this.AddChild(availableDecorLabel);
		availableDecorLabel.y = localAvailableLabelY;
		float chipContainerHeight = 70f;
		// Centres the 70-tall chip area in the space below it; with panel height H the grid's
		// centre is at -70 - (H - 70) / 2.
		float localChipsY = -chipContainerHeight - (this.height - chipContainerHeight) / 2f;
		this.CreateAnimalDecorChips(0f, localChipsY);
		base.ListenForUpdate(new Futile.FutileUpdateDelegate(HandleUpdate));
		Core.tutor.DoManageDecorTutorial();
	}

	/// <summary>
	/// Builds the 2x2 slot grid centred on (startX, startY) row by row, so chipIndex 0 to 3 maps to
	/// top-left, top-right, bottom-left, bottom-right and indexes penDecorItems directly, which
	/// therefore needs at least four entries.
	/// </summary>
	private void CreateAnimalDecorChips(float startX, float startY)
	{
		int colWidth = 2;
		int rowHeight = 2;
		DecorData[] penDecorItems = penData.decorSet.decorItems;
		float chipWidth = ScrollerHatChip.WIDTH;
		float chipHeight = ScrollerHatChip.HEIGHT;
		float colSpacing = 0f;
		float rowSpacing = 2f;
		float width = colWidth * chipWidth + (colWidth - 1) * colSpacing;
		float height = rowHeight * chipHeight + (rowHeight - 1) * rowSpacing;
		FSliceSprite fsliceSprite = new FSliceSprite("UI/Rounded2_InnerShadow_Dark", width + 8f, height + 10f, 4f, 4f, 4f, 4f);
		fsliceSprite.alpha = 0.7f;
		fsliceSprite.SetPosition(startX, startY);
		this.animalDecorChipContainer.AddChild(fsliceSprite);
		int chipIndex = 0;
		for (int i = 0; i < rowHeight; i++)
		{
			for (int j = 0; j < colWidth; j++)
			{
				DecorData decorData = penDecorItems[chipIndex];
				AnimalDecorChip animalDecorChip = new AnimalDecorChip(penData.animalData, decorData, chipIndex);
				// Example: with chip width w and zero column spacing the grid is 2w wide, so
				// column 0 sits at startX - w/2 and column 1 at startX + w/2.
				animalDecorChip.x = startX - width / 2f + chipWidth / 2f + j * (chipWidth + colSpacing);
				animalDecorChip.y = startY + height / 2f - chipHeight / 2f - i * (chipHeight + rowSpacing);
				this.animalDecorChips.Add(animalDecorChip);
				this.animalDecorChipContainer.AddChild(animalDecorChip);
				chipIndex++;
			}
		}
	}


	public void HandleUpdate()
	{
		// Three phases: no press yet (look for a press on a filled slot), pressed but not yet
		// moved far, and an active drag where the floating chip tracks the touch.
		if (this.dragChip == null)
		{
			if (this.dragAnimalChip == null)
			{
				if (touchSlot.doesHaveTouch)
				{
					int count = this.animalDecorChips.Count;
					for (int i = 0; i < count; i++)
					{
						AnimalDecorChip animalDecorChip = this.animalDecorChips[i];
						if (animalDecorChip.bg == touchSlot.touchable)
						{
							// A press on an empty slot is ignored, but the loop still stops at the
							// matched chip.
							if (animalDecorChip.decorData != null)
							{
								this.dragAnimalChip = animalDecorChip;
								this.startDragPos = GetLocalTouchPosition(touchSlot.touch);
							}
							break;
						}
					}
				}
			}
			else
			{
				Vector2 localTouchPosition = GetLocalTouchPosition(this.touchSlot.touch);
				float dragDistance = (this.startDragPos - localTouchPosition).magnitude;
				// A press only becomes a drag after moving more than 4 units, so a plain tap never
				// lifts the decor out of its slot.
				if (dragDistance > 4f)
				{
					StartDrag();
				}
			}
		}
		else
		{
			Vector2 dragTouchPosition = GetLocalTouchPosition(this.touchSlot.touch);
			this.dragChip.SetPosition(dragTouchPosition);
		}
		// Checked in every phase, so releasing a press that never became a drag still clears
		// dragAnimalChip through EndDrag.
		if (this.touchSlot.didJustEnd)
		{
			EndDrag();
		}
	}

	/// <summary>
	/// Cancels the touch so the slot button does not also register a tap, creates the floating chip
	/// carrying the slot's index, and empties the slot on screen; penData stays unchanged until the
	/// drop.
	/// </summary>
	private void StartDrag()
	{
		this.touchSlot.Cancel();
		this.dragChip = new DragDecorChip(this.dragAnimalChip.animalData, this.dragAnimalChip.decorData, this.dragAnimalChip.penSlotIndex);
		this.AddChild(this.dragChip);
		Vector2 localTouchPosition = GetLocalTouchPosition(this.touchSlot.touch);
		this.dragChip.SetPosition(localTouchPosition);
		this.dragAnimalChip.decorData = null;
	}

	private void EndDrag()
	{
		// Only a real drag changes anything here; a press without enough movement just falls
		// through to clearing dragAnimalChip below.
		if (this.dragChip != null)
		{
			if (this.dragAnimalChip != null)
			{
				bool didDrop = false;
				Vector2 localTouchPosition = GetLocalTouchPosition(this.touchSlot.touch);
				// Dropped on storage: the scroller count for that decor goes up by one and the pen
				// slot it came from is cleared.
				if (this.scrollerRect.Contains(localTouchPosition))
				{
					didDrop = true;
					this.decorScroller.AddDecor(this.dragChip.decorData);
					penData.decorSet.SetDecorForIndex(null, this.dragChip.penSlotIndex);
					UpdateZooDecorData();
					FXPlayer.DragHatToStorage();
				}
				else
				{
					int count = this.animalDecorChips.Count;
					for (int i = 0; i < count; i++)
					{
						AnimalDecorChip animalDecorChip = this.animalDecorChips[i];
						Vector2 chipTouchPosition = animalDecorChip.bg.GetLocalTouchPosition(this.touchSlot.touch);
						if (animalDecorChip.bg.hitRect.Contains(chipTouchPosition))
						{
							didDrop = true;
							// Swap: the target slot's decor (possibly null) moves to the dragged
							// item's original slot and the dragged decor moves to the target.
							// Dropping back on its own slot writes null and then the same decor,
							// leaving it unchanged.
							penData.decorSet.SetDecorForIndex(animalDecorChip.decorData, this.dragChip.penSlotIndex);
							penData.decorSet.SetDecorForIndex(this.dragChip.decorData, animalDecorChip.penSlotIndex);
							this.dragAnimalChip.decorData = animalDecorChip.decorData;
							animalDecorChip.decorData = this.dragChip.decorData;
							FXPlayer.DragHatFromStorage();
							UpdateZooDecorData();
							break;
						}
					}
				}
				// Released outside both the scroller and every slot: the decor is shown back in
				// its slot, and penData was never changed.
				if (!didDrop)
				{
					this.dragAnimalChip.decorData = this.dragChip.decorData;
				}
			}
			if (this.dragScrollerChip != null)
			{
				bool didPlace = false;
				Vector2 dropPosition = GetLocalTouchPosition(this.touchSlot.touch);
				// A storage chip released over the scroller places nothing, so the count taken at
				// drag start is given back below.
				if (!this.scrollerRect.Contains(dropPosition))
				{
					int chipCount = this.animalDecorChips.Count;
					for (int j = 0; j < chipCount; j++)
					{
						AnimalDecorChip targetChip = this.animalDecorChips[j];
						Vector2 slotTouchPosition = targetChip.bg.GetLocalTouchPosition(this.touchSlot.touch);
						if (targetChip.bg.hitRect.Contains(slotTouchPosition))
						{
							didPlace = true;
							// A filled target slot first sends its current decor back to storage,
							// then the new decor takes its place.
							if (targetChip.decorData != null)
							{
								this.decorScroller.AddDecor(targetChip.decorData);
								penData.decorSet.SetDecorForIndex(null, targetChip.penSlotIndex);
							}
							penData.decorSet.SetDecorForIndex(this.dragChip.decorData, targetChip.penSlotIndex);
							targetChip.decorData = this.dragChip.decorData;
							UpdateZooDecorData();
							FXPlayer.DragHatFromStorage();
							break;
						}
					}
				}
				if (!didPlace)
				{
					// HandleSignalDecorDragDownwards already took one from this chip's count, so a
					// missed drop returns it.
					this.dragScrollerChip.ModifyDecorCount(1);
				}
			}
			this.dragChip.RemoveFromContainer();
			this.dragChip = null;
		}
		if (this.dragAnimalChip != null)
		{
			this.dragAnimalChip = null;
		}
		if (this.dragScrollerChip != null)
		{
			this.dragScrollerChip = null;
		}
	}

	private void HandleSignalDecorDragDownwards(ScrollerDecorChip decorChip)
	{
		this.dragScrollerChip = decorChip;
		// Index -1 marks a drag that came from storage and has no pen slot.
		this.dragChip = new DragDecorChip(this.dragScrollerChip.animalData, this.dragScrollerChip.decorData, -1);
		this.AddChild(this.dragChip);
		Vector2 localTouchPosition = GetLocalTouchPosition(this.touchSlot.touch);
		this.dragChip.SetPosition(localTouchPosition);
		// Takes one from the storage count immediately, so the scroller shows the item as in use
		// while it is being dragged.
		this.dragScrollerChip.ModifyDecorCount(-1);
	}

	/// <summary>
	/// Re-renders every visible pen lot whose data is this panel's penData, so the zoo shows
	/// changes at once; it does nothing when ZooSection.instance is null.
	/// </summary>
	private void UpdateZooDecorData()
	{
		if (ZooSection.instance != null)
		{
			List<PenLot> visiblePenLots = ZooSection.instance.GetVisiblePenLots();
			foreach (PenLot penLot in visiblePenLots)
			{
				if (penLot.lotData.penData == penData)
				{
					penLot.UpdateDecor();
				}
			}
		}
	}

	public virtual void Destroy()
	{
	}

	/// <summary>
	/// Closing reopens the pen's info popup after closing all open panels.
	/// </summary>
	public override void HandleCloseTapped()
	{
		Core.panelManager.CloseOpenPanels();
		Core.popupManager.ShowPopup(new PenInfoPopup(penData));
	}
}
