/*
 * Offers a paid one-minute disco that wakes every animal, as a card shown while the accountant's
 * disco flag is raised. DoAction clears that flag first, then builds an alert whose OK handler
 * charges bux and starts the disco. IsValid keeps the card only while the flag is set and no disco
 * is already running.
 */
using UnityEngine;
using System;

public class DiscoWakeCard : Card
{
	public DiscoWakeCard ()
	{
		cardType = CardType.DiscoWake;
		Setup("UI/Cards/Card_DiscoWake");
	}
	
	public override bool CheckEqual(Card card)
	{
		if(this==card) return true;
		
		DiscoWakeCard discoWakeCard = card as DiscoWakeCard;
		if(discoWakeCard != null)
		{
			return true;
		}
		
		return false;
	}
	
	public override bool DoAction ()
	{
		// Cleared before the popup opens, so the card stops being valid whether the player buys,
		// cancels or lacks bux.
		Core.accountant.shouldShowDiscoNotification = false;
		
		int bux = 1;
		int minutes = 1;
		
		AlertPopup popup = new AlertPopup("Wake up all animals?","Would you like to start a\n" + minutes + "-minute disco to wake up\nall your animals at once?", 110, true);
		popup.okButton.color = SimpleButtonColor.Cyan;
		popup.okButton.mainLabel.text = "Paaarty!";
		// The price label on the OK button is built from the same bux value the tap handler
		// charges, so the two cannot drift apart.
		popup.okButton.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD,bux + DZFonts.MULTIPLY_X_CHAR + DZFonts.BUX_CHAR,Color.white,DZColors.TEXT_SHADOW),5,-3);
		// In toddler mode the button is disabled but still tappable, so a tap goes to
		// SignalDisabledTap and explains the lock.
		popup.okButton.canTapWhileDisabled = true;
		popup.okButton.isEnabled = !Core.settingsData.toddlerModeOn;
				
		popup.okButton.SignalTap += delegate(SimpleButton button) {
			// With bux = 1 and minutes = 1, a player holding at least one bux pays one and gets a
			// disco of TimeSpan.TicksPerMinute ticks plus 5 XP; otherwise the needs-bux prompt
			// opens and nothing is charged.
			if(Core.playerData.bux >= bux)
			{
				Core.accountant.ModifyBux(-bux, "BuyDisco_WakeSmall");
				Core.accountant.StartDisco(minutes * TimeSpan.TicksPerMinute);
				Core.playerData.IncreaseXP(5);
			}
			else
			{
				DZUtils.ShowNeedsBux();
			}
		};
		
		popup.okButton.SignalDisabledTap += delegate(SimpleButton obj) {
			DZUtils.ShowDisabledForToddler();
		};
		
		popup.cancelButton.mainLabel.text = "Nope";
		
		Core.popupManager.ShowPopup(popup);
		
		return true;
	}
	
	public override bool IsValid ()
	{	
		//Sometimes the disco notification is valid but we shouldn't show it
		//Because the disco started through a backwards jump in time
		//Check one more time to make sure it was valid and turn it off if so
		if(Core.accountant.shouldShowDiscoNotification && Core.accountant.IsDisco()) Core.accountant.shouldShowDiscoNotification = false;
		
		if(Core.accountant.shouldShowDiscoNotification)
		{
			return true;
		}
		return false;
	}
}
