/*
 * Holds a region's tile sprite names, colours, button style and obstacle list, filled in by calls
 * after construction. Tile and obstacle paths are all formed under Region/<region slug>/, so
 * region.slug must be set before AddStandardTiles or AddCollidable runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class RegionTheme
{
	public RegionData region;
	public string empty;
	public string pathTB;
	public string pathLR;
	public string pathTL;
	public string pathTR;
	public string pathBL;
	public string pathBR;
	public Color bgColor;
	public Color buttonColor;
	public Color lightTextColor;
	public Color whiteTextColor;
	public List<CollidableData> collidables = new List<CollidableData>();
	public SimpleButtonColor simpleButtonColor = SimpleButtonColor.Blue;

	public RegionTheme(RegionData region)
	{
		this.region = region;
	}
    
	/// <summary>
	/// Reads buttonColor at call time, so buttonColor must be set first; until this runs, the theme
	/// keeps SimpleButtonColor.Blue.
	/// </summary>
	public void CreateSimpleButtonColor()
	{
		simpleButtonColor = new SimpleButtonColor(region.slug, buttonColor, "Explore/" + region.slug + "/SimpleButton");
	}
	
	public void AddStandardTiles()
	{
		string pathStart = "Region/" + region.slug + "/bg/";
		this.empty = pathStart + "empty";
		this.pathTB = pathStart + "pathTB";
		this.pathLR = pathStart + "pathLR";
		this.pathTL = pathStart + "pathTL";
		this.pathTR = pathStart + "pathTR";
		this.pathBL = pathStart + "pathBL";
		this.pathBR = pathStart + "pathBR";
	}
	
	public CollidableData AddCollidable(string name, RXRect rect)
	{
		return AddCollidable(name, rect, CollidableDataType.Standard);
	}
	
	public CollidableData AddCollidable(string name, RXRect rect, CollidableDataType type)
	{
		// The returned object is the one stored in the list, so chained Set calls on it change the
		// stored obstacle.
		CollidableData data = new CollidableData("Region/" + region.slug + "/colls/" + name, rect, type);
		collidables.Add(data);
		return data;
	}
}
