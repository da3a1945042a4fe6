/*
 * Tells the player that a pen started building (buildRegion true: the first animal of a species
 * was rescued) or that its building is finished. It matches another build toast for the same pen
 * and stage, and it is dropped if the pen is no longer in the zoo.
 */
using UnityEngine;

public class BuildToast : Toast
{
	public bool buildRegion;
	public PenData penData;
	
	public BuildToast (bool buildRegion, PenData penData)
	{
		this.buildRegion = buildRegion;
		this.penData = penData;
		priority = 1;
		
		AnimalData animal = penData.animalData;
		string title = animal.title.ToUpper();
		if(buildRegion)
		{
			Setup("BUILDING " + animal.titleArticle.ToUpper() + " " + title + " PEN!", new Color(0.35f, 0.6f, 0.95f));
		}
		else
		{
			Setup("THE " + title + " PEN IS READY!", new Color(0.4f, 0.75f, 0.2f));
		}
	}
	
	public override bool CheckEqual (Toast toast)
	{
		if(this == toast) return true;
		
		BuildToast buildToast = toast as BuildToast;
		return buildToast != null && buildToast.penData == penData && buildToast.buildRegion == buildRegion;
	}
	
	public override bool IsValid ()
	{
		return Core.zooData.penDatas.Contains(penData);
	}
}
