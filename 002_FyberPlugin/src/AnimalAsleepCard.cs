/*
 * Card for a pen whose animals are asleep: it counts as a duplicate of another sleep card for the
 * same pen, and stays valid only while that pen is in sleeping mode.
 */
using UnityEngine;

public class AnimalAsleepCard : Card
{
    public PenData penData;

    public AnimalAsleepCard(PenData penData)
    {
        cardType = CardType.Sleep;

        Setup("UI/Cards/Card_Sleep");

        this.penData = penData;
    }

    public override bool CheckEqual(Card card)
    {
        if (this == card)
            return true;

        AnimalAsleepCard animalAsleepCard = card as AnimalAsleepCard;
        if (animalAsleepCard != null && animalAsleepCard.penData == penData)
            return true;

        return false;
    }

    public override bool DoAction()
    {
        ZooSection.instance.GoToNearestSleepingPen();
        // Returning false keeps the card in its stack after the tap, so it leaves only once
        // IsValid fails.
        return false;
    }

    public override bool IsValid()
    {
        return penData.penMode == PenMode.Sleeping;
    }
}
