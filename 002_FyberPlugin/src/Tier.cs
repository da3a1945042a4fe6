using UnityEngine;

/// <summary>
/// One zoo size rank: reached at numAnimals animals in the zoo. name is shown as "<name> ZOO"
/// after article ("a"/"an") and also names the admin building's art; region is the region whose
/// aircraft this rank allows buying, or null for the ranks past the last region.
/// </summary>
public class Tier
{
	public int index;
	public string name;
	public string article;
	public Color color;
	public int numAnimals;
	public RegionData region;

	public Tier(int index, string name, string article, Color color, int numAnimals, RegionData region)
	{
		this.index = index;
		this.name = name;
		this.article = article;
		this.color = color;
		this.numAnimals = numAnimals;
		this.region = region;
	}
}
