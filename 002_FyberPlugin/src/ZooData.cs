/*
 * Persists the zoo's pens as a list of PenData, one per animal, sorted by the animal's allIndex,
 * together with a cached totalAnimalCount that each count-changing method here recomputes. Loading
 * goes through InitWithJSON and saving through GetJSON under the "penDatas" key. AddAnimalToZoo
 * and RemoveAnimalFromPen change pen counts and then notify the review, tier, tip and garden
 * managers. The remaining methods query pens, regions and freed-animal counts, and check whether
 * the next region can be bought.
 */
using System;
using System.Collections.Generic;

public class ZooData : ManageableData
{
	public List<PenData> penDatas;

	public int totalAnimalCount;

	public ZooData()
		: base("ZooData")
	{
	}

	public override void InitDefault()
	{
		penDatas = new List<PenData>();
		RecalculateTotalAnimalCount();
	}

	public override void InitWithJSON(Dictionary<string, object> dict)
	{
		penDatas = new List<PenData>();
		if (dict.ContainsKey("penDatas"))
		{
			// Pens whose animalData is null after loading are left out of the list, so they are
			// also absent from the next GetJSON.
			List<object> list = dict["penDatas"] as List<object>;
			for (int i = 0; i < list.Count; i++)
			{
				PenData penData = new PenData();
				penData.InitWithJSON(list[i] as Dictionary<string, object>);
				if (penData.animalData != null)
				{
					penDatas.Add(penData);
				}
			}
		}
		RecalculateTotalAnimalCount();
	}

