/*
 * Minimap tiles. The base Plot holds its lot index and a highlight overlay created on demand.
 * LotPlot adds the lot data. PenPlot draws the region background and the animal icon over a dark
 * shadow. Its Update adds or removes construction and sleep badges to match the pen's mode, and
 * the minimap calls it periodically. GardenPlot shows a region background with a trophy icon.
 * GeneralPlot picks one fixed sprite by lot data type and draws nothing when none matches.
 */
using UnityEngine;

public class Plot : FContainer
{
	public const float WIDTH = 29;
	public const float HEIGHT = 40;

	public const float HALF_WIDTH = 14;

	public int index;

	public FSprite highlight;

	public Plot(int index)
	{
		this.index = index;
	}

	public virtual void Update()
	{

	}

	/// <summary>
	/// Calling this repeatedly adds only one overlay, and HideHighlight is likewise harmless when
	/// none is shown.
	/// </summary>
	public void ShowHighlight()
	{
		if (highlight == null)
		{
			AddChild(highlight = new FSprite("Minimap/PlotHighlight"));

			highlight.alpha = 0.3f;
		}
	}

	public void HideHighlight()
	{
		if (highlight != null)
		{
			highlight.RemoveFromContainer();
			highlight = null;
		}
	}
}

public class LotPlot : Plot
{
	public LotData lotData;

	public LotPlot(LotData lotData, int index) : base(index)
	{
		this.lotData = lotData;
	}
}

public class PenPlot : LotPlot
{
	public PenLotData penLotData;
	
	public FSprite bg;
	public AnimalData animal;

	public FSprite sleepBadge;
	public FSprite buildBadge;

	public PenPlot(PenLotData penLotData, int index) : base(penLotData, index)
	{
		this.penLotData = penLotData;

		animal = penLotData.penData.animalData;

		//
		// Bg
		//
		
		AddChild(bg = new FSprite("Explore/" + animal.region.slug + "/PlotBG"));
		
		{
			var shadow = new FSprite(animal.bigElement);

			shadow.color = Color.black;
			shadow.alpha = 0.2f;
			// The black copy sits one unit above the icon at 20% opacity to act as a shadow.
			shadow.y = -1;

			AddChild(shadow);
		}

		{
			var icon = new FSprite(animal.bigElement);

			AddChild(icon);
		}

		// Runs immediately so the badges are correct before the first periodic refresh.
		Update();
	}

	override public void Update()
	{
		var penMode = penLotData.penData.penMode;
		
		// Each badge is created only when its mode begins and removed when it ends. Both badges
		// share the position (5, -10).
		if (penMode == PenMode.Building)
		{
			if (buildBadge == null)
			{
				AddChild(buildBadge = new FSprite("Minimap/Badge_Construction"));
				
				buildBadge.SetPosition(5, -10);
			}
		}
		else
		{
			if (buildBadge != null)
			{
				buildBadge.RemoveFromContainer();
				buildBadge = null;
			}
		}
		
		if (penMode == PenMode.Sleeping)
		{
			if (sleepBadge == null)
			{
				AddChild(sleepBadge = new FSprite("Minimap/Badge_Asleep"));
				
				sleepBadge.SetPosition(5, -10);
			}
		}
		else
		{
			if (sleepBadge != null)
			{
				sleepBadge.RemoveFromContainer();
				sleepBadge = null;
			}
		}
	}
}

public class GardenPlot : LotPlot
{
	public GardenLotData gardenLotData;

	public FSprite bg;
	public FSprite icon;

	public RegionData region;

	public GardenPlot(GardenLotData gardenLotData, int index) : base(gardenLotData, index)
	{
		this.gardenLotData = gardenLotData;

		region = gardenLotData.region;
		
		//
		// Bg
		//
		
		AddChild(bg = new FSprite("Explore/" + region.slug + "/PlotBG"));
		
		AddChild(icon = new FSprite("Minimap/Plot_TrophyIcon"));
	}	
}

public class GeneralPlot : LotPlot
{
	public FSprite bg;

	public GeneralPlot(LotData lotData, int index) : base(lotData, index)
	{
		// Lot types not listed here get no background, leaving bg null.
		if (lotData is AdminLotData)
		{
			AddChild(bg = new FSprite("Minimap/Plot_Office"));
		}
		else if (lotData is HelipadLotData)
		{
			AddChild(bg = new FSprite("Minimap/Plot_Helipad"));
		}
		else if (lotData is EntranceLotData)
		{
			AddChild(bg = new FSprite("Minimap/Plot_Entrance"));
		}
		else if (lotData is HoldingPenLotData)
		{
			AddChild(bg = new FSprite("Minimap/Plot_HoldingPen"));
		}
		else if (lotData is LaunchPadLotData)
		{
			AddChild(bg = new FSprite("Minimap/Plot_LaunchPad"));
		}
		else if (lotData is EmptyLotData)
		{
			AddChild(bg = new FSprite("Minimap/Plot_Empty"));
		}
	}
}
