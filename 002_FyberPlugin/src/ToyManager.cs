/*
 * Registry of toys, kept in order and indexed by character code; Setup fills it and must run
 * before lookups or before ToySet parses counts.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToyManager
{
    public List<ToyData> allToyDatas = new List<ToyData>();
    public Dictionary<char, ToyData> allToyDatasByChar = new Dictionary<char, ToyData>();

    public ToyManager()
    {

    }

    public void Setup()
    {
        ToyData toyData = AddToy("BasketBall", 't', "Basketball", 5, 100000);
        toyData.description = "A basketball.\nYour animals will love it!";

        toyData = AddToy("SoccerBall", 'o', "Soccer Ball", 10, 250000);
        toyData.description = "A soccer ball.\nFootball! Soccer! Fun!";

        toyData = AddToy("BeachBall", 'b', "Beach Ball", 25, 500000);
        toyData.description = "It's beachy! It's bally!\nIt's a beachy bally!";

        toyData = AddToy("DiamondBall", 's', "Diamond Ball", 50, 1000000);
        toyData.description = "A ball made of soft\ndelightful diamonds.\nFancy animals only!";
        toyData.shouldSparkle = true;
    }

    /// <summary>
    /// Unlocks toys once the zoo holds enough animals; it only ever sets the flag and never clears
    /// it.
    /// </summary>
    public void Init()
    {
        if (Core.zooData.totalAnimalCount >= Config.ANIMALS_NEEDED_TO_UNLOCK_TOYS)
            Core.playerData.areToysUnlocked = true;
    }

    private ToyData AddToy(string name, char character, string title, int buxCost, int coinCost)
    {
        ToyData toyData = new ToyData(name, character, title, buxCost, coinCost);
        allToyDatas.Add(toyData);
        // Character codes must be unique, because Dictionary.Add throws on a repeated key.
        allToyDatasByChar.Add(toyData.character, toyData);

        return toyData;
    }

    /// <summary>
    /// Returns null for a character that has no toy.
    /// </summary>
    public ToyData GetToyDataForChar(char ch)
    {
        if (allToyDatasByChar.ContainsKey(ch))
            return allToyDatasByChar[ch];
        else
            return null;
    }

    /// <summary>
    /// Linear search by name; returns null when no toy matches.
    /// </summary>
    public ToyData FindToyDataForName(string name)
    {
        return allToyDatas.Find(toy => toy.name == name);
    }
}
