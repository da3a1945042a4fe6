/*
 * Tracks which animals outside space regions quests may ask for, how many of each the player
 * holds, and the open quests, and saves them through the ManageableData hooks. On setup,
 * heldAnimals gets an entry for each animal whose pen is full or that has freed animals, and
 * questing turns on once enough animals qualify. While questing is on, Update tries to add a
 * random quest at random intervals until QUEST_COUNT is reached. Completing a quest spends the
 * held animals it names, pays its space coins and refreshes the quest list if it is open.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class QuestManager : ManageableData
{
    public int coins;
    /// <summary>
    /// Keys are the animals quests may ask for; each value counts how many of that animal are held,
    /// from 0 to MAX_HELD_ANIMALS.
    /// </summary>
    public Dictionary<AnimalData, int> heldAnimals;
    public List<QuestOwner> questOwners;
    public Dictionary<string, QuestOwner> questOwnersBySlug;
    public List<Quest> quests;
    public bool canQuest;
    /// <summary>
    /// Seconds until the next quest attempt; it starts at 5 to 10 and resets to 5 to 60 after each
    /// attempt.
    /// </summary>
    public float timeUntilAddQuest;

    public QuestManager() : base("QuestManager")
    {
        timeUntilAddQuest = RXRandom.Range(5f, 10f);
		SetupQuestOwners();
    }

	private void SetupQuestOwners()
	{
		questOwners = new List<QuestOwner>();
		questOwnersBySlug = new Dictionary<string, QuestOwner>();

		string[] slugs = {"Moon", "Mercury", "Venus", "Mars", "Jupiter", "Saturn", "Uranus", "Neptune"};
		string[] titles = {"Moon Animal Society", "Mercury Conservation Society", "Venus Zoological Reserve", "Mars Zoological Foundation", "Jupiter Earth-creature Zoo", "Saturn Wildlife Reserve", "Uranus Creature Conservancy", "Neptune Natural Reserve"};

		for (int i = 0; i < 8; i++)
		{
			QuestOwner owner = new QuestOwner();
			owner.slug = slugs[i];
			owner.title = titles[i];
			questOwners.Add(owner);
			questOwnersBySlug.Add(owner.slug, owner);
		}
	}

    /// <summary>
    /// Adds one held animal; returns false and changes nothing when the animal has no entry or its
    /// count is already at MAX_HELD_ANIMALS.
    /// </summary>
    public bool HoldAnimal(AnimalData animal)
    {
        if (!heldAnimals.ContainsKey(animal))
            return false;

        if (heldAnimals[animal] >= Config.MAX_HELD_ANIMALS)
            return false;

        heldAnimals[animal] = heldAnimals[animal] + 1;

        return true;
    }

    /// <summary>
    /// Adds a newly qualifying animal with count 0, skipping space regions and animals already
    /// listed. The first time the threshold is reached, questing turns on and the next quest
    /// attempt is set for about a second later.
    /// </summary>
    public void AddPotentialAnimal(AnimalData animalData)
    {
        if (animalData.region.isSpaceRegion)
            return;

        if (!heldAnimals.ContainsKey(animalData))
            heldAnimals.Add(animalData, 0);

        if (!canQuest && heldAnimals.Keys.Count >= Config.MAXED_PENS_NEEDED_TO_ENABLE_QUESTING)
        {
            canQuest = true;
            timeUntilAddQuest = 1;
        }
    }

    /// <summary>
    /// Expands the counts into repeated entries: {A: 2, B: 1} gives [A, A, B], and an animal with
    /// count 0 is left out.
    /// </summary>
    public List<AnimalData> GetHeldAnimalDataList()
    {
        List<AnimalData> animals = new List<AnimalData>();

        foreach (KeyValuePair<AnimalData, int> entry in heldAnimals)
        {
            for (int i = 0; i < entry.Value; i++)
                animals.Add(entry.Key);
        }

        return animals;
    }

    public int GetHeldAnimalCount()
    {
        int result = 0;

        foreach (KeyValuePair<AnimalData, int> entry in heldAnimals)
            result += entry.Value;

        return result;
    }

    public bool CheckAnimalQuestable(AnimalData animal)
    {
        return heldAnimals.ContainsKey(animal);
    }

	/// <summary>
	/// Unknown slugs fall back to the first owner, Moon.
	/// </summary>
	public QuestOwner GetOwnerWithSlug(string slug)
	{
		QuestOwner owner;
		questOwnersBySlug.TryGetValue(slug, out owner);
		if (owner == null)
			return questOwners[0];
		return owner;
	}

    /// <summary>
    /// A quest is attempted only when the timer runs out, and the timer restarts every time,
    /// including when the attempt is skipped.
    /// </summary>
    public void Update()
    {
        timeUntilAddQuest -= Time.deltaTime;

        if (timeUntilAddQuest <= 0)
        {
            timeUntilAddQuest = RXRandom.Range(5f, 60f);

            if (canQuest && quests.Count < Config.QUEST_COUNT)
            {
                AddQuest();
                Refresh();
            }
        }
    }

    /// <summary>
    /// AddQuest adds nothing when it ends with no animals, so the loop is capped at 100 attempts
    /// rather than waiting for the count to grow.
    /// </summary>
    public void MaxQuestsInstantly()
    {
		int iterations = 0;
		while (quests.Count < Config.QUEST_COUNT && iterations++ < 100)
		{
			AddQuest();
		}

		Refresh();
    }

    /// <summary>
    /// Builds one quest: a target coin value comes from a random fraction of the first space
    /// region's explore cost, animals from one region are added until that value is used up or a
    /// limit is reached, and any value left over lowers the price.
    /// </summary>
    private void AddQuest()
    {
        List<AnimalData> candidates = new List<AnimalData>(heldAnimals.Keys);

        Quest quest = new Quest();

        float basePrice = Core.animalPedia.spaceRegions[0].GetExploreCost();
		
        // The price is 0.25 to 1.5 times the base cost and at least 1; value is that price in
        // coins, which the chosen animals must cover.
        int price = Math.Max(1, Mathf.RoundToInt(basePrice * RXRandom.Range(0.25f, 1.5f)));
        int value = price * Config.COINS_PER_SPACECOIN;

        // Each added animal spends its rescue frequency from this allowance, and adding goes on
        // while it is not negative, so the last animal can take it below zero. With frequency 4,
        // animals are added at 15, 11, 7 and 3, which reaches -1, and the next one stops the
        // quest.
        float frequencyAllowance = 15f;
        // Counts every pass, including those skipped by continue, so the loop ends after 100
        // passes even when few candidates match the region.
        int failsafe = 0;

        bool stop = false;
        RegionData requiredRegion = null;

        int animalsAdded = 0;

        while (!stop && value > 0 && failsafe++ < 100)
        {
            AnimalData animalData;

            // Once the type limit is reached, picks come only from animals already in the quest,
            // so only more of the same types can be added.
            if (animalsAdded >= Config.MAX_ANIMAL_TYPES_PER_QUEST)
            {
                animalData = RXRandom.GetRandomItem(quest.neededAnimals);
            }
            else
            {
                animalData = RXRandom.GetRandomItem(candidates);
            }

            // The first pick fixes the region; later picks from another region are skipped.
            if (requiredRegion == null)
            {
                requiredRegion = animalData.region;
            }
            else
            {
                if (animalData.region.isSpaceRegion)
                    continue;

                if (animalData.region != requiredRegion)
                    continue;
            }

            // Example: rescueCost 7500 and frequency 2 give estimatedCoins 15000; with value
            // 100000, animalsForValue is ceil(6.67) = 7, and count is ceil(7 × 0.1 to 0.25), so 1
            // or 2.
            float frequency = animalData.rarity.numRescuesToGetOne;
            int rescueCost = Math.Max(7500, animalData.region.GetExploreCost());
            int estimatedCoins = (int)(rescueCost * frequency);
            float animalsForValue = Mathf.Ceil((float)value / (float)estimatedCoins);
            int count = Math.Max(1, Mathf.CeilToInt(animalsForValue * RXRandom.Range(0.1f, 0.25f)));

            if (!quest.neededAnimals.Contains(animalData))
                animalsAdded++;

            for (int i = 0; i < count; i++)
            {
                if (frequencyAllowance >= 0)
                {
                    frequencyAllowance -= frequency;

                    quest.neededAnimals.Add(animalData);

                    value -= estimatedCoins;

                    // A quest holds at most MAX_HELD_ANIMALS animals in total.
                    if (quest.neededAnimals.Count >= Config.MAX_HELD_ANIMALS)
                    {
                        stop = true;
                        break;
                    }
                }
                else
                {
                    stop = true;
                    break;
                }
            }
        }

        // Leftover value lowers the price by whole space coins because integer division drops the
        // remainder; when value ends at zero or below, the price stays as it is.
        if (value > 0)
        {
            price -= (value / Config.COINS_PER_SPACECOIN);
        }
        price = Math.Max(1, price);

        // Rounds larger prices up: 123 becomes 130, 53 becomes 55, and prices of 50 or less stay
        // as they are.
        if (price > 100)
        {
            price = Mathf.CeilToInt(price / 10f) * 10;
        }
        else if (price > 50)
        {
            price = Mathf.CeilToInt(price / 5f) * 5;
        }

        quest.rewardSpaceCoins = price;

        // Find suitable random quest giver
        int checks = 0;

        // Tries up to 100 random owners to find one without an open quest; if every try clashes,
        // the last pick is kept.
        while (checks++ < 100)
        {
            quest.owner = RXRandom.GetRandom(questOwners);

            bool conflict = false;

            for (int i = 0; i < quests.Count; i++)
            {
                if (quest.owner == quests[i].owner)
                {
                    conflict = true;
                    break;
                }
            }

            if (!conflict)
                break;
        }

        if (quest.neededAnimals.Count > 0)
            quests.Add(quest);
    }

    /// <summary>
    /// Each entry in neededAnimals, repeats included, takes one from the held count, so every
    /// needed animal must be a key in heldAnimals.
    /// </summary>
    public void CompleteQuest(Quest quest)
    {
        quests.Remove(quest);

        List<AnimalData> animals = quest.neededAnimals;
        for (int i = 0; i < animals.Count; i++)
        {
            heldAnimals[animals[i]]--;
        }

        Core.accountant.ModifySpaceCoins(quest.rewardSpaceCoins, "Quest");

        FXPlayer.QuestComplete();

        if (ZooSection.instance != null)
        {
            HoldingPenLot holdingPenLot = ZooSection.instance.GetHoldingPenLot();

            if (holdingPenLot != null)
                holdingPenLot.Refresh();
        }

        Refresh();
    }

    /// <summary>
    /// Refreshes the list and plays the sound only when the quest list panel is the current panel.
    /// </summary>
    public void Refresh()
    {
        if (Core.panelManager.currentPanel is QuestListPanel)
        {
            (Core.panelManager.currentPanel as QuestListPanel).Refresh();

            FXPlayer.RefreshQuests();
        }
    }

    public override void InitDefault()
    {
        heldAnimals = new Dictionary<AnimalData, int>();

        canQuest = false;

        int count = 0;

        List<PenData> penDatas = Core.zooData.penDatas;
        for (int i = 0; i < penDatas.Count; i++)
        {
            PenData penData = penDatas[i];

            if (penData.animalData.region.isSpaceRegion)
                continue;

            if (penData.count == Config.MAX_ANIMALS_PER_PEN || penData.animalData.GetFreedCount() > 0)
            {
                heldAnimals.Add(penData.animalData, 0);

                count++;
            }
        }

        quests = new List<Quest>();

        // Has some sort of collection or has freed animals
        if (count >= Config.MAXED_PENS_NEEDED_TO_ENABLE_QUESTING)
        {
            canQuest = true;
        }
    }

    /// <summary>
    /// Saved counts take priority, and qualifying pens with no saved count get 0. Animals from
    /// space regions are left out even if a count was saved for them.
    /// </summary>
    public override void InitWithJSON(Dictionary<string, object> dict)
    {
        heldAnimals = new Dictionary<AnimalData, int>();

        int count = 0;

        AccountData accountData = new AccountData("heldAnimals");
        accountData.InitWithJSON(dict);

        Dictionary<string, int> accountDataDict = accountData.dict;

        List<PenData> penDatas = Core.zooData.penDatas;
        for (int i = 0; i < penDatas.Count; i++)
        {
            PenData penData = penDatas[i];
            AnimalData animalData = penData.animalData;

            if (animalData.region.isSpaceRegion)
                continue;

            // There's some accounting going on
            if (accountDataDict.ContainsKey(animalData.slug))
            {
                heldAnimals.Add(animalData, accountDataDict[animalData.slug]);
                count++;
            }
            // No accounting, but penned
            else if (penData.count == Config.MAX_ANIMALS_PER_PEN || penData.animalData.GetFreedCount() > 0)
            {
                heldAnimals.Add(animalData, 0);
                count++;
            }
        }

        quests = new List<Quest>();

        List<object> questsList = dict["quests"] as List<object>;

        foreach (object obj in questsList)
        {
            Quest quest = new Quest();

            if (quest.InitWithJson(obj as Dictionary<string, object>))
            {
                quests.Add(quest);
            }
        }

        // Has some sort of collection or has freed animals
        if (count >= Config.MAXED_PENS_NEEDED_TO_ENABLE_QUESTING)
        {
            canQuest = true;
        }
        else
        {
            // Below the threshold the saved flag still decides, so questing stays on once it has
            // been enabled.
            canQuest = dict.GetInt("canQuest", 0) == 1;
        }
    }

    public override Dictionary<string, object> GetJSON()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();

        // The shared builder is reset before use and read out with ToString before the quest loop
        // runs, because each quest's GetJson resets and reuses it.
        StringBuilder sb = RXUtils.sb;
        sb.Length = 0;

        int i = 0;

        foreach (KeyValuePair<AnimalData, int> entry in heldAnimals)
        {
            if (i++ != 0)
                sb.Append(',');

            // Written as slug:count pairs joined by commas, e.g. A:2,B:0.
            sb.Append(entry.Key.slug);
            sb.Append(':');
            sb.Append(entry.Value);
        }

        dict.Add("heldAnimals", sb.ToString());

        List<Dictionary<string, object>> questDicts = new List<Dictionary<string, object>>();

        for (int j = 0; j < quests.Count; j++)
        {
            questDicts.Add(quests[j].GetJson());
        }

        dict.Add("quests", questDicts);
        dict.Add("canQuest", canQuest ? "1" : "0");

        return dict;
    }
}

/// <summary>
/// One open quest: its reward, its owner, and the animals to hand in, with one entry per animal, so
/// a repeated entry means more of that type.
/// </summary>
public class Quest
{
    public int rewardSpaceCoins;
    public QuestOwner owner;
    public List<AnimalData> neededAnimals = new List<AnimalData>();

    public Quest()
    {

    }

    /// <summary>
    /// Returns false when no animal slug resolves, and the caller then drops the quest; unknown
    /// slugs are skipped, and the owner falls back through GetOwnerWithSlug.
    /// </summary>
    public bool InitWithJson(Dictionary<string, object> dict)
    {
        rewardSpaceCoins = dict.GetInt("reward", 0);
        owner = Core.questManager.GetOwnerWithSlug(dict.GetString("owner", string.Empty));

        string animalsString = dict.GetString("animals", string.Empty);

        if (animalsString == string.Empty)
            return false;

        string[] slugs = animalsString.Split(',');
        for (int i = 0; i < slugs.Length; i++)
        {
            AnimalData animalData = Core.animalPedia.GetAnimalWithSlug(slugs[i]);

            if (animalData != null)
                neededAnimals.Add(animalData);
        }

        return neededAnimals.Count > 0;
    }

    /// <summary>
    /// Stores the reward as a string and repeats a slug once per needed copy, e.g. animals A,A,B,
    /// the form InitWithJson splits.
    /// </summary>
    public Dictionary<string, object> GetJson()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("reward", rewardSpaceCoins.ToString());
        dict.Add("owner", owner.slug);

        StringBuilder sb = RXUtils.sb;
        sb.Length = 0;

        for (int i = 0; i < neededAnimals.Count; i++)
        {
            if (i != 0)
                sb.Append(',');

            sb.Append(neededAnimals[i].slug);
        }

        dict.Add("animals", sb.ToString());

        return dict;
    }
}

public class QuestOwner
{
	public string slug;
	public string title;

	public QuestOwner()
	{
		
	}
}
