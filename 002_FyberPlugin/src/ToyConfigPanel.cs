/*
 * Lets the player put a toy (ball) into a pen. PenLotToyScroller shows one PenToyPlot per pen, and
 * tapping a plot makes that pen active. One ToyStoreGroup per toy shows the owned count and a Use,
 * Remove or Buy button for the active pen. A group's SignalChange brings control back to the
 * panel, which refreshes its labels and every group, redraws the scroller plot and, when a zoo
 * section exists, replaces that pen's lot.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Draws a pen's animal over the region's plot background, with a black 20% copy 1 unit lower as
/// its shadow, and the pen's toy on top.
/// </summary>
public class PenToyPlot : LotPlot {
	public PenLotData penLotData;
	public FSprite bg;
	public AnimalData animal;
	public FSprite toySprite;
	/// <summary>
	/// The first toy drawn, from the constructor, appears without animation. Later UpdateToy calls
	/// pop the toy to 2.4 and settle it back to 2.
	/// </summary>
	public bool isFirstTime = true;
	
	public PenToyPlot(PenLotData penLotData, int index) : base(penLotData, index) {
		this.penLotData = penLotData;
		this.animal = penLotData.penData.animalData;
		
		AddChild(bg = new FSprite("Explore/" + animal.region.slug + "/PlotBG"));
		
		FSprite shadow = new FSprite(animal.bigElement);
		shadow.color = UnityEngine.Color.black;
		shadow.alpha = 0.2f;
		shadow.y -= 1f;
		AddChild(shadow);
		
		FSprite animalSprite = new FSprite(animal.bigElement);
		AddChild (animalSprite);
		
		UpdateToy ();
	}

	public void UpdateToy() {
		// The previous toy sprite is always detached. If the pen now has no toy, nothing new is
		// added.
		if(toySprite != null) {
			toySprite.RemoveFromContainer();
		}

		ToyData toy = penLotData.penData.toy;

		if(toy != null) {
			toySprite = new FSprite (toy.element);
			AddChild (toySprite);
			toySprite.SetPosition (0, -9);
			toySprite.scale = 2f;
			if(isFirstTime) {
				isFirstTime = false;
			}
			else {
				Go.to(toySprite, 0.3f, new TweenConfig().scaleXY(2.4f).backOut().onComplete(delegate {
					toySprite.scale = 2f;
				}));
			}
		}
	}
}

public class ToyConfigPanel : Panel {
	public FSliceButton bg;
	public FSliceSprite scrollerBG;
	public PenLotToyScroller penLotScroller;
	public SimpleButton buyHatsButton;
	public DualLabel penTitle;
	public MultiDualLabel penToyStatus;
	public PenData activePenData;

	public AnimalIcon iconLeft;
	public AnimalIcon iconRight;

	public List<ToyData> toyDatas;
	
	public ToyConfigPanel() : base(PanelType.ToyConfig) {
		width = Config.WIDTH;
		height = Config.HEIGHT - Config.NAVBAR_HEIGHT;
		
		toyDatas = Core.toyManager.allToyDatas;
		
		float bigHeight = 250f;
		
		// The background is anchored at its top edge and is bigHeight taller than the panel's
		// visible height.
		innerContainer.AddChildAtBack (bg = new FSliceButton (width+10, height+bigHeight, "Toys/ToyConfigBG", "Toys/ToyConfigBG"));
		bg.anchorY = 1f;
		bg.SetPosition (0.25f, 0.33f);

		DualLabel title = new DualLabel (DZFonts.MEDIUM_BOLD, "The Ball Shop", UnityEngine.Color.white, DZColors.TEXT_SHADOW);
		title.SetAnchor (0.5f, 0.5f);
		contentContainer.AddChild (title);
		title.scale = 1.5f;
		title.x = 0;
		title.y = -13;
		
		float scrollerY = -51;

		scrollerBG = new FSliceSprite ("UI/Rounded2_InnerShadow_Dark", width+10, 46, 4, 4, 4, 4);
		contentContainer.AddChild (scrollerBG);
		scrollerBG.alpha = 0.7f;
		scrollerBG.y = scrollerY;

		penLotScroller = new PenLotToyScroller ();
		contentContainer.AddChild (penLotScroller);
		penLotScroller.y = scrollerY-1;
		penLotScroller.SignalPlotTapped += HandlePlotTapped;
		
		penTitle = new DualLabel (DZFonts.MEDIUM_BOLD, string.Empty, UnityEngine.Color.white, DZColors.TEXT_SHADOW);
		contentContainer.AddChild (penTitle);
		// Places the pen title 32 below the scroller band, at -83; the status line sits 12 lower
		// at -95.
		penTitle.y = scrollerY-32;

		penToyStatus = new MultiDualLabel ();
		contentContainer.AddChild (penToyStatus);
		penToyStatus.y = penTitle.y-12;

		DualLabel descLabel = new DualLabel (DZFonts.SMALL, "CURRENT BALL:  ", new UnityEngine.Color (1, 1, 1, 0.7f), DZColors.TEXT_SHADOW);
		// labels[0] is the fixed caption; labels[1] is the status text that UpdateActivePen
		// rewrites.
		penToyStatus.AddLabel (descLabel);



		DualLabel statusLabel = new DualLabel (DZFonts.SMALL_BOLD, string.Empty, new UnityEngine.Color (1, 1, 1, 1f), DZColors.TEXT_SHADOW);
		penToyStatus.AddLabel (statusLabel);

		// The first pen is active by default, which requires the zoo to have at least one pen.
		activePenData = Core.zooData.penDatas [0];

		// Groups must exist before UpdateActivePen, because that method gives each group its pen
		// data and only then do groups get their buttons.
		SetupStoreGroups ();
		UpdateActivePen ();
		
		Core.tutor.DoManageToysTutorial ();
	}

	private void SetupStoreGroups() {
		int numToys = toyDatas.Count;
		float buffer = 1;
		float groupHeight = 30;
		// Groups are 30 tall with 1 between them. For example, 4 toys take 4×30 + 3×1 = 123.
		float totalHeight = numToys*groupHeight + (numToys-1)*buffer;
		float outerTopY = -106;
		
		for(int i = 0; i < numToys; ++i) {
			ToyData toyData = toyDatas [i];
			ToyStoreGroup group = new ToyStoreGroup(toyData, width, groupHeight);
			// Group centres run down from -106. Group 0 is at -121, group 1 at -152.
			group.y = outerTopY-groupHeight/2-i*(groupHeight+buffer);
			
			contentContainer.AddChild (group);
			
			groups.Add(group);
			
			// After any use, remove or purchase, the panel and all groups are refreshed for the
			// active pen and the scroller redraws that pen's plot. If a zoo section is open, the
			// pen's lot is rebuilt so the zoo shows the new toy.
			group.SignalChange += delegate {
				UpdateActivePen();
				penLotScroller.UpdatePlotForPenData(activePenData);

				if(ZooSection.instance != null) {
					PenLot lot = ZooSection.instance.GetPenLot(activePenData);
					if(lot != null) {
						ZooSection.instance.RemoveAndReplaceLot(lot, false);
					}
				}
			};
		}
		
		// The 48 and 64 are added to the groups' height, and the visible height is subtracted to
		// give the scroll range.
		float scrollAmount = totalHeight + 48 + 64 - height;

		EnableScrolling (scrollAmount);
	}
	
	private void HandlePlotTapped(PenToyPlot plot) {
		activePenData = plot.penLotData.penData;
		UpdateActivePen ();
		// Marks that the player picked a pen, so closing the panel will move the zoo view to it.
		didChangePen = true;
	}

	public bool didChangePen = false;

	public List<ToyStoreGroup> groups = new List<ToyStoreGroup>();

	private void UpdateActivePen() {
		penTitle.text = activePenData.animalData.titlePlural;

		ToyData toyData = activePenData.toy;

		penToyStatus.labels [1].text = toyData == null ? "NONE" :  toyData.title.ToUpper();

		// Re-aligning after the status text changes keeps the caption and status centred as a
		// pair.
		penToyStatus.Align (0.5f);

		// Both icons are rebuilt on every call, because their x positions depend on the new
		// title's width. The left one is mirrored with scaleX -1.
		if(iconLeft != null) {
			iconLeft.RemoveFromContainer();
		}
		
		if(iconRight != null) {
			iconRight.RemoveFromContainer();
		}
		
		iconLeft = new AnimalIcon (activePenData.animalData);
		iconLeft.scaleX = -1;
		contentContainer.AddChild (iconLeft);
		
		iconRight = new AnimalIcon (activePenData.animalData);
		contentContainer.AddChild (iconRight);
		
		iconLeft.SetPosition (-penTitle.textWidth/2-15, penTitle.y-2);
		iconRight.SetPosition (penTitle.textWidth/2+13, penTitle.y-2);

		for(int i = 0; i < groups.Count; ++i) {
			ToyStoreGroup group = groups [i];
			group.UpdateWithPenData (activePenData);
		}
	}
	
	public virtual void Destroy() {
	}
	
	public override void HandleCloseTapped ()
	{
		Core.panelManager.CloseOpenPanels();


		// The zoo view only moves when a pen was explicitly tapped, not when the default first pen
		// was left active.
		if(didChangePen && ZooSection.instance != null) {
			ZooSection.instance.GoToPen(activePenData);
		}
	}
}

/// <summary>
/// One row for a toy: a side box with the toy sprite and owned count, and a single action button
/// that depends on the pen it was last updated with.
/// </summary>
public class ToyStoreGroup : FContainer {
	public ToyData toyData;
	public FContainer side;
	public SimpleButton button;
	public float width;
	public float height;
	public DualLabel countLabel;
	
	public float buttonWidth;
	public float buttonX;
	
	/// <summary>
	/// Raised after this row changes a pen's toy; ToyConfigPanel subscribes to it to refresh.
	/// </summary>
	public Action SignalChange;
	
	public PenData penData;

	/// <summary>
	/// Each update compares the new count with this value to choose a grow or shrink pop. Because
	/// of the large start value, the first update takes the shrink branch.
	/// </summary>
	public int previousCount = 10000000;
	
	public ToyStoreGroup(ToyData toyData, float width, float height) {
		this.toyData = toyData;
		this.width = width;
		this.height = height;
		
		float sideWidth = 36;
		
		// The side box and button together fill width - 10. For example, width 320 gives
		// buttonWidth 274, buttonX 18 and side.x -137, so the side box spans -155 to -119 and the
		// button spans -119 to 155.
		buttonWidth = (width - 10) - sideWidth;
		
		buttonX = (buttonWidth+sideWidth)/2 - buttonWidth/2;
		
		AddChild (side = new FContainer());
		side.x = buttonX-buttonWidth/2-sideWidth/2;
		
		FSliceSprite sideBG = new FSliceSprite ("UI/Rounded2_InnerShadow_Dark", sideWidth-2, height-3, 4, 4, 4, 4);
		sideBG.alpha = 0.6f;
		sideBG.y = 0.5f;
		side.AddChild (sideBG);
		
		FSprite hatSprite = new FSprite (toyData.element);
		hatSprite.scale = 1f;
		hatSprite.SetPosition (0, 2);
		side.AddChild (hatSprite);
		
		countLabel = new DualLabel (DZFonts.SMALL, string.Empty, UnityEngine.Color.white, DZColors.TEXT_SHADOW);
		countLabel.alpha = 0.8f;
		side.AddChild (countLabel);
		countLabel.y = -5;
	}
	
	public void UpdateWithPenData(PenData penData) {
		this.penData = penData;
		
		int count = Core.playerData.toySet.GetCount (toyData);

		countLabel.text = DZFonts.MULTIPLY_X_CHAR + count;

		if(count > previousCount) {
			Go.killAllTweensWithTarget(countLabel);
			countLabel.scale = 1;
			Go.to(countLabel, 0.3f, new TweenConfig().scaleXY(1.2f).backOut().onComplete(delegate{
				countLabel.scale = 1;
			}));
		}

		if(count < previousCount) {
			Go.killAllTweensWithTarget(countLabel);
			countLabel.scale = 1;
			Go.to(countLabel, 0.3f, new TweenConfig().scaleXY(0.85f).backOut().onComplete(delegate{
				countLabel.scale = 1;
			}));
		}

		previousCount = count;
		

		
		if(button != null) {
			button.RemoveFromContainer();
		}
		
		// A toy already in this pen shows Remove; otherwise an owned toy shows Use; otherwise Buy
		// is shown.
		if(penData.toy == toyData) {
			ShowRemoveButton();
		}
		else if(count > 0) {
			ShowUseButton();
		}
		else {
			ShowBuyButton();
		}


		if(highlight != null) {
			highlight.RemoveFromContainer();
		}

		// The pale highlight is added behind the row only when this toy is the pen's current toy.
		if(penData.toy == toyData) {
			highlight = new FSliceSprite ("UI/Rounded2", width - 8, height+1, 4, 4, 4, 4);
			highlight.color = new UnityEngine.Color (1, 1, 0.9f, 0.3f);
			highlight.y = 0.5f;

			AddChildAtBack(highlight);
		}
	}

	public FSliceSprite highlight;
	
	private void ShowUseButton() {
		AddChild (button = new SimpleButton ("Use " + toyData.title, buttonWidth, height, SimpleButtonColor.Cyan));
		button.SetPosition (buttonX, 0);
		button.effectManager = Core.popupEffectManager;
		
		button.SignalTap += delegate (SimpleButton b) {
				// Any toy already in the pen goes back to the toy set before one of this toy is
				// taken out. For example, swapping a red ball for a blue one adds one red and
				// removes one blue.
				if(penData.toy != null) {
					//give back the existing toy
					Core.playerData.toySet.ModifyToyCount(penData.toy, 1);
				}
				Core.playerData.toySet.ModifyToyCount(toyData, -1);
				penData.toy = toyData;
				
				FXPlayer.DoCoinBurst();
				
				if(SignalChange != null) {
					SignalChange();
				}
		};
	}
	
	private void ShowRemoveButton() {
		AddChild (button = new SimpleButton ("Remove " + toyData.title, buttonWidth, height, SimpleButtonColor.Purple));
		button.SetPosition (buttonX, 0);
		button.effectManager = Core.popupEffectManager;
		
		// Returns the pen's toy to the toy set and empties the pen.
		button.SignalTap += delegate (SimpleButton b) {
			if(penData.toy != null) {
					//give back the existing toy
					Core.playerData.toySet.ModifyToyCount(penData.toy, 1);
					penData.toy = null;
				}
				
				FXPlayer.DoCoinBurst();
				
				if(SignalChange != null) {
					SignalChange();
				}
		};
	}
	
	private void ShowBuyButton() {
		AddChild (button = new SimpleButton ("Buy " + toyData.title, buttonWidth, height, SimpleButtonColor.Blue));
		button.SetPosition (buttonX, 0);
		button.effectManager = Core.popupEffectManager;
		
		int buxCost = toyData.buxCost;
		int coinCost = toyData.coinCost;

		button.AddSubLabel (new DualLabel (DZFonts.SMALL, DZUtils.Commafy(coinCost.ToString())  + DZFonts.COIN_WITH_SPACE + " OR " + DZUtils.Commafy(buxCost.ToString())  + DZFonts.BUX_WITH_SPACE, UnityEngine.Color.white, DZColors.TEXT_SHADOW), 5, -3);
		
		button.SignalTap += delegate (SimpleButton b) {
			BuyToyPopup popup = new BuyToyPopup(toyData);
			// After a purchase the old toy is returned and the new one is assigned. Unlike Use,
			// this handler takes nothing from the toy set.
			popup.SignalBuyComplete += delegate {
					if(penData.toy != null) {
						//give back the existing toy
						Core.playerData.toySet.ModifyToyCount(penData.toy, 1);
					}
					
					
					penData.toy = toyData;
					
					
					FXPlayer.DoBuxBurst();
					
					if(SignalChange != null) {
						SignalChange();
					}
			};
			Core.popupManager.ShowPopup (popup);
		};
	}
}
