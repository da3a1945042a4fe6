/*
 * Lists one button per region. Each button shows a tiny newspaper icon, then either a diamond,
 * when every animal in the region has been freed at least the diamond trophy's animalCount times,
 * or the region's review score, followed by the newspaper title. Tapping a button opens
 * PaperReviewPopup for that region. Regions scoring F are disabled, and tapping them shows an
 * alert instead. The panel scrolls when the button stack plus header is taller than the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class PaperSelectPanel : Panel
{
	public PaperSelectPanel() : base(PanelType.PaperSelect)
	{
		this.Setup(Config.PANEL_WIDTH + 10f, Futile.screen.height - 22f);
		if (SharingManager.SharingEnabled)
		{
			this.shouldShowShare = true;
		}
		DualLabel titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "Read a Review!");
		this.contentContainer.AddChild(titleLabel);
		titleLabel.y = -15f;
		this.SetupPapers();
	}

	public void SetupPapers()
	{
		List<RegionData> regions = Core.animalPedia.regions;
		// Buttons are at most 150 wide and keep at least 7 units of margin on each side of a
		// narrower panel.
		float width = Mathf.Min(150f, base.width - 14f);
		float buttonHeight = 27f;
		float yBuffer = -1f;
		float yOff = -26f;
		int diamondCount = TrophyType.Diamond.animalCount;
		int count = regions.Count;
		// A yBuffer of -1 makes neighbouring buttons overlap by one unit; for example, 5 regions
		// give 5*27 - 4 = 131 units.
		float totalHeight = count * buttonHeight + (count - 1) * yBuffer;
		for (int i = 0; i < count; i++)
		{
			RegionData region = regions[i];
			SimpleButton regionButton = new SimpleButton(string.Empty, width, buttonHeight, region.theme.simpleButtonColor, false);
			regionButton.x = 0f;
			// Button centres step down 26 units per region, starting at -26 - 13.5 = -39.5 for the
			// first.
			regionButton.y = yOff - buttonHeight / 2f - i * (buttonHeight + yBuffer);
			regionButton.effectManager = Core.popupEffectManager;
			this.contentContainer.AddChild(regionButton);
			FSprite paperSprite = new FSprite("Newspapers/tiny");
			regionButton.AddChild(paperSprite);
			paperSprite.anchorX = 0f;
			paperSprite.x = -(width / 2f) + 6f;
			paperSprite.y = 1f;
			bool isDiamond = true;
			List<AnimalData> animalDatas = region.animalDatas;
			for (int j = 0; j < animalDatas.Count; j++)
			{
				// Any animal below the diamond count clears the flag; a region with no animals
				// keeps it set.
				if (animalDatas[j].GetFreedCount() < diamondCount)
				{
					isDiamond = false;
					break;
				}
			}
			ReviewScore reviewScore = Core.paperboy.GetReviewScoreForRegion(region);
			if (isDiamond)
			{
				FSprite diamondSprite = new FSprite("Newspapers/diamond");
				regionButton.AddChild(diamondSprite);
				diamondSprite.x = paperSprite.x + paperSprite.width * 0.5f;
				diamondSprite.y = paperSprite.y;
			}
			else
			{
				DualLabel scoreLabel = new DualLabel(DZFonts.MEDIUM_BOLD, reviewScore.scoreStr, region.theme.bgColor, new Color(1f, 1f, 1f, 0.5f));
				regionButton.AddChild(scoreLabel);
				scoreLabel.x = paperSprite.x + paperSprite.width * 0.5f + 1f;
				scoreLabel.y = paperSprite.y + 1f + 0.5f;
			}
			regionButton.mainLabel.SetAnchor(0f, 0.5f);
			regionButton.mainLabel.x = paperSprite.x + paperSprite.width + 5f;
			regionButton.mainLabel.text = region.newspaperTitle;
			regionButton.canTapWhileDisabled = true;
			// An F score disables the button, and because canTapWhileDisabled is set, taps reach
			// the alert explaining that this region's animals must be rescued first.
			if (reviewScore == ReviewScore.F)
			{
				regionButton.isEnabled = false;
				regionButton.SignalDisabledTap += delegate(SimpleButton b)
				{
					AlertPopup popup = new AlertPopup("No Review Yet", region.newspaperAuthor + " says " + region.newspaperAuthPronoun + "\nwon't review your zoo\nuntil you rescue some\n" + region.title + " animals.", 110f, false);
					Core.popupManager.ShowPopup(popup);
				};
			}
			regionButton.SignalTap += delegate(SimpleButton b)
			{
				// region, reviewScore and isDiamond are declared inside the loop body, so each
				// handler keeps the values for its own region.
				PaperReviewPopup popup = new PaperReviewPopup(region, reviewScore, isDiamond);
				Core.popupManager.ShowPopup(popup);
			};
		}
		// 32 units cover the title area. When the result is zero or less, for example 131 + 32 -
		// 400, EnableScrolling leaves scrolling off.
		float scrollAmount = totalHeight + 32f - base.height;
		this.EnableScrolling(scrollAmount);
	}

	public override void DoShare()
    {
		// Sharing is refused in toddler mode, which shows the notice instead.
		if (Core.settingsData.toddlerModeOn)
		{
			DZUtils.ShowDisabledForToddler();
			return;
		}
		SharingManager.Share("discozoo", "Check out my Disco Zoo review scores!", null);
	}
}
