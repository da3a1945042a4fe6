/*
 * The zoo's size ranks. The rank is the highest tier whose animal count the zoo has reached.
 * Each standard region belongs to one tier, in order (the farm to the first), and its aircraft
 * can be bought from that rank on; the ranks after the last region have no region. Init builds
 * the table once (the regions exist only after AnimalPedia.Setup), links each region to its tier
 * and sets the rank without any card; UpdateTiers recomputes the rank after the animal count
 * changes or a sign-in, unlocks the achievement of every rank reached from the second on, and
 * shows a TierCard when it rises to a rank not celebrated before.
 */
using System.Collections.Generic;
using UnityEngine;

public class TierManager
{
	/// <summary>
	/// The admin building has art up to the last tier with a region; higher tiers reuse it.
	/// </summary>
	private const int MAX_ADMIN_BUILDING_TIER_INDEX = 9;

	public List<Tier> tiers;
	public Tier currentTier;
	public Tier maxTier;
	public Tier maxAdminBuildingTier;

	public TierManager()
	{
	}

	public void Init()
	{
		if (tiers == null)
		{
			tiers = new List<Tier>();
			// Name, article, colour, animals needed, region slug (null: no region), achievement id.
			AddTier("Tiny", "a", 0xB5E655, 0, "Farm", null);
			AddTier("Small", "a", 0x7FE05A, 10, "Outback", LeaderboardManager.achSmallZoo);
			AddTier("Medium", "a", 0x4FD6A0, 30, "Savanna", LeaderboardManager.achMediumZoo);
			AddTier("Big", "a", 0x47C8E8, 60, "Northern", LeaderboardManager.achBigZoo);
			AddTier("Huge", "a", 0x4A9BFF, 100, "Polar", LeaderboardManager.achHugeZoo);
			AddTier("Mega", "a", 0x7A6CFF, 160, "Jungle", LeaderboardManager.achMegaZoo);
			AddTier("Ultra", "an", 0xB25CFF, 250, "Dino", LeaderboardManager.achUltraZoo);
			AddTier("Super", "a", 0xE855D8, 350, "IceAge", LeaderboardManager.achSuperZoo);
			AddTier("Epic", "an", 0xFF5C8A, 475, "City", LeaderboardManager.achEpicZoo);
			AddTier("Uber", "an", 0xFF7A3D, 600, "Mountain", LeaderboardManager.achUberZoo);
			AddTier("Supreme", "a", 0xFFA530, 800, null, LeaderboardManager.achSupremeZoo);

			maxTier = tiers[tiers.Count - 1];
			maxAdminBuildingTier = tiers[MAX_ADMIN_BUILDING_TIER_INDEX];
		}

		for (int i = 0; i < tiers.Count; i++)
		{
			if (tiers[i].region != null)
			{
				tiers[i].region.tier = tiers[i];
			}
		}

		currentTier = GetTierForAnimalCount(Core.zooData.GetZooAnimalCount());
	}

	public void UpdateTiers()
	{
		// Before Init (a sign-in can come early) there is no table to rank against.
		if (tiers == null) return;

		Tier oldTier = currentTier;
		Tier newTier = GetTierForAnimalCount(Core.zooData.GetZooAnimalCount());
		// Every rank reached, each time: a sign-in catches up on the ranks reached while signed out.
		for (int i = 1; i <= newTier.index; i++)
		{
			LeaderboardManager.UnlockAchievement(tiers[i].achievementId);
		}
		if (newTier == oldTier) return;

		currentTier = newTier;

		// TierCard records the rank it celebrated in the "TierUpgrade" tutorial account, so losing
		// animals and growing back does not celebrate the same rank twice.
		if (newTier.index > oldTier.index && newTier.index > Core.playerData.tutorialAccounts.Get("TierUpgrade"))
		{
			Core.cardManager.AddCard(new TierCard(oldTier, newTier), true);
		}
	}

	/// <summary>
	/// The tier after the given one, or the last tier itself.
	/// </summary>
	public Tier GetNextTier(Tier tier)
	{
		return tiers[Mathf.Min(tier.index + 1, tiers.Count - 1)];
	}

	/// <summary>
	/// The tier before the given one, or null for the first.
	/// </summary>
	public Tier GetPreviousTier(Tier tier)
	{
		if (tier.index <= 0) return null;
		return tiers[tier.index - 1];
	}

	private void AddTier(string name, string article, uint hexColor, int numAnimals, string regionSlug, string achievementId)
	{
		RegionData region = regionSlug == null ? null : Core.animalPedia.GetRegionWithSlug(regionSlug);
		tiers.Add(new Tier(tiers.Count, name, article, RXUtils.GetColorFromHex(hexColor), numAnimals, region, achievementId));
	}

	private Tier GetTierForAnimalCount(int animalCount)
	{
		Tier result = tiers[0];
		for (int i = 1; i < tiers.Count; i++)
		{
			if (animalCount >= tiers[i].numAnimals)
			{
				result = tiers[i];
			}
		}
		return result;
	}
}
