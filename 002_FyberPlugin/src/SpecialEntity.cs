/*
 * A collidable scene entity that animates its main sprite and, optionally, a separate light
 * sprite. Each walks a list of frame indices into its own sprite names, and both share one timer.
 * The constructor reads both flipbooks and the interval from the data and shows frame 0. Update
 * steps the frames and keeps the disco tint current, and GoToMode turns disco tinting on or off.
 * The entity is added to its area's update list on HandleAdded and removed on HandleRemoved.
 */
using UnityEngine;
using System.Collections.Generic;

// the SpecialEntity class extends the CollidableEntity class
// and handles iterating through flipbooks for both CollidableEntity's main sprite
// as well as optionally a "lightSprite" (for when the scene has light emitting from that object)
// the difference in this class from RandomFrameEntity is that it holds an array of the frames
// for the flipbook animations
// so it can use custom frame intervals for the animation
// e.g. the animation pattern of [0,1,0] was possible
public class SpecialEntity : CollidableEntity
{
    public bool hasFlipbook = false;
    public string[] animSpriteNames;
    /// <summary>
    /// Playback order as indices into animSpriteNames; example: sprites [a, b] with frames [0, 1,
    /// 0] show a, b, a, then repeat.
    /// </summary>
    public int[] animFrameIndices;
    public float animTimer = 0f;
    public int numFrames = 1;
    public int numSprites = 1;
    public int animIndex = -1;
    public bool didCtorRun = false;
    public float animChangeTime = 0.25f;
    public bool isLight = false;
    public FSprite lightSprite;
    public bool hasLightFlipbook = false;
    public int numLightFrames = 1;
    public int numLightSprites = 1;
    public string[] lightSpriteNames;
    public int[] lightFrameIndices;
    public int lightAnimIndex = -1;
    public bool isDiscoing = false;

    public SpecialEntity(CollidableData collData, EntityArea entityArea, float startX, float startY) : base(collData, entityArea, startX, startY)
    {
        if (isLight || collData.lightSpritePath != null && collData.lightSpritePath != string.Empty)
        {
            isLight = true;
            lightSprite = new FSprite(collData.lightSpritePath);
            lightSprite.SetAnchor(collidableData.anchor);
            lightSprite.color = Color.white;
            holder.AddChild(lightSprite);
        }
        // Both arrays are required; if either is missing, hasFlipbook stays false and
        // SetAnimationIndex never touches the main sprite.
        if (collData.flipbookSprites != null && collData.flipbookFrames != null)
        {
            hasFlipbook = true;
            animSpriteNames = collData.flipbookSprites;
            numSprites = animSpriteNames.Length;
            animFrameIndices = collData.flipbookFrames;
            numFrames = animFrameIndices.Length;
        }

        if (collData.lightFlipbookSprites != null && collData.lightFlipbookFrames != null)
        {
            hasLightFlipbook = true;
            lightSpriteNames = collData.lightFlipbookSprites;
            numLightSprites = lightSpriteNames.Length;
            lightFrameIndices = collData.lightFlipbookFrames;
            numLightFrames = lightFrameIndices.Length;
            if (!isLight)
            {
                lightSprite = new FSprite(lightSpriteNames[0]);
                lightSprite.SetAnchor(collidableData.anchor);
                lightSprite.color = Color.white;
                holder.AddChild(lightSprite);
            }
        }
        // Main and light flipbooks share one interval and one timer, so whenever both exist they
        // advance on the same tick.
        if (hasFlipbook || hasLightFlipbook)
        {
            animChangeTime = collData.animFrameTime;
            animTimer = animChangeTime;
        }
        RXWatcher.Watch(this);
        // Frame 0 is shown at construction while animIndex and lightAnimIndex are still -1, so the
        // first timer tick moves them to position 0.
        SetAnimationIndex(0);
        SetLightAnimationIndex(0);
        didCtorRun = true;
    }

    public override void HandleAdded()
    {
        base.HandleAdded();
        entityArea.entitiesToUpdate.Add(this);
    }

    public override void HandleRemoved()
    {
        base.HandleRemoved();
        entityArea.entitiesToUpdate.Remove(this);
    }

    public override void Update()
    {
        base.Update();
        if (didCtorRun)
        {
            if (hasFlipbook || hasLightFlipbook)
            {
                animTimer -= Time.deltaTime;
                if (animTimer < 0f)
                {
                    if (hasFlipbook)
                    {
                        // Wraps over numFrames, the length of the frame list rather than the
                        // sprite count; example: frames [0, 1, 0] cycle through positions 0, 1, 2,
                        // 0.
                        animIndex = (animIndex + 1) % numFrames;
                        SetAnimationIndex(animIndex);
                    }
                    if (hasLightFlipbook)
                    {
                        lightAnimIndex = (lightAnimIndex + 1) % numLightFrames;
                        SetLightAnimationIndex(lightAnimIndex);
                    }
                    // Carries any overshoot into the next interval so animation speed does not
                    // drift with frame rate.
                    animTimer += animChangeTime;
                }
            }
            if (isLight || hasLightFlipbook)
            {
                if (isDiscoing)
                {
                    // Re-read every frame so the light follows the party colour as it changes.
                    lightSprite.color = Core.partyManager.currentColor;
                }
            }
        }
    }

    public override void GoToMode(ZooMode zooMode, PenMode penMode, float duration)
    {
        base.GoToMode(zooMode, penMode, duration);
        UpdateDisco();
    }

    private void SetAnimationIndex(int newIndex)
    {
        if (hasFlipbook)
        {
            // Two-step lookup: the position picks an entry in the frame list, and that entry picks
            // the sprite name.
            mainSprite.SetElementByName(animSpriteNames[animFrameIndices[newIndex]]);
        }
    }

    private void SetLightAnimationIndex(int newIndex)
    {
        if (hasLightFlipbook)
        {
            lightSprite.SetElementByName(lightSpriteNames[lightFrameIndices[newIndex]]);
        }
    }

    private void UpdateDisco()
    {
        // Only entities with a light sprite react. The colour is set once on entering Disco and
        // reset to white on leaving, while Update keeps it in step during disco.
        if (isLight || hasLightFlipbook)
        {
            if (!isDiscoing && _zooMode == ZooMode.Disco)
            {
                isDiscoing = true;
                lightSprite.color = Core.partyManager.currentColor;
            }
            else if (isDiscoing && _zooMode != ZooMode.Disco)
            {
                isDiscoing = false;
                lightSprite.color = Color.white;
            }
        }
    }
}
