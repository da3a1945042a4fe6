/*
 * Offers a region's aircraft in two ways. It can be bought for coins once the zoo holds the animal
 * count of the region's tier. It can also be bought at once for DiscoBux, at a price that drops as
 * the player nears that count. Animal count and requirement are read once at construction and
 * captured by the button delegates. Coins and bux are read when checked or tapped. Several alerts
 * shown from here rebuild an AircraftPopup for the same region when dismissed. The bux button is
 * disabled in toddler mode but still tappable, so it can explain why.
 */
using System;
using UnityEngine;

public class AircraftPopup : Popup
{
	public DualLabel titleLabel;
	public DualLabel messageLabel;
	public DualLabel animalReqsLabel;
	public MultiDualLabel costLabel;
	public SimpleButton buyButton;
	public SimpleButton cancelButton;
	
	public AircraftData aircraftData;
	public Aircraft aircraft;
	public FContainer shadow;
	public float aircraftHeight;
	
	public RegionData region;
	
	public AircraftPopup (RegionData region)
	{
		this.region = region;
		this.aircraftData = region.aircraft;
		aircraft = new Aircraft(aircraftData);
		aircraftHeight = aircraft.mainSprite.height;
		
		// 35 taller than the balloon variant, to fit the requirement line and the extra bux button
		// below Buy/Nope.
		height = 160 + aircraftHeight;
		aircraft.shouldAnimate = false;
		
		shadow = aircraft.CreateShadow();
		shadow.isVisible = true;
		aircraft.y = shadow.y = -aircraftHeight/2 + 29;
		RXWatcher.Watch(aircraft);
		
		needsCoinsLabel = true;
		Setup(Config.POPUP_WIDTH, height);
		
		contentContainer.AddChild(shadow);
		contentContainer.AddChild(aircraft);
		
		string title = "Buy the " + aircraftData.title + "?";
		string message = "Use this to rescue animals\nfrom the " + region.title + " region.";
		
		titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, title, DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
		contentContainer.AddChild(titleLabel);
		titleLabel.y = height / 2 - 11;
		
		messageLabel = new DualLabel(DZFonts.MEDIUM, message, DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
		contentContainer.AddChild(messageLabel);
		messageLabel.SetAnchor(.5f, 1);
		messageLabel.alpha = 0.9f;
		messageLabel.y = height / 2 - 25f;
		
		// get the zoo needed
		string zooName = region.tier.name + " ZOO";
		int animalCount = Core.zooData.GetZooAnimalCount();
		int animalsRequired = region.tier.numAnimals;
		// Clamped at zero once the requirement is met. For example, 30 required with 34 owned
		// gives 0, so the label reads "(DONE!)".
		int animalsNeeded = Mathf.Max(0, animalsRequired - animalCount);
		
		string reqsTitle = "REQUIRES: " + zooName + "\n(RESCUE " + animalsNeeded + " MORE ANIMALS)";
		if (animalsNeeded == 0) reqsTitle = "REQUIRES: " + zooName + "\n(DONE!)";
		animalReqsLabel = new DualLabel(DZFonts.SMALL, reqsTitle, DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
		
		// cost
		costLabel = new MultiDualLabel();
		costLabel.AddLabel(new DualLabel(DZFonts.SMALL_BOLD, "COST: " + DZUtils.Commafy(region.aircraftCost.ToString()), DZColors.LIGHT_YELLOW, DZColors.TEXT_SHADOW));
		costLabel.AddLabel(new DualLabel(DZFonts.SMALL_BOLD, DZFonts.COIN_WITH_SPACE, Color.white, DZColors.TEXT_SHADOW));
		costLabel.Align();
		
		// A met requirement tints the label green. An unmet one blinks it red and dims the cost to
		// half alpha.
		if (animalsNeeded == 0)
		{
			animalReqsLabel.mainLabel.color = DZColors.POPUP_BROWN + new Color(0.0f, 0.3f, 0.0f);
		}
		else
		{
			animalReqsLabel.Blink(DZColors.POPUP_BROWN + new Color(0.3f, 0.0f, 0.0f));
			costLabel.alpha = 0.5f;
		} 
		
		FSliceSprite back = new FSliceSprite("UI/Rounded2", costLabel.textWidth + 10f, 14f, 4, 4, 4, 4);
		back.color = DZColors.POPUP_BROWN;
		contentContainer.AddChild(back);
		contentContainer.AddChild(animalReqsLabel);
		contentContainer.AddChild(costLabel);
		costLabel.y = -height/2 + 75f;
		costLabel.x += 0.5f;
		// The requirement label sits 18 above the cost, and the backing plate 2 below it.
		animalReqsLabel.y = costLabel.y + 18f;
		back.y = costLabel.y - 2;
		
		float buttonWidth = 62;
		float buttonHeight = 30;
		// Buttons sit 25 higher than in the balloon popup, leaving room for the bux button at
		// buttonY - 29.
		float buttonY = -height/2+47f;
		
		// buy button
		buyButton = new SimpleButton("Buy!", buttonWidth, buttonHeight, SimpleButtonColor.Green);
		contentContainer.AddChild(buyButton);
		buyButton.effectManager = Core.popupEffectManager;
		buyButton.y = buttonY;
		buyButton.canTapWhileDisabled = true;
		// Both conditions must hold. animalCount is the value captured at construction, while
		// coins are read live.
		buyButton.SetEnableCheck(delegate() {
			bool hasCoins = Core.playerData.coins >= region.aircraftCost;
			bool hasAnimals = animalCount >= animalsRequired;
			return hasCoins && hasAnimals;
		});
		buyButton.SignalDisabledTap += delegate(SimpleButton b) {
			// A shortage of animals is reported before a shortage of coins. That alert's Ok
			// rebuilds this popup.
			if (animalCount < animalsRequired) {
				int neededAnimals = animalsRequired - animalCount;
				string neededMessage = "You need to rescue\n" + neededAnimals + " more animals\nbefore you can buy\nthe " + aircraftData.title + "!";
				AlertPopup alert = new AlertPopup(String.Empty, neededMessage, 100f, false);
				// The alert has an empty title, and its message is shifted 8 up.
				alert.messageLabel.y += 8;
				alert.okButton.SignalTap += delegate(SimpleButton b2) {
					Core.popupManager.ShowPopup(new AircraftPopup(region));
				};
				Core.popupManager.CloseThenShowPopup(alert);
			} else {
				DZUtils.ShowNeedsCoins();
			}
		};
		buyButton.SignalTap += delegate(SimpleButton b)
		{
			if (Config.FLURRY_ENABLED)
				FlurryPlugin.instance.LogEvent("Bought_" + region.aircraft.slug, "BuyType", "Normal");
			
			Core.accountant.ModifyCoins(-region.aircraftCost, "aircraftCost");
			Core.playerData.unlockedRegionAccounts.Set(region.slug);
			Core.playerData.currentRegion = region;
			Core.popupManager.CloseCurrentPopup();
        	FXPlayer.BuyAircraft(region.aircraft);
		};
		RXWatcher.Watch(buyButton);
		// cancel button
		cancelButton = new SimpleButton("Nope", buttonWidth, buttonHeight, SimpleButtonColor.Red);
		contentContainer.AddChild(cancelButton);
		cancelButton.effectManager = Core.popupEffectManager;
		cancelButton.y = buttonY;
		cancelButton.SignalTap += delegate(SimpleButton b)
		{
			Core.popupManager.CloseCurrentPopup();
		};
		RXWatcher.Watch(cancelButton);
		
		float xPos = (width-buttonWidth-buttonWidth)/6+buttonWidth/2 - 2;
		cancelButton.x = -xPos;
		buyButton.x = xPos;
		
		// ~New~ tokens button
		SimpleButton tokenButton = new SimpleButton(string.Empty, Config.POPUP_WIDTH - 15, 24, SimpleButtonColor.Cyan);
		contentContainer.AddChild(tokenButton);
		tokenButton.effectManager = Core.popupEffectManager;
		tokenButton.y = buttonY - 29;
		tokenButton.canTapWhileDisabled = true;
		tokenButton.isEnabled = !Core.settingsData.toddlerModeOn;
		int aircraftBuxCost = region.aircraftBuxCost;
		Tier previousTier = Core.tierManager.GetPreviousTier(region.tier);
		// The first tier has no previous tier, so its animal baseline is 0.
		int prevTierNum = previousTier == null ? 0 : previousTier.numAnimals;
		int currentTierNum = region.tier.numAnimals;
		int animalsBought = animalCount - prevTierNum;
		// coeff is 1 at or below the previous tier's count and 0 at or above the current tier's
		// count.
		float coeff = 1 - Mathf.Clamp01(animalsBought/((float)currentTierNum - (float)prevTierNum));
		// Price runs from half (integer division) up to the full bux cost. For example, base 100
		// with tiers 10 and 30 and 20 animals gives coeff 0.5, so 50 + 25 = 75.
		aircraftBuxCost = aircraftBuxCost / 2 + (int)((aircraftBuxCost/2f) * coeff);
		String tokenTitle = "WANT IT NOW? " + DZUtils.Commafy(aircraftBuxCost.ToString()) + DZFonts.MULTIPLY_X_CHAR + DZFonts.BUX_CHAR;
		DualLabel tokenLabel = new DualLabel(DZFonts.SMALL, tokenTitle, Color.white, DZColors.TEXT_SHADOW);
		tokenLabel.y = 2f;
		tokenButton.AddChild(tokenLabel);
		tokenButton.SignalTap += delegate(SimpleButton b) {
			// Bux are checked at tap time. Confirming deducts them, unlocks the region and makes
			// it current. Cancelling rebuilds this popup.
			if (Core.playerData.bux >= aircraftBuxCost)
			{
				string confirmMessage = "Are you sure you want to\nspend " + aircraftBuxCost + " DISCOBUX to buy\nthe " + aircraftData.title + " now?";
				AlertPopup confirm = new AlertPopup("Buy Aircraft Now?", confirmMessage, 120, true);
				// Set before the alert is shown, so the confirmation carries the bux label.
				confirm.needsBuxLabel = true;
				confirm.okButton.SignalTap += delegate(SimpleButton b2) {
					if (Config.FLURRY_ENABLED)
						FlurryPlugin.instance.LogEvent("Bought_" + region.aircraft.slug, "BuyType", "Bux");
					
					// Deducts the reduced price computed above, not region.aircraftBuxCost.
					Core.accountant.ModifyBux(-aircraftBuxCost, "Bought_" + region.aircraft.slug);
					Core.playerData.unlockedRegionAccounts.Set(region.slug);
					Core.playerData.currentRegion = region;
					FXPlayer.BuyAircraft(region.aircraft);
				};
				confirm.cancelButton.SignalTap += delegate(SimpleButton b2) {
					Core.popupManager.ShowPopup(new AircraftPopup(region));
				};
				Core.popupManager.CloseThenShowPopup(confirm);
			}
			else
			{
				DZUtils.ShowNeedsBux();
			}
		};
		tokenButton.SignalDisabledTap += delegate(SimpleButton b) {
			DZUtils.ShowDisabledForToddler();
		};
    }
    public override void HandleBlockerTap ()
	{
		// A blocker tap runs Nope's handlers.
		if (cancelButton.SignalTap != null) cancelButton.SignalTap(cancelButton);
	}
    public override void Disable ()
    {
        base.Disable();
       	// Only Buy loses touch here, on top of the base Disable.
       	buyButton.button.isTouchable = false;
    }
}
