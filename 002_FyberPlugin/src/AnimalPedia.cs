using System;
using System.Collections.Generic;

/**
 * The Pedia holds zoo data:
 * 
 * - list of regions
 * - list of animals per region
 */
public class AnimalPedia
{
	public List<RegionData> regions = new List<RegionData>();
	public List<RegionData> standardRegions = new List<RegionData>();
	public List<RegionData> spaceRegions = new List<RegionData>();
	public List<AnimalData> allAnimals = new List<AnimalData>();

	public AnimalPedia()
	{
	}

	public void Setup()
	{
		AnimalRegions.CreateFarm();
		AnimalRegions.CreateOutback();
		AnimalRegions.CreateSavanna();
		AnimalRegions.CreateNorthern();
		AnimalRegions.CreatePolar();
		AnimalRegions.CreateJungle();
		AnimalRegions.CreateDinos();
		AnimalRegions.CreateIceAge();
		AnimalRegions.CreateCity();
		AnimalRegions.CreateMountain();
		AnimalRegions.CreateMoon();
		AnimalRegions.CreateMars();

		int specialWordBlockIndex = 0;
		this.regions[specialWordBlockIndex++].specialWord = "YOU";
		this.regions[specialWordBlockIndex++].specialWord = "WILL";
		this.regions[specialWordBlockIndex++].specialWord = "GET";
		this.regions[specialWordBlockIndex++].specialWord = "FUNKY";

		this.regions[specialWordBlockIndex++].specialWord = "WITH";
		this.regions[specialWordBlockIndex++].specialWord = "BUS";
		this.regions[specialWordBlockIndex++].specialWord = "TAP";
		this.regions[specialWordBlockIndex++].specialWord = DZUtils.GetNameForInt(3).ToUpper();

		this.regions[specialWordBlockIndex++].specialWord = string.Empty;
		this.regions[specialWordBlockIndex++].specialWord = string.Empty;

		int regionsCount = this.regions.Count;
		for (int i = 0; i < regionsCount; i++)
		{
			if (this.regions[i].isSpaceRegion)
			{
				this.spaceRegions.Add(this.regions[i]);
			}
			else
			{
				this.standardRegions.Add(this.regions[i]);
			}
		}

		int animalCount = this.allAnimals.Count;
		for (int i = 0; i < animalCount; i++)
		{
			AnimalData ad = this.allAnimals[i];
			ad.Setup();
		}

		if (Config.SHOULD_LOG_ANIMAL_NAMES_TO_FILE)
		{
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < this.allAnimals.Count; i++)
			{
				var animal = this.allAnimals[i];
				if (i != 0)
				{
					sb.Append(",");
				}
				sb.Append(animal.slug);
			}
			string path = DZUtils.WriteTempFile("AnimalNames.txt", sb.ToString());
			DZDebug.Log("animal names written to " + path);
		}
	}

	public RegionData GetRegionWithSlug(string slug)
	{
		int regionCount = this.regions.Count;
		for (int i = 0; i < regionCount; i++)
		{
			if (this.regions[i].slug == slug)
			{
				return this.regions[i];
			}
		}
		return null;
	}

	public AnimalData GetAnimalWithSlug(string slug)
	{
		int animalCount = this.allAnimals.Count;
		for (int i = 0; i < animalCount; i++)
		{
			if (this.allAnimals[i].slug == slug)
			{
				return this.allAnimals[i];
			}
		}
		return null;
	}
}
