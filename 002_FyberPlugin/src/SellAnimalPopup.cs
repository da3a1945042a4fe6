/*
 * Shows an offer from a randomly picked buyer to purchase some animals from one pen for a coin
 * sum, both taken from the incident. Both buttons close the popup and end the incident. The sell
 * button has a second handler that pays the coins, records the stat, removes the animals from the
 * pen and refreshes the zoo view if one exists. Tapping outside does nothing, and Disable makes
 * both buttons untouchable.
 */
using System;
using UnityEngine;

public class SellAnimalPopup : Popup
{
  public DualLabel    titleLabel;
  public DualLabel    messageLabel;
  public SimpleButton sellButton;
  public SimpleButton cancelButton;

  public SellAnimalIncident incident;

  public SellAnimalPopup (SellAnimalIncident incident)
  {
    // This must be set before Setup, which builds the background from this name.
    popupBGElementName = "UI/PopupBG_Green";
    Setup(Config.POPUP_WIDTH + 14, 140);

    string buyerName    = RXRandom.GetRandomString(new string[]{"Metro Zoo", "City Zoo", "Freedom Zoo", "Fancy Zoo", "Animal Land", "Animal World"});
    AnimalData  animal       = incident.penData.animalData;
    string      animalTitle  = animal.titlePlural;
    // The singular title is used only when exactly one animal is sold, and it labels the sell
    // button.
    string      numAnimalStr = incident.sellCount == 1 ? animal.title : animal.titlePlural;
    string      numName      = DZUtils.GetNameForInt(incident.sellCount);
    
    string message = "Good news! " + buyerName + " would\nlike to buy " + numName.ToUpper() + " of your\n" + animalTitle.ToUpper() + " for " + DZUtils.Commafy(incident.coins.ToString()) + " coins.";
    string titleString;
    
    titleString = "Animal purchase offer";
    
    titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, titleString, DZColors.POPUP_GREEN, DZColors.NO_SHADOW);
    contentContainer.AddChild(titleLabel);
    titleLabel.y = height/2f - 14;
    
    // Appends how many animals the pen holds now.
    message += "\n\n(you have "+incident.penData.count+" "+animal.titlePlural.ToLower()+")";
    messageLabel = new DualLabel(DZFonts.MEDIUM, message, DZColors.POPUP_GREEN, DZColors.NO_SHADOW);
    contentContainer.AddChild(messageLabel);
    messageLabel.y = 9;

    // Buttons!
    float buttonWidth = 70;

    float buttonY = -height/2f + 22;

    // Sell button
    sellButton = new SimpleButton("Sell " + numAnimalStr, buttonWidth, 30, SimpleButtonColor.Green, false);
    contentContainer.AddChild(sellButton);
    sellButton.effectManager = Core.popupEffectManager;
    sellButton.y = buttonY;
    sellButton.SignalTap += delegate(SimpleButton b)
    {
      manager.CloseCurrentPopup();
      incident.End();
    };


    // Cancel button
    cancelButton        = new SimpleButton("Nope",       buttonWidth, 30, SimpleButtonColor.Red,   false);
    contentContainer.AddChild(cancelButton);
    cancelButton.effectManager = Core.popupEffectManager;
    cancelButton.y = buttonY;
    cancelButton.SignalTap += delegate(SimpleButton b)
    {
      manager.CloseCurrentPopup();
      incident.End();
    };
    
    // Space them evenly!
    float evenX     = (width - buttonWidth - buttonWidth)/6f + buttonWidth/2f - 2;
    float sellWiden = 30;
    sellButton.width   += sellWiden;
    cancelButton.width -= sellWiden;
    // Shifting both buttons left by half the widening keeps the outer edges and the gap unchanged.
    // With evenX 40 the pair spans -75 to 75 with a 10-unit gap both before (-75..-5, 5..75) and
    // after (-75..-35, -25..75).
    cancelButton.x     = -evenX - sellWiden/2;
    sellButton.x       = evenX - sellWiden/2;
    
    sellButton.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD, "+" + DZUtils.Commafy(incident.coins.ToString()) + DZFonts.COIN_WITH_SPACE, DZColors.LIGHT_YELLOW, DZColors.TEXT_SHADOW), 4, -3);


    // Handlers run in the order they were added, so the popup is already closing and the incident
    // has ended by the time this payout runs.
    sellButton.SignalTap += delegate(SimpleButton b)
    {
      Core.accountant.ModifyCoins(incident.coins, "SellAnimal");
        
      Core.statsData.ModifyStat("SellAnimal", incident.sellCount);

      Core.zooData.RemoveAnimalFromPen(incident.penData, incident.sellCount);
      
      // The zoo view is refreshed only when an instance exists.
      if (ZooSection.instance != null)
      {
        ZooSection.instance.Refresh();
      }
      
      FXPlayer.SellAnimal_Complete();
    };
  }
  
  /// <summary>
  /// Left empty so tapping outside does not dismiss the offer; the player has to pick a button.
  /// </summary>
  public override void HandleBlockerTap ()
  {

  }

  public override void Disable ()
  {
    base.Disable();
    cancelButton.button.isTouchable = false;
    sellButton.button.isTouchable = false;
  }
}
