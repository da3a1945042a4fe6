/*
 * Shows a coin purchase prompt for a region's aircraft. Above the text it draws a static preview
 * of the aircraft with its shadow. The popup height grows with the aircraft sprite's height, and
 * labels and buttons are placed relative to that height. Buy is enabled only while the player's
 * coins cover region.aircraftCost. Buying deducts the coins, unlocks the region, makes it current,
 * closes the popup and plays the purchase effect. A blocker tap acts like Nope.
 */
using UnityEngine;

public class AircraftBalloonPopup : Popup
{
	public DualLabel titleLabel;
	public DualLabel messageLabel;
	public MultiDualLabel costLabel;
	public SimpleButton buyButton;
	public SimpleButton cancelButton;
	
	public AircraftData aircraftData;
	public Aircraft aircraft;
	public FContainer shadow;
	public float aircraftHeight;
	
	public RegionData region;
	
	public AircraftBalloonPopup (RegionData region)
	{
		this.region = region;
		this.aircraftData = region.aircraft;
		
		aircraft = new Aircraft(aircraftData);
		aircraftHeight = aircraft.mainSprite.height;
		
		// Height is set before Setup and depends on the sprite. For example, a 40-high aircraft
		// gives a 165-high popup.
		height = 125 + aircraftHeight;
		aircraft.shouldAnimate = false;
		
		shadow = aircraft.CreateShadow();
		shadow.isVisible = true;
		// Aircraft and shadow share one y so the shadow stays under the plane. For a 40-high
		// sprite, both sit at -13.
		aircraft.y = shadow.y = -aircraftHeight/2 + 7;
		
		needsCoinsLabel = true;
		Setup(Config.POPUP_WIDTH, height);
		
		contentContainer.AddChild(shadow);
		contentContainer.AddChild(aircraft);
		
		string title = "Buy the " + aircraftData.title + "?";
		string message = "Use this to rescue animals\nfrom the " + region.title + " region.";
		
		titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, title, DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
		contentContainer.AddChild(titleLabel);
		titleLabel.y = height / 2 - 14;
		
		messageLabel = new DualLabel(DZFonts.MEDIUM, message, DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
		contentContainer.AddChild(messageLabel);
		messageLabel.SetAnchor(.5f, 1);
		messageLabel.alpha = 0.9f;
		messageLabel.y = height / 2 - 28f;
		
		// cost
		costLabel = new MultiDualLabel();
		costLabel.AddLabel(new DualLabel(DZFonts.SMALL_BOLD, "COST: " + region.aircraftCost, DZColors.LIGHT_YELLOW, DZColors.TEXT_SHADOW));
		costLabel.AddLabel(new DualLabel(DZFonts.SMALL_BOLD, DZFonts.COIN_WITH_SPACE, Color.white, DZColors.TEXT_SHADOW));
		costLabel.Align();
		// The backing plate is 10 wider than the measured cost text and sits 2 below it.
		FSliceSprite back = new FSliceSprite("UI/Rounded2", costLabel.textWidth+10f, 14f, 4, 4, 4, 4);
		back.color = DZColors.POPUP_BROWN;
		contentContainer.AddChild(back);
		contentContainer.AddChild(costLabel);
		costLabel.y = -height/2 + 52f;
		costLabel.x += 0.5f;
		back.y = costLabel.y - 2;
		
		float buttonWidth = 62;
		float buttonHeight = 30;
		float buttonY = -height/2+22f;
		
		// buy button
		buyButton = new SimpleButton("Buy!", buttonWidth, buttonHeight, SimpleButtonColor.Green);
		contentContainer.AddChild(buyButton);
		buyButton.effectManager = Core.popupEffectManager;
		buyButton.y = buttonY;
		// The check reads Core.playerData.coins each time it is evaluated, rather than a value
		// captured here.
		buyButton.SetEnableCheck(delegate() {
			return Core.playerData.coins >= region.aircraftCost;
		});
		buyButton.SignalTap += delegate(SimpleButton b)
		{
			if (Config.FLURRY_ENABLED)
				FlurryPlugin.instance.LogEvent("Bought_" + region.aircraft.slug, "Animals_in_zoo", Core.zooData.GetZooAnimalCount().ToString());
			
			// Coins are deducted first, tagged "aircraftCost". Then the region is unlocked and
			// made current, the popup closes, and the purchase effect plays.
			Core.accountant.ModifyCoins(-region.aircraftCost, "aircraftCost");
			Core.playerData.unlockedRegionAccounts.Set(region.slug);
			Core.playerData.currentRegion = region;
			Core.popupManager.CloseCurrentPopup();
        	FXPlayer.BuyAircraft(region.aircraft);
		};
		
		// cancel button
		cancelButton = new SimpleButton("Nope", buttonWidth, buttonHeight, SimpleButtonColor.Red);
		contentContainer.AddChild(cancelButton);
		cancelButton.effectManager = Core.popupEffectManager;
		cancelButton.y = buttonY;
		cancelButton.SignalTap += delegate(SimpleButton b)
		{
			Core.popupManager.CloseCurrentPopup();
		};
		
		// Places both buttons symmetrically about the centre. If the width were 200, then (200 -
		// 124) / 6 + 31 - 2 ≈ 41.7, giving Nope at -41.7 and Buy at +41.7.
		float xPos = (width-buttonWidth-buttonWidth)/6+buttonWidth/2 - 2;
		cancelButton.x = -xPos;
		buyButton.x = xPos;
    }
    public override void HandleBlockerTap ()
	{
		if (cancelButton.SignalTap != null) cancelButton.SignalTap(cancelButton);
	}
    /// <summary>
    /// Beyond the base Disable, only Buy is made untouchable. Nope keeps its own touch state.
    /// </summary>
    public override void Disable ()
    {
        base.Disable();
       	buyButton.button.isTouchable = false;
    }
}
