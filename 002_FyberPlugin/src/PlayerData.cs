/*
 * The player's own saved state: money, xp, the chosen regions, the disco and incident timers, the
 * tick clock the accountant advances, the tutorial/trophy/unlock accounts, owned hats, toys and
 * decor, the party lighting and the bus game's records. Numbers and flags are written as strings
 * and regions and lighting by slug, as PenData does; hats, toys and decor use their sets' own
 * string form. The defaults are a new zoo's.
 */
using System;
using System.Collections.Generic;

public class PlayerData : ManageableData
{
	public int coins;
	public int bux;
	public int spaceCoins;
	public int xp;

	public RegionData currentRegion;
	public RegionData currentSpaceRegion;

	public TickTimer discoTimer = new TickTimer("disco");
	public TickTimer incidentTimer = new TickTimer("incident");

	/// <summary>
	/// The last time the accountant advanced, in DateTime ticks (UTC).
	/// </summary>
	public long ticks;
	public long totalInGameTicks;
	public long totalRealWorldTicks;

	public AccountData trophyAccounts = new AccountData("trophyAccounts");
	public AccountData tutorialAccounts = new AccountData("tutorialAccounts");
	public AccountData unlockedRegionAccounts = new AccountData("unlockedRegionAccounts");

	public HatSet hatSet;
	public ToySet toySet;
	public DecorSet decorSet;

	public PartyLightingType partyLighting;

	public int bestCarsPassed;
	public int bestFunkyCarsPassed;
	public bool hasBeenFunky;
	public bool hasReceivedSantaHats;
	public bool areToysUnlocked;

	public PlayerData() : base("PlayerData")
	{
	}

	public void IncreaseXP(int amount)
	{
		xp += amount;
	}

	public override void InitDefault()
	{
		// A new zoo starts with nothing: the tutorials hand out the first money. The balloon
		// tutorial gives 2,500 coins to buy the first aircraft (500) and the first rescues, the
		// five-animal tutorial gives the first 10 DISCOBUX ("here are some DISCOBUX!"), and the
		// disco tutorial gives 1 bux to a player who has none.
		coins = 0;
		bux = 0;
		spaceCoins = 0;
		xp = 0;

		// No aircraft is owned yet, so there is no region to rescue in (the helipad's rescue
		// button stays off until currentRegion is set).
		currentRegion = null;
		currentSpaceRegion = null;

		discoTimer.ticksLeft = 0;
		// The first incident waits a full interval, as IncidentManager.ResetTimer sets it.
		incidentTimer.ticksLeft = (long)(RXRandom.Range(4f, 11f) * (float)TimeSpan.TicksPerMinute);

		// Now, so the accountant's first advance covers no time.
		ticks = DateTime.UtcNow.Ticks;
		totalInGameTicks = 0;
		totalRealWorldTicks = 0;

		trophyAccounts.InitDefault();
		tutorialAccounts.InitDefault();
		unlockedRegionAccounts.InitDefault();

		hatSet = new HatSet();
		toySet = new ToySet();
		decorSet = new DecorSet();

		partyLighting = PartyLightingType.Rainbow;

		bestCarsPassed = 0;
		bestFunkyCarsPassed = 0;
		hasBeenFunky = false;
		hasReceivedSantaHats = false;
		areToysUnlocked = false;
	}

	public override void InitWithJSON(Dictionary<string, object> dict)
	{
		coins = dict.GetInt("coins", 0);
		bux = dict.GetInt("bux", 0);
		spaceCoins = dict.GetInt("spaceCoins", 0);
		xp = dict.GetInt("xp", 0);

		// An unknown or empty slug gives null, as for a new zoo.
		currentRegion = Core.animalPedia.GetRegionWithSlug(dict.GetString("currentRegion", string.Empty));
		currentSpaceRegion = Core.animalPedia.GetRegionWithSlug(dict.GetString("currentSpaceRegion", string.Empty));

		discoTimer.ticksLeft = dict.GetLong("discoTicksLeft", 0);
		incidentTimer.ticksLeft = dict.GetLong("incidentTicksLeft", 0);

		ticks = dict.GetLong("ticks", DateTime.UtcNow.Ticks);
		totalInGameTicks = dict.GetLong("totalInGameTicks", 0);
		totalRealWorldTicks = dict.GetLong("totalRealWorldTicks", 0);

		trophyAccounts.InitWithJSON(dict);
		tutorialAccounts.InitWithJSON(dict);
		unlockedRegionAccounts.InitWithJSON(dict);

		hatSet = new HatSet();
		hatSet.ParseString(dict.GetString("hats", string.Empty));
		toySet = new ToySet();
		toySet.ParseString(dict.GetString("toys", string.Empty));
		decorSet = new DecorSet();
		decorSet.ParseString(dict.GetString("decor", string.Empty));

		partyLighting = PartyLightingType.GetLightingTypeWithSlug(dict.GetString("partyLighting", PartyLightingType.Rainbow.slug));

		bestCarsPassed = dict.GetInt("bestCarsPassed", 0);
		bestFunkyCarsPassed = dict.GetInt("bestFunkyCarsPassed", 0);
		hasBeenFunky = dict.GetInt("hasBeenFunky", 0) == 1;
		hasReceivedSantaHats = dict.GetInt("hasReceivedSantaHats", 0) == 1;
		areToysUnlocked = dict.GetInt("areToysUnlocked", 0) == 1;
	}

	public override Dictionary<string, object> GetJSON()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["coins"] = coins.ToString();
		dict["bux"] = bux.ToString();
		dict["spaceCoins"] = spaceCoins.ToString();
		dict["xp"] = xp.ToString();

		dict["currentRegion"] = currentRegion == null ? string.Empty : currentRegion.slug;
		dict["currentSpaceRegion"] = currentSpaceRegion == null ? string.Empty : currentSpaceRegion.slug;

		dict["discoTicksLeft"] = discoTimer.ticksLeft.ToString();
		dict["incidentTicksLeft"] = incidentTimer.ticksLeft.ToString();

		dict["ticks"] = ticks.ToString();
		dict["totalInGameTicks"] = totalInGameTicks.ToString();
		dict["totalRealWorldTicks"] = totalRealWorldTicks.ToString();

		trophyAccounts.WriteJSON(dict);
		tutorialAccounts.WriteJSON(dict);
		unlockedRegionAccounts.WriteJSON(dict);

		dict["hats"] = hatSet.GetString();
		dict["toys"] = toySet.GetString();
		dict["decor"] = decorSet.GetString();

		dict["partyLighting"] = partyLighting.slug;

		dict["bestCarsPassed"] = bestCarsPassed.ToString();
		dict["bestFunkyCarsPassed"] = bestFunkyCarsPassed.ToString();
		dict["hasBeenFunky"] = hasBeenFunky ? "1" : "0";
		dict["hasReceivedSantaHats"] = hasReceivedSantaHats ? "1" : "0";
		dict["areToysUnlocked"] = areToysUnlocked ? "1" : "0";
		return dict;
	}
}
