/*
 * Shows the cards of one type as a tappable stack. Each accepted card goes into both cards and
 * queuedCards, and UpdateCards moves queued cards into visibleCards up to MAX_CARDS, positions
 * them, sizes the border and shows the total count. A tap runs the top visible card's action and
 * drops the card when the action reports completion or the card has become invalid. HandleUpdate,
 * called each frame by the owner, pops the stack when the count grows, prunes invalid cards from
 * time to time and runs the blink.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class CardStack : FContainer, FCapturedTouchableInterface, FSingleTouchableInterface
{
    /// <summary>
    /// Static and writable, so it sets how many cards every stack shows at once.
    /// </summary>
    public static int MAX_CARDS = 1;

    public float height;

    public CardType cardType;

    public FLabel countLabel;
    public int previousCardCount;
    public FSliceSprite border;

    public List<Card> cards = new List<Card>();
    public List<Card> visibleCards = new List<Card>();
    public List<Card> queuedCards = new List<Card>();

    public float timeUntilBlink;

    public CardStack(CardType cardType)
    {
        this.cardType = cardType;

        countLabel = new FLabel(DZFonts.SMALL, string.Empty);
        countLabel.SetPosition(-Card.WIDTH / 2f, -0.5f);
        AddChild(countLabel);
        countLabel.color = Color.black;
        countLabel.alpha = 0.7f;

        // The border is built with height 0 because no card is shown yet; UpdateCards places it
        // behind the cards, and HandleUpdate keeps its height in step.
        border = new FSliceSprite("UI/Rounded1", Card.WIDTH - 2f, height, 6, 6, 6, 6);
        border.SetPosition(-1, 1);
        border.SetAnchor(1, 1);
        border.color = new Color(1f, 1f, 1f, 0.8f);

        EnableSingleTouch();

        UpdateCards();
    }

    private void HandleTap()
    {
        if (visibleCards.Count > 0)
        {
            Card card = visibleCards[0];

            // A card that is no longer valid is discarded and the tap passes to the next visible
            // card; the recursion ends once no visible card is left.
            if (!card.IsValid())
            {
                card.RemoveFromContainer();
                visibleCards.RemoveAt(0);
                cards.Remove(card);

                UpdateCards();

                HandleTap();
                return;
            }

            bool isComplete = card.DoAction();

            // The highlight shows on every tap that reaches an action, whether or not the card
            // finishes.
            Core.sectionEffectManager.ShowButtonHighlight(this, new Vector2(-Card.WIDTH / 2f, -height / 2), Card.WIDTH + 6, height + 8, Color.white);

            if (isComplete)
            {
                card.RemoveFromContainer();
                visibleCards.RemoveAt(0);
                cards.Remove(card);

                UpdateCards();
            }
        }
    }

    public void UpdateCards()
    {
        // Moves queued cards in order to the visible list; each card and then the border go to the
        // back, so the border ends up behind the cards.
        while (visibleCards.Count < MAX_CARDS && queuedCards.Count > 0)
        {
            Card card = queuedCards.Shift();
            visibleCards.Add(card);

            AddChildAtBack(card);
            AddChildAtBack(border);
        }

        float gap = 2;

        for (int i = 0; i < visibleCards.Count; i++)
        {
            Card card = visibleCards[i];

            card.x = -Card.WIDTH / 2f;
            // Older cards sit lower by one gap each; with MAX_CARDS at 1 the single card's y is
            // -10 - 0 - 6 = -16.
            card.y = -Card.HEIGHT / 2f - ((visibleCards.Count - i - 1) * gap) - 6;
        }

        if (visibleCards.Count > 0)
        {
            // With one visible card: 20 - 2 + 2 + 6 = 26.
            height = Card.HEIGHT - gap + visibleCards.Count * gap + 6;
            border.isVisible = true;
        }
        else
        {
            height = 0;
            border.isVisible = false;
        }

        if (visibleCards.Count + queuedCards.Count > 0)
        {
            countLabel.text = DZFonts.MULTIPLY_X_CHAR + cards.Count;
            countLabel.isVisible = true;
        }
        else
        {
            countLabel.isVisible = false;
        }
    }

    public void AddCard(Card card, bool shouldCheckDuplicates)
    {
        // Duplicates are judged by each stored card's CheckEqual, and a match drops the new card
        // without adding it.
        if (shouldCheckDuplicates)
        {
            for (int i = cards.Count - 1; i >= 0; i--)
            {
                Card otherCard = cards[i];

                if (otherCard.CheckEqual(card))
                {
                    return;
                }
            }
        }

        cards.Add(card);
        queuedCards.Add(card);

        UpdateCards();
    }

    public void RemoveCard(Card card)
    {
        card.RemoveFromContainer();
        visibleCards.Remove(card);
        queuedCards.Remove(card);
        cards.Remove(card);

        UpdateCards();
    }

    public void RemoveAllCards()
    {
        for (int i = 0; i < visibleCards.Count; i++)
        {
            Card card = visibleCards[i];
            card.RemoveFromContainer();
        }

        cards.Clear();
        visibleCards.Clear();
        queuedCards.Clear();

        UpdateCards();
    }

    public void HandleUpdate(bool forceValidCheck)
    {
        // The pop and the sound run only when the count has gone up since the last update;
        // removals don't trigger them.
        if (cards.Count > previousCardCount)
        {
            Go.killAllTweensWithTarget(this);
            scale = 1.4f;
            Go.to(this, 0.3f, new TweenConfig().scaleXY(1).backOut());

            FXPlayer.GotNewCardNotification();
        }

        previousCardCount = cards.Count;

        border.height = height + 1;

        // Validity is checked when forced or on one frame in 15, so IsValid is not called on most
        // frames.
        if (forceValidCheck || (Time.frameCount + 3) % 15 == 0)
        {
            bool changed = false;

            // The loop walks backwards because RemoveCard takes the card out of cards during the
            // loop.
            for (int i = cards.Count - 1; i >= 0; i--)
            {
                Card card = cards[i];

                if (!card.IsValid())
                {
                    RemoveCard(card);

                    changed = true;
                }
            }

            if (changed)
            {
                UpdateCards();
            }
        }

        // Blink every 3 seconds
        if (cards.Count > 0)
        {
            timeUntilBlink -= Time.deltaTime;
        }

        // The countdown runs only while the stack holds cards, but a timer already at or below
        // zero still blinks once and resets to 3.
        if (timeUntilBlink <= 0)
        {
            timeUntilBlink = 3;

            FSprite newBlink = new FSliceSprite("UI/Rounded1", border.width, border.height, 6, 6, 6, 6);
            AddChild(newBlink);
            newBlink.SetPosition(border.x, border.y);
            newBlink.SetAnchor(1, 1);
            newBlink.color = new Color(1f, 1f, 1f, 1f);
            newBlink.alpha = 0.5f;

            Go.to(newBlink, 0.3f, new TweenConfig().alpha(0).removeWhenComplete());

            Go.killAllTweensWithTarget(this);
            scale = 1.1f;
            Go.to(this, 0.3f, new TweenConfig().scaleXY(1).backOut());
        }
    }

    public bool HandleSingleTouchBegan(FTouch touch)
    {
        if (visibleCards.Count == 0)
            return false;

        // The hit area runs from -32 to 4 in x and from -height-2 to 2 in y; returning true claims
        // the touch.
        Rect rect = new Rect(-Card.WIDTH - 4, -height - 2, Card.WIDTH + 8, height + 4);
        if (rect.Contains(GetLocalTouchPosition(touch)))
        {
            HandleTap();
            return true;
        }

        return false;
    }

    public void HandleSingleTouchMoved(FTouch touch)
    {
    }

    public void HandleSingleTouchEnded(FTouch touch)
    {
    }

    public void HandleSingleTouchCanceled(FTouch touch)
    {
    }
}
