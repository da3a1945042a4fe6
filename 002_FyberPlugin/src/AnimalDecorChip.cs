/*
 * Shows one of a pen's decor slots as a tappable background button, with the decor sprite on top
 * when the slot is filled. Setting the decorData property stores the value and calls UpdateState
 * to rebuild the look. A filled slot gets the animal region's chip background at full opacity and
 * a fresh decor sprite. An empty slot drops the sprite and shows the generic chip background at
 * 30% opacity.
 */
using UnityEngine;

// this holds each of the pen's decor slots on the DecorConfigPanel
public class AnimalDecorChip : FContainer
{
    public AnimalData animalData;
    public FButton bg;
    public FSprite decorSprite;
    protected DecorData _decorData;
    /// <summary>
    /// This chip's position in the pen's decor set, which the panel passes to SetDecorForIndex when
    /// decor moves into or out of this slot.
    /// </summary>
    public int penSlotIndex;

    public AnimalDecorChip(AnimalData animalData, DecorData decorData, int index)
    {
        this.animalData = animalData;
        this._decorData = decorData;
        this.penSlotIndex = index;
        this.bg = new FButton("HatConfig/HatChipBG", "HatConfig/HatChipBG");
        this.AddChild(this.bg);
        this.UpdateState();
    }
    private void UpdateState()
    {
        if (this.decorData != null)
        {
            this.bg.sprite.element = Futile.atlasManager.GetElementWithName("Explore/" + this.animalData.region.slug + "/HatChipBG");
            this.bg.SetElements(this.bg.sprite.element, this.bg.sprite.element, null);
            this.bg.alpha = 1f;
            if (this.decorSprite != null)
            {
                // The previous sprite is removed first so that assigning decorData several times
                // never stacks sprites.
                this.decorSprite.RemoveFromContainer();
            }
            this.decorSprite = new FSprite(this.decorData.element);
            this.AddChild(this.decorSprite);
        }
        else
        {
            if (this.decorSprite != null)
            {
                this.decorSprite.RemoveFromContainer();
            }
            this.bg.sprite.element = Futile.atlasManager.GetElementWithName("HatConfig/HatChipBG");
            this.bg.SetElements(this.bg.sprite.element, this.bg.sprite.element, null);
            this.bg.alpha = 0.3f;
        }
    }

    public DecorData decorData
    {
        get
        {
            return this._decorData;
        }
        set
        {
            this._decorData = value;
            this.UpdateState();
        }
    }
}
