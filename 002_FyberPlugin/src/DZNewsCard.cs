/*
 * Info card built from a news dictionary. Its version decides duplicates, and a tap stores that
 * version in settings. When the data has both a message and a yes label, the tap also opens a
 * popup whose OK button can open a link.
 */
using System.Collections.Generic;
using UnityEngine;

public class DZNewsCard : Card
{
    public Dictionary<string, object> newsData;
    public int version;

    public DZNewsCard(Dictionary<string, object> newsData)
    {
        cardType = CardType.Info;

        Setup("UI/Cards/Card_Info");

        this.newsData = newsData;
        this.version = newsData.GetInt("v", 0);
    }

    public override bool CheckEqual(Card card)
    {
        if (this == card)
            return true;

        DZNewsCard newCard = card as DZNewsCard;
        if (newCard != null && newCard.version == version)
            return true;

        return false;
    }

    public override bool DoAction()
    {
        FXPlayer.OpenDZNews();

        string title = newsData.GetString("title", string.Empty);
        string message = newsData.GetString("msg", string.Empty);
        string noButtonText = newsData.GetString("no", string.Empty);
        string yesButtonText = newsData.GetString("yes", string.Empty);
        string link = newsData.GetString("link", string.Empty);

        // The version is stored even when no popup follows, and the card always reports
        // completion, so it leaves the stack either way.
        Core.settingsData.newsVersion = version;

        if (message != string.Empty && yesButtonText != string.Empty)
        {
            // The popup gets a cancel button only when a no label is given.
            DZNewsPopup popup = new DZNewsPopup(title, message, null, noButtonText != string.Empty);
            popup.okButton.mainLabel.text = yesButtonText;
            if (noButtonText != string.Empty)
                popup.cancelButton.mainLabel.text = noButtonText;

            if (link != string.Empty)
            {
                // Adds a handler that opens the link when OK is tapped, on top of what the button
                // already does.
                popup.okButton.SignalTap += (b) =>
                {
                    Application.OpenURL(link);
                };
            }

            Core.popupManager.ShowPopup(popup);
        }

        return true;
    }

    public override bool IsValid()
    {
        return true;
    }
}
