/*
 * A fixed set of coin denominations, each with a coin value and the colors its particles use.
 * Constructing one registers it in allCoinTypes and gives it the next index.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinType {

	/// <summary>
	/// This must stay above the instances. Static fields initialize in text order, so moving it
	/// down would leave it null when the constructors call Add.
	/// </summary>
	public static List<CoinType> allCoinTypes = new List<CoinType>();

	public static CoinType None = new CoinType("None", 0);

	public static CoinType Coin1 = new CoinType("1", 1)
		.SetParticleColors(Color.yellow, Color.white);
	
	public static CoinType Coin5 = new CoinType("5", 5)
		.SetParticleColors(Color.yellow, Color.white, Color.blue);
	
	public static CoinType Coin10 = new CoinType("10", 10)
		.SetParticleColors(Color.yellow, Color.white, Color.green);

	public static CoinType Coin25 = new CoinType("25", 25)
		.SetParticleColors(Color.yellow, Color.white, new Color(1f, 0.3f, 0.9f));

	public static CoinType Coin100 = new CoinType("100", 100)
		.SetParticleColors(Color.yellow, Color.white, Color.red, Color.blue, Color.green);

	public static CoinType Coin1000 = new CoinType("1000", 1000)
		.SetParticleColors(Color.white, Color.white, Color.yellow, Color.white, Color.red, Color.blue, Color.green);

	public static CoinType Bux1 = new CoinType("Bux1", -1)
		.SetParticleColors(new Color(.2f, .3f, 1f), new Color(.4f, .5f, 1f));

	public string name;
	public int coins;

	public Color[] particleColors;

	public int index;

	public CoinType(string name, int coins) {
		this.name = name;
		this.coins = coins;

		// Indices follow declaration order, from None at 0 to Bux1 at 7, so each index equals the
		// type's position in allCoinTypes.
		this.index = allCoinTypes.Count;
		allCoinTypes.Add(this);
	}

	/// <summary>
	/// Returns this so the colors can be chained onto the constructor inside a field initializer.
	/// </summary>
	public CoinType SetParticleColors (params Color[] particleColors)
	{
		this.particleColors = particleColors;

		return this;
	}
}
