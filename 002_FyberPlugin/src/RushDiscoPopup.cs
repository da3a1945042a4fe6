/*
 * Offers to end the running disco early for bux, in exchange for the coins it would still earn.
 * The constructor replaces the inherited ok button with a Rush Now button that shows the bux
 * price. It also registers HandleUpdate, which on each update refreshes the coin amount, its
 * border width and the price from the disco timer, and closes the popup once no coins remain.
 * HandleBuyRush charges the current price, pays the current coin value and cuts the timer short.
 */
using System;
using UnityEngine;

public class RushDiscoPopup : AlertPopup
{
  private MultiDualLabel  coinsLbl;
  private SimpleButton    rushButton;
  private FSliceSprite    coinBorder;
  private int             curCoinsValue;
  private int             buxCost = 1;

  public RushDiscoPopup () : base("End Disco Now?", string.Empty, 120, true)
  {
    messageLabel.text = "Rushing the party will\nend it immediately and\nearn you coins!";
    messageLabel.y += 8;
    needsCoinsLabel = true;
    needsBuxLabel   = true;
    
    long ticksLeft = Core.playerData.discoTimer.ticksLeft;
    double secondsLeft = ticksLeft / (double)TimeSpan.TicksPerSecond;
    curCoinsValue = Core.accountant.GetCoinsRemainingInDisco();

    coinBorder = new FSliceSprite("UI/Rounded2", 100, 14, 4, 4, 4, 4);
    coinBorder.color = DZColors.POPUP_BROWN;
    // The coin strip sits just below the message, and its width is set again once the label has
    // been measured.
    coinBorder.y = messageLabel.y - 27;
    coinBorder.alpha = 0.5f;
    contentContainer.AddChild(coinBorder);


    coinsLbl = new MultiDualLabel();
    coinsLbl.AddLabel(new DualLabel(DZFonts.MEDIUM_BOLD, "+" + curCoinsValue.ToString(), DZColors.COIN, DZColors.TEXT_SHADOW));
    coinsLbl.AddLabel(new DualLabel(DZFonts.MEDIUM_BOLD, DZFonts.COIN_WITH_SPACE, Color.white, DZColors.TEXT_SHADOW));
    coinsLbl.Align(0.5f);
    coinsLbl.y = messageLabel.y-25;
    contentContainer.AddChild(coinsLbl);
    // This gives 8 units of padding on each side of the measured text.
    coinBorder.width = coinsLbl.textWidth + 16;


    RXWatcher.Watch(coinsLbl);

    // remove default ok, cancel buttons
    okButton.RemoveFromContainer();
    okButton.SignalTap = null;

    // rush!
    float rushWidth = 62;
    float rushButtonY = -height/2f + 22;
    // This is the right-hand slot for two 62-wide buttons, using the layout formula the other
    // popups use. For example, a width of 200 gives 76/6 + 31 - 2, about 41.7.
    float rushButtonX = ((width - rushWidth - rushWidth)/6f + rushWidth/2f) - 2;
    
    double secondsPerBux = 60.0 / Config.RUSH_BUX_COST_PER_HOUR;
    // The price is the hours left times the hourly rate, rounded up. With a rate of 4, 90 minutes
    // left gives ceil(1.5 × 4) = 6, and any time left above zero costs at least one bux while the
    // rate is positive.
    buxCost = (int)Math.Ceiling(secondsLeft / 60.0 / secondsPerBux);

    rushButton = new SimpleButton("Rush Now", rushWidth, 30, SimpleButtonColor.Cyan, false);

    rushButton.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD, buxCost.ToString()+DZFonts.MULTIPLY_X_CHAR+DZFonts.BUX_CHAR, Color.white, DZColors.TEXT_SHADOW), 5, -3);

    contentContainer.AddChild(rushButton);
    rushButton.effectManager = Core.popupEffectManager;
    rushButton.y = rushButtonY;
    rushButton.x = rushButtonX;
    // In toddler mode the button is disabled but still tappable, so taps go to SignalDisabledTap
    // and show the toddler notice.
    rushButton.canTapWhileDisabled = true;
    rushButton.isEnabled = !Core.settingsData.toddlerModeOn;

    rushButton.SignalTap += HandleBuyRush;
    rushButton.SignalDisabledTap += delegate(SimpleButton b)
    {
      DZUtils.ShowDisabledForToddler();
    };

    ListenForUpdate(HandleUpdate);
  }

  private void HandleUpdate ()
  {
    long ticksLeft = Core.playerData.discoTimer.ticksLeft;
    double secondsLeft = ticksLeft / (double)TimeSpan.TicksPerSecond;
    curCoinsValue = Core.accountant.GetCoinsRemainingInDisco();

    coinsLbl.labels[0].text = "+" + curCoinsValue.ToString();
    coinsLbl.Align(0.5f);
    coinBorder.width = coinsLbl.textWidth + 16;

    // With nothing left to earn, the button is disabled and the popup closes, but the price below
    // is still refreshed in this call.
    if (curCoinsValue <= 0)
    {
      // Disable rush button, auto close
      rushButton.isEnabled = false;
      Core.popupManager.CloseCurrentPopup();
    }
    
    double secondsPerBux = 60.0 / Config.RUSH_BUX_COST_PER_HOUR;
    buxCost = (int)Math.Ceiling(secondsLeft / 60.0 / secondsPerBux);
    rushButton.subLabel.text = buxCost.ToString()+DZFonts.MULTIPLY_X_CHAR+DZFonts.BUX_CHAR;
  }

  void HandleBuyRush (SimpleButton button)
  {
    if (Core.playerData.bux >= buxCost)
    {
      // The reason string includes the price paid. The coins awarded are the value from the latest
      // update and are not recomputed here.
      Core.accountant.ModifyBux(-buxCost, "DiscoRush_"+buxCost);
      Core.accountant.ModifyCoins(curCoinsValue, "DiscoRush");
      // Cuts the remaining disco time down to a single tick.
      Core.playerData.discoTimer.ticksLeft = 1;
      Core.popupManager.CloseCurrentPopup();
    }
    else
    {
      DZUtils.ShowNeedsBux();
    }
  }
}
