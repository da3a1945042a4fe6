/// <summary>
/// At construction, picks a finished pen holding more than three animals and prices a coin reward
/// from its region's explore cost and the animal's rarity. Only 10 random draws are made, so a
/// suitable pen can be missed; then Start returns false. For a non-space region costing 1200 and a
/// Rare animal, 1200 × 1.5 × 0.5 gives 900 before rounding by 250.
/// </summary>
public class HappyEventIncident : Incident
{
	public PenData penData;

	public int coins;

	public HappyEventIncident ()
	{
		PenData penData = null;
		
		if (Core.zooData.penDatas.Count == 0) return;
		
		int i = 0;
		
		while (penData == null && i++ < 10) {
			PenData randomPenData = RXRandom.GetRandomItem(Core.zooData.penDatas);
			
			if (randomPenData.buildTimer.ticksLeft <= 0 && randomPenData.count > 3) {
				penData = randomPenData;
			}
		}
		
		this.penData = penData;

		if (this.penData != null) {
			AnimalData animalData = this.penData.animalData;
			float exploreCost = animalData.region.GetExploreCost();
			
			if (animalData.region.isSpaceRegion)
				exploreCost *= Config.COINS_PER_SPACECOIN;
			
			float rarityMultiplier = 1f;
			
			if (animalData.rarity == AnimalRarity.Common)
				rarityMultiplier = 1.0f;
			if (animalData.rarity == AnimalRarity.Rare)
				rarityMultiplier = 1.5f;
			if (animalData.rarity == AnimalRarity.Mythical)
				rarityMultiplier = 2.0f;
			
			float total = exploreCost * rarityMultiplier * .5f;
			
			this.coins = RXMath.RoundUpToNearest(total, 250);
		}
	}
	
	public override bool Start() {
		if (this.penData == null) return false;
		
		TakeoutCard card = new HappyEventCard(this);

		Core.cardManager.AddCard(card, true);
		return true;
	}
}
