/*
 * Builds the panel where hats are assigned to the animals of one pen. A 5x5 grid of animal chips
 * sits below a horizontal scroller of buyable hats, and hats move between the two by dragging. The
 * static penData must be set before construction, because the constructor and the handlers read
 * it. A drag starts in one of two ways: HandleUpdate polls touch slot 0 and picks up a grid chip,
 * or the scroller raises SignalDragDownwards. Both paths create a floating DragHatChip that
 * HandleUpdate moves with the touch. When the touch ends, EndDrag uses the drop position to store
 * the hat, give it to an animal or put it back, then refreshes the visible pen lots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HatConfigPanel : Panel
{
	/// <summary>
	/// Static and shared; it must be assigned before the constructor runs, which reads its
	/// animalData, hatSet and count.
	/// </summary>
	public static PenData penData;
	
	public ZooSection zooSection;
	
	public FSliceButton bg;
	public FSliceSprite scrollerBG;
		
	public HatScroller hatScroller;
	
	public SimpleButton buyHatsButton;
	
	public List<AnimalHatChip> animalHatChips;
	
	public FContainer animalHatChipContainer;
	
	public FTouchSlot touchSlot;
	
	/// <summary>
	/// Drag state: dragAnimalChip is the grid chip a press started on, dragScrollerChip is set when
	/// the drag came from the scroller, and dragChip is the floating copy, non-null only while a
	/// drag is in progress.
	/// </summary>
	public AnimalHatChip dragAnimalChip;
	public ScrollerHatChip dragScrollerChip;
	public DragHatChip dragChip;
	
	/// <summary>
	/// Panel-local position where the press on a grid chip began, compared each frame against the
	/// 4-unit drag threshold.
	/// </summary>
	public Vector2 startDragPos = Vector2.zero;
	
	/// <summary>
	/// Drop zone in panel-local coordinates, copied from scrollerBG's bounds; EndDrag treats a drop
	/// inside it as returning a hat to storage.
	/// </summary>
	public Rect scrollerRect;
	
	public HatConfigPanel() : base(PanelType.HatConfig)
	{
		this.zooSection = ZooSection.instance;

		this.width = Config.WIDTH;
		this.height = (Config.HEIGHT - Config.NAVBAR_HEIGHT);
		
		// Only the first touch slot is polled, so a second finger plays no part in hat dragging.
		this.touchSlot = Futile.touchManager.GetTouchSlot(0);
		
		this.animalHatChips = new List<AnimalHatChip>();

		this.AddChild(this.animalHatChipContainer = new FContainer());		

		float bgExtra = 100.0f;
		// Added at the back and made 100 units taller than the panel; with anchorY 1 its top edge
		// sits at y 0.33 and it extends downward.
		this.AddChildAtBack(this.bg = new FSliceButton(this.width + 10.0f, this.height + bgExtra, "HatConfig/HatConfigBG", "HatConfig/HatConfigBG"));
		this.bg.anchorY = 1.0f;
		this.bg.SetPosition(0.25f, 0.33f);
		
		float headerYOffset = -14.0f;
		
		var titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, penData.animalData.title + " Hats", Color.white, DZColors.TEXT_SHADOW);
		titleLabel.SetAnchor(0.0f, 0.5f);
		this.AddChild(titleLabel);
		titleLabel.x = (-this.width / 2.0f) + 7;
		titleLabel.y = headerYOffset;
		
		this.buyHatsButton = new SimpleButton("BUY HATS", 56, 26, SimpleButtonColor.Pink, false, DZFonts.SMALL);
		this.AddChild(this.buyHatsButton);		
		this.buyHatsButton.SignalTap += delegate(SimpleButton b) {
			this.buyHatsButton.button.isTouchable = false;
			Core.panelManager.ShowPanel(PanelType.HatStore);
		};
	
		this.buyHatsButton.SetPosition((this.width / 2.0f) - 30.0f, headerYOffset - 2.0f);		
		
		float scrollerYOffset = -51.0f;
		
		this.scrollerBG = new FSliceSprite("UI/Rounded2_InnerShadow_Dark", this.width + 10.0f, ScrollerHatChip.HEIGHT + 16.0f, 4.0f, 4.0f, 4.0f, 4.0f);
		this.AddChild(this.scrollerBG);
		this.scrollerBG.alpha = 0.7f;
		this.scrollerBG.y = scrollerYOffset;
		
		// Built after scrollerBG.y is set, as the centre plus or minus half the size, so it covers
		// exactly the dark strip behind the scroller.
		this.scrollerRect = new Rect(
			this.scrollerBG.x - this.scrollerBG.width / 2.0f, 
			this.scrollerBG.y - this.scrollerBG.height / 2.0f, 
			this.scrollerBG.width, 
			this.scrollerBG.height);

		this.hatScroller = new HatScroller(penData.animalData);
		this.AddChild(this.hatScroller);
		this.hatScroller.y = scrollerYOffset - 5.0f;	
		
		// Drags pulled down out of the scroller are handed to this panel, which owns the floating
		// chip and the drop logic.
		this.hatScroller.SignalDragDownwards += HandleSignalDragDownwards;
			
		var availableHatsLabel = new DualLabel(DZFonts.SMALL_NARROW, "AVAILABLE HATS", RXUtils.GetColorFromHex(0x6b6688), DZColors.TEXT_SHADOW);
		this.AddChild(availableHatsLabel);
		availableHatsLabel.y = scrollerYOffset + 15.0f;
		
		float penHeight = 70.0f;

		float startX = 0.0f;
		// Centres the grid in the area below a 70-unit header band; for a panel height of 300 this
		// gives -70 - 115 = -185.
		float startY = -penHeight - ((this.height - penHeight) / 2.0f);
		
		this.CreateAnimalHatChips(startX, startY);		
		
		this.ListenForUpdate(HandleUpdate);
		Core.tutor.DoManageHatsTutorial();
	}
	
	/// <summary>
	/// Lays out 25 chips row by row, so chip k shows hatDatas[k] and has an animal only when k &lt;
	/// penData.count. Cells use the scroller chip's size and are centred on startX/startY; column 0
	/// sits at startX - totalWidth/2 + hatWidth/2. A pen with more than 25 animals still gets only
	/// 25 chips.
	/// </summary>
	private void CreateAnimalHatChips(float startX, float startY)
	{
		int colCount = 5;
		int rowCount = 5;

		int hatIndex = 0;
				
		List<HatData> hatDatas = penData.hatSet.GetHatDataList();
		
		float hatWidth = ScrollerHatChip.WIDTH;
		float hatHeight = ScrollerHatChip.HEIGHT;
		
		float hatXSpacing = 0.0f;
		float hatYSpacing = 2.0f;
		
		float totalWidth = (colCount * hatWidth) + ((colCount - 1) * hatXSpacing);
		float totalHeight = (rowCount * hatHeight) + ((rowCount - 1) * hatYSpacing);
		
		for (int i = 0; i < rowCount; i++)
		{
			for (int j = 0; j < colCount; j++)
			{
				bool hasAnimal = hatIndex < penData.count;				
				
				HatData hatData = null;
				// Chips past the end of the pen's hat list get a null hat and show as empty.
				if (hatIndex < hatDatas.Count)
				{
					hatData = hatDatas[hatIndex];
				}				
						
				AnimalHatChip hatChip = new AnimalHatChip(penData.animalData, hatData, hasAnimal);							
				hatChip.x = startX - (totalWidth / 2.0f) + (hatWidth / 2.0f) + (j * (hatWidth + hatXSpacing));
				hatChip.y = startY + (totalHeight / 2.0f) - (hatHeight / 2.0f) - (i * (hatHeight + hatYSpacing));
				
				this.animalHatChips.Add(hatChip);				
				this.animalHatChipContainer.AddChild(hatChip);

				hatIndex++;
			}
		}
	}
	
	/// <summary>
	/// Runs every frame as a small state machine. With no press, it looks for a touch on a grid
	/// chip that has both an animal and a hat. With a press, it promotes it to a drag once the
	/// touch moves more than 4 units, so plain taps don't lift hats. While dragging, the floating
	/// chip follows the touch. Any touch end calls EndDrag, which also clears a press that never
	/// became a drag.
	/// </summary>
	public void HandleUpdate()
	{
		if (this.dragChip == null)
		{
			if (this.dragAnimalChip == null)
			{	
				if (this.touchSlot.doesHaveTouch)
				{
					var hatChips = this.animalHatChips;
					int hatChipCount = hatChips.Count;
					
					for (int i = 0; i < hatChipCount; i++)
					{
						var hatChip = hatChips[i];
						// Matches by identity: the touched object must be this chip's bg button.
						if (hatChip.bg == this.touchSlot.touchable && hatChip.hasAnimal && hatChip.hatData != null)
						{
							this.dragAnimalChip = hatChip;
							this.startDragPos = this.GetLocalTouchPosition(this.touchSlot.touch);
							break;
						}
					}
				}
					
			}
			else
			{
				Vector2 pos = this.GetLocalTouchPosition(this.touchSlot.touch);
			
				float diff = (this.startDragPos - pos).magnitude;
				if (diff > 4.0f)
				{
					this.StartDrag();
				}
			}
		}
		else
		{
			Vector2 pos = this.GetLocalTouchPosition(this.touchSlot.touch);
			this.dragChip.SetPosition(pos);
		}
		
		if (this.touchSlot.didJustEnd)
		{
			this.EndDrag();
		}
	}
	
	/// <summary>
	/// Clearing the grid chip's hat makes it look lifted; EndDrag either restores it or hands it to
	/// another chip.
	/// </summary>
	private void StartDrag()
	{
		this.touchSlot.Cancel();

		this.dragChip = new DragHatChip(this.dragAnimalChip.animalData, this.dragAnimalChip.hatData);
		this.AddChild(this.dragChip);
		Vector2 pos = this.GetLocalTouchPosition(this.touchSlot.touch);
		this.dragChip.SetPosition(pos);
		
		this.dragAnimalChip.hatData = null;		
	}
	
	/// <summary>
	/// For a grid-chip drag, a drop inside scrollerRect moves the hat to storage: the scroller
	/// count goes up and the pen's hatSet count goes down. A drop on another chip with an animal
	/// swaps the two hats, and pen counts are unchanged. Dropping back on the source chip restores
	/// the hat, because the source first receives its own cleared null and then the dragged hat.
	/// Any other drop puts the hat back where it was.
	/// </summary>
	private void EndDrag()
	{
		if (this.dragChip != null)
		{
			if (this.dragAnimalChip != null)
			{
				bool didSomething = false;				
			
				Vector2 chipOverlayPos = this.GetLocalTouchPosition(this.touchSlot.touch);
	
				if (this.scrollerRect.Contains(chipOverlayPos))
				{
					didSomething = true;
					this.hatScroller.AddHat(this.dragChip.hatData);
					
					penData.hatSet.ModifyHatCount(this.dragChip.hatData, -1);
					
					this.UpdateZooHatData();
					
					FXPlayer.DragHatToStorage();
				}
				else
				{			
					int hatChipCount = this.animalHatChips.Count;
						
					for (int i = 0; i < hatChipCount; i++)
					{
						var hatChip = this.animalHatChips[i];
						Vector2 bgPos = hatChip.bg.GetLocalTouchPosition(this.touchSlot.touch);
						if (hatChip.bg.hitRect.Contains(bgPos) && hatChip.hasAnimal)
						{
							didSomething = true;
							this.dragAnimalChip.hatData = hatChip.hatData;
							hatChip.hatData = this.dragChip.hatData;
							
							FXPlayer.DragHatFromStorage();
	
							break;
						}
					}
				}
				
				if (!didSomething)
				{
					this.dragAnimalChip.hatData = this.dragChip.hatData;
				}
			}
			
			// For a scroller drag, the scroller count was already lowered when the drag began. A
			// drop on an animal chip sends that chip's old hat back to storage, raises the pen
			// count for the new hat and assigns it. Otherwise the count is given back to the
			// scroller chip.
			if (this.dragScrollerChip != null)
			{
				bool didSomething = false;				
			
				Vector2 chipOverlayPos = this.GetLocalTouchPosition(this.touchSlot.touch);
	
				if (!this.scrollerRect.Contains(chipOverlayPos))
				{										
					int hatChipCount = this.animalHatChips.Count;
						
					for (int i = 0; i < hatChipCount; i++)
					{
						var hatChip = this.animalHatChips[i];
						Vector2 bgPos = hatChip.bg.GetLocalTouchPosition(this.touchSlot.touch);
						if (hatChip.bg.hitRect.Contains(bgPos) && hatChip.hasAnimal)
						{
							didSomething = true;
							
							if (hatChip.hatData != null)
							{
								this.hatScroller.AddHat(hatChip.hatData);
								penData.hatSet.ModifyHatCount(hatChip.hatData, -1);
							}
							
							penData.hatSet.ModifyHatCount(this.dragChip.hatData, 1);
							
							hatChip.hatData = this.dragChip.hatData;							
							
							this.UpdateZooHatData();
							
							FXPlayer.DragHatFromStorage();
	
							break;
						}
					}
				}
				
				if (!didSomething)
				{
					this.dragScrollerChip.ModifyHatCount(1);
				}
			}

			// The floating chip is removed on every drop, and both sources are cleared afterwards
			// so the next touch starts from the idle state.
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
	
	/// <summary>
	/// Starts a drag at once, with no distance check here, and lowers the chip's count so the hat
	/// looks taken; EndDrag adds it back if the hat is not placed.
	/// </summary>
	void HandleSignalDragDownwards (ScrollerHatChip hatChip)
	{
			this.dragScrollerChip = hatChip;

			this.dragChip = new DragHatChip(this.dragScrollerChip.animalData, this.dragScrollerChip.hatData);
			this.AddChild(this.dragChip);
			Vector2 pos = this.GetLocalTouchPosition(this.touchSlot.touch);
			this.dragChip.SetPosition(pos);
			
			this.dragScrollerChip.ModifyHatCount(-1);
	}
	
	/// <summary>
	/// Refreshes only visible lots whose penData is this same object (reference equality), so other
	/// pens' lots are left alone.
	/// </summary>
	private void UpdateZooHatData()
	{
		if (ZooSection.instance != null)
		{
			List<PenLot> penLots = ZooSection.instance.GetVisiblePenLots();
			
			foreach (var penLot in penLots)
			{
				if (penLot.lotData.penData == penData)
				{
					penLot.UpdateHats();
				}
			}
		}
	}
	
	public virtual void Destroy()
	{
		
	}
	
	/// <summary>
	/// Closing returns to the info popup for the same pen the panel was editing.
	/// </summary>
	public override void HandleCloseTapped()
	{		
		Core.panelManager.CloseOpenPanels();
		Core.popupManager.ShowPopup(new PenInfoPopup(HatConfigPanel.penData));
	}
}
