/*
 * Build card tied to one pen: tapping moves the zoo view to that pen and removes the card, and
 * duplicates are judged by the same pen reference.
 */
using UnityEngine;

public class BuildCard : Card
{
    public PenData penData;

    public BuildCard(PenData penData)
    {
        cardType = CardType.Build;

        Setup("UI/Cards/Card_Build");

        this.penData = penData;
    }

    public override bool CheckEqual(Card card)
    {
        if (this == card)
            return true;

        BuildCard buildCard = card as BuildCard;
        if (buildCard != null && buildCard.penData == penData)
            return true;

        return false;
    }

    public override bool DoAction()
    {
        ZooSection.instance.GoToPen(penData);

        return true;
    }

    public override bool IsValid()
    {
        return true;
    }
}
