/*
 * One cell of the decor scroller, showing a decor's sprite on the animal region's chip background
 * with the owned count below it. count starts from the player's decor set, and ModifyDecorCount
 * changes both the local count and the stored set. UpdateCount dims the chip to half opacity when
 * nothing is owned.
 */
using UnityEngine;

// used as part of a scroller
public class ScrollerDecorChip : FContainer
{
    /// <summary>
    /// Static sizes that DecorScroller also uses for chip spacing and hit testing.
    /// </summary>
    public static float WIDTH = 30f;
    public static float HEIGHT = 24f;
    public DecorData decorData;
    public FSprite bg;
    public AnimalData animalData;
    public FSprite highlight;
    public DualLabel countLabel;
    public FSprite decorSprite;
    public int count;

    public ScrollerDecorChip(DecorData decorData, AnimalData animalData)
    {
        this.decorData = decorData;
        this.animalData = animalData;
        this.bg = new FSprite("Explore/" + this.animalData.region.slug + "/HatChipBG");
        this.AddChild(this.bg);
        this.count = Core.playerData.decorSet.GetCount(decorData);
        this.countLabel = new DualLabel(DZFonts.SMALL, string.Empty, Color.white, DZColors.TEXT_SHADOW);
        this.AddChild(this.countLabel);
        this.countLabel.SetPosition(0f, -5f);
        this.decorSprite = new FSprite(decorData.element);
        this.decorSprite.anchorY = 0f;
        this.AddChild(this.decorSprite);
        this.decorSprite.SetPosition(0f, -4f);
        this.UpdateCount();
    }

    private void UpdateCount()
    {
        string countText = DZFonts.MULTIPLY_X_CHAR + count;
        this.countLabel.text = countText;
        if (this.count == 0)
        {
            this.alpha = 0.5f;
        }
        else
        {
            this.alpha = 1f;
        }
    }

    public void ModifyDecorCount(int delta)
    {
        this.count += delta;
        // Only the local count is clamped at zero; the full delta is still passed on to the
        // player's decor set.
        if (this.count < 0)
        {
            this.count = 0;
        }
        Core.playerData.decorSet.ModifyDecorCount(this.decorData, delta);
        this.UpdateCount();
        // Only increases get the pop animation; decreases just update the label and opacity.
        if (delta > 0)
        {
            Go.killAllTweensWithTarget(this.countLabel);
            this.countLabel.scale = 1f;
            Go.to(this.countLabel, 0.2f, new TweenConfig().scaleXY(1.2f).backOut().onComplete(delegate
            {
                this.countLabel.scale = 1f;
            }));
        }
    }

    public void ShowHighlight()
    {
        // The highlight is created at most once, so repeated ShowHighlight calls do not stack
        // sprites.
        if (this.highlight == null)
        {
            this.AddChild(this.highlight = new FSprite("HatConfig/HatChipHighlight"));
            this.highlight.alpha = 0.3f;
        }
    }

    public void HideHighlight()
    {
        if (this.highlight != null)
        {
            this.highlight.RemoveFromContainer();
            this.highlight = null;
        }
    }
}
