/*
 * Offers two ways to resolve a found lost hat: return it for rewardCoins, or spend buyBux to add
 * it to the pen's hat set. Both paths clear the animal's isWearingLostHat flag, end the incident
 * and close the popup. Only the return path calls RemoveHat on the animal. Buying checks the bux
 * balance first; if it is short, the needs-bux prompt appears and the popup stays open.
 */
using System;

using UnityEngine;

public class LostHatPopup : Popup
{
    public DualLabel titleLabel;
    public DualLabel messageLabel;
    public SimpleButton rewardButton;
    public SimpleButton buyButton;

    // data
    public LostHatIncident incident;


	/// <summary>
	/// animalEntity is the animal wearing the hat. Its title goes into the message, and both
	/// handlers change its state.
	/// </summary>
	public LostHatPopup(LostHatIncident incident, AnimalEntity animalEntity)
	{
        this.popupBGElementName = "UI/PopupBG_Pink";

        Setup(Config.POPUP_WIDTH + 14, 124);

        // Both currency labels are requested because one button pays coins and the other costs
        // bux.
        this.needsBuxLabel = true;
        this.needsCoinsLabel = true;


        // The hat title is lowercased and then its first letter uppercased before " found!" is
        // added.
        string titleStr = incident.hatData.title.ToLower().ToUpperFirstLetter() + " found!";

        titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, titleStr, DZColors.POPUP_PURPLE, DZColors.NO_SHADOW);
        contentContainer.AddChild(titleLabel);
        titleLabel.y = this.height/2 - 14;

        string message = "Great job! Now you can either\nreturn this hat for a reward\nor buy it for your " + animalEntity.animalData.title + "!";

        messageLabel = new DualLabel(DZFonts.MEDIUM, message, DZColors.POPUP_PURPLE, DZColors.NO_SHADOW);
        contentContainer.AddChild(messageLabel);
        messageLabel.y = 9;


        float buttonWidth = 70;
        float buttonHeight = 30;
        float buttonY = -this.height/2 + 22;



        this.rewardButton = new SimpleButton("Return Hat", buttonWidth, buttonHeight, SimpleButtonColor.Orange);
        contentContainer.AddChild(rewardButton);
        rewardButton.effectManager = Core.popupEffectManager;
        rewardButton.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD, "+" + DZUtils.Commafy(incident.rewardCoins.ToString()) + DZFonts.COIN_WITH_SPACE, DZColors.LIGHT_YELLOW, DZColors.TEXT_SHADOW), 4, -3);
        rewardButton.SignalTap += (b) =>
        {
            Core.accountant.ModifyCoins(incident.rewardCoins, "LostHat");
            Core.statsData.ModifyStat("LostHat_Reward", 1);

            // modify entity wearing hat
            animalEntity.isWearingLostHat = false;
            animalEntity.RemoveHat();

            FXPlayer.LostHat_Reward();

            // close popup
            incident.End();
            manager.CloseCurrentPopup();
        };

        this.buyButton = new SimpleButton("Buy Hat", buttonWidth, buttonHeight, SimpleButtonColor.Cyan);
        contentContainer.AddChild(buyButton);
        buyButton.effectManager = Core.popupEffectManager;
        buyButton.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD, "" + DZUtils.Commafy(incident.buyBux.ToString()) + DZFonts.BUX_WITH_SPACE, DZColors.BUX, DZColors.TEXT_SHADOW), 4, -3);
        buyButton.SignalTap += (b) =>
        {
            // The check uses >=, so an exact balance is enough. On a shortfall nothing is charged.
            if(Core.playerData.bux >= incident.buyBux)
            {
                Core.accountant.ModifyBux(-incident.buyBux, "LostHat");
                Core.statsData.ModifyStat("LostHat_Buy", 1);

                FXPlayer.LostHat_BuyHat();

                // modify entity wearing hat
                animalEntity.isWearingLostHat = false;

                // add hat to inventory
                incident.targetPen.hatSet.ModifyHatCount(incident.hatData, 1);


                // tutor yourself if applicable
                incident.End();
                manager.CloseCurrentPopup();
                // The tutorial call comes after the incident is ended and the popup is closed.
                Core.tutor.DoFirstHatTutorial(true);
            }
            else
            {
                DZUtils.ShowNeedsBux();
            }
        };






        // position buttons



        float xOffset = (width - buttonWidth - buttonWidth)/6 + buttonWidth/2 - 2;
        // With offsetAdjust at 0 the width changes below do nothing, and the buttons sit mirrored
        // at ±xOffset, where xOffset = (width - 140)/6 + 33.
        float offsetAdjust = 0;


        rewardButton.width -= offsetAdjust;
        buyButton.width += offsetAdjust;

        buyButton.x = xOffset - offsetAdjust / 2;
        buyButton.y = buttonY;

        rewardButton.x = -xOffset - offsetAdjust / 2;
        rewardButton.y = buttonY;
    }

    
    /// <summary>
    /// Empty, so the player must pick one of the two buttons.
    /// </summary>
    public override void HandleBlockerTap()
    {
        // "you must make a decision!"
    }


    /// <summary>
    /// Both buttons stop taking touches so neither handler can run during the close.
    /// </summary>
    public override void Disable()
    {
        base.Disable();
        buyButton.button.isTouchable = false;
        rewardButton.button.isTouchable = false;
    }
}
