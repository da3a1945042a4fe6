/*
 * Setup builds the hat catalogue. Each AddHat puts a hat in the full list and in the character
 * lookup that HatSet strings rely on, and also in the buyable list when its cost is positive.
 * Setup then copies each generated HatPosition into the animal that Core.animalPedia returns for
 * its slug.
 */
using System.Collections.Generic;
using UnityEngine;

public class Hatter
{
	public HatData spaceHelmet;

	public List<HatData> allHatDatas = new List<HatData>();

	public List<HatData> buyableHatDatas = new List<HatData>();

	public Dictionary<char, HatData> allHatDatasByChar = new Dictionary<char, HatData>();

	public void Setup()
	{
		AddHat("BaseballHat", 'b', "Baseball Cap", 5000);
		AddHat("BavarianHat", 'a', "Tyrolean Hat", 10000);
		AddHat("BowlerHat", 'o', "Bowler Hat", 25000);
		AddHat("SantaHat", 'S', "Santa Hat", 2, costIsBux: true);
		AddHat("Hardhat", 'h', "Hard Hat", 2, costIsBux: true);
		AddHat("Visor", 'v', "Visor", 2, costIsBux: true);
		AddHat("Beret", 'r', "Beret", 3, costIsBux: true);
		AddHat("SunHat", 'u', "Sun Hat", 3, costIsBux: true);
		AddHat("Fez", 'p', "Fez", 4, costIsBux: true);
		AddHat("TenGallonHat", 'g', "Ten Gallon Hat", 4, costIsBux: true);
		AddHat("VikingHelmet", 'k', "Viking Helmet", 4, costIsBux: true);
		AddHat("DerbyHat", 'd', "Derby Hat", 5, costIsBux: true);
		AddHat("StripedHat", 'C', "Striped Hat", 5, costIsBux: true);
		AddHat("TopHat", 't', "Top Hat", 5, costIsBux: true);
		AddHat("CenturionHelmet", 'e', "Centurion Helmet", 6, costIsBux: true);
		AddHat("Crown", 'c', "Crown", 6, costIsBux: true);
		// A cost of -1 keeps the space helmet out of buyableHatDatas, though it still gets a key
		// character and a place in allHatDatas.
		spaceHelmet = AddHat("SpaceHelmet", 's', "Space Helmet", -1, costIsBux: true);
		List<HatPosition> list = GeneratedHatPositions.Generate();
		int count = list.Count;
		for (int i = 0; i < count; i++)
		{
			HatPosition hatPosition = list[i];
			AnimalData animalWithSlug = Core.animalPedia.GetAnimalWithSlug(hatPosition.animalSlug);
			animalWithSlug.smallHatPos = new Vector2(hatPosition.smallX, hatPosition.smallY);
			animalWithSlug.smallHatSleepPos = new Vector2(hatPosition.smallSleepX, hatPosition.smallSleepY);
			animalWithSlug.bigHatPos = new Vector2(hatPosition.bigX, hatPosition.bigY);
			animalWithSlug.bigHatSleepPos = new Vector2(hatPosition.bigSleepX, hatPosition.bigSleepY);
		}
	}

	private HatData AddHat(string name, char character, string title, int cost, bool costIsBux = false)
	{
		HatData hatData = new HatData(name, character, title, cost, costIsBux);
		allHatDatas.Add(hatData);
		// Dictionary.Add throws if two hats share a character, and that character is the key
		// written into saved HatSet strings.
		allHatDatasByChar.Add(hatData.character, hatData);
		if (cost > 0)
		{
			buyableHatDatas.Add(hatData);
		}
		return hatData;
	}

	public HatData FindHatForName(string name)
	{
		// Only buyable hats are searched, so the space helmet is never returned, and null comes
		// back if no name matches.
		return buyableHatDatas.Find((HatData hat) => hat.name == name);
	}
}
