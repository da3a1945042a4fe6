/*
 * When constructed, picks a finished pen with more than 10 animals and chooses how many to sell,
 * usually 1. It prices the offer from the region's explore cost, the animal's rarity, the sell
 * count, and a random factor of 3 to 4. Space regions are converted with COINS_PER_SPACECOIN.
 * Start posts a SellAnimalCard only if a pen was found.
 */
using UnityEngine;

public class SellAnimalIncident : Incident {

	public PenData penData;
	public int sellCount = 0;
	public int coins = 0;

	public SellAnimalIncident() : base() {

		PenData pen = null;

		if (Core.zooData.penDatas.Count == 0) return;

		int i = 0;
		// Tries up to 15 random pens, and may find none.
		while ( pen == null && i++ < 15) {
			PenData newPen = RXRandom.GetRandomItem<PenData>(Core.zooData.penDatas);

			if (newPen.buildTimer.ticksLeft <= 0 && newPen.count > 10) {
				if (newPen.count <= Config.MAX_ANIMALS_PER_PEN || newPen.animalData.GetFreedCount() > 0) {
					pen = newPen;
				}
			}
		}
		penData = pen;

		if (penData != null) {
			// Five of the seven entries are 1, so one animal is the usual sale.
			sellCount = (int)RXRandom.GetRandomItem(1, 1, 1, 1, 1, 2, 3);

			AnimalData animalData = penData.animalData;
			float base_cost = animalData.region.GetExploreCost();
			float rarity_mult = 1f;
			if (animalData.rarity == AnimalRarity.Common) rarity_mult = 1f;
			else if (animalData.rarity == AnimalRarity.Rare) rarity_mult = 1.5f;
			else if (animalData.rarity == AnimalRarity.Mythical) rarity_mult = 2f;
			
			float count_mult = 1;
			if (sellCount == 1) count_mult = 1f;
			else if (sellCount == 2) count_mult = 1.5f;
			else if (sellCount == 3) count_mult = 2f;

			float rand = RXRandom.Range(3f, 4f);

			// For example, a cost of 1000 for a Rare animal (1.5) with 2 sold (1.5) and rand 3.5
			// gives 7875, which is then passed through RoundUpToNearest(250).
			float estimate = base_cost * rarity_mult * count_mult * rand;
			if (animalData.region.isSpaceRegion) {
				// Space-region prices are scaled by COINS_PER_SPACECOIN and rounded to a coarser
				// step of 1000.
				estimate *= Config.COINS_PER_SPACECOIN;
				coins = estimate.RoundUpToNearest(1000);
				
			}
			else {
				coins = estimate.RoundUpToNearest(250);
			}
		}
	}

	public override bool Start () {
		if (penData == null) return false;
		Core.cardManager.AddCard(new SellAnimalCard(this), true);
		return true;
	}

}
