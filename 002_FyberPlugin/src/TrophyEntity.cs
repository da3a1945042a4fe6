/*
 * Builds a trophy display for one animal: a stand, an optional statue with shadow, and for Diamond
 * a sparkle. It comes in two layouts, a standalone one labeled with the animal's name and a wider
 * one inside a pen. The standalone layout carries an invisible tap area that opens the animal's
 * pen. GoToMode tints every part for sleep or disco and shows the pen's stand lights only during
 * disco. Update then recolors those lights each frame from the party manager.
 */
using System;
using UnityEngine;

public class TrophyEntity : CollidableEntity
{
    public AnimalData animal;
    public TrophyType trophy;
    public FSliceSprite standSprite;
    public FSprite standLightsSprite;
    public FSprite statueSprite;
    public FSprite statueShadow;
    public FLabel standLabel;
    public SparkleSprite sparkle;

    public bool isInPenPedestal;

    /// <summary>
    /// Both constructors pass the same small collision rect and differ only in the pedestal flag
    /// given to Init.
    /// </summary>
    public TrophyEntity(AnimalData animal, TrophyType trophy, bool shouldFaceRight, EntityArea entityArea, float startX, float startY) :
        base(new CollidableData(string.Empty, new RXRect(-6, -3, 12, 9)), entityArea, startX, startY)
    {
        Init(animal, trophy, shouldFaceRight, entityArea, startX, startY, false);
    }

    public TrophyEntity(AnimalData animal, TrophyType trophy, bool shouldFaceRight, EntityArea entityArea, float startX, float startY, bool isInPenPedestal) :
        base(new CollidableData(string.Empty, new RXRect(-6, -3, 12, 9)), entityArea, startX, startY)
    {
        Init(animal, trophy, shouldFaceRight, entityArea, startX, startY, isInPenPedestal);
    }

    private void Init(AnimalData animal, TrophyType trophy, bool shouldFaceRight, EntityArea entityArea, float startX, float startY, bool isInPenPedestal)
    {
        this.animal = animal;
        this.trophy = trophy;
        this.isInPenPedestal = isInPenPedestal;

        // All visuals go into holder, placed at the start position.
        this.holder = new FContainer();
        this.holder.SetPosition(startX, startY);

        if (isInPenPedestal)
        {
            // The pen layout widens the collision rect from 12 to 42 units and copies it into
            // hitRect so hits match the new size.
            collidableData.rect = new RXRect(-21, -2, 42, 10);
            this.hitRect = this.collidableData.rect.Clone();

            this.holder.AddChild(this.standSprite = new FSliceSprite(trophy.title + "/TrophyStand_Pen", 34, 14f, 0, 10, 0, 10));
            this.standSprite.anchorY = 0;
            this.standSprite.x -= 1;

            this.standLightsSprite = new FSprite(trophy.title + "/TrophyStand_PenLights");
            // The lights overlay copies the stand's anchor and position so it lines up exactly. It
            // stays hidden until disco mode.
            this.standLightsSprite.SetAnchor(this.standSprite.GetAnchor());
            this.standLightsSprite.SetPosition(this.standSprite.GetPosition());
            this.standLightsSprite.isVisible = false;
            this.holder.AddChild(this.standLightsSprite);
        }
        else
        {
            this.holder.AddChild(this.standSprite = new FSliceSprite(trophy.title + "/TrophyStand", 32, 12f, 0, 10, 0, 10));
            this.standSprite.width = 38;
            this.standSprite.anchorY = 0.05f;

            // A 48 × 28 button at alpha 0 with its label removed, so the whole stand is tappable
            // without a visible button.
            SimpleButton wholeButton = new SimpleButton(string.Empty, 48, 28, SimpleButtonColor.Trophy, false);
            wholeButton.y = 10;
            wholeButton.alpha = 0;
            this.holder.AddChild(wholeButton);
            wholeButton.mainLabel.RemoveFromContainer();
            wholeButton.SignalTap += (b) =>
            {
                // Taps do nothing outside the zoo view or when no pen holds this animal.
                if (ZooSection.instance != null)
                {
                    PenData penData = Core.zooData.GetPenForAnimal(animal);
                    if (penData != null)
                    {
                        ZooSection.instance.GoToPen(penData);
                    }
                }
            };
        }

        if (!isInPenPedestal)
        {
            this.standLabel = new FLabel(DZFonts.GARDEN_TINY, animal.GetAnimalTitleShort().ToUpper());
            this.standLabel.color = new Color(0.1f, 0.05f, 0, 0.5f);
            this.holder.AddChild(this.standLabel);
            this.standLabel.SetPosition(this.standSprite.x, this.standSprite.y + 8);
        }

        // Pedestal trophies have no statue, so statueSprite and statueShadow stay null for them.
        if(trophy != TrophyType.Pedestal)
        {
            this.statueSprite = new FSprite(trophy.title + "/" + animal.slug);
            this.statueSprite.anchorY = 0;
            this.statueSprite.SetPosition(-1, 9);

            this.statueShadow = new FSprite("Garden/TrophyShadow");
            // The shadow is stretched to the statue's width and placed at its base.
            this.statueShadow.width = this.statueSprite.localRect.width;
            this.statueShadow.SetPosition(this.statueSprite.x, this.statueSprite.y);
            this.statueShadow.alpha = 0.7f;

            // A scaleX of -1 mirrors the statue so it faces right.
            if (shouldFaceRight)
            {
                this.statueSprite.scaleX = -1;
            }

            // Shadow is added before the statue so it draws beneath it.
            this.holder.AddChild(this.statueShadow);
            this.holder.AddChild(this.statueSprite);
        }

        if (trophy == TrophyType.Diamond)
        {
            if (!isInPenPedestal)
            {
                // standLabel exists only outside the pen, hence the check.
                this.standLabel.color = new UnityEngine.Color(0f, 0.6f, 0.9f, 0.5f); // blueish glow
            }


            // Sparkle area covers the statue: centered on x, starting at the statue's base y of 9,
            // and sized to its local rect.
            this.sparkle = new SparkleSprite(new Rect(-statueSprite.localRect.width / 2f, 9, statueSprite.localRect.width, statueSprite.localRect.height), true);
            this.holder.AddChild(this.sparkle);
        }

        Update();
    }

