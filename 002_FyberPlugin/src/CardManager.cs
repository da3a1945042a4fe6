/*
 * Owns one CardStack per listed card type, sends each new card to the stack of its type and lays
 * the stacks out every frame as a column growing downward. Each stack gets a blink timer offset by
 * 1.27 seconds per position, so the stacks blink at different moments. Each frame it updates every
 * stack without a forced validity check, while DoValidCheck runs the same update with the check
 * forced.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardManager : FContainer
{
    private bool _isActivated;

    public FContainer stackContainer;
    public List<CardStack> cardStacks;
    public Dictionary<CardType, CardStack> cardStacksByType;

    public CardManager()
    {
        AddChild(stackContainer = new FContainer());
        stackContainer.x = Config.WIDTH / 2f + 1f - 2;
        stackContainer.y = -3;

        cardStacks = new List<CardStack>();

        cardStacksByType = new Dictionary<CardType, CardStack>();

        cardStacks.Add(new CardStack(CardType.Sleep));
        cardStacks.Add(new CardStack(CardType.Incident));
        cardStacks.Add(new CardStack(CardType.Newspaper));
        cardStacks.Add(new CardStack(CardType.Star));
        cardStacks.Add(new CardStack(CardType.Info));
        cardStacks.Add(new CardStack(CardType.DiscoWake));

        for (int i = 0; i < cardStacks.Count; i++)
        {
            CardStack cardStack = cardStacks[i];
            // Dictionary.Add throws on a repeated key, so each type can have only one stack.
            cardStacksByType.Add(cardStack.cardType, cardStack);

            stackContainer.AddChildAtBack(cardStack);

            cardStack.timeUntilBlink = i * 1.27f;
        }

        ListenForUpdate(HandleUpdate);
    }

    public void Activate()
    {
        if (_isActivated)
            return;

        _isActivated = true;
    }

    public void Deactivate()
    {
        if (!_isActivated)
            return;

        _isActivated = false;
    }

    private void HandleUpdate()
    {
        float posY = 0f;

        for (int i = 0; i < cardStacks.Count; i++)
        {
            CardStack cardStack = cardStacks[i];

            cardStack.HandleUpdate(false);

            cardStack.y = posY;

            float height = cardStack.height;

            if (height != 0)
                height += 2;

            // Each stack starts where the previous ones end: an empty stack has height 0 and takes
            // no room, and a filled one takes its height plus 2, times its scale. For example, two
            // stacks of height 26 at scale 1 put the second at -28.
            posY -= height * cardStack.scaleY;
        }
    }

    public void DoValidCheck()
    {
        for (int i = 0; i < cardStacks.Count; i++)
        {
            cardStacks[i].HandleUpdate(true);
        }
    }

    public void AddCard(Card card, bool shouldCheckDuplicates)
    {
        // The card's type must have a stack in the dictionary, or the indexer throws.
        cardStacksByType[card.cardType].AddCard(card, shouldCheckDuplicates);
    }

    public bool IsShowing()
    {
        for (int i = 0; i < cardStacks.Count; i++)
        {
            CardStack cardStack = cardStacks[i];

            if (cardStack.cards.Count > 0)
                return true;
        }

        return false;
    }

    public void ClearAllCards()
    {
        for (int i = 0; i < cardStacks.Count; i++)
        {
            CardStack cardStack = cardStacks[i];

            cardStack.RemoveAllCards();
        }
    }
}
