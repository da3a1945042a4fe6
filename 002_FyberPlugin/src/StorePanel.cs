/*
 * Shows a store panel whose single button offers one free discobux for watching a Chartboost
 * rewarded video when one is available, or a no-offers alert otherwise. The completion handler is
 * subscribed only when the player confirms, and it removes itself before granting the bux and
 * showing thanks.
 */
using UnityEngine;
using ChartboostSDK;

public class StorePanel : Panel
{
    public StorePanel() : base(PanelType.Store)
    {
        if(Config.FLURRY_ENABLED)
        {
        }

        Setup(Config.PANEL_WIDTH, Config.PANEL_HEIGHT);

		DualLabel titleLabel = new DualLabel(DZFonts.MEDIUM, "YOUR ONE-STOP SHOP\nFOR DISCOBUX");
        contentContainer.AddChild(titleLabel);
        titleLabel.y = -20f;

        SimpleButton button = new SimpleButton("GET FREE DISCOBUX", 120f, 40f, SimpleButtonColor.Cyan, true);
		contentContainer.AddChild(button);
		button.y = -height / 2;
		
		button.SignalTap += delegate(SimpleButton b) {

			// Availability is checked before asking, so the confirmation popup appears only when a
			// video can play.
			if(Chartboost.hasRewardedVideo(CBLocation.Default))
			{
				AlertPopup popup = new AlertPopup("Watch a Video?", "Would you like to watch a\nshort video for 1 discobux?", 100f, true);
				popup.okButton.SignalTap += delegate(SimpleButton ok) {
					
					// Subscribing before the video starts ensures its completion event is caught.
					Chartboost.didCompleteRewardedVideo += HandleCBAdViewedEvent;
					Chartboost.showRewardedVideo(CBLocation.Default);

				};
				
				Core.popupManager.ShowPopup(popup);
			}
			else
			{
				AlertPopup popup = new AlertPopup("No Free Offers", "Sorry, no free offers\nat this time. Check\nback later!", 100f, false);
				Core.popupManager.ShowPopup(popup);
			}

		};
    }

	#region AdListeners

	private void HandleAdViewedEvent(double viewTime, double adLength)
	{
		if(viewTime >= adLength)
		{
			Core.accountant.ModifyBux(1, "vungle");
			AlertPopup popup = new AlertPopup("Thanks For Watching", "Here's 1 free discobux!", 80f, false);
			Core.popupManager.ShowPopup(popup);
		}
	}

	private void HandleCBAdViewedEvent(CBLocation location, int adLength)
	{
		// Unsubscribing first means a later completion grants nothing unless OK is tapped again.
		Chartboost.didCompleteRewardedVideo -= HandleCBAdViewedEvent;
		
		Core.accountant.ModifyBux(1, "vungle");
		AlertPopup popup = new AlertPopup("Thanks For Watching", "Here's 1 free discobux!", 80f, false);
		Core.popupManager.ShowPopup(popup);
	}

	#endregion

    public override void Disable(){
        base.Disable();
    }
}
