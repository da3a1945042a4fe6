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
		DualLabel dualLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "Read a Review!");
		this.contentContainer.AddChild(dualLabel);
		dualLabel.y = -15f;
		this.SetupPapers();
	}

	public void SetupPapers()
	{
		List<RegionData> regions = Core.animalPedia.regions;
		float width = Mathf.Min(150f, base.width - 14f);
		float buttonHeight = 27f;
		float yBuffer = -1f;
		float yOff = -26f;
		int diamondCount = TrophyType.Diamond.animalCount;
		int count = regions.Count;
		float totalHeight = count * buttonHeight + (count - 1) * yBuffer;
		for (int i = 0; i < count; i++)
		{
			RegionData region = regions[i];
			SimpleButton simpleButton = new SimpleButton(string.Empty, width, buttonHeight, region.theme.simpleButtonColor, false);
			simpleButton.x = 0f;
			simpleButton.y = yOff - buttonHeight / 2f - (float)i * (buttonHeight + yBuffer);
			simpleButton.effectManager = Core.popupEffectManager;
			this.contentContainer.AddChild(simpleButton);
			FSprite fSprite = new FSprite("Newspapers/tiny");
			simpleButton.AddChild(fSprite);
			fSprite.anchorX = 0f;
			fSprite.x = -(width / 2f) + 6f;
			fSprite.y = 1f;
			bool isDiamond = true;
			List<AnimalData> animalDatas = region.animalDatas;
			for (int j = 0; j < animalDatas.Count; j++)
			{
				if (animalDatas[j].GetFreedCount() < diamondCount)
				{
					isDiamond = false;
					break;
				}
			}
			ReviewScore reviewScore = Core.paperboy.GetReviewScoreForRegion(region);
			if (isDiamond)
			{
				FSprite fSprite2 = new FSprite("Newspapers/diamond");
				simpleButton.AddChild(fSprite2);
				fSprite2.x = fSprite.x + fSprite.width * 0.5f;
				fSprite2.y = fSprite.y;
			}
			else
			{
				DualLabel dualLabel = new DualLabel(DZFonts.MEDIUM_BOLD, reviewScore.scoreStr, region.theme.bgColor, new Color(1f, 1f, 1f, 0.5f));
				simpleButton.AddChild(dualLabel);
				dualLabel.x = fSprite.x + fSprite.width * 0.5f + 1f;
				dualLabel.y = fSprite.y + 1f + 0.5f;
			}
			simpleButton.mainLabel.SetAnchor(0f, 0.5f);
			simpleButton.mainLabel.x = fSprite.x + fSprite.width + 5f;
			simpleButton.mainLabel.text = region.newspaperTitle;
			simpleButton.canTapWhileDisabled = true;
			if (reviewScore == ReviewScore.F)
			{
				simpleButton.isEnabled = false;
				simpleButton.SignalDisabledTap += delegate(SimpleButton b)
				{
					AlertPopup popup = new AlertPopup("No Review Yet", region.newspaperAuthor + " says " + region.newspaperAuthPronoun + "\nwon't review your zoo\nuntil you rescue some\n" + region.title + " animals.", 110f, false);
					Core.popupManager.ShowPopup(popup);
				};
			}
			simpleButton.SignalTap += delegate(SimpleButton b)
			{
				PaperReviewPopup popup = new PaperReviewPopup(region, reviewScore, isDiamond);
				Core.popupManager.ShowPopup(popup);
			};
		}
		float scrollAmount = totalHeight + 32f - base.height;
		this.EnableScrolling(scrollAmount);
	}

	public override void DoShare()
    {
		if (Core.settingsData.toddlerModeOn)
		{
			DZUtils.ShowDisabledForToddler();
			return;
		}
		SharingManager.Share("discozoo", "Check out my Disco Zoo review scores!", null);
	}
}
