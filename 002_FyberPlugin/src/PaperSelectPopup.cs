/*
 * Lists one button per region in Core.animalPedia.regions. Each button shows a tiny paper, then
 * either a diamond marker or the region's review score, then the paper's name. Tapping an enabled
 * paper replaces this popup with a PaperReviewPopup for that region. A region scored F is
 * disabled, and its tap shows an alert whose Ok reopens a fresh PaperSelectPopup. Close and share
 * buttons sit at the bottom corners, pop in with a tween in Show, and both hide while a share runs
 * until HandleShareComplete restores them.
 */
using System.Collections.Generic;

using UnityEngine;


public class PaperSelectPopup : Popup
{
    public DualLabel titleLabel;
    public SimpleButton closeButton;

    public SimpleButton shareButton;


	public PaperSelectPopup()
	{
        // A height of 214 fixes papersStartY at 214/2 - 24 = 83 in SetupPapers.
        Setup(Config.POPUP_WIDTH + 10, 214);

        titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "Read a Review!", DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
        contentContainer.AddChild(titleLabel);
        titleLabel.y = this.height/2 - 11;
        
        this.needsCoinsLabel = true;


        shareButton = new SimpleButton("Share", 50, 24, SimpleButtonColor.Pink);
        shareButton.SetPosition(Config.HALF_WIDTH - 26, -Config.HALF_HEIGHT + 13 - this.y);
        shareButton.shouldDoTapEffect = false;
        shareButton.canTapWhileDisabled = true;
        shareButton.isEnabled = !Core.settingsData.toddlerModeOn;
        contentContainer.AddChild(shareButton);

        shareButton.SignalTap += (b) =>
        {
            // Both corner buttons are hidden during the share, and HandleShareComplete shows them
            // again.
            closeButton.isVisible = false;
            shareButton.isVisible = false;
            SharingManager.Share("discozoo", "Check out my Disco Zoo review scores!", HandleShareComplete);
        };
        shareButton.SignalDisabledTap += (b) =>
        {
            DZUtils.ShowDisabledForToddler();
        };




        float closeButtonWidth = 50;
        float closeButtonHeight = 24;


        closeButton = new SimpleButton("Close", closeButtonWidth, closeButtonHeight, SimpleButtonColor.Orange);
        closeButton.SetPosition(-Config.HALF_WIDTH + 26, -Config.HALF_HEIGHT + 13 - this.y);
        contentContainer.AddChild(closeButton);

        closeButton.SignalTap += (b) =>
        {
            // Touch is turned off first so a repeat tap cannot call CloseCurrentPopup again.
            closeButton.button.isTouchable = false;
            Core.popupManager.CloseCurrentPopup();
        };




        SetupPapers();
    }



    public override void Show(float delay)
    {
        base.Show(delay);

        closeButton.scale = 0;
        Go.to(closeButton, 0.3f, new TweenConfig().scaleXY(1).setDelay(delay + 0.1f).backOut());
            
        shareButton.scale = 0;
        Go.to(shareButton, 0.3f, new TweenConfig().scaleXY(1).setDelay(delay + 0.1f).backOut());
    }
    private void HandleShareComplete()
    {
        if(shareButton != null)
        {
            shareButton.isVisible = true;
        }

        if(closeButton != null)
        {
            closeButton.isVisible = true;
        }
    }




