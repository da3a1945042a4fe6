/*
 * Info card that records the rating request in PlayerPrefs and then opens the rate-me popup when
 * tapped; any two such cards count as equal, so a duplicate check keeps only one.
 */
using UnityEngine;

public class AskForRatingCard : Card
{
    public AskForRatingCard()
    {
        cardType = CardType.Info;

        Setup("UI/Cards/Card_Info");
    }

    public override bool CheckEqual(Card card)
    {
        if (this == card)
            return true;

        AskForRatingCard comicCard = card as AskForRatingCard;
        if (comicCard != null)
            return true;

        return false;
    }

    public override bool DoAction()
    {
        PlayerPrefs.SetInt("hasAskedForRating", 1);

        Core.popupManager.ShowPopup(new RateMePopup());

        return true;
    }

    public override bool IsValid()
    {
        return true;
    }
}
