/*
 * Sets up a hunt for a hat lost in a pen that is off screen. The constructor picks the pen, a
 * random buyable hat, the visitor's pronoun and a coin reward, and Start shows a LostHatCard.
 * ShowCardPopup explains the hunt. When the hat is found, HandleHatFound plays the label,
 * particles and sound, checks card validity, opens the reward popup and ends the incident, which
 * lets the manager schedule the next one.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LostHatIncident : Incident
{
	public PenData targetPen;

	public HatData hatData;
	public bool isMale;
	public int buyBux;
	public int rewardCoins;

	public LostHatIncident ()
	{
		if (Core.zooData.penDatas.Count == 0) return;

		// ZooSection.instance is read without a null check. IncidentManager.Update returns early
		// when it is null, so an incident built through the manager has it.
		List<PenData> visiblePenDatas = ZooSection.instance.GetVisiblePenDatas();
		
		PenData penData = null;
		
		int i = 0;
		while (penData == null && i++ < 20) {
			PenData randomPenData = RXRandom.GetRandomItem(Core.zooData.penDatas);
			int totalHatCount = randomPenData.hatSet.GetTotalCount();
			
			// A pen qualifies when it is built, holds fewer hats than animals, and is not on
			// screen. After 20 failed draws, targetPen stays null and Start returns false.
			if (randomPenData.buildTimer.ticksLeft <= 0 && totalHatCount < randomPenData.count && visiblePenDatas.Contains(randomPenData) == false) {
				penData = randomPenData;
			}
		}

		this.targetPen = penData;

		if (this.targetPen == null) return;

		this.hatData = RXRandom.GetRandomItem(Core.hatter.buyableHatDatas);
		this.isMale = RXRandom.Bool();
		this.buyBux = 1;
		
		//reward coins!
		if (this.targetPen.animalData.region.isSpaceRegion) {
			// Space regions give 10% of the explore cost, converted with COINS_PER_SPACECOIN;
			// other regions give 25%. For example, a cost of 2000 gives 500 before rounding by
			// 250.
			this.rewardCoins = RXMath.RoundUpToNearest(this.targetPen.animalData.region.GetExploreCost() * Config.COINS_PER_SPACECOIN * .1f, 250);
		} else {
			this.rewardCoins = RXMath.RoundUpToNearest(this.targetPen.animalData.region.GetExploreCost() * .25f, 250);
		}
	}

	public override bool Start() {
		if (this.targetPen == null) return false;
		
		TakeoutCard card = new LostHatCard(this);
		
		Core.cardManager.AddCard(card, true);
		return true;

	}

	public void HandleHatFound (AnimalEntity animalEntity)
	{
		Vector2 p = ZooSection.instance.bubbleContainer.OtherToLocal(animalEntity.mainSprite, new Vector2(0f, 5f));
		DualLabel label = new DualLabel(DZFonts.SMALL_BOLD, "HAT FOUND!");
		ZooSection.instance.bubbleContainer.AddChild(label);
		label.SetPosition(p);
		Go.to(label, 3.5f, new TweenConfig().scaleXY(1.1f).alpha(0.5f).y(label.y + 20).removeWhenComplete ());

		p = Core.sectionEffectManager.OtherToLocal(animalEntity.mainSprite, new Vector2(0f, 1f));
		Core.sectionEffectManager.ShowParticleBurst(p.x, p.y, 50, "Extra/Particle_Star", Color.white, Color.yellow);

		FXPlayer.LostHat_Found (animalEntity.animalData);
		Core.cardManager.DoValidCheck();
		// The popup opens before End clears the manager's reference, and the popup keeps this
		// incident.
		this.ShowRewardPopup(animalEntity);
		this.End();
	}

	public void ShowCardPopup() {
		FXPlayer.LostHat_OpenCard();

		string pronoun = this.isMale ? "his" : "her";
		string[] messages = new string[] {
			"A visitor lost "+pronoun+"\n" + this.hatData.title.ToLower() + " in one of\nthe " + this.targetPen.animalData.region.title + " habitats!",
			"If you find it, you\nmight get a reward!"
		};
		
		TutorialPopup popup = new TutorialPopup(100, messages);
		Core.popupManager.ShowPopup(popup);
	}

	void ShowRewardPopup (AnimalEntity animalEntity)
	{
		LostHatPopup popup = new LostHatPopup(this, animalEntity);
		Core.popupManager.ShowPopup(popup);
	}
}
