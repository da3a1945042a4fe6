/*
 * Tracks which regions have a garden. A region qualifies once any of its pens is full or any of
 * its animals has been freed. The first time that holds, the region is flagged and a
 * GardenTrophyCard is added. SetupGardens rebuilds gardenRegions from Core.animalPedia.regions,
 * and HandleAnimalChange reruns it when the changed animal's region has just qualified.
 */
using System.Collections.Generic;

public class Gardener
{
	public List<RegionData> gardenRegions;

	public Gardener ()
	{
	}

	public void Init() {
		this.SetupGardens();
	}

	public void SetupGardens ()
	{
		this.gardenRegions = new List<RegionData>();
		List<RegionData> regions = Core.animalPedia.regions;
		for (int i = 0; i < regions.Count; i++) {
			RegionData region = regions[i];
			bool has = region.HasGarden();
			region.gardenIndex = -1;

			if (!has && this.UpdateRegionHasGarden(region)) {
				has = true;
				this.HandleAddedGarden(region);
			}

			if (has) {
				this.gardenRegions.Add(region);
			}
		}
	}

	bool UpdateRegionHasGarden (RegionData region)
	{
		List<PenData> penDatas = Core.zooData.GetPensForRegion(region);
		
		for (int k = 0; k < penDatas.Count; k++) {
			PenData penData = penDatas[k];
			
			// Full means exactly Config.MAX_ANIMALS_PER_PEN animals. One such pen, or one freed
			// animal, is enough for the whole region.
			if (penData.count == Config.MAX_ANIMALS_PER_PEN || penData.animalData.GetFreedCount() > 0) {
				region.SetHasGarden(true);
				return true;
			}
		}
		return false;
	}

	bool CheckRegion (RegionData region)
	{
		bool has = region.HasGarden();
		if (!has && this.UpdateRegionHasGarden(region)) {
			return true;
		}

		return false;
	}

	public void HandleAnimalChange (AnimalData animal)
	{
		if (CheckRegion(animal.region)) {
			this.HandleAddedGarden(animal.region);
			SetupGardens();
		}
	}
	
	void HandleAddedGarden (RegionData region)
	{
		Core.cardManager.AddCard(new GardenTrophyCard(region), false);
	}
}
