/*
 * Ordered trophy tiers, each with a color from a hex value, a discoMinutes value, and a
 * freed-animal threshold taken from its position. Each instance registers itself in allTrophies
 * when constructed.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrophyType {

	public static List<TrophyType> allTrophies = new List<TrophyType>();

	public static TrophyType Pedestal = new TrophyType("Pedestal", 0x777166, -1);
	public static TrophyType Bronze = new TrophyType("Bronze", 0xcc8822, 1);
	public static TrophyType Silver = new TrophyType("Silver", 0xdddddd, 5);
	public static TrophyType Gold = new TrophyType("Gold", 0xffdd55, 10);
	public static TrophyType Diamond = new TrophyType("Diamond", 0x55CCff, 15);

	public string title;
	public Color color;
	public int index;

	public int animalCount;
	public int discoMinutes;

	public TrophyType(string title, uint hex, int discoMinutes) {
		this.title = title;
		this.color = RXColor.GetColorFromHex(hex);
		this.index = allTrophies.Count;
		// The threshold is index × Config.FREED_ANIMALS_PER_TROPHY. With N per trophy: Pedestal 0,
		// Bronze N, Silver 2N, Gold 3N and Diamond 4N.
		this.animalCount = this.index * Config.FREED_ANIMALS_PER_TROPHY;
		this.discoMinutes = discoMinutes;
		allTrophies.Add(this);
	}

	public static TrophyType GetTrophyTypeForFreedCount(int freedCount) {
		// Counts below N, negatives included, give Pedestal; 4N or more gives Diamond.
		if (freedCount < Bronze.animalCount) return Pedestal;
		if (freedCount < Silver.animalCount) return Bronze;
		if (freedCount < Gold.animalCount) return Silver;
		if (freedCount < Diamond.animalCount) return Gold;

		return Diamond;
	}
}