    /// <summary>
    /// Builds the region rows. It runs after Setup because the row width and start y come from
    /// width and height.
    /// </summary>
    public void SetupPapers()
    {
        List<RegionData> regions = Core.animalPedia.regions;

        // The width is capped at 150; below that it keeps 7 units of margin on each side.
        float papersWidth = Mathf.Min(150, width - 14);
        
        float controlHeight = 27;
        // The negative padding overlaps rows by 1. Row i is centred at 83 - 13.5 - 26i, giving
        // 69.5, 43.5, 17.5 and so on.
        float controlPadding = -1;
        float papersStartY = height/2 - 24;

        int diamondCount = TrophyType.Diamond.animalCount;

        for(int i = 0, count = regions.Count; i < count; i ++)
        {
            RegionData region = regions[i];


            SimpleButton paperButton = new SimpleButton("", papersWidth, controlHeight, region.theme.simpleButtonColor, false);
            paperButton.x = 0;
            paperButton.y = papersStartY - controlHeight/2 - i * (controlHeight + controlPadding);
            paperButton.effectManager = Core.popupEffectManager;
            contentContainer.AddChild(paperButton);


            FSprite tinyPaper = new FSprite("Newspapers/tiny");
            paperButton.AddChild(tinyPaper);
            tinyPaper.anchorX = 0;
            tinyPaper.x = -papersWidth/2 + 6;
            tinyPaper.y = 1;



            // A region is diamond only if every animal in it has been freed at least
            // Diamond.animalCount times. A region with no animals counts as diamond.
            bool isDiamond = true;
            for(int j = 0, jcount = region.animalDatas.Count; j < jcount; j ++)
            {
                if(region.animalDatas[j].GetFreedCount() < diamondCount)
                {
                    isDiamond = false;
                    break;
                }
            }
            // The score is fetched even for diamond rows because the tap handler passes it on to
            // the review popup.
            ReviewScore reviewScore = Core.paperboy.GetReviewScoreForRegion(region);

            if(isDiamond)
            {
                FSprite diamond = new FSprite("Newspapers/diamond");
                paperButton.AddChild(diamond);
                diamond.x = tinyPaper.x + tinyPaper.width*0.5f;
                diamond.y = tinyPaper.y;
            }
            else
            {
                DualLabel scoreLabel = new DualLabel(DZFonts.MEDIUM_BOLD, reviewScore.scoreStr, region.theme.bgColor, new Color(1, 1, 1, 0.5f));
                paperButton.AddChild(scoreLabel);
                scoreLabel.x = tinyPaper.x + tinyPaper.width*0.5f + 1;
                scoreLabel.y = tinyPaper.y + 1 + 0.5f;
            }

            // The main label is left-anchored and starts 5 units right of the tiny paper's right
            // edge.
            paperButton.mainLabel.SetAnchor(0, 0.5f);
            paperButton.mainLabel.x = tinyPaper.x + tinyPaper.width + 5;
            paperButton.mainLabel.text = region.newspaperTitle;
            // This lets a disabled F row still raise SignalDisabledTap.
            paperButton.canTapWhileDisabled = true;
            
            if(reviewScore == ReviewScore.F)
            {
                paperButton.isEnabled = false;
                
                paperButton.SignalDisabledTap += (b) =>
                {
                    AlertPopup newPopup = new AlertPopup("No Review Yet", region.newspaperAuthor + " says " + region.newspaperAuthPronoun + "\nwon't review your zoo\nuntil you rescue some\n" + region.title + " animals.", 110, false);
                    Core.popupManager.CloseThenShowPopup(newPopup);

                    // Plain assignment replaces any Ok handler the alert had, so its Ok only swaps
                    // back to a new paper list.
                    newPopup.okButton.SignalTap = (but) =>
                    {
                        Core.popupManager.CloseThenShowPopup(new PaperSelectPopup());
                    };
                };
            }

            // Tapping an enabled row swaps this popup for the chosen region's review.
            paperButton.SignalTap += (b) =>
            {
                PaperReviewPopup newPopup = new PaperReviewPopup(region, reviewScore, isDiamond);
                Core.popupManager.CloseThenShowPopup(newPopup);
            };
        }
    }



    /// <summary>
    /// An outside tap runs the close button's handler.
    /// </summary>
    public override void HandleBlockerTap()
    {
        if(this.closeButton.SignalTap != null)
        {
            this.closeButton.SignalTap(this.closeButton);
        }
    }
}
