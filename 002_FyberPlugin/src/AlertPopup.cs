/*
 * Builds a generic alert with a title, a message and an Ok button, plus a Cancel button when
 * canCancel is true. Each button's first handler closes the current popup through manager, so any
 * handlers callers add run after that close. Without Cancel, Ok stays centred. With it, the two
 * buttons are spread symmetrically. A blocker tap fires Cancel if it exists, otherwise Ok, so the
 * callers' handlers run too.
 */
using UnityEngine;

public class AlertPopup : Popup
{
	public DualLabel titleLabel;
	public DualLabel messageLabel;
	public SimpleButton okButton;
	public SimpleButton cancelButton;
	
	public AlertPopup (string title, string message, float height, bool canCancel)
	{
		Setup(Config.POPUP_WIDTH, height);
		titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, title, DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
		contentContainer.AddChild(titleLabel);
		titleLabel.y = height / 2 - 14f;
		
		messageLabel = new DualLabel(DZFonts.MEDIUM, message, DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
		contentContainer.AddChild(messageLabel);
		// The message is pinned at y = 9 whatever the popup height, so callers pick a height that
		// fits the text.
		messageLabel.y = 9f;
		
		float buttonWidth = 62;
		float buttonHeight = 30;
		float buttonY = -height/2+22f;
		
		// ok button
		okButton = new SimpleButton("Ok!", buttonWidth, buttonHeight, SimpleButtonColor.Green);
		contentContainer.AddChild(okButton);
		okButton.effectManager = Core.popupEffectManager;
		okButton.y = buttonY;
		okButton.SignalTap += delegate(SimpleButton b)
		{
			manager.CloseCurrentPopup();
		};
		
		if (canCancel)
		{
			cancelButton = new SimpleButton("Cancel", buttonWidth, buttonHeight, SimpleButtonColor.Red);
			contentContainer.AddChild(cancelButton);
			cancelButton.effectManager = Core.popupEffectManager;
			cancelButton.y = buttonY;
			cancelButton.SignalTap += delegate(SimpleButton b)
			{
				manager.CloseCurrentPopup();
			};
			
			// Cancel goes left and Ok right, each placed symmetrically as in the other popups.
			float xPos = (width-buttonWidth-buttonWidth)/6+buttonWidth/2 - 2;
			cancelButton.x = -xPos;
			okButton.x = xPos;
		}
    }
    public override void HandleBlockerTap ()
	{
		// cancelButton is null when canCancel was false, so Ok takes the blocker tap.
		if (cancelButton != null) {
			if (cancelButton.SignalTap != null) cancelButton.SignalTap(cancelButton);
		} else {
			if (okButton.SignalTap != null) okButton.SignalTap(okButton);
		}
	}
    public override void Disable ()
    {
        base.Disable();
       	okButton.button.isTouchable = false;
		if (cancelButton != null) cancelButton.button.isTouchable = false;
    }
}
