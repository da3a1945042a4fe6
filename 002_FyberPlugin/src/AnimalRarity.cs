using UnityEngine;

public class AnimalRarity
{
	public string name;
	public float weight;
	public Color lightColor;
	public float freedomMultiplier;
	public float numRescuesToGetOne;

	public static AnimalRarity Common = new AnimalRarity("Common", 1100, 0xA3FEA0, .15f, 2);
	public static AnimalRarity Rare = new AnimalRarity("Rare", 250, 0xA0D3FF, .2f, 3);
	public static AnimalRarity Mythical = new AnimalRarity("Mythical", 75, 0xFFBEF8, .25f, 5);

	public AnimalRarity(string name, float weight, uint lightHexColor, float freedomMultiplier, float numRescuesToGetOne)
	{
		this.name = name;
		this.weight = weight;
		this.lightColor = RXUtils.GetColorFromHex(lightHexColor);
		this.freedomMultiplier = freedomMultiplier;
		this.numRescuesToGetOne = numRescuesToGetOne;
	}
}
