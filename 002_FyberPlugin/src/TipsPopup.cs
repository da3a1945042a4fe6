/*
 * Shows one tip from TipManager. Each new popup advances TipManager by one. Next swaps this popup
 * for a fresh one, which shows the following tip. Close and blocker taps close the popup.
 */
using UnityEngine;

public class TipsPopup : Popup {
	public DualLabel titleLabel;
	public DualLabel messageLabel;
	
	public SimpleButton nextButton;
	public SimpleButton closeButton;
	
	public TipData tipData;
	
	public TipsPopup () : base() {
		tipData = TipManager.GetNextTip();
		
		Setup(Config.POPUP_WIDTH, 120);
		
		titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, tipData.title, DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
		contentContainer.AddChild(titleLabel);
		titleLabel.y = height/2 - 14;
		
		// GetMessage is called once, so a math tip keeps the same numbers while this popup is
		// shown.
		messageLabel = new DualLabel(DZFonts.MEDIUM, tipData.GetMessage(), DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
		contentContainer.AddChild(messageLabel);
		messageLabel.y = 9;
		
		float bWidth = 62; float bHeight = 30; float yOff = -height/2+22;
		nextButton = new SimpleButton("Next!",  bWidth, bHeight, SimpleButtonColor.Cyan, false);
		contentContainer.AddChild(nextButton);
		nextButton.effectManager = Core.popupEffectManager;
		nextButton.y = yOff;
		nextButton.SignalTap += delegate (SimpleButton b) {
			Core.popupManager.CloseThenShowPopup(new TipsPopup());
		};
		
		closeButton = new SimpleButton("Close", bWidth, bHeight, SimpleButtonColor.Orange, false);
		contentContainer.AddChild(closeButton);
		closeButton.effectManager = Core.popupEffectManager;
		closeButton.y = yOff;
		closeButton.SignalTap += delegate (SimpleButton b) {
			Core.popupManager.CloseCurrentPopup();
		};
		
		// Centres each button between the popup's middle and its edge. For example, a width of 200
		// gives (200 - 124) / 6 + 31 - 2 ≈ 41.7.
		float moveOut = ((width-bWidth-bWidth)/6 + bWidth/2) - 2; // Padding of 6 per side, so width - padding = space available for buttons
		closeButton.x = -moveOut;
		nextButton.x = moveOut;
	}
	
	/// <summary>
	/// Also makes Next untouchable, so it cannot open another popup while this one closes.
	/// </summary>
	public override void Disable() {
		base.Disable();
		
		nextButton.button.isTouchable = false;
	}
	
	public override void HandleBlockerTap() {
		// Allow the user to cancel out the popup
		if (closeButton.SignalTap != null) {
			closeButton.SignalTap(closeButton);
		}
	}
}
