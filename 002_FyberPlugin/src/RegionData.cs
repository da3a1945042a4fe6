/*
 * Describes one explorable region: its costs, theme, aircraft, newspaper text and the animals
 * found there. AddAnimal registers each animal in three places at once: the region's list, its
 * stockpile and Core.animalPedia.allAnimals. Explore pricing reads a per-region trip counter from
 * Core.statsData. PurchaseRescueTrip charges the price and bumps the counter, and
 * HandleNoAnimalsOrBuxFound takes the bump back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RegionData
{
	public string slug;
	public string title;
	public int index;
	public bool isSpaceRegion;
	public MusicSong song;
	public int aircraftCost;
	public int aircraftBuxCost;
	public int baseExploreCost;
	public int maxExploreCost;
	public int exploreCostIncrement;
	public RegionTheme theme;
	public RXStockpile<AnimalData> stockpile;
	public AircraftData aircraft;
	public string newspaperTitle;
	public string newspaperPath;
	public string newspaperAuthor;
	public string newspaperAuthPronoun;
	public Tier tier;
	public List<AnimalData> animalDatas = new List<AnimalData>();
	public int gardenIndex = -1;
	public string specialWord = String.Empty;
	
	public RegionData(string slug, string title)
	{
		this.slug = slug;
		this.title = title;
		// RegionTheme's constructor only stores this reference, so the fields still unset here are
		// not read at this point.
		this.theme = new RegionTheme(this);
		this.stockpile = new RXStockpile<AnimalData>();
	}
	
	public AnimalData AddAnimal(string animalSlug, string title, AnimalRarity rarity)
	{
		AnimalData animalData = new AnimalData();
		animalData.region = this;
		animalData.slug = animalSlug;
		animalData.title = title;
		animalData.titlePlural = title + "s";
		animalData.titleShort = title;
		animalData.rarity = rarity;
		// Sprite names follow Region/<region slug>/<folder>/<animal slug>, with four folders for
		// small, small sleeping, big and big sleeping art.
		animalData.smallElement = Futile.atlasManager.GetElementWithName("Region/" + slug + "/animals/" + animalSlug);
		animalData.smallSleepElement = Futile.atlasManager.GetElementWithName("Region/" + slug + "/animals_sleep/" + animalSlug);
		animalData.bigElement = Futile.atlasManager.GetElementWithName("Region/" + slug + "/animals_big/" + animalSlug);
		animalData.bigSleepElement = Futile.atlasManager.GetElementWithName("Region/" + slug + "/animals_big_sleep/" + animalSlug);
		animalData.SetVisitorStrings(new string[] { title.ToUpper(), title.ToUpper() + "!" });
		stockpile.AddItem(animalData, rarity.weight);
		animalDatas.Add(animalData);
		// Read before the Add below, so allIndex equals this animal's position in allAnimals;
		// swapping the two lines would be off by one.
		animalData.allIndex = Core.animalPedia.allAnimals.Count;
		Core.animalPedia.allAnimals.Add(animalData);
		return animalData;
	}
	
	public AnimalData GetAnimal(string slug)
	{
		for (int i = 0; i < animalDatas.Count; i++)
		{
			AnimalData animalData = animalDatas[i];
			if (animalData.slug == slug)
			{
				return animalData;
			}
		}
		return null;
	}
	
	public void PurchaseRescueTrip()
	{
		if (isSpaceRegion)
		{
			// The price is read before the counter is bumped below, so this trip costs the current
			// price and the next trip costs one increment more, up to the cap.
			Core.accountant.ModifySpaceCoins(-GetExploreCost(), "exCost_" + slug);
		} else
		{
			Core.accountant.ModifyCoins(-GetExploreCost(), "exCost_" + slug);
		}
		Core.statsData.ModifyStat("exCount_" + slug, 1);
	}
	
	// Clamps to maxExploreCost
	public int GetExploreCost()
	{
		int exCount = Math.Max(0, Core.statsData.GetStat("exCount_" + slug)); // Don't allow negatives
		// Example: base 100, increment 50, max 300 and 3 past trips give min(300, 250) = 250; for
		// a space region, 250 / 1000 truncates to 0 and Max lifts it to 1.
		int cost = Math.Min(maxExploreCost, baseExploreCost + (exCount * exploreCostIncrement));
		if (isSpaceRegion)
		{
			return Math.Max(1, cost / Config.COINS_PER_SPACECOIN);
		}
		return cost;
	}
	
	public void HandleNoAnimalsOrBuxFound()
	{
		// Only lowers the trip counter, so the next price drops back; the amount already charged
		// is not changed here.
		Core.statsData.ModifyStat("exCount_" + slug, -1);
	}
	
	public List<AnimalData> GetAnimalsWithRarity(AnimalRarity rarity)
	{
		List<AnimalData> animalsOfRarity = new List<AnimalData>();
		for (int i = 0; i < animalDatas.Count; i++)
		{
			AnimalData animalData = animalDatas[i];
			// Casting to object compares references, so only the very same rarity instance
			// matches, whatever == the rarity type defines.
			if ((object)animalData.rarity == (object)rarity)
			{
				animalsOfRarity.Add(animalData);
			}
		}
		return animalsOfRarity;
	}
	
	public bool HasGarden()
	{
		return Core.playerData.trophyAccounts.Get("hasGarden_" + slug) > 0;
	}
	
	public void SetHasGarden(bool hasGarden)
	{
		Core.playerData.trophyAccounts.Set("hasGarden_" + slug, hasGarden ? 1 : 0);
	}
	
	public bool HasBeenUnlocked()
	{
		return Core.playerData.unlockedRegionAccounts.Get(slug) > 0;
	}
	
	public bool CheckIsPurchasable()
	{
		if (this.HasBeenUnlocked()) {
			return false;
		}
		if (isSpaceRegion) {
			// Space regions need only enough space coins, aircraftCost divided by
			// COINS_PER_SPACECOIN with truncation; the tier animal count is checked only for other
			// regions.
			if (Core.playerData.spaceCoins >= aircraftCost / Config.COINS_PER_SPACECOIN) {
				return true;
			}
		} else {
			int highestTierAnimals = Core.zooData.GetZooAnimalCount();
			if (Core.playerData.coins >= aircraftCost && highestTierAnimals >= tier.numAnimals) {
				return true;
			}
		}
		return false;
	}
}
