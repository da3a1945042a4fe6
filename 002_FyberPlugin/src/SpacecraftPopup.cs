/*
 * Offers a region's aircraft either for space coins or, through a confirmation popup, for bux. The
 * constructor sizes the popup around a scaled, static aircraft and its shadow. It then adds the
 * title, the message and the cost strip, then Buy and Nope buttons with a wide bux button beneath
 * them. Both purchase paths deduct the currency, set the region's unlock entry, make it the
 * current space region and play the purchase effect. Tapping outside runs the Nope handlers, and
 * Disable blocks only the Buy button.
 */
using UnityEngine;


public class SpacecraftPopup : Popup
{
  public DualLabel    titleLabel;
  public DualLabel    messageLabel;
  public MultiDualLabel costLabel;
  public SimpleButton buyButton;
  public SimpleButton cancelButton;

  public AircraftData aircraftData;
  public Aircraft     aircraft;

  public FContainer shadow;
  public float      aircraftHeight;
  public RegionData region;

  public SpacecraftPopup (RegionData region)
  {
    float scale = 0.75f;
    this.region = region;
    aircraftData = region.aircraft;
    aircraft = new Aircraft(aircraftData);
    aircraft.scale = scale;
    // The height is multiplied by the aircraft's scale so it matches what is drawn, and the popup
    // gets 140 units plus that height before Setup caps it.
    aircraftHeight = aircraft.mainSprite.height * scale;
    height = 140 + aircraftHeight;
    aircraft.shouldAnimate = false;

    shadow = aircraft.CreateShadow();
    shadow.isVisible = true;
    shadow.scale = scale;
    // The aircraft and its shadow share one y: down by half the scaled height, then up by 17. The
    // shadow is added first, so it draws beneath.
    aircraft.y = shadow.y = -aircraftHeight/2f + 17;

    needsBuxLabel = true;
    needsSpaceCoinsLabel = true;

    Setup(Config.POPUP_WIDTH, height);
    contentContainer.AddChild(shadow);
    contentContainer.AddChild(aircraft);

    string titleString = "Buy the " + aircraftData.title + "?";
    string messageString = "Use this to rescue animals\nfrom the " + region.title + " region.";

    titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, titleString, DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
    contentContainer.AddChild(titleLabel);
    titleLabel.y = height/2f - 11;

    messageLabel = new DualLabel(DZFonts.MEDIUM, messageString, DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
    contentContainer.AddChild(messageLabel);
    messageLabel.SetAnchor(0.5f, 1f);
    messageLabel.alpha = 0.9f;
    messageLabel.y = height/2f - 25;

    // Cost label
    costLabel = new MultiDualLabel();
    // The space-coin price is the region's coin cost divided by Config.COINS_PER_SPACECOIN, and
    // the enable check and the payment use the same expression.
    costLabel.AddLabel(new DualLabel(DZFonts.SMALL_BOLD, "COST: " + region.aircraftCost/Config.COINS_PER_SPACECOIN, DZColors.SPACECOIN, DZColors.TEXT_SHADOW));
    costLabel.AddLabel(new DualLabel(DZFonts.SMALL_BOLD, DZFonts.SPACECOIN_WITH_SPACE, UnityEngine.Color.white, DZColors.TEXT_SHADOW));
    costLabel.Align(0.5f);

    // The border is sized from the measured label plus 10 and added before the label, so it draws
    // behind it, 2 units below the label's y.
    FSliceSprite costBorder = new FSliceSprite("UI/Rounded2", costLabel.textWidth + 10, 14, 4, 4, 4, 4);
    costBorder.color = DZColors.POPUP_BROWN;
    contentContainer.AddChild(costBorder);
    contentContainer.AddChild(costLabel);
    costLabel.y = aircraft.y - 10;
    costLabel.x += 0.5f;
    costBorder.y = costLabel.y - 2;

    float buttonWidth = 62;

    // The buttons sit 48 units above the bottom edge, which leaves room for the 24-tall bux button
    // 29 units lower.
    float buttonY = -height/2f + 48;

    // Buy button
    buyButton = new SimpleButton("Buy!", buttonWidth, 30, SimpleButtonColor.Green, false);
    contentContainer.AddChild(buyButton);
    buyButton.effectManager = Core.popupEffectManager;
    buyButton.y = buttonY;
    // The enable check compares space coins with the price. Because disabled taps are allowed, a
    // player short of space coins gets the needs-space-coins notice instead.
    buyButton.SetEnableCheck(delegate()
    {
      return Core.playerData.spaceCoins >= region.aircraftCost/Config.COINS_PER_SPACECOIN;
    });
    buyButton.canTapWhileDisabled = true;

    // The order is: an optional analytics event with the zoo's animal count, deduct space coins,
    // set the region's unlock entry to 1, select the region, close, then play the effect.
    buyButton.SignalTap += delegate(SimpleButton b)
    {
      if (Config.FLURRY_ENABLED)
      {
        FlurryPlugin.instance.LogEvent("Bought_" + region.aircraft.slug, "Animals_in_zoo", Core.zooData.GetZooAnimalCount().ToString());
      }

      Core.accountant.ModifySpaceCoins(-region.aircraftCost/Config.COINS_PER_SPACECOIN, "aircraftCost");
      Core.playerData.unlockedRegionAccounts.Set(region.slug, 1);
      Core.playerData.currentSpaceRegion = region;
      Core.popupManager.CloseCurrentPopup();
        
      FXPlayer.BuyAircraft(region.aircraft);
    };

    buyButton.SignalDisabledTap += delegate(SimpleButton b)
    {
      DZUtils.ShowNeedsSpaceCoins();
    };

    // Cancel button
    cancelButton = new SimpleButton("Nope", buttonWidth, 30, SimpleButtonColor.Red, false);
    contentContainer.AddChild(cancelButton);
    cancelButton.effectManager = Core.popupEffectManager;
    cancelButton.y = buttonY;
    cancelButton.SignalTap += delegate(SimpleButton b)
    {
      Core.popupManager.CloseCurrentPopup();

    };

    // Space them evenly!
    float evenX = ((width - buttonWidth - buttonWidth)/6f + buttonWidth/2f) - 2;
    cancelButton.x = -evenX;
    buyButton.x    = evenX;

    //Buy with bux
    SimpleButton buxButton = new SimpleButton(string.Empty, Config.POPUP_WIDTH - 15, 24, SimpleButtonColor.Cyan, false);
    contentContainer.AddChild(buxButton);
    buxButton.effectManager = Core.popupEffectManager;
    buxButton.y = buttonY - 29;
    buxButton.canTapWhileDisabled = true;
    // Toddler mode disables the button, but taps still reach SignalDisabledTap, which shows the
    // toddler notice.
    buxButton.isEnabled = !Core.settingsData.toddlerModeOn;

    int buxCost = region.aircraftBuxCost;
    string buxMsg = "WANT IT NOW? " + DZUtils.Commafy(buxCost.ToString()) + DZFonts.MULTIPLY_X_CHAR + DZFonts.BUX_CHAR;

    DualLabel buxButtonlabel = new DualLabel(DZFonts.SMALL, buxMsg, UnityEngine.Color.white, DZColors.TEXT_SHADOW);
    buxButtonlabel.y = 2;
    buxButton.AddChild(buxButtonlabel);

    buxButton.SignalTap += delegate(SimpleButton b)
    {
      // The bux balance is checked here, before the confirmation appears, and buxCost keeps the
      // region's price from when this popup was built.
      if (Core.playerData.bux >= buxCost)
      {
        string alertMessage = "Are you sure you want to\nspend " + buxCost + " DISCOBUX to buy\nthe " + aircraftData.title + " now?";
        AlertPopup alert = new AlertPopup("Buy Aircraft Now?", alertMessage, 120, true);
        alert.needsBuxLabel = true;

        // Confirming mirrors the space-coin purchase, but it pays in bux and logs the buy type
        // instead of the animal count.
        alert.okButton.SignalTap += delegate(SimpleButton b2)
        {
          if (Config.FLURRY_ENABLED)
          {
            FlurryPlugin.instance.LogEvent("Bought_" + region.aircraft.slug, "BuyType", "Bux");
          }

          Core.accountant.ModifyBux(-buxCost, "Bought_"+region.aircraft.slug);
          Core.playerData.unlockedRegionAccounts.Set(region.slug, 1);
          Core.playerData.currentSpaceRegion = region;

          FXPlayer.BuyAircraft(region.aircraft);
        };

        // Declining brings back a freshly built SpacecraftPopup for the same region.
        alert.cancelButton.SignalTap += delegate(SimpleButton b2)
        {
          Core.popupManager.ShowPopup(new SpacecraftPopup(region));
        };
        
        Core.popupManager.CloseThenShowPopup(alert);
      }
      else
      {
        DZUtils.ShowNeedsBux();
      }
    };

    buxButton.SignalDisabledTap += delegate(SimpleButton b)
    {
      DZUtils.ShowDisabledForToddler();
    };
  }

  public override void HandleBlockerTap ()
  {
    // Running the Nope handlers makes a tap outside close the popup.
    if (cancelButton.SignalTap != null)
    {
      cancelButton.SignalTap(cancelButton);
    }
  }

  public override void Disable ()
  {
    base.Disable();
    // Only the Buy button is blocked here; Nope and the bux button stay touchable.
    buyButton.button.isTouchable = false;
  }
}
