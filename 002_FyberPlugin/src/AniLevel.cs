using UnityEngine;

public class AniLevel
{
	public int index;
	public string title;
	public string shortTitle;
	public string fullTitle;
	public Color color;
	public int goalCount;

	public AniLevel(int index, string title, string shortTitle, Color color)
	{
		this.index = index;
		this.title = title;
		this.shortTitle = shortTitle;
		this.color = color;

		this.goalCount = index * 5;
		allLevels[index] = this;

		this.fullTitle = (this == Level6) ? (shortTitle + " LEVEL") : ("LEVEL " + shortTitle);

	}

	public static AniLevel[] allLevels = new AniLevel[6];

	public static AniLevel Level1 = new AniLevel(0, "Level 1", "1", RXUtils.GetColorFromHex(0xF73E01));
	public static AniLevel Level2 = new AniLevel(1, "Level 2", "2", RXUtils.GetColorFromHex(0xFFBE00));
	public static AniLevel Level3 = new AniLevel(2, "Level 3", "3", RXUtils.GetColorFromHex(0x7DF901));
	public static AniLevel Level4 = new AniLevel(3, "Level 4", "4", RXUtils.GetColorFromHex(0x02F9F4));
	public static AniLevel Level5 = new AniLevel(4, "Level 5", "5", RXUtils.GetColorFromHex(0xCC66FF));
	public static AniLevel Level6 = new AniLevel(5, "Level MAX", "MAX", RXUtils.GetColorFromHex(0xFF55D1));

	public static AniLevel GetLevelForPenCount(int penCount)
	{
		if (penCount < Level2.goalCount)
			return Level1;
		else if (penCount < Level3.goalCount)
			return Level2;
		else if (penCount < Level4.goalCount)
			return Level3;
		else if (penCount < Level5.goalCount)
			return Level4;
		else if (penCount < Level6.goalCount)
			return Level5;
		else return Level6;
	}
}
