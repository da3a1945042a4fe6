/*
 * Shows a five-dash bar for progress inside the current pen level, with numbered labels at both
 * ends. On Show it adds a caption that either counts down to the next level or announces a level
 * up. A level up with pen data also gets a star burst and a bonus readout. The constructor derives
 * the level from penCount/5, capped at 4. When an animal is being added, it includes one pending
 * dash and prepares it, and Show reveals that dash. IsLevelUp and ShowLevelInfo share the
 * (penCount+1)%5 test.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AniSingleLevelBar : FContainer
{
	public LevelBar levelBar;
	public bool shouldAddAnimal;
	private PenData penData;

	public int penCount;

    public AniSingleLevelBar(PenData penData, bool shouldAddAnimal)
    {
        this.shouldAddAnimal = shouldAddAnimal;
        this.penData = penData;
		// A null pen leaves penCount at 0.
		if(penData != null) penCount = penData.count;
		
		int maxAnimalsPerPen = Config.MAX_ANIMALS_PER_PEN;
		if(penCount >= maxAnimalsPerPen)
		{
			// The cap clears only the parameter used below. The shouldAddAnimal field keeps the
			// value passed in.
			shouldAddAnimal = false;
		}
		
		AddChild(levelBar = new LevelBar(5));
		levelBar.y = -5;			
		
		int LEVEL_SIZE = 5; // How many pen counts per level
		int MAX_LEVEL = 4; // Max level (ex. 4 = last level starts showing at 20
		
		// For example, penCount 12 gives level index 2, dash indices 10 to 14, and labels "3" and
		// "4". Adding an animal shows three dashes (10 to 12) instead of two.
		int levelUpCount = penCount/LEVEL_SIZE;
		int levelStartDashIndex = levelUpCount*5;

		// CHECK FOR MAX LEVEL //
		levelUpCount = Mathf.Min(levelUpCount, MAX_LEVEL);
		
		// Get our level //
		levelStartDashIndex = levelUpCount*LEVEL_SIZE; // Add next level end dash index

		// With levelUpCount at most 4, indices up to 5 of allLevels are read. At penCount 27 the
		// index is capped to 4, so the bar is full and the right label reads MAX.
		AniLevel leftLevel = AniLevel.allLevels[levelUpCount];
		AniLevel rightLevel = AniLevel.allLevels[levelUpCount+1];

		List<DashData> barDashes = new List<DashData>();

		int plusPenCount;
		if(shouldAddAnimal == true) plusPenCount = 1;
		else plusPenCount = 0;

		// Collect up dashes for bar //
		for(int i=0; i<LEVEL_SIZE; i++)
		{
			int dashIndex = levelStartDashIndex + i;
			if(dashIndex < penCount + plusPenCount)
			{
				DashData d = new DashData();				
				// u steps from 0 to 0.8, so the last dash stops short of the next level's colour.
				float u = (float)i/(float)LEVEL_SIZE;
				d.color = Color.Lerp(leftLevel.color, rightLevel.color, u);
				barDashes.Add(d);
			}
		}

		// Setup bar dashes //
		levelBar.SetupDashes(barDashes);

		bool isMaxLevel = (levelUpCount >= MAX_LEVEL);
		
		// The left label shows the 1-based level number in a lightened level colour.
		DualLabel leftLabel = new DualLabel(DZFonts.SMALL_BOLD,(levelUpCount+1).ToString(),leftLevel.color+new Color(0.4f,0.4f,0.4f), DZColors.TEXT_SHADOW);		
		levelBar.barContainer.AddChild(leftLabel);
		leftLabel.SetAnchor(1,0.5f);

		// Check for level post max label //
		string rightFont = isMaxLevel ? DZFonts.SMALL_NARROW : DZFonts.SMALL_BOLD;
		string rightText = isMaxLevel ? "MAX" : (levelUpCount+2).ToString();
		DualLabel rightLabel = new DualLabel(rightFont,rightText,rightLevel.color+new Color(0.4f,0.4f,0.4f),DZColors.TEXT_SHADOW);

		levelBar.barContainer.AddChild(rightLabel);
		rightLabel.SetAnchor(0,0.5f);

		// The labels sit 3 px outside the ends of the dash run, right-anchored on the left and
		// left-anchored on the right. Small nudges apply for level 1 and MAX.
		leftLabel.x = levelBar.dashOffset.x-3;
		rightLabel.x = levelBar.dashOffset.x+levelBar.totalWidth+3;
		if(levelUpCount==0) leftLabel.x -= 0.5f;
		if(isMaxLevel) rightLabel.x -= 1;				
		leftLabel.y = rightLabel.y = 5.5f;

		// Plays the sound now. The prepared last dash is revealed later by Show.
		if(shouldAddAnimal == true)
		{
			FXPlayer.AnimalUpped();
			levelBar.PrepForShow();
		}		
	}

    public bool IsLevelUp()
    {
        // Level6 never levels up. Otherwise, penCount 4 gives a diff of 5 (level up), while 6
        // gives 3.
        AniLevel anidexLevel = AniLevel.GetLevelForPenCount(penCount);
		if(anidexLevel != AniLevel.Level6)
        {
            int penCountDiff = 5 - ((penCount+1) % 5);
            bool levelingUp = penCountDiff == 5;
            return levelingUp;
        }
        else
        {
            return false;
        }
    }

    public void Show()
    {
   		levelBar.ShowLastDash();
		ShowLevelInfo();
    }

	void ShowLevelInfo()
	{
		// Shows no caption at Level6. Each call adds a new label without removing an earlier one.
		AniLevel anidexLevel = AniLevel.GetLevelForPenCount(penCount);
		
		if(anidexLevel != AniLevel.Level6)
		{
			int penCountDiff = 5 - ((penCount+1) % 5);
            bool levelingUp = penCountDiff == 5;
			AniLevel rightLevel = AniLevel.allLevels[anidexLevel.index+1];

			string title;
			if(levelingUp == true)
			{
				FXPlayer.AnimalLeveled();
				title = "LEVEL UP!";
			}
			else
			{
                title = DZUtils.GetNameForInt(penCountDiff).ToUpper() + " MORE TO LEVEL UP";
			}

			DualLabel levelLabel = new DualLabel(DZFonts.SMALL,title,Color.white,DZColors.TEXT_SHADOW);
			levelLabel.y = 9;
			AddChild(levelLabel);
			levelLabel.scale = 0.5f;
			
            Go.to(levelLabel, 0.4f, new TweenConfig().setDelay(0).scaleXY(1).backOut());

			// The burst and the bonus readout need penData for their values.
			if(levelingUp == true && penData != null)
			{
                
                Vector2 labelPos = levelLabel.LocalToOther(Vector2.zero, Core.sectionEffectManager);
                Core.sectionEffectManager.ShowParticleBurst(labelPos.x, labelPos.y, 30, "Extra/Particle_Star", 1f, 0.5f, new Color[] { Color.white, Color.yellow, rightLevel.color });
                levelLabel.ListenForUpdate(delegate()
                {
                    if (Time.time % 0.3f < 0.15f)
                    {
                        levelLabel.mainLabel.color = new Color(1, 1, 1);
                    }
                    else
                    {
                        levelLabel.mainLabel.color = rightLevel.color + new Color(0.6f, 0.6f, 0.6f);
                    }
                });


				long minuteTime = penData.GetNextLevelAddTime();
				// Treats the value as ticks and truncates to whole minutes. For example,
				// 900,000,000 ticks (90 s) gives 1.
				int minutes = (int)(minuteTime / TimeSpan.TicksPerMinute);
				// Always one decimal place, so 2 prints as "2.0".
				string coins = string.Format("{0:0.0}",penData.GetNextLevelAddCoins(penCount));

				MultiDualLabel mdl = new MultiDualLabel();
				mdl.spacing = 5;
                mdl.AddLabel(new DualLabel(DZFonts.SMALL_NARROW, "+"+minutes+" MIN AWAKE", DZColors.TEXT_TIME_BLUE, DZColors.TEXT_SHADOW));
                mdl.AddLabel(new DualLabel(DZFonts.SMALL_NARROW, "+"+coins+" COINS/MIN", DZColors.TEXT_COIN_YELLOW, DZColors.TEXT_SHADOW));
				mdl.Align();
				mdl.scale = 0.5f;
				// Sits below the caption and pops in over 0.5 s.
				mdl.SetPosition(0,-7f);
                
                Go.to(mdl, 0.5f, new TweenConfig().setDelay(0).scaleXY(1).backOut());
				AddChild(mdl);

                
			}
		}
	}
}
