/*
 * Builds one store row for a decor: a purple buy button labelled with its title and price, and a
 * side box to its left showing the decor sprite and how many the player owns. SimpleButton
 * evaluates the enable check. Disabled taps still arrive so the player learns why (toddler mode,
 * or not enough currency). A normal tap deducts the price, adds one to the player's decor set and
 * pops the count label.
 */
using UnityEngine;

public class DecorStoreGroup : FContainer
{
    public DecorData decorData;
    public FContainer side;
    public SimpleButton button;
    public float width;
    public float height;
    public DualLabel countLabel;

    public DecorStoreGroup(DecorData decorData, float width, float height)
    {
        this.decorData = decorData;
        this.width = width;
        this.height = height;
        float sideWidth = 36f;
        float buttonWidth = width - 10f - sideWidth;
        this.AddChild(this.button = new SimpleButton(decorData.title, buttonWidth, height, SimpleButtonColor.Purple, false));
        // Shifts the button right by half the side width so button and side box are centred
        // together; example: width 200 gives buttonWidth 154 and x = 95 - 77 = 18.
        this.button.x = (buttonWidth + sideWidth) / 2f - buttonWidth / 2f;
        this.button.effectManager = Core.popupEffectManager;
        // Cost is read once here and captured by the closures below.
        int decorCost = decorData.cost;
        if (decorData.costIsBux)
        {
            this.button.AddSubLabel(new DualLabel(DZFonts.SMALL, DZUtils.Commafy(decorCost.ToString()) + DZFonts.BUX_WITH_SPACE, DZColors.BUX, DZColors.TEXT_SHADOW), 4f, -3f);
        }
        else
        {
            this.button.AddSubLabel(new DualLabel(DZFonts.SMALL, DZUtils.Commafy(decorCost.ToString()) + DZFonts.COIN_WITH_SPACE, DZColors.COIN, DZColors.TEXT_SHADOW), 4f, -3f);
        }
        // Without this, SignalDisabledTap would not fire and a tap on a disabled button would give
        // no feedback.
        this.button.canTapWhileDisabled = true;
        this.button.SetEnableCheck(delegate
        {
            // Toddler mode blocks buying regardless of balance; otherwise the matching currency
            // must cover the cost, with an exact balance allowed.
            bool canBuy = !Core.settingsData.toddlerModeOn;
            if (decorData.costIsBux)
            {
                canBuy = (canBuy && Core.playerData.bux >= decorCost);
            }
            else
            {
                canBuy = (canBuy && Core.playerData.coins >= decorCost);
            }
            return canBuy;
        });
        this.button.SignalDisabledTap += delegate(SimpleButton b)
        {
            if (Core.settingsData.toddlerModeOn)
            {
                DZUtils.ShowDisabledForToddler();
            }
            else if (decorData.costIsBux)
            {
                DZUtils.ShowNeedsBux();
            }
            else
            {
                DZUtils.ShowNeedsCoins();
            }
        };
        this.button.SignalTap += delegate(SimpleButton b)
        {
            if (decorData.costIsBux)
            {
                Core.accountant.ModifyBux(-decorCost, "BuyStoreDecor_" + decorData.name);
                FXPlayer.DoBuxBurst();
            }
            else
            {
                Core.accountant.ModifyCoins(-decorCost, "BuyStoreDecor_" + decorData.name);
                FXPlayer.DoCoinBurst();
            }
            Core.statsData.ModifyStat("BuyStoreDecor", 1);
            Core.playerData.decorSet.ModifyDecorCount(decorData, 1);
            this.UpdateCount();
            // Stops any running pop tween and resets scale first, so rapid repeated buys do not
            // compound the 1.2 scale.
            Go.killAllTweensWithTarget(this.countLabel);
            this.countLabel.scale = 1f;
            Go.to(this.countLabel, 0.3f, new TweenConfig().scaleXY(1.2f).backOut().onComplete(delegate
            {
                this.countLabel.scale = 1f;
            }));
        };
        this.AddChild(this.side = new FContainer());
        // Puts the side box flush against the button's left edge: its centre is half a side width
        // beyond that edge.
        this.side.x = this.button.x - buttonWidth / 2f - sideWidth / 2f;
        FSliceSprite fsliceSprite = new FSliceSprite("UI/Rounded2_InnerShadow_Dark", sideWidth - 2f, height - 3f, 4f, 4f, 4f, 4f);
        fsliceSprite.alpha = 0.6f;
        fsliceSprite.y = 0.5f;
        this.side.AddChild(fsliceSprite);
        FSprite fsprite = new FSprite(decorData.element);
        fsprite.scale = 1f;
        fsprite.SetAnchor(0.5f, 0f);
        fsprite.y = -4f;
        this.side.AddChild(fsprite);
        this.countLabel = new DualLabel(DZFonts.SMALL, string.Empty, Color.white, DZColors.TEXT_SHADOW);
        this.countLabel.alpha = 0.8f;
        this.side.AddChild(this.countLabel);
        this.countLabel.y = -6f;
        this.UpdateCount();
    }

    public void UpdateCount()
    {
        int count = Core.playerData.decorSet.GetCount(this.decorData);
        // Reads the owned count fresh from the player's decor set and shows it after the multiply
        // character.
        this.countLabel.text = DZFonts.MULTIPLY_X_CHAR + count;
    }
}
