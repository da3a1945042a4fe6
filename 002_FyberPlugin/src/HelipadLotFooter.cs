/*
 * Footer bar for the helipad showing the current rescue destination, a hangar button that opens
 * region selection and a go button that buys a rescue trip. HandleUpdate runs once in the
 * constructor and then on each update. It refreshes labels, cost and go-button skin only when
 * Core.playerData.currentRegion changes, and it sets which button blinks, first for the explore
 * tutorial and then for a purchasable next region.
 */
using System;
using UnityEngine;

public class HelipadLotFooter : Footer
{
	public HelipadLotData lotData;
	
	private RegionData _region;
	
	private MultiDualLabel _regionMulti;
	private SimpleButton _changeButton;
	
	private SimpleButton _goButton;
	
	public HelipadLotFooter(HelipadLotData lotData) : base(lotData)
	{
		this.lotData = lotData;
		
		_regionMulti = new MultiDualLabel();
		_regionMulti.AddLabel(new DualLabel(DZFonts.SMALL, "CURRENT DESTINATION:  ", Color.white, Color.black.CloneWithNewAlpha(0.2f)));
		_regionMulti.AddLabel(new DualLabel(DZFonts.SMALL_BOLD, "NONE", Color.white, Color.black.CloneWithNewAlpha(0.2f)));
		_regionMulti.Align(0.5f);
		_regionMulti.y = 21;
		AddChild(_regionMulti);
	
		_changeButton = new SimpleButton("AIRCRAFT\nHANGAR", 57, 34, SimpleButtonColor.Blue);
		AddChild(_changeButton);
		
		// The Farm theme colour is only the starting skin; HandleUpdate swaps it to the selected
		// region's colour.
		_goButton = new SimpleButton(string.Empty, 93, 34, Core.animalPedia.GetRegionWithSlug("Farm").theme.simpleButtonColor);
		_goButton.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD, string.Empty, DZColors.LIGHT_YELLOW, DZColors.TEXT_SHADOW), 4, -3);
		AddChild(_goButton);
		
		// With no region the button is disabled and ignores taps. With a region but too few coins,
		// a tap goes to SignalDisabledTap and shows the needs-coins prompt.
		_goButton.SetEnableCheck(delegate() { _goButton.canTapWhileDisabled = _region != null; return _region != null && Core.playerData.coins >= _region.GetExploreCost(); });
		
		// Buys the trip, opens the explore section and, when the zoo has a helipad lot, flies its
		// aircraft off the pad.
		_goButton.SignalTap += delegate(SimpleButton b) 
		{ 
			_region.PurchaseRescueTrip(); 
			Core.sectionManager.ShowSection(SectionType.Explore, _region, 1f);
			
			HelipadLot helipadLot = ZooSection.instance.GetHelipadLot();
			
			if(helipadLot != null)
			{
				helipadLot.FlyAircraftUp();
			}
		};
		_goButton.SignalDisabledTap += delegate(SimpleButton b) { DZUtils.ShowNeedsCoins(); };
		
		_changeButton.x = -47;
		_goButton.x = 29;
			
		_goButton.y = _changeButton.y = -3;
		
		_changeButton.SignalTap += delegate(SimpleButton b) 
		{
			Core.panelManager.ShowPanel(PanelType.RegionSelect);
		};
		
		ListenForUpdate(HandleUpdate);
		
		HandleUpdate();
	}
	
	private void HandleUpdate()
	{
		// Only runs when the region reference changes, so label text, colours and cost are rebuilt
		// once per change rather than every frame.
		if(_region != Core.playerData.currentRegion)
		{
			_region = Core.playerData.currentRegion;
			
			if(_region != null)
			{
				_regionMulti.labels[1].text = _region.title.ToUpper();
				_regionMulti.labels[0].mainLabel.color = _region.theme.lightTextColor;
				_regionMulti.labels[1].mainLabel.color = _region.theme.whiteTextColor;
				// Re-aligns after the region name changes the second label's width, keeping the
				// pair centred.
				_regionMulti.Align(0.5f);
				
				_goButton.button.SetElements(_region.theme.simpleButtonColor.path, _region.theme.simpleButtonColor.path);
				
				_goButton.mainLabel.text = "START RESCUE!";
				_goButton.subLabel.text = DZUtils.Commafy(_region.GetExploreCost().ToString()) + DZFonts.COIN_WITH_SPACE;
			}
		}
		
		//because of the hint arrow system, we need to update every frame
		if(!Core.tutor.HasDoneFirstExploreTutorial())
		{
			if(_region == null)
			{
				_changeButton.shouldBlink = true;
				_goButton.shouldBlink = false;
			}
			else
			{
				_changeButton.shouldBlink = false;
				_goButton.shouldBlink = true;
			}
		}
		else if((Time.frameCount + 19) % 30 == 0)
		{
			if(Core.zooData.IsNextRegionPurchasable())
			{
				_changeButton.shouldBlink = true;
			}
			else
			{
				_changeButton.shouldBlink = false;
			}
		}
	}
	
	public override void Destroy()
	{
		
	}
}
