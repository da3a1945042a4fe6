/*
 * Builds a garden lot's footer: a centered two-part title, a progress button that opens a popup
 * for the lot's region and, only when sharing is enabled, a share button beside it. Without
 * sharing, the progress button moves to the center.
 */
using UnityEngine;

public class GardenLotFooter : Footer{
	public GardenLotData lotData;
	public SimpleButton shareButton;
	public GardenLotFooter(GardenLotData lotData) : base(lotData) {
		this.lotData = lotData;
		MultiDualLabel label = new MultiDualLabel ();
		label.AddLabel (new DualLabel (DZFonts.SMALL_BOLD, lotData.region.title, Color.white, Color.black.CloneWithNewAlpha(0.2f)));
		label.AddLabel (new DualLabel (DZFonts.SMALL, " STATUE GARDEN", Color.white, Color.black.CloneWithNewAlpha(0.2f)));
		// Aligns the combined bold title and plain suffix as one centered line.
		label.Align (0.5f);
		label.y = 21;
		AddChild (label);

		RegionData region = lotData.region;

		SimpleButton freedomProgressButton = new SimpleButton ("FREEDOM\nPROGRESS", 100, 34, region.theme.simpleButtonColor);
		freedomProgressButton.canTapWhileDisabled = true;
		freedomProgressButton.y = -3;
		freedomProgressButton.x = -25;
		AddChild (freedomProgressButton);
		freedomProgressButton.SignalTap += (SimpleButton b) => {
			FreedomProgressPopup freedomProgressPopup = new FreedomProgressPopup(region);
			Core.popupManager.ShowPopup(freedomProgressPopup);
		};

		if (SharingManager.SharingEnabled){
			shareButton = new SimpleButton ("SHARE", 48, 34, SimpleButtonColor.Pink);
			shareButton.canTapWhileDisabled = true;
			// Toddler mode disables sharing, but canTapWhileDisabled keeps taps reaching
			// SignalDisabledTap, which shows the toddler notice.
			shareButton.isEnabled = !Core.settingsData.toddlerModeOn;
			shareButton.y = -3;
			shareButton.x = 51;
			shareButton.shouldDoTapEffect = false;
			AddChild (shareButton);
			shareButton.SignalTap += (SimpleButton b) => {
				// The region title is read at tap time, so the message uses the current title.
				SharingManager.Share("discozoo", "Check out my " + lotData.region.title + " trophies in Disco Zoo!", null);
			};
			shareButton.SignalDisabledTap += (SimpleButton b) => {
				DZUtils.ShowDisabledForToddler();
			};
		}else{
			// With no share button on the right, x = 0 centers the progress button.
			freedomProgressButton.x = 0;
		}
	}

	public override void Destroy (){}
}
