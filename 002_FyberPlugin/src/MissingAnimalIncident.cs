/*
 * Builds an escaped-animals event when constructed: one random off-screen, fully built pen is the
 * source (startPen), and off-screen built pens where the animals hide fill endPens. Start posts
 * one MissingAnimalCard per hiding pen. Each HandleRescue takes one entry off endPens, shows
 * floating text and a particle burst, removes the found entity, and adds the animal to matching
 * visible lots. When endPens becomes empty it shows the reward popup and calls End. ShowCardPopup
 * words its text from how many hiding pens remain compared with totalMissing.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissingAnimalIncident : Incident {

	public PenData startPen;
	public List<PenData> endPens;
	public int totalMissing = 0;

	public MissingAnimalIncident() : base() {

		if (Core.zooData.penDatas.Count == 0) return;

		var visiblePens = ZooSection.instance.GetVisiblePenDatas();

		// Integer division sets the range: 44 pens gives Range(4, 11). With 5 pens the range is
		// (0, 1), and the clamp lifts the result to 1. The clamp also caps it at 20.
		totalMissing = RXRandom.Range(Core.zooData.penDatas.Count/11, Core.zooData.penDatas.Count/4);
		totalMissing = Mathf.Clamp(totalMissing, 1, 20);

		PenData pen = null;
		int i = 0;
		// Tries up to 20 random pens. The source must be off-screen, finished building, and hold
		// at least totalMissing+2 animals; for example, with 3 missing it needs 5 or more.
		while ( pen == null && i++ < 20) {
			PenData newPen = RXRandom.GetRandomItem<PenData>(Core.zooData.penDatas);

			if (!visiblePens.Contains(newPen) && newPen.buildTimer.ticksLeft <= 0 &&
			    newPen.count > totalMissing+1)
			{
				pen = newPen;
			}
		}
		startPen = pen;
		// When no source is found, endPens stays null. Start tests startPen before endPens.Count,
		// so the null list is never read there.
		if (startPen == null) return;

		endPens = new List<PenData>();
		// Each missing animal gets up to 10 tries for a hiding pen other than the source. There is
		// no duplicate check, so one pen can fill several slots, and slots that find no pen are
		// dropped, which can leave endPens shorter than totalMissing.
		for (int j = 0; j < totalMissing; j++) {
			pen = null;
			i = 0;
			while ( pen == null && i++ < 10) {
				PenData newPen = RXRandom.GetRandomItem<PenData>(Core.zooData.penDatas);

				if (!visiblePens.Contains(newPen) && newPen!=startPen && newPen.buildTimer.ticksLeft <= 0) {
					pen = newPen;
				}
			}
			if (pen != null) endPens.Add(pen);
		}
	}

	public override bool Start () {

		if (startPen == null) return false;
		if (endPens.Count == 0) return false;

		for (int i = 0; i < endPens.Count; i++) {
			// Passes the index i so each card refers to its own slot in endPens.
			Core.cardManager.AddCard(new MissingAnimalCard(this, i), true);
		}

		return true;

	}

	public void HandleRescue(AnimalEntity animalEntity, PenData penData) {
		// Removes only the first matching entry, so a pen listed twice needs two rescues.
		for (int i = 0; i < endPens.Count; i++) {
			if (endPens[i] == penData) {
				endPens.RemoveAt(i);
				break;
			}
		}

		//TEXT
		Vector2 pos = ZooSection.instance.bubbleContainer.OtherToLocal(animalEntity.mainSprite, new Vector2(0,5));
		// The label is placed 5 units above the animal's sprite, in bubbleContainer coordinates.
		DualLabel label = new DualLabel(DZFonts.SMALL_BOLD, animalEntity.animalData.title+" FOUND!");
		ZooSection.instance.bubbleContainer.AddChild(label);
		label.SetPosition(pos);

		// Over 3.5 seconds the label grows slightly, fades to half alpha, rises 20 units, and then
		// removes itself.
		Go.to(label, 3.5f, new TweenConfig()
			.scaleXY(1.1f)
			.alpha(0.5f)
			.y(label.y + 20)
			.removeWhenComplete()
		);

		//BURST
		pos = Core.sectionEffectManager.OtherToLocal(animalEntity.mainSprite, new Vector2(0,1));
		Core.sectionEffectManager.ShowParticleBurst(pos.x, pos.y, 50, "Extra/Particle_Star", new Color[]{Color.white, Color.yellow});

		//REMOVE
		animalEntity.entityArea.RemoveEntity(animalEntity);

		//SAVE
		var lots = ZooSection.instance.GetVisiblePenLots();
		// Puts the found animal back into every visible lot whose pen holds the same animal.
		foreach (var lot in lots) {
			if (lot.lotData.penData.animalData == animalEntity.animalData) {
				lot.AddAnimal(animalEntity.animalData, 20);
			}
		}

		FXPlayer.MissingAnimal_FoundSingle(animalEntity.animalData);
		Core.cardManager.DoValidCheck();

		// The reward and End happen only after the last hiding pen has been cleared.
		if (endPens.Count == 0) {
			ShowRewardPopup();
			End();
		}
	}

	public void ShowCardPopup() {
		FXPlayer.MissingAnimal_OpenCard();
		var animalData = startPen.animalData;
		var endPenCount = endPens.Count;
		string numberNames = endPenCount.GetNameForInt().ToUpperFirstLetter();
		string animalNames = endPenCount == 1 ? animalData.title : animalData.titlePlural;
		string animalNamesHas = endPenCount == 1 ? "has" : "have";
		string animalNamesIt = endPenCount == 1 ? "It" : "They";
		string animalNamesThem = endPenCount == 1 ? "it" : "them";

		string[] textStrings;
		// With totalMissing 3: if 3 pens remain, the escape message is shown; if 1 remains, "last"
		// is shown; if 2 remain, the keep-searching text with the count is shown.
		if (endPens.Count == totalMissing) {
			textStrings = new string[]{
				"Oh no! "+numberNames+" of your\n"+animalData.titlePlural+" escaped!\n",
				animalNamesIt+" must be hiding with\nthe other animals.\n\nTry to find "+animalNamesThem+"!"
			};
		}
		else if (endPens.Count == 1) {
			textStrings = new string[]{"Try to find the\nlast "+animalData.title+"!"};
		}
		else {
			textStrings = new string[]{"Keep searching for\nthe "+animalData.titlePlural+"!\n\nThere are still "+endPens.Count+" left!"};
		}

		var popup = new TutorialPopup(100, textStrings);
		Core.popupManager.ShowPopup(popup);
	}

	void ShowRewardPopup() {
		FXPlayer.MissingAnimal_FoundAll();
		// There is an even chance of one bux or a coin reward.
		bool isRewardBux = RXRandom.Float() < 0.5f;
		int rewardCoins = 0;
		
		if (!isRewardBux) {
			float exploreCost = startPen.animalData.region.GetExploreCost();
			// The coin reward is 1.5 times the source region's explore cost, passed through
			// RoundUpToNearest(500). For example, a cost of 3000 gives 4500 before rounding.
			rewardCoins = (exploreCost * 1.5f).RoundUpToNearest(500);
		}			
		
		string rewardStr = string.Empty;
		if (isRewardBux) {
			rewardStr = "Here's a DISCOBUX!\n\nYou earned it!";
		}
		else {
			rewardStr = "Here are "+rewardCoins.ToString().Commafy()+" coins!\n\nYou earned them!";
		}
		
		string[] textStrings;
		if (totalMissing == 1) {
			textStrings = new string[]{"You found the\n"+startPen.animalData.title+"? Great job!", 
				rewardStr
			};
		}
		else {
			textStrings = new string[]{"You found all of the\n"+startPen.animalData.titlePlural+"? Awesome!", 
				rewardStr
			};
		}
		
		var popup = new TutorialPopup(100, textStrings);
		Core.popupManager.ShowPopup(popup);
		// The reward is granted only when OK is tapped. The lambda captures isRewardBux and
		// rewardCoins as they were chosen above.
		popup.okButton.SignalTap += (b) => {
			if (isRewardBux) {
				Core.accountant.ModifyBux(1, "MissingAnimalRewardBux");
			}
			else {
				Core.accountant.ModifyCoins(rewardCoins, "MissingAnimalRewardCoins");
			}
		};
	}
}
