/*
 * Shows a title, three stacked link buttons that each open a web or store page, and a close
 * button. The link buttons are 31 units apart, and each y is computed from buttonHeight and
 * buttonPadding. In toddler mode the link buttons are disabled but still tappable, and a tap shows
 * the toddler notice instead of opening the page.
 */
using UnityEngine;

public class MoreGamesPopup : Popup
{
    public SimpleButton closeButton;

    // URLs
    public string NBGamesURL = "http://www.velrebex.example/moregames.php?platform=" + Application.platform.ToString();
    /// <summary>
    /// These link fields are passed unchanged to Application.OpenURL. The one above this appends
    /// Application.platform to its query string when the popup is built.
    /// </summary>
    public string MattGamesURL = "https://play.example/store/apps/details?id=com.example.puzzlegame";
    public string OwenGamesURL = "https://play.example/store/apps/developer?id=Example%20Studios";




    public MoreGamesPopup()
    {
        Setup(Config.POPUP_WIDTH, 160);

        DualLabel titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "More Games", DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
        titleLabel.y = height/2 - 11;
        contentContainer.AddChild(titleLabel);

        float buttonWidth = 110;
        float buttonHeight = 30;
        float buttonPadding = 8;

        // The y offsets work out to 30 + 1 + 8 = 39, 0 + 8 = 8 and -30 - 1 + 8 = -23.
        AddGamesButton("VelreBex's Games", buttonWidth, buttonHeight, buttonHeight + 1 + buttonPadding,     NBGamesURL);
        AddGamesButton("Sam's Games",       buttonWidth, buttonHeight, 0 +                  buttonPadding,     MattGamesURL);
        AddGamesButton("Lee's Games", buttonWidth, buttonHeight, -buttonHeight - 1 +      buttonPadding,     OwenGamesURL);

        float closeButtonWidth = 62;
        float closeButtonHeight = 30;
        float closeButtonY = -height/2 + 22;

        closeButton = new SimpleButton("Close", closeButtonWidth, closeButtonHeight, SimpleButtonColor.Orange);
        closeButton.SetPosition(0, closeButtonY);
        closeButton.SignalTap += (b) =>
        {
            // close this popup
            Core.popupManager.CloseCurrentPopup();
        };
        contentContainer.AddChild(closeButton);
    }



    /// <summary>
    /// canTapWhileDisabled routes disabled taps to SignalDisabledTap. The enabled state is read
    /// from settings once, when the button is built.
    /// </summary>
    private void AddGamesButton(string title, float buttonWidth, float buttonHeight, float buttonY, string url)
    {
        SimpleButton gamesButton = new SimpleButton(title, buttonWidth, buttonHeight, SimpleButtonColor.Cyan);
        gamesButton.SetPosition(0, buttonY);
        gamesButton.canTapWhileDisabled = true;
        gamesButton.isEnabled = !Core.settingsData.toddlerModeOn;
        contentContainer.AddChild(gamesButton);

        gamesButton.SignalTap += (b) =>
        {
            Application.OpenURL(url);
        };
        gamesButton.SignalDisabledTap += (b) =>
        {
            DZUtils.ShowDisabledForToddler();
        };
    }



    /// <summary>
    /// An outside tap runs the close button's handler directly, guarded against it having no
    /// handlers.
    /// </summary>
    public override void HandleBlockerTap()
    {
        if(this.closeButton.SignalTap != null)
        {
            this.closeButton.SignalTap(this.closeButton);
        }
    }
}
