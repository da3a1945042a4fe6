/*
 * Builds a 25-dash bar with one dash per animal in the pen, each dash coloured by the level that
 * count reaches. When not minimal, it also places six level labels along the bar, white up to the
 * current level and faint after it. In minimal mode the labels are skipped and the bar uses an
 * alternate border sprite. Show does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class AniMultiLevelBar : FContainer
{
	public LevelBar levelBar;
	public bool isMinimal;

    public AniMultiLevelBar(PenData penData, bool isMinimal)
    {
		int penCount = 0;
		this.isMinimal = isMinimal;

		// A null pen counts as empty, which gives zero dashes.
		if(penData != null) penCount = penData.count;

		AddChild(levelBar = new LevelBar(25));
		levelBar.y = -5;			
		if(isMinimal)
		{
			levelBar.borderSprite.element = Futile.atlasManager.GetElementWithName("UI/Stats/LevelBar_25_alt");
		}

		// Setup dashes to start //
		List<DashData> barDashes = new List<DashData>();
		// Collect up dashes for bar //
		for(int i=0; i<penCount; i++)
		{
			// Dash i takes the colour of the level reached at a pen count of i.
			AniLevel dashLevel = AniLevel.GetLevelForPenCount(i);

			DashData d = new DashData();		
			d.color = dashLevel.color;
			barDashes.Add(d);
		}
		levelBar.SetupDashes(barDashes);

		if(!isMinimal)
		{
			AniLevel leftLevel = AniLevel.GetLevelForPenCount(penCount);
			AniLevel rightLevel = AniLevel.GetLevelForPenCount(penCount+1);
		
			// Labels showing level thresholds //
			for(int i=0; i<6; i++)
			{
				AniLevel levelData = AniLevel.allLevels[i];
				
				string font = DZFonts.SMALL;
				// The sixth label uses the narrow font.
				if(levelData.index == 5)
				{
					font = DZFonts.SMALL_NARROW;
				}


				Color labelColor;
				Color shadowColor;
				// Labels for levels already reached are white. Higher ones are translucent black
				// with a fainter shadow.
				if(levelData.index <= leftLevel.index)
				{
					labelColor = Color.white;
					shadowColor = DZColors.TEXT_SHADOW;
				}
				else
				{
					labelColor = new Color(0,0,0,0.6f);
					shadowColor = new Color(0,0,0,0.1f);
				}
				DualLabel levelLabel = new DualLabel(font,levelData.shortTitle,labelColor,shadowColor);
				levelLabel.SetPosition(levelBar.GetLabelPos(i));
				if(i>0) levelLabel.x += 0.5f;;
				levelBar.barContainer.AddChild(levelLabel);
			}
		}
	}


	public void Show()
	{
	}
}
