/*
 * Builds one tab of a scratch page: an inner container holds a background button, a title label, a
 * subtitle fader, an icon container and a centred row of dots. Show slides the inner container up
 * to -height. Close slides it back to extraY, then removes the tab from the page's scratchTabs and
 * has the page re-lay out its tabs. Setting liveDotCount shows pips on the leading dots and sets
 * the found flags. While the tab is showing and shouldWiggle is set, each frame update counts down
 * and flashes a highlight over the background.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScratchTab : FContainer {
    public FContainer innerContainer;
    public ScratchPage scratchPage;

    public float width;
    public float height;
    /// <summary>
    /// Resting offset of the inner container. It starts here, Show tweens it to -height, and Close
    /// tweens it back here.
    /// </summary>
    public float extraY = 25;

    public FButton background;
    public DualLabel   titleLabel;
    public FContainer  iconContainer;
    public FadeSequenceContainer subTitleFader;

    public List<ScratchTabDot> dots = new List<ScratchTabDot>();
    /// <summary>
    /// Read and written through liveDotCount so that each change refreshes the dot pips.
    /// </summary>
    private int _liveDotCount;
    public bool hasBeenCompleted;
    public bool isShowing;

    public bool haveAnyDotsBeenFound;
    /// <summary>
    /// Once set to true, these flags are never reset by this class.
    /// </summary>
    public bool haveAllDotsBeenFound;

    public bool  shouldWiggle;
    /// <summary>
    /// The first flash comes 10 to 20 seconds in. Later flashes are rescheduled 15 to 25 seconds
    /// apart in HandleUpdate.
    /// </summary>
    public float timeUntilWiggle = RXRandom.Range(10.0f, 20.0f);

    public ScratchTab(ScratchPage scratchPage, int numDots, string title, Color titleColor, Color pipColor) {
        this.scratchPage = scratchPage;
        this.width  = Config.SCRATCH_TAB_WIDTH;
        this.height = Config.SCRATCH_TAB_HEIGHT;

        // -----
        this.AddChild(this.innerContainer = new FContainer());
        this.innerContainer.y = this.extraY;

        this.background = new FButton(this.scratchPage.basePath + "TabBG");
        this.background.SetAnchor(0.5f, 0.0f);
        this.innerContainer.AddChild(this.background);
        
        this.titleLabel = new DualLabel(DZFonts.SMALL_NARROW, title, titleColor, DZColors.TEXT_SHADOW_LIGHT);
        this.innerContainer.AddChild(this.titleLabel);

        this.subTitleFader = new FadeSequenceContainer();
        this.innerContainer.AddChild(this.subTitleFader);

        this.innerContainer.AddChild(this.iconContainer = new FContainer());

        this.titleLabel   .x += 1;
        this.subTitleFader.x += 1;
        this.iconContainer.y = 23;
        this.titleLabel.y    = 18;
        this.subTitleFader.y = 15;

        int   numDotsInt = (int)numDots;
        float dotWidth    = 8;
        float dotGap      = 0;
        // Dots are centred on x = 0. With 3 dots, width 8 and gap 0, the total is 24, dotX starts
        // at -12, and the dot centres fall at -8, 0 and 8.
        float totalDotWidth = ((numDotsInt) * (dotWidth + dotGap)) - dotGap;
        float dotX = -totalDotWidth / 2;
        for(int i = 0; i < numDotsInt; i ++) {
            ScratchTabDot dot = new ScratchTabDot(i);
            dot.x = dotX + dotWidth / 2;
            dotX += dotWidth + dotGap;
            dot.y = 2;
            dot.pipSprite.color = pipColor;
            this.innerContainer.AddChild(dot);
            this.dots.Add(dot);
        }

        this.ListenForUpdate(this.HandleUpdate);
    }

    public void DoTapEffect(float alpha = 1f) {
        // The background is anchored at its bottom edge, so the highlight centre is lifted by half
        // the sprite height, and the highlight is sized 5 units smaller than the sprite.
        Core.sectionEffectManager.ShowButtonHighlight(this.background, new Vector2(0.0f, this.background.sprite.height / 2 - 5), this.background.sprite.width - 5, this.background.sprite.height - 5, Color.white.CloneWithNewAlpha(alpha));
    }

    public virtual void HandleUpdate() {
        if(this.isShowing && this.shouldWiggle) {
            this.timeUntilWiggle -= Time.deltaTime;
            // The countdown is only reset after it fires, so the flash runs at most once per
            // interval.
            if(this.timeUntilWiggle <= 0) {
                this.timeUntilWiggle = RXRandom.Range(15.0f, 25.0f);

                FSprite blink = new FSliceSprite("UI/ButtonHighlight", this.background.sprite.width - 6, this.background.sprite.height - 8, 6, 6, 6, 6);
                this.innerContainer.AddChild(blink);
                blink.SetPosition(this.background.x,
                    this.background.y);
                blink.SetAnchor(this.background.anchorX,
                    this.background.anchorY);
                blink.color = new Color(1.0f, 1.0f, 0.95f, 1.0f);
                blink.alpha = 0;

                // The flash fades from 0 to 0.3 alpha in 0.05s. Its completion callback then fades
                // it back to 0 over 0.4s, configured with removeWhenComplete.
                Go.to(blink, 0.05f, new TweenConfig().alpha(0.3f)
                    .onComplete(delegate(AbstractTween t) {
                        Go.to(blink, 0.4f, new TweenConfig().alpha(0).removeWhenComplete());
                    }));
            }
        }
    }

    public void Show(float delay) {
        // This guard keeps a second Show from restarting the slide.
        if(isShowing) return;


        isShowing = true;

        Go.to(this.innerContainer, 0.5f, new TweenConfig()
            .floatProp("y", -this.height)
            .setDelay(delay)
            .setEaseType(EaseType.BackOut));
    }

    public void Close(float delay) {
        if(!isShowing) return;
        isShowing = false;
        // The page counter goes up here and comes back down only in the completion callback below.
        this.scratchPage.numTabsThatAreClosing++;
        // Any pending Show tween is killed first so it cannot fight the closing slide.
        Go.killAllTweensWithTarget(this.innerContainer);
        this.innerContainer.scale = 1.0f;
        Go.to(this.innerContainer, 0.5f, new TweenConfig()
            .floatProp("y", extraY)
            .setDelay(delay)
            .setEaseType(EaseType.BackIn)
            .onComplete(delegate() {
                this.scratchPage.numTabsThatAreClosing--;
                this.RemoveFromContainer();
                // After this the tab is no longer in the page's list, so a closed tab is not
                // reused.
                this.scratchPage.scratchTabs.Remove(this);
                this.scratchPage.LayoutTabs();
                }
            ));
    }

    public int liveDotCount {
        get { return this._liveDotCount; }
        set { if(this._liveDotCount != value) {
            this._liveDotCount = value;
            this.UpdateLiveDotCount();
            }
        }
    }

    private void UpdateLiveDotCount() {
        for(int i = 0; i < this.dots.Count; i ++) {
            // Pips show on the dots whose index is below the count. A count of 2 with 3 dots
            // lights dots 0 and 1.
            this.dots[i].shouldShowPip = i < this._liveDotCount;
        }
        if(this._liveDotCount > 0) this.haveAnyDotsBeenFound = true;

        // Any count at or above the number of dots counts as all found.
        if(this._liveDotCount >= this.dots.Count) this.haveAllDotsBeenFound = true;
    }
}


public class ScratchTabDot : FContainer {
    public int index;
    public FSprite bgSprite;
    public FSprite pipSprite;
    private bool _shouldShowPip;

    public ScratchTabDot(int index) {
        this.index = index;

        // The pip sprite is created here but only added as a child when shouldShowPip becomes
        // true.
        this.bgSprite = new FSprite("Explore/TabDotBG");
        this.pipSprite = new FSprite("Explore/TabDotPip");

        this.AddChild(this.bgSprite);
    }

    private void UpdateShouldShowPip() {
        if(this._shouldShowPip) {
            // Tweens are killed in both branches so an unfinished scale-up cannot keep running on
            // a hidden pip.
            Go.killAllTweensWithTarget(this.pipSprite);
            this.AddChild(this.pipSprite);
            // The pip pops in from scale 0 to 1 over 0.3s with a BackOut ease.
            this.pipSprite.scale = 0;
            Go.to(this.pipSprite, 0.3f, new TweenConfig()
                .floatProp("scale", 1.0f)
                .setEaseType(EaseType.BackOut));
        } else {
            Go.killAllTweensWithTarget(this.pipSprite);
            this.pipSprite.RemoveFromContainer();
        }
    }

    public bool shouldShowPip {
        get { return this._shouldShowPip; }
        set { if(this._shouldShowPip != value) {
                this._shouldShowPip = value;
                this.UpdateShouldShowPip();
            }
        }
    }
}
