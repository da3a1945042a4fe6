/*
 * A scratch-page tab for one animal. It shows the animal's token icon and title, plus a subtitle
 * that alternates between the rarity name and a live pen count. Tapping plays the tap effect, then
 * goes through the tutor hook, which opens the pattern popup for Farm animals or once the ZooPedia
 * is bought, and the ZooPedia store popup otherwise. HandleUpdate polls the mystery state every 30
 * frames to reveal the real title. It also turns on the token's wiggle once any dots have been
 * found.
 */
using UnityEngine;

public class AnimalScratchTab : ScratchTab
{
    public TokenAnimal tokenAnimal;
	public AnimalData animal;
	public bool shouldCheckForMystery;

	public AnimalScratchTab(ScratchPage scratchPage, AnimalData animal) : base(scratchPage, animal.tokenPattern.count, animal.GetAnimalTitle().ToUpper(), scratchPage.theme.lightTextColor, animal.rarity.lightColor)
	{
        iconContainer.AddChild(tokenAnimal = new TokenAnimal(animal));
		
		this.animal = animal;

		background.SignalPress += delegate(FButton button) 
		{
            DoTapEffect();
            // The popup choice runs inside the callback passed to the tutorial hook, not straight
            // from the press.
            Core.tutor.DoAnimalpediaTutorial(delegate
            {
                if (animal.region.slug == "Farm" || StoreManager.ZoopediaPurchased)
                {
                    Core.popupManager.ShowPopup(new AnimalPatternPopup(animal));
                }
                else
                {
                    BuyZoopediaPopup storePopup = new BuyZoopediaPopup();
                    storePopup.shouldPlayStoreMusic = false;
                    Core.storePopupManager.ShowPopup(storePopup);
                }
            });
		};

		DualLabel rarityLabel = new DualLabel(DZFonts.TINY,animal.rarity.name.ToUpper(),animal.rarity.lightColor,DZColors.TEXT_SHADOW_LIGHT);
		PenCountLabel penCountLabel = new PenCountLabel(animal);

		subTitleFader.AddFadingNode( rarityLabel, 3);
		subTitleFader.AddFadingNode(penCountLabel, 3);
		subTitleFader.Start();

		shouldCheckForMystery = animal.IsMystery();

        shouldWiggle = true;
	}

	public override void HandleUpdate()
	{
		base.HandleUpdate();

		// Polls only while the animal is still a mystery. The flag is cleared after the first
		// reveal, so the title is set once.
		if(shouldCheckForMystery && Time.frameCount%30 == 0)
		{
			if(!animal.IsMystery())
			{
				titleLabel.text = animal.GetAnimalTitle().ToUpper();
				shouldCheckForMystery = false;
			}
		}

		if(haveAnyDotsBeenFound) tokenAnimal.shouldWiggle = true;
	}


	private class PenCountLabel : FContainer
	{
		AnimalData animal;
		DualLabel countLabel;

        public PenCountLabel(AnimalData animal)
        {
			this.animal = animal;

			countLabel = new DualLabel( DZFonts.TINY,"", animal.rarity.lightColor, DZColors.TEXT_SHADOW_LIGHT);
			AddChild(countLabel);
			countLabel.alpha = 0.8f;

			ListenForUpdate(HandleUpdate);

			UpdateLabel();
		}

		void HandleUpdate()
		{
			// The offset of 21 keeps this refresh off the frames where the tab's own check runs
			// (frameCount%30 == 0). It still refreshes once per 30 frames.
			if((Time.frameCount+21)%30 == 0) UpdateLabel();
		}

		void UpdateLabel()
		{
			PenData penData = Core.zooData.GetPenForAnimal(animal);
			// A missing pen counts as zero animals.
			int animalCount = (penData == null) ? 0 : penData.count;
            string text;
			// Only a full pen switches the text to the freed count.
			if(animalCount == Config.MAX_ANIMALS_PER_PEN)
			{
				int freedCount = animal.GetFreedCount();
				text = "YOU FREED "+freedCount+"";
			}
			else
			{
				text = "YOU HAVE "+animalCount+"";
			}
			countLabel.text = text;
		}
    }
}
