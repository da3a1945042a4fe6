using UnityEngine;

public class AnimalData
{
	public string titleArticle = "a";
	public HopperConfig hopperConfig = new HopperConfig();
	public RegionData region;
	public int allIndex;
	public string slug;
	public string title;
	public string titlePlural;
	public string titleShort;
	public bool hasLongTitle;

	// Atlas:
	public FAtlasElement smallElement;
	public FAtlasElement smallSleepElement;
	public FAtlasElement[] animationFrames;
	public FAtlasElement[] smallElementVariations;
	public FAtlasElement[] smallSleepVariations;

	public FAtlasElement bigElement;
	public FAtlasElement bigSleepElement;

	// Hat offsets:
	public Vector2 smallHatPos = new Vector2(0, 0);
	public Vector2 smallHatSleepPos = new Vector2(0, 0);
	public Vector2 bigHatPos = new Vector2(0, 0);
	public Vector2 bigHatSleepPos = new Vector2(0, 0);

	// Balance:
	public double coinsPerMinute;
	public long baseAwakeTicks;
	public long awakeIncrementTicks;
	public long buildTicks;
	public AnimalRarity rarity;

	// Tokens:
	public TokenPattern tokenPattern;
	public RXStockpile<string> sayings;
	public RXStockpile<string> visitorSayings;

	#region SETUP

	public AnimalData()
	{
	}

	public AnimalData SetCoins(double coinsPerMinute)
	{
		this.coinsPerMinute = coinsPerMinute;
		return this;
	}

	public AnimalData SetVisitorStrings(params string[] visitorSayings)
	{
		this.visitorSayings = RXStockpile<string>.CreateEqual(visitorSayings);
		return this;
	}

	public AnimalData SetSayings(params string[] sayings)
	{
		this.sayings = RXStockpile<string>.CreateEqual(sayings);
		return this;
	}

	public AnimalData SetPattern(string patternString)
	{
		this.tokenPattern = new TokenPattern(patternString);
		return this;
	}

	public AnimalData SetBaseAwakeTime(int hours, int minutes, int seconds)
	{
		this.baseAwakeTicks = hours * 60L * 60 * 1000 * 10000 + minutes * 60L * 1000 * 10000 + seconds * 1000L * 10000;
		return this;
	}

	public AnimalData SetAwakeIncrement(int hours, int minutes, int seconds)
	{
		this.awakeIncrementTicks = hours * 60L * 60 * 1000 * 10000 + minutes * 60L * 1000 * 10000 + seconds * 1000L * 10000;
		return this;
	}

	public AnimalData SetBuildTime(int hours, int minutes, int seconds)
	{
		this.buildTicks = hours * 60L * 60 * 1000 * 10000 + minutes * 60L * 1000 * 10000 + seconds * 1000L * 10000;
		return this;
	}

	public void Setup()
	{
	}

	#endregion

	#region ATLAS

	public void SetupAnimation(params string[] frameSuffixes)
	{
		this.animationFrames = new FAtlasElement[frameSuffixes.Length];
		for (int i = 0; i < frameSuffixes.Length; i++)
		{
			this.animationFrames[i] = Futile.atlasManager.GetElementWithName(this.smallElement.name + frameSuffixes[i]);
		}
	}

	public void SetupVariations(params string[] variationSuffixes)
	{
		this.smallElementVariations = new FAtlasElement[variationSuffixes.Length];
		for (int i = 0; i < variationSuffixes.Length; i++)
		{
			this.smallElementVariations[i] = Futile.atlasManager.GetElementWithName(this.smallElement.name + variationSuffixes[i]);
		}
	}

	public void SetupSleepVariations(params string[] variationSuffixes)
	{
		this.smallSleepVariations = new FAtlasElement[variationSuffixes.Length];
		for (int i = 0; i < variationSuffixes.Length; i++)
		{
			this.smallSleepVariations[i] = Futile.atlasManager.GetElementWithName(this.smallElement.name + variationSuffixes[i]);
		}
	}

	#endregion

	#region MYSTERY

	public bool IsMystery()
	{
		return (Core.zooData.GetPenForAnimal(this) == null);
	}

	#endregion

	public string GetAnimalTitle()
	{
		if (this.IsMystery())
		{
			return new string('?', this.title.Length);
		}
		return this.title;
	}

	public string GetAnimalTitlePlural()
	{
		if (this.IsMystery())
		{
			return new string('?', this.titlePlural.Length);
		}
		return this.titlePlural;
	}

	public string GetAnimalTitleShort()
	{
		if (this.IsMystery())
		{
			return new string('?', this.titleShort.Length);
		}
		return this.titleShort;
	}

	#region FREEDOM

	public int GetFreedCount()
	{
		return Core.statsData.GetStat("freeAni_" + this.slug);
	}

	public void Free()
	{
		int oldCount = this.GetFreedCount();
		TrophyType oldTrophyType = TrophyType.GetTrophyTypeForFreedCount(oldCount);

		Core.playerData.IncreaseXP(3);
		Core.statsData.ModifyStat("freeAni_" + this.slug, 1);
		Core.gardener.HandleAnimalChange(this);

		int newCount = this.GetFreedCount();
		TrophyType newTrophyType = TrophyType.GetTrophyTypeForFreedCount(newCount);
		if (Config.FLURRY_ENABLED && oldTrophyType != newTrophyType)
		{
			FlurryPlugin.instance.LogEvent("GardenTrophy", "Trophy", newTrophyType.title + "_" + this.titleShort);
		}
	}

	public int GetFreedomCoins()
	{
		float exploreCost = this.region.GetExploreCost();
		float preRoundedFreedomCoins = exploreCost * this.rarity.freedomMultiplier;
		float nearest;
		if (this.region.isSpaceRegion)
		{
			preRoundedFreedomCoins *= Config.COINS_PER_SPACECOIN;
			nearest = 1000;
		}
		else
		{
			nearest = 100;
		}

		return (int)(Mathf.Ceil(preRoundedFreedomCoins / nearest) * nearest);
	}

	#endregion
}
