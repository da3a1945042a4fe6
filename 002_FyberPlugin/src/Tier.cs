using UnityEngine;

/// <summary>
/// One zoo size rank: reached at numAnimals animals in the zoo. name is shown as "<name> ZOO"
/// after article ("a"/"an") and also names the admin building's art; region is the region whose
/// aircraft this rank allows buying, or null for the ranks past the last region; achievementId is the
/// games service's zoo-size achievement for reaching it (none for the first).
/// </summary>
public class Tier
{
	public int index;
	public string name;
	public string article;
	public Color color;
	public int numAnimals;
	public RegionData region;
	public string achievementId;

	public Tier(int index, string name, string article, Color color, int numAnimals, RegionData region, string achievementId)
	{
		this.index = index;
		this.name = name;
		this.article = article;
		this.color = color;
		this.numAnimals = numAnimals;
		this.region = region;
		this.achievementId = achievementId;
	}
}
