/*
 * Shows one region's newspaper review: a title naming the paper, the paper sprite over a bordered
 * box, the review quote word-wrapped to fit on it, an Ok button, and a share button when sharing
 * is enabled. The share button hides while a share runs and comes back through
 * HandleShareComplete. Show pops the share button in with a delayed scale tween.
 */
using System;

using UnityEngine;


public class PaperReviewPopup : Popup
{
    public DualLabel titleLabel;
    public SimpleButton okButton;

    public PopupBorderBox paperBox;

    public SimpleButton shareButton;
    


	public PaperReviewPopup(RegionData regionData, ReviewScore reviewScore, bool isDiamond)
	{
        Setup(Config.POPUP_WIDTH, 180);

        // The FXPlayer call runs when the popup is constructed, not when Show is called.
        FXPlayer.OpenPaperReviewPopup();



        string titleStr = "Zoo Review from\n" + regionData.newspaperTitle;
        titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, titleStr, DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
        contentContainer.AddChild(titleLabel);
        titleLabel.y = this.height/2 - 15;



        // Paper

        paperBox = AddBorderBox(0, 5, 110, 100);


        // The paper and its text go in their own container placed at the box's y, so their
        // positions are relative to the box centre.
        FContainer paperCont = new FContainer();
        paperCont.y = paperBox.y;
        contentContainer.AddChild(paperCont);


        FSprite paper = new FSprite("Newspapers/" + regionData.newspaperPath);
        paperCont.AddChild(paper);

        FSprite paperTitleLine = new FSprite("Box");
        paperTitleLine.color = Color.black;
        paperTitleLine.alpha = 0.3f;
        paperTitleLine.width = paper.width;
        paperTitleLine.height = 2;
        // With anchorY 1 the strip's top edge sits at y, so the 2-high line hangs just below the
        // paper's bottom edge.
        paperTitleLine.anchorY = 1;
        paperTitleLine.y = -paper.height/2;
        paperCont.AddChild(paperTitleLine);


        

        float textWidth = 86;
        string reviewStr = Core.paperboy.GetReviewQuoteForRegion(regionData, reviewScore);


        // Greedy word wrap: each word is appended with a space and the label is re-measured. When
        // the text gets wider than 86, that space becomes a line break. A single word wider than
        // 86 stays on a line by itself, and an empty quote leaves one empty word.
        string[] reviewWords = reviewStr.Split(' ');
        string actualReviewStr = reviewWords[0];
        
        DualLabel reviewLabel = new DualLabel(DZFonts.SMALL_NARROW, actualReviewStr, new Color(0.30f, 0.30f, 0.30f), new Color(0, 0, 0, 0.05f));

        
        for(int i = 1; i < reviewWords.Length; i ++)
        {
            string oldReviewStr = actualReviewStr;

            actualReviewStr += " " + reviewWords[i];

            reviewLabel.text = actualReviewStr;

            if(reviewLabel.textWidth > textWidth)
            {
                actualReviewStr = oldReviewStr + "\n" + reviewWords[i];
            }
        }
        // This final assignment is needed because the loop may leave the label showing the last
        // over-wide trial text rather than the wrapped one.
        reviewLabel.text = actualReviewStr;

        paperCont.AddChild(reviewLabel);
        reviewLabel.SetPosition(0, 4);
        RXWatcher.Watch(reviewLabel);




        // button setup
        float buttonWidth = 62;
        float buttonHeight = 30;
        float buttonY = -this.height/2 + 22;


        okButton = new SimpleButton("Ok!", buttonWidth, buttonHeight, SimpleButtonColor.Green);
        contentContainer.AddChild(okButton);
        okButton.effectManager = Core.popupEffectManager;
        okButton.y = buttonY;
        okButton.SignalTap += (b) =>
        {
            Core.popupManager.CloseCurrentPopup();
        };




        // share button

        if(SharingManager.SharingEnabled)
        {
            shareButton = new SimpleButton("Share", 50, 24, SimpleButtonColor.Pink);
            // The position is measured from Config.HALF_WIDTH and HALF_HEIGHT with the popup's own
            // y subtracted, placing the button 26 in from the right and 13 up from the bottom on
            // that frame.
            shareButton.SetPosition(Config.HALF_WIDTH - 26, -Config.HALF_HEIGHT + 13 - this.y);
            shareButton.shouldDoTapEffect = false;
            shareButton.canTapWhileDisabled = true;
            shareButton.isEnabled = !Core.settingsData.toddlerModeOn;
            contentContainer.AddChild(shareButton);

            shareButton.SignalTap += (b) =>
            {
                // The button stays hidden until the share reports back through
                // HandleShareComplete.
                shareButton.isVisible = false;
                SharingManager.Share("discozoo", "Check out this review of my " + regionData.title + " animals in Disco Zoo!", HandleShareComplete);
            };
            shareButton.SignalDisabledTap += (b) =>
            {
                DZUtils.ShowDisabledForToddler();
            };
        }
    }



    public override void Show(float delay)
    {
        base.Show(delay);
        
        // This checks the same flag as the constructor, which is the only place shareButton is
        // created.
        if(SharingManager.SharingEnabled)
        {
            shareButton.scale = 0;
            Go.to(shareButton, 0.3f, new TweenConfig().scaleXY(1).setDelay(delay + 0.1f).backOut());
        }
    }
    /// <summary>
    /// The null check covers popups built while sharing was disabled.
    /// </summary>
    private void HandleShareComplete()
    {
        if(shareButton != null)
        {
            shareButton.isVisible = true;
        }
    }



    /// <summary>
    /// An outside tap behaves like pressing Ok.
    /// </summary>
    public override void HandleBlockerTap()
    {
        if(this.okButton.SignalTap != null)
        {
            this.okButton.SignalTap(this.okButton);
        }
    }

}