	public override Dictionary<string, object> GetJSON()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
		dictionary["penDatas"] = list;
		for (int i = 0; i < penDatas.Count; i++)
		{
			list.Add(penDatas[i].GetJSON());
		}
		return dictionary;
	}

	/// <summary>
	/// This is a linear scan that compares references, and it returns null when the animal has no
	/// pen.
	/// </summary>
	public PenData GetPenForAnimal(AnimalData animalData)
	{
		int count = penDatas.Count;
		for (int i = 0; i < count; i++)
		{
			if (penDatas[i].animalData == animalData)
			{
				return penDatas[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Matches on the region of each pen's animal by reference, giving the same result as
	/// GetPensForRegion.
	/// </summary>
	public List<PenData> GetPensInRegion(RegionData regionData)
	{
		List<PenData> list = new List<PenData>();
		int count = penDatas.Count;
		for (int i = 0; i < count; i++)
		{
			if (penDatas[i].animalData.region == regionData)
			{
				list.Add(penDatas[i]);
			}
		}
		return list;
	}

	public PenData GetPenForSlug(string slug)
	{
		int count = penDatas.Count;
		for (int i = 0; i < count; i++)
		{
			if (penDatas[i].slug == slug)
			{
				return penDatas[i];
			}
		}
		return null;
	}

	public List<PenData> GetPensForRegion(RegionData region)
	{
		List<PenData> list = new List<PenData>();
		int count = penDatas.Count;
		for (int i = 0; i < count; i++)
		{
			if (penDatas[i].animalData.region == region)
			{
				list.Add(penDatas[i]);
			}
		}
		return list;
	}

	public int GetZooAnimalCount()
	{
		return totalAnimalCount;
	}

	/// <summary>
	/// Sums GetFreedCount over every animal in the pedia, not only the animals that have pens.
	/// </summary>
	public int GetZooFreedCount()
	{
		int freedCount = 0;
		List<AnimalData> allAnimals = Core.animalPedia.allAnimals;
		for (int i = 0; i < allAnimals.Count; i++)
		{
			freedCount += allAnimals[i].GetFreedCount();
		}
		return freedCount;
	}

	public int GetAnimalCountForRegion(RegionData region)
	{
		int count = region.animalDatas.Count;
		int animalCount = 0;
		for (int i = 0; i < count; i++)
		{
			PenData penForAnimal = Core.zooData.GetPenForAnimal(region.animalDatas[i]);
			if (penForAnimal != null)
			{
				animalCount += penForAnimal.count;
			}
		}
		return animalCount;
	}

	/// <summary>
	/// Reads the stat named "freeAni_" plus the animal's slug and counts only animals that have a
	/// pen, whereas GetZooFreedCount asks each AnimalData instead.
	/// </summary>
	public int GetFreedCountForRegion(RegionData region)
	{
		int count = region.animalDatas.Count;
		int freedCount = 0;
		for (int i = 0; i < count; i++)
		{
			PenData penForAnimal = Core.zooData.GetPenForAnimal(region.animalDatas[i]);
			if (penForAnimal != null)
			{
				int stat = Core.statsData.GetStat("freeAni_" + penForAnimal.animalData.slug);
				freedCount += stat;
			}
		}
		return freedCount;
	}

	/// <summary>
	/// Capacity assumes one full pen per animal in the region, so 8 animals with a cap of 10 would
	/// give 80.
	/// </summary>
	public int GetMaxAnimalCountForRegion(RegionData region)
	{
		int count = region.animalDatas.Count;
		return count * Config.MAX_ANIMALS_PER_PEN;
	}

	public void AddAnimalToZoo(AnimalData animal)
	{
		AddAnimalToZoo(animal, null, null);
	}

	/// <summary>
	/// If the animal has no pen, one is created, the list is re-sorted by allIndex and a build
	/// toast is queued. One animal is then added if the pen is below MAX_ANIMALS_PER_PEN, and
	/// otherwise HandlePenFull runs. The toy unlock check and the leaderboard submit run in either
	/// case.
	/// </summary>
	public void AddAnimalToZoo(AnimalData animal, Action<AnimalData> HandleAnimalAdded, Action<AnimalData> HandlePenFull)
	{
		ZooData zooData = Core.zooData;
		PenData penData = zooData.GetPenForAnimal(animal);
		if (penData == null)
		{
			penData = new PenData();
			penData.InitDefault(animal);
			penDatas.Add(penData);
			penDatas.Sort((PenData a, PenData b) => a.animalData.allIndex - b.animalData.allIndex);
			Core.toastManager.QueueToast(new BuildToast(buildRegion: true, penData));
		}
		if (penData.count < Config.MAX_ANIMALS_PER_PEN)
		{
			penData.count++;
			penData.CalculateLevelVars();
			RecalculateTotalAnimalCount();
			if (HandleAnimalAdded != null)
			{
				HandleAnimalAdded(animal);
			}
			Core.paperboy.UpdateReviewForRegion(penData.animalData.region);
			Core.tierManager.UpdateTiers();
			Core.tipper.RecalculateTipWeights();
			Core.gardener.HandleAnimalChange(animal);
			// The quest manager is told only on the call that reaches the cap exactly, since later
			// calls fail the cap check above.
			if (penData.count == Config.MAX_ANIMALS_PER_PEN)
			{
				Core.questManager.AddPotentialAnimal(penData.animalData);
			}
		}
		else if (HandlePenFull != null)
		{
			HandlePenFull(animal);
		}
		if (totalAnimalCount >= Config.ANIMALS_NEEDED_TO_UNLOCK_TOYS)
		{
			Core.playerData.areToysUnlocked = true;
		}
		LeaderboardManager.SubmitTotalAnimals(totalAnimalCount);
	}

	public void RemoveAnimalFromPen(PenData penData, int numAnimalsToRemove)
	{
		// The new count is clamped to the range 1 to MAX_ANIMALS_PER_PEN, so this never empties a
		// pen: a pen of 5 with 7 removed ends at 1.
		int count = Math.Min(Config.MAX_ANIMALS_PER_PEN, Math.Max(1, penData.count - numAnimalsToRemove));
		penData.count = count;
		RecalculateTotalAnimalCount();
		penData.CalculateLevelVars();
		Core.paperboy.UpdateReviewForRegion(penData.animalData.region);
		Core.tierManager.UpdateTiers();
		Core.tipper.RecalculateTipWeights();
		Core.gardener.HandleAnimalChange(penData.animalData);
	}

	/// <summary>
	/// Disco zoo mode maps to discoing pens, and every other mode maps to Normal.
	/// </summary>
	public static PenMode GetPenModeForZooMode(ZooMode zooMode)
	{
		if (zooMode == ZooMode.Disco)
		{
			return PenMode.Discoing;
		}
		return PenMode.Normal;
	}

	private void RecalculateTotalAnimalCount()
	{
		totalAnimalCount = 0;
		int count = penDatas.Count;
		for (int i = 0; i < count; i++)
		{
			totalAnimalCount += penDatas[i].count;
		}
	}

	public int GetMaxPossibleAnimalsInZoo()
	{
		return Core.animalPedia.allAnimals.Count * Config.MAX_ANIMALS_PER_PEN;
	}

	public int GetNumHoldablePens()
	{
		return Core.questManager.heldAnimals.Keys.Count;
	}

	/// <summary>
	/// The zoo counts as funky only when every standard and space animal has at least the Diamond
	/// trophy's animalCount freed.
	/// </summary>
	public bool CheckIfFunky()
	{
		return CheckAllDiamondsComplete();
	}

	public bool CheckAllStandardDiamondsComplete()
	{
		// Returns false at the first animal short of the Diamond threshold, and true when there
		// are no regions or animals to check.
		int animalCount = TrophyType.Diamond.animalCount;
		List<RegionData> standardRegions = Core.animalPedia.standardRegions;
		int count = standardRegions.Count;
		for (int i = 0; i < count; i++)
		{
			List<AnimalData> animalDatas = standardRegions[i].animalDatas;
			for (int j = 0; j < animalDatas.Count; j++)
			{
				if (animalDatas[j].GetFreedCount() < animalCount)
				{
					return false;
				}
			}
		}
		return true;
	}

	public bool CheckAllSpaceDiamondsComplete()
	{
		int animalCount = TrophyType.Diamond.animalCount;
		List<RegionData> spaceRegions = Core.animalPedia.spaceRegions;
		int count = spaceRegions.Count;
		for (int i = 0; i < count; i++)
		{
			List<AnimalData> animalDatas = spaceRegions[i].animalDatas;
			for (int j = 0; j < animalDatas.Count; j++)
			{
				if (animalDatas[j].GetFreedCount() < animalCount)
				{
					return false;
				}
			}
		}
		return true;
	}

	public bool CheckAllDiamondsComplete()
	{
		// Because of &&, the space check is skipped once a standard animal falls short.
		bool result = CheckAllStandardDiamondsComplete() && CheckAllSpaceDiamondsComplete();
		return result;
	}

	/// <summary>
	/// Returns true as soon as any locked standard region costs no more coins than the player has
	/// and its tier's numAnimals is met by the zoo's total count.
	/// </summary>
	public bool IsNextRegionPurchasable()
	{
		List<RegionData> standardRegions = Core.animalPedia.standardRegions;
		int zooAnimalCount = GetZooAnimalCount();
		for (int i = 0; i < standardRegions.Count; i++)
		{
			RegionData regionData = standardRegions[i];
			if (!regionData.HasBeenUnlocked() && regionData.aircraftCost <= Core.playerData.coins && regionData.tier.numAnimals <= zooAnimalCount)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsNextSpaceRegionPurchasable()
	{
		List<RegionData> spaceRegions = Core.animalPedia.spaceRegions;
		for (int i = 0; i < spaceRegions.Count; i++)
		{
			RegionData regionData = spaceRegions[i];
			// Integer division turns the coin price into space coins and truncates, so a price of
			// 2500 at 1000 coins per space coin needs only 2.
			if (!regionData.HasBeenUnlocked() && regionData.aircraftCost / Config.COINS_PER_SPACECOIN <= Core.playerData.spaceCoins)
			{
				return true;
			}
		}
		return false;
	}
}
