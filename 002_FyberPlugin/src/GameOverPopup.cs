/*
 * Builds the end-of-rescue popup over a ScratchPage. It shows a box listing the rescued animals
 * (or the bux or coins found when there are none), a randomly picked message that depends on how
 * many animals were found, and two buttons, one to buy another trip and one to go back to the zoo.
 * Show does all the construction: it marks the explore section as being on game over, schedules
 * pop-in tweens relative to delay, and attaches a per-frame update for the sleeping-animal label.
 * The Rescue again button's enabled state comes from an enable check against the region's
 * currency.
 */
using System.Collections.Generic;
using UnityEngine;
public class GameOverPopup:FContainer
{
	public FContainer boxContainer;
	public FSprite boxSprite;
	public DualLabel outOfAttemptsLabel;
	public DualLabel rescuedLabel;
	
	public SimpleButton rescueAgainButton;
	public SimpleButton backToZooButton;
	
	private ScratchPage scratchPage;
	
	public GameOverPopup (ScratchPage scratchPage) : base ()
	{
		this.scratchPage = scratchPage;
	}
	
	public void Show (float delay)
	{
		ExploreSection.instance.isOnGameOver = true;

		RegionTheme theme = scratchPage.theme;
		
		// Every vertical position below is placed relative to pageTop, which is half the tab
		// height above the center.
		float pageTop = -Config.SCRATCH_TAB_HEIGHT/2;
		
		
		// Box
		AddChild(boxContainer = new FContainer());
		boxContainer.AddChild(boxSprite = new FSprite (scratchPage.basePath + "GameOverBox"));
		
		boxContainer.AddChild(rescuedLabel = new DualLabel(DZFonts.SMALL_NARROW, "RESCUED ANIMALS", theme.lightTextColor, DZColors.TEXT_SHADOW));
		rescuedLabel.y = 16;
		
		List<AnimalData> animalsFound = scratchPage.animalsFound;
		FXPlayer.RescueGameOver(delay);
		
		// With no animals found, the box reads "YOU FOUND" followed by the bux amount, or, when no
		// bux were found, the coin count ("1 COIN", "0 COINS"). Only the case with no bux notifies
		// the region.
		if (animalsFound.Count == 0){
			string buxString;
			Color buxLabelColor;
			rescuedLabel.text = "YOU FOUND";
			if (scratchPage.buxCollected > 0){
				buxString = scratchPage.buxCollected + " DISCOBUX";
				buxLabelColor = new Color(0.9f, 0.95f, 1);
			}else{
				buxString = scratchPage.coinsCollected + " COIN" + ((scratchPage.coinsCollected != 1)?"S":string.Empty);
				buxLabelColor = theme.whiteTextColor;
				scratchPage.region.HandleNoAnimalsOrBuxFound();
			}
			DualLabel buxLabel = new DualLabel(DZFonts.MEDIUM_BOLD, buxString, buxLabelColor, DZColors.TEXT_SHADOW);
			boxContainer.AddChild(buxLabel);
			buxLabel.y = 1;
			buxLabel.scale = 0;
			Go.to(buxLabel, 0.4f, new TweenConfig().setDelay(delay + 0.6f).floatProp("scale", 2).setEaseType(EaseType.BackOut));
		}else{
			FContainer animalLineContainer = new FContainer();
			boxContainer.AddChild(animalLineContainer);
			// Consecutive centers are half the previous width plus 4 plus half the current width
			// apart. For widths 40 and 60 the x values are 0 and 54, and the row is shifted by -27
			// to center it.
			float plus = 4;
			float totalWidth = 0;
			for (int i = 0; i < animalsFound.Count; i++){
				FContainer container = new FContainer();
				container.y = -3;
				
				FSprite shadow = new FSprite("Extra/animal_shadow_big");
				container.AddChild(shadow);
				shadow.alpha = 0.13f;
				
				FSprite element = new FSprite (animalsFound[i].bigElement);
				element.anchorY = 0;
				element.y = -9;
				container.AddChild(element);
				
				// The shadow is stretched to 1.2 times the element's width and placed at the
				// element's base.
				shadow.scaleX = (element.width / shadow.width) * 1.2f;
				shadow.y = element.y;
				
				if (i != 0){
					totalWidth += element.width / 2;
				}
				container.x = totalWidth;
				if (i < animalsFound.Count - 1){
					totalWidth += element.width / 2 + plus;
				}
				animalLineContainer.AddChild(container);
				
				container.scale = 0;
				// Animals pop in 0.2 s apart, starting 0.8 s after delay.
				Go.to(container, 0.4f, new TweenConfig().setDelay(delay + 0.8f + i * 0.2f).floatProp("scale", 1).setEaseType(EaseType.BackOut));
			}
			animalLineContainer.x = -totalWidth * 0.5f;
		}
		
		// Out of attempts
		string gameOverLabelString = "";
		int totalAnimalFound = scratchPage.animalsFound.Count;
		int totalAnimalsOnGrid = scratchPage.scratchData.animals.Count;
		// When every animal is found, the message pool depends on the grid total of 1, 2 or 3; any
		// other total, including zero, leaves the label empty.
		if (totalAnimalFound == totalAnimalsOnGrid){
			if (totalAnimalsOnGrid == 1){
				gameOverLabelString = (string)RXRandom.GetRandomItem(new object[]{
					"Amazing job!",
					"Great rescue!",
					"Fantastic rescue!",
					"Wonderful!"
				});
			}else if (totalAnimalsOnGrid == 2){
				gameOverLabelString = (string)RXRandom.GetRandomItem(new object[]{
					"Wow, you got both!",
					"Both animals? Wow!",
					"Amazing job!",
					"Great rescue!\nYou got both animals!",
					"Fantastic rescue!",
					"Awesome rescue!"
				});
			}else if (totalAnimalsOnGrid == 3){
				gameOverLabelString = (string)RXRandom.GetRandomItem(new object[]{
					"Wow, you got all three!",
					"All three? Wow!",
					"Great rescue! Amazing!",
					"Fantastic rescue!",
					"Wonderful!",
					"Awesome rescue!"
				});
			}
		}else if (totalAnimalFound == 2){
			gameOverLabelString = (string)RXRandom.GetRandomItem(new object[]{
				"You got two of them!\nNice job!",
				"Great rescue!",
				"Two animals? Great work!",
				"Solid rescue!",
				"Very nice!"
			});
		}else if (totalAnimalFound == 1){
			gameOverLabelString = (string)RXRandom.GetRandomItem(new object[]{
				"Not bad!",
				"Nice try!",
				"Good job!",
				"You got one!",
				"Good rescue!"
			});
		}else{
			gameOverLabelString = (string)RXRandom.GetRandomItem(new object[]{
				"Nice try!",
				"Good attempt!",
				"Keep trying! :)"
			});
		}
		AddChild(outOfAttemptsLabel = new DualLabel(DZFonts.MEDIUM_BOLD, gameOverLabelString, theme.whiteTextColor, DZColors.TEXT_SHADOW));
		
		// Buttons
		float buttonWidth = 76;
		float buttonHPlus = 14;
		// The rescue button is 90 wide and the zoo button 62 wide, which is 76 plus or minus 14.
		AddChild(rescueAgainButton = new SimpleButton ("Rescue again?", buttonWidth + buttonHPlus, 32, scratchPage.region.theme.simpleButtonColor, false));
		AddChild(backToZooButton = new SimpleButton ("Back to\nthe zoo", buttonWidth - buttonHPlus, 32, SimpleButtonColor.Orange, false));
		
		if (scratchPage.region.isSpaceRegion){
			rescueAgainButton.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD, DZUtils.Commafy(scratchPage.region.GetExploreCost().ToString()) + DZFonts.SPACECOIN_WITH_SPACE, DZColors.SPACECOIN, DZColors.SPACECOIN_SHADOW), 4, -3);
		}else{
			rescueAgainButton.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD, DZUtils.Commafy(scratchPage.region.GetExploreCost().ToString()) + DZFonts.COIN_WITH_SPACE, DZColors.LIGHT_YELLOW, DZColors.TEXT_SHADOW), 4, -3);
		}
		
		float buttonYDist = 39;
		// This gives x = -46 for the zoo button and x = 32 for the rescue button; both are shifted
		// left by 7, half the width difference.
		backToZooButton.x = -buttonYDist - buttonHPlus / 2;
		rescueAgainButton.x = buttonYDist - buttonHPlus / 2;
		
		outOfAttemptsLabel.y = pageTop + 48;
		boxContainer.y = pageTop + 8;
		backToZooButton.y = rescueAgainButton.y = pageTop - 40;
		
		
		boxContainer.scale = 0;
		Go.to(boxContainer, 0.4f, new TweenConfig().setDelay(delay + 0.3f).floatProp("scale", 1).setEaseType(EaseType.BackOut));
		rescuedLabel.scale = 0;
		Go.to(rescuedLabel, 0.4f, new TweenConfig().setDelay(delay + 0.6f).floatProp("scale", 1).setEaseType(EaseType.BackOut));
		
		outOfAttemptsLabel.scale = 0;
		Go.to(outOfAttemptsLabel, 0.4f, new TweenConfig().setDelay(delay + 0.5f).floatProp("scale", 1).setEaseType(EaseType.BackOut));
		
		backToZooButton.scale = 0;
		Go.to(backToZooButton, 0.4f, new TweenConfig().setDelay(delay + 0.8f).floatProp("scale", 1).setEaseType(EaseType.BackOut));
		
		rescueAgainButton.scale = 0;
		Go.to(rescueAgainButton, 0.4f, new TweenConfig().setDelay(delay + 0.8f).floatProp("scale", 1).setEaseType(EaseType.BackOut));
		
		backToZooButton.SignalTap += HandleBackToZooTap;
		
		rescueAgainButton.SignalTap += HandleRescueAgainTap;
		
		// Taps on the disabled button still fire SignalDisabledTap, which shows the prompt asking
		// for more coins or space coins.
		rescueAgainButton.canTapWhileDisabled = true;
		
		if (scratchPage.region.isSpaceRegion){
			// The check reads the live balance, so it follows changes to spaceCoins made after
			// Show.
			rescueAgainButton.SetEnableCheck(delegate () {
				return (Core.playerData.spaceCoins >= scratchPage.region.GetExploreCost());
			});
			
			rescueAgainButton.SignalDisabledTap += delegate(SimpleButton b) {
				DZUtils.ShowNeedsSpaceCoins();
			};
			// This balance label exists only in space regions, and its text is fixed at the moment
			// Show runs.
			DualLabel rescueAgainDisabledReason = new DualLabel(DZFonts.SMALL, "YOU HAVE " + DZUtils.Commafy(Core.playerData.spaceCoins.ToString()) + DZFonts.SPACECOIN_WITH_SPACE + "", DZColors.SPACECOIN, DZColors.SPACECOIN_SHADOW);
			rescueAgainDisabledReason.SetPosition(rescueAgainButton.x, rescueAgainButton.y - 19);
			AddChild(rescueAgainDisabledReason);

			rescueAgainDisabledReason.alpha = 0;
			Go.to(rescueAgainDisabledReason, 0.6f, new TweenConfig().setDelay(delay + 1.1f).floatProp("alpha", 1).setEaseType(EaseType.Linear));
		}else{
			rescueAgainButton.SetEnableCheck(delegate () {
				return (Core.playerData.coins >= scratchPage.region.GetExploreCost());
			});
			
			rescueAgainButton.SignalDisabledTap += delegate(SimpleButton b) {
				DZUtils.ShowNeedsCoins();
			};
		}
		
		DualLabel asleepLabel = new DualLabel(DZFonts.SMALL, string.Empty, new Color(1, 0.9f, 0.9f, 1), DZColors.TEXT_SHADOW_LIGHT);
		asleepLabel.SetPosition(backToZooButton.x, backToZooButton.y - 21);
		AddChild(asleepLabel);
		
		asleepLabel.scale = 0;
		Go.to(asleepLabel, 0.4f, new TweenConfig().setDelay(delay + 0.85f).floatProp("scale", 1).setEaseType(EaseType.BackOut));
		
		// Starting at -1 makes the first update always write the text. After that the text is
		// rewritten only when the count changes, while the blink colour is updated every frame.
		int previousAsleepCount = -1;
		asleepLabel.ListenForUpdate(delegate () {
			int asleepCount = Core.accountant.GetSleepingAnimalCount();
			if (previousAsleepCount != asleepCount){
				previousAsleepCount = asleepCount;
				
				asleepLabel.text = (asleepCount + " ANIMAL" + ((asleepCount != 1)?"S":string.Empty) + "\nASLEEP");
				if (asleepCount > 0){
					asleepLabel.alpha = 1;
				}else{
					asleepLabel.alpha = 0;
				}
			}
			
			if (asleepCount > 0){
				// The same 0.3 s half-and-half blink cycle as ChipHighlight, alternating between
				// two pinks.
				if (Time.time % 0.3f < 0.15f){
					asleepLabel.mainLabel.color = new Color(1, 0.9f, 0.9f);
				}else{
					asleepLabel.mainLabel.color = new Color(1, 0.7f, 0.7f);
				}
				backToZooButton.shouldBlink = true;
			}
		});
		
		// The tutorial can also ask for the zoo button to blink, even when no animals are asleep.
		if (Core.tutor.ShouldBlinkBackToZoo()){
			backToZooButton.shouldBlink = true;
		}
	}
	
	private void HandleBackToZooTap (SimpleButton obj)
	{
		if (scratchPage.region.isSpaceRegion){
			// Space regions return to the launch pad, and all other regions return to the helipad.
			Core.sectionManager.ShowSection(SectionType.Zoo, new ZooSectionCommand(delegate () {
				return ZooSection.instance.launchPadIndex;
			}));
		}else{
			Core.sectionManager.ShowSection(SectionType.Zoo, new ZooSectionCommand(delegate () {
				return ZooSection.instance.helipadIndex;
			}));
		}
		Core.crossPromoManager.DoCrossPromoCheck();
	}
	
	private void HandleRescueAgainTap (SimpleButton obj)
	{
		// This handler does not check the balance itself; affordability is expressed only by the
		// enable check set in Show. The purchase is made before the new ScratchPage is built for
		// the same region.
		scratchPage.region.PurchaseRescueTrip();
		ExploreSection.instance.ShowPage(new ScratchPage(scratchPage.region));
	}
}
