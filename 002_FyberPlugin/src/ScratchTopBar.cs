/*
 * Draws the region's top bar, with the region title on the left and a right-aligned attempts count
 * followed by an "ATTEMPT(S) LEFT" caption. Assigning scratchCount rewrites both texts and re-runs
 * the layout, because the number's position depends on the caption's width. Each frame, the number
 * blinks between white and red while the count is zero or below and shouldBlink is set.
 * PulseAttemptsNumber briefly enlarges the number.
 */
using UnityEngine;

public class ScratchTopBar : FContainer {
    public float width;
    public float height;
    public RegionData region;

    public FSprite bg;

    public DualLabel regionTitle;
    public DualLabel attemptsDesc;
    public DualLabel attemptsLive;

    private int _scratchCount;

    public bool shouldBlink = true;

    public ScratchTopBar(RegionData region, int scratchCount) {
        this.width  = Config.WIDTH;
        this.height = Config.SCRATCH_TOPBAR_HEIGHT;
        this.region = region;
        this._scratchCount = scratchCount;

        this.AddChild(this.bg = new FSprite("Explore/" + region.slug + "/TopBarBG"));
        this.bg.width    = Config.WIDTH;
        this.bg.anchorY  = 0.5f;
        // This puts the labels relative to the top edge of a bar of SCRATCH_TOPBAR_HEIGHT, offset
        // 5 units down.
        float yOff = -Config.SCRATCH_TOPBAR_HEIGHT / 2;

        this.AddChild(this.regionTitle = new DualLabel(DZFonts.MEDIUM_BOLD, region.title.ToUpper(), region.theme.whiteTextColor, DZColors.TEXT_SHADOW_LIGHT));
        this.AddChild(this.attemptsLive = new DualLabel(DZFonts.MEDIUM_BOLD, string.Empty, region.theme.whiteTextColor, DZColors.TEXT_SHADOW_LIGHT));
        this.AddChild(this.attemptsDesc = new DualLabel(DZFonts.MEDIUM,      string.Empty, region.theme.lightTextColor, DZColors.TEXT_SHADOW_LIGHT));
        this.regionTitle.y = yOff + 5;
        this.attemptsLive.y = yOff + 5 + 1.5f;
        this.attemptsDesc.y = yOff + 5 - 0.5f;
        this.regionTitle.SetAnchor(0.0f, 0.5f);
        this.attemptsLive.SetAnchor(1.0f, 0.5f);
        this.attemptsDesc.SetAnchor(1.0f, 0.5f);

        // 1.5 is the resting scale that PulseAttemptsNumber returns to.
        this.attemptsLive.scale = 1.5f;

        this.ListenForUpdate(this.HandleUpdate);

        // This is called last because DoLayout reads the caption's textWidth, which needs the
        // labels to exist and hold text.
        this.UpdateScratchCount();
    }

    private void HandleUpdate() {
        if(this.scratchCount <= 0 && this.shouldBlink) {
            // The period is 0.2s: white for the first 0.1s and red for the next. At Time.time 3.15
            // the remainder is 0.15, so the number is red.
            float repeatingT = Time.time % 0.2f;
            if(repeatingT < 0.1f) {
                this.attemptsLive.mainLabel.color = this.region.theme.whiteTextColor;
                    
            } else {
                this.attemptsLive.mainLabel.color = new Color(1.0f, 0.4f, 0.4f);
                    
            }
        } else {
            this.attemptsLive.mainLabel.color = this.region.theme.whiteTextColor;
        }
    }

    public void DoLayout() {
        this.regionTitle.x   = -Config.HALF_WIDTH     + 5;
        this.attemptsDesc.x =  Config.HALF_WIDTH     - 3;
        // Both labels are right-anchored, so the number ends 2 units left of where the caption
        // text begins.
        this.attemptsLive.x =  this.attemptsDesc.x - this.attemptsDesc.textWidth - 2;
    }

    public int scratchCount {
        get { return this._scratchCount; }
        set { if(this._scratchCount != value) {
            this._scratchCount = value;
            }
            // This runs on every assignment, even when the value is unchanged.
            this.UpdateScratchCount(); }
    }

    private void UpdateScratchCount() {
        this.attemptsLive.text = this._scratchCount.ToString();
        // A count of 1 gives "ATTEMPT LEFT". Counts of 0, 2 and above give "ATTEMPTS LEFT".
        this.attemptsDesc.text = "ATTEMPT" + (this._scratchCount == 1 ? string.Empty : "S") + " LEFT";

        this.DoLayout();
    }

	public void PulseAttemptsNumber() {
        // Killing earlier tweens lets repeated pulses restart from the current scale. The chain
        // then ends at 1.5 again.
        Go.killAllTweensWithTarget(this.attemptsLive);

        RXTweenChain chain = new RXTweenChain();

        chain.Add(this.attemptsLive, 0.1f, new TweenConfig().scaleXY(1.8f).setEaseType(EaseType.BackOut));
        chain.Add(this.attemptsLive, 0.5f, new TweenConfig().scaleXY(1.5f).setEaseType(EaseType.ExpoInOut));

        chain.Play();
    }
}
