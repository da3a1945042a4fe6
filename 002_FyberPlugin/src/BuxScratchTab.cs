/*
 * A one-item tab for DISCOBUX with a sprite icon. Tapping it shows an info popup that lists what
 * bux buy. The popup has a Close button and a "Get Bux!" button that opens the store.
 */
using UnityEngine;

public class BuxScratchTab : ScratchTab
{
    public BuxScratchTab(ScratchPage scratchPage) : base(scratchPage, 1, "DISCOBUX", RXColor.GetColorFromHex(0xaaddff), RXColor.GetColorFromHex(0xffccdd))
    {
        FSprite buxSprite = new FSprite("Collectibles/Bux1");
        // The net icon height is y 5 after the later shift.
        buxSprite.SetPosition(0, 8);
        iconContainer.AddChild(buxSprite);
        buxSprite.y -= 3;
        titleLabel.y -= 2;


        background.SignalPress += delegate(FButton button)
        {
            DoTapEffect();

            AlertPopup popup = new AlertPopup("Disco Bux Info", "DISCOBUX are very useful,\nyou can use them to:", 150, true);
            popup.needsBuxLabel = true;
            // Moves the message up 25 to make room for the list, which is anchored top-left at
            // (-60, 13).
            popup.messageLabel.y += 25;

            
            DualLabel whatIsDoLabel = new DualLabel(DZFonts.MEDIUM, "- Buy more rescue attempts\n- Hurry habitat construction\n- Start Discos\n- Rush Discos", DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
            whatIsDoLabel.SetAnchor(0, 1);
            whatIsDoLabel.SetPosition(-60, 13);
            popup.AddChild(whatIsDoLabel);

            popup.cancelButton.mainLabel.text = "Close";

            popup.okButton.mainLabel.text = "Get Bux!";
            popup.okButton.color = SimpleButtonColor.Cyan;
            // In toddler mode the button is disabled but still tappable, so taps go to
            // SignalDisabledTap and show the toddler notice instead of the store.
            popup.okButton.canTapWhileDisabled = true;
            popup.okButton.isEnabled = !Core.settingsData.toddlerModeOn;
            popup.okButton.SignalTap += delegate(SimpleButton b)
            {
                DZUtils.ShowStore();
            };
            popup.okButton.SignalDisabledTap += delegate(SimpleButton b)
            {
                DZUtils.ShowDisabledForToddler();
            };


            Core.popupManager.ShowPopup(popup);
        };
    }

}
