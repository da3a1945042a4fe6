/*
 * Builds one row of the hat store: a purchase button showing the hat's title and its price in bux
 * or coins, plus a side box with the hat icon and the owned count. The button is enabled only
 * while toddler mode is off and the player can afford the price. A tap on a disabled button
 * explains which of these blocked it. A buy deducts the currency, adds the hat to the player's
 * hatSet and refreshes the count with a pulse.
 */
using UnityEngine;

public class HatStoreGroup : FContainer
{
	public HatData hatData;
	
	public FContainer side;
	
	public SimpleButton button;
	
	public float width;
	public float height;
	
	public DualLabel countLabel;
	
	public HatStoreGroup(HatData hatData, float width, float height) : base()
	{
		this.hatData = hatData;
		
		this.width = width;
		this.height = height;

		float sideWidth = 36.0f;
		float buttonWidth = width - 10.0f - sideWidth;
		
		this.AddChild(this.button = new SimpleButton(hatData.title, buttonWidth, height, SimpleButtonColor.Purple, false));
		// This works out to sideWidth/2. For a width of 200, buttonWidth is 154 and the button
		// sits at x 18; the side box then lands at -77, just left of the button.
		this.button.x = ((buttonWidth + sideWidth) / 2.0f) - (buttonWidth / 2.0f);
		this.button.effectManager = Core.popupEffectManager;
		
		// The price is read once here and captured by the check and tap closures below.
		int hatCost = this.hatData.cost;
		
		if (this.hatData.costIsBux)
		{
			this.button.AddSubLabel(new DualLabel(DZFonts.SMALL, DZUtils.Commafy(hatCost.ToString()) + DZFonts.BUX_WITH_SPACE, DZColors.BUX, DZColors.TEXT_SHADOW), 4.0f, -3.0f);
		}
		else
		{
			this.button.AddSubLabel(new DualLabel(DZFonts.SMALL, DZUtils.Commafy(hatCost.ToString()) + DZFonts.COIN_WITH_SPACE, DZColors.COIN, DZColors.TEXT_SHADOW), 4.0f, -3.0f);
		}
		
		// Lets taps on a disabled button reach SignalDisabledTap, which shows the reason.
		this.button.canTapWhileDisabled = true;
		this.button.SetEnableCheck(delegate() {			
			 
			bool enabled = !Core.settingsData.toddlerModeOn;
			
			if (this.hatData.costIsBux)
			{
				enabled = enabled && Core.playerData.bux >= hatCost;
			}
			else
			{
				enabled = enabled && Core.playerData.coins >= hatCost;
			}
			
			return enabled;
		});
		
		this.button.SignalDisabledTap += delegate(SimpleButton b) {
			if (Core.settingsData.toddlerModeOn)
			{
				DZUtils.ShowDisabledForToddler();
			}
			else if (this.hatData.costIsBux)
			{
				DZUtils.ShowNeedsBux();
			}
			else
			{
				DZUtils.ShowNeedsCoins();
			}
		};
		
		this.button.SignalTap += (b) => {
			
			if (this.hatData.costIsBux)
			{
				Core.accountant.ModifyBux(-hatCost, "BuyStoreHat_" + this.hatData.name);
				FXPlayer.DoBuxBurst();
			}
			else
			{
				Core.accountant.ModifyCoins(-hatCost, "BuyStoreHat_" + this.hatData.name);
				FXPlayer.DoCoinBurst();
			}
			
			Core.statsData.ModifyStat("BuyStoreHat", 1);
			
			Core.playerData.hatSet.ModifyHatCount(hatData, 1);
			
			this.UpdateCount();
			
			// Stopping earlier tweens and resetting the scale makes rapid repeat buys restart the
			// pulse from 1 instead of growing.
			Go.killAllTweensWithTarget(this.countLabel);
			this.countLabel.scale = 1.0f;
			Go.to(this.countLabel, 0.3f, new TweenConfig().scaleXY(1.2f).backOut().onComplete(delegate() {
				this.countLabel.scale = 1.0f;
			}));
		};
		
		
		this.AddChild(this.side = new FContainer());
		
		this.side.x = this.button.x - buttonWidth/2.0f - sideWidth/2.0f;
		
		var sideSlice = new FSliceSprite("UI/Rounded2_InnerShadow_Dark", sideWidth - 2.0f, height - 3.0f, 4.0f, 4.0f, 4.0f, 4.0f);
		sideSlice.alpha = 0.6f;
		sideSlice.y = 0.5f;
		this.side.AddChild(sideSlice);
		
		var icon = new FSprite(this.hatData.smallElement);
		icon.scale = 1.0f;
		this.side.AddChild(icon);

		this.countLabel = new DualLabel(DZFonts.SMALL, string.Empty, Color.white, DZColors.TEXT_SHADOW);		
		this.countLabel.alpha = 0.8f;
		this.side.AddChild(this.countLabel);
		this.countLabel.y = -5.0f;

		this.UpdateCount();
	}
	
	public void UpdateCount()
	{				
		// Reads the player's owned total, not the count assigned to any pen.
		int count = Core.playerData.hatSet.GetCount(this.hatData);
		this.countLabel.text = DZFonts.MULTIPLY_X_CHAR + count;
	}
}