    public override void Update()
    {
        base.Update();


        // While discoing in a pen, the lights take the party manager's current color on every
        // update.
        if(isInPenPedestal && _penMode == PenMode.Discoing)
        {
            this.standLightsSprite.color = Core.partyManager.currentColor;
        }
    }


    /// <summary>
    /// Returns early if both modes are unchanged. Otherwise it picks the tint, sets the lights'
    /// visibility and fades the stand, shadow and statue over duration.
    /// </summary>
    public override void GoToMode(ZooMode zooMode, PenMode penMode, float duration)
    {
        if (this._zooMode == zooMode &&
            this._penMode == penMode)
        {
            return;
        }

        this._penMode = penMode;
        this._zooMode = zooMode;

        Color c;
        if (this._penMode == PenMode.Sleeping)
        {
            c = DZColors.SLEEP_TINT;
            if (isInPenPedestal)
            {
                this.standLightsSprite.isVisible = false;
            }
        }
        else if (this._penMode == PenMode.Discoing)
        {
            c = DZColors.DISCO_TINT;
            if (isInPenPedestal)
            {
                this.standLightsSprite.isVisible = true;
            }
        }
        else
        {
            c = Color.white;
            if (isInPenPedestal)
            {
                this.standLightsSprite.isVisible = false;
            }
        }

        if (this.standSprite != null)
        {
            standSprite.GoToColor(duration, c);
        }

        if (this.statueShadow != null)
        {
            statueShadow.GoToColor(duration, c);
        }

        if (this.statueSprite != null)
        {
            statueSprite.GoToColor(duration, c);
        }

        // The sparkle color is weird since it's additive: to have the normal tint be white, it should be at +0.3f.
        if (this.sparkle != null)
        {
            // Set instantly, not faded. Adding 0.3 to each channel makes white (1, 1, 1) become
            // (1.3, 1.3, 1.3).
            this.sparkle.color = c + new UnityEngine.Color(0.3f, 0.3f, 0.3f);
        }
    }
}
