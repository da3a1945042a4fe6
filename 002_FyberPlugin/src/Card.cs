/*
 * Base card: a container drawn from one background sprite. Subclasses set cardType, call Setup
 * with their sprite path and override the equality, validity and action hooks that CardStack
 * calls.
 */
using UnityEngine;

public class Card : FContainer
{
    public FSprite _bg;

    public static float WIDTH = 28;
    public static float HEIGHT = 20;

    public float width;
    public float height;

    public CardType cardType;

    public Card()
    {
        width = WIDTH;
        height = HEIGHT;
    }

    public virtual bool CheckEqual(Card card)
    {
        if (this == card)
            return true;

        return false;
    }

    public virtual bool IsValid()
    {
        return true;
    }

    public virtual void Setup(string bgPath)
    {
        _bg = new FSprite(bgPath);
        AddChild(_bg);
    }

    public virtual void Show()
    {
        scale = 0;

        Go.to(this, 0.4f, new TweenConfig().scaleXY(1).backOut());
    }

    /// <summary>
    /// Returning true tells CardStack the card is done and can be removed.
    /// </summary>
    public virtual bool DoAction()
    {
        return true;
    }
}
