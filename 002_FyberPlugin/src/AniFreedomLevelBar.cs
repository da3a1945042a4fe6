/*
 * Draws a ten-dash progress bar toward the next trophy for one animal's freed count, and a caption
 * under it that either counts down to that trophy or announces it. The constructor takes the
 * trophy pair from freedCount/10 and fills the dashes. In Blinking or Animated mode it also
 * prepares the last dash. Show or ForceShow then calls ShowTrophyInfo, which rebuilds the caption
 * each time it runs. IsLevelUp is a separate query that also stores the next trophy in newTrophy.
 * Once freedCount reaches Config.MAX_FREED_ANIMALS, the requested mode is replaced by Static.
 */
using System.Collections.Generic;
using UnityEngine;

public class AniFreedomLevelBar : FContainer
{
	public LevelBar levelBar;
	public AnimalData animal;
	public int freedCount;

	public TrophyType newTrophy;
	
	public FContainer trophyLabelContainer;

	public LevelBarMode mode;

    public FSprite lastDash;
        
    public float extraYOffset = -4f;

	public AniFreedomLevelBar(AnimalData animal, int freedCount, LevelBarMode mode)
	{
        // At the cap the bar drops the pending extra dash, the blink and the animation, whatever
        // mode the caller asked for.
        if (freedCount >= Config.MAX_FREED_ANIMALS)
        {
            mode = LevelBarMode.Static;
        }

		this.mode = mode;
		this.animal = animal;
		this.freedCount = freedCount;

		AddChild(levelBar = new LevelBar(10));
		levelBar.y = -5 + extraYOffset;   

		// Each trophy spans ten freed animals. For example, freedCount 23 gives levelUpCount 2, so
		// this bar covers dash indices 20 to 29.
		int levelUpCount = freedCount/10;
		int levelStartDashIndex = levelUpCount*5;

		// CHECK FOR MAX LEVEL //
		levelUpCount = Mathf.Min(levelUpCount, TrophyType.Gold.index);
		
		// Get our trophy levels //
		levelStartDashIndex = levelUpCount*10; // Add next trophy end dash index

		// The bar blends from the trophy at levelUpCount toward the next one. The clamp to Gold's
		// index stops this pair from advancing past Gold.
		TrophyType leftTrophy = TrophyType.allTrophies[levelUpCount];
		TrophyType rightTrophy = TrophyType.allTrophies[levelUpCount+1];

		List<DashData> barDashes = new List<DashData>();

		int dashCount;

		// Static draws only the animals already counted.
		if(mode == LevelBarMode.Static)
		{
			dashCount = freedCount;
		}
		else
		{
			// Non-static modes add one dash for the animal being added now. For freedCount 23 that
			// means dashes 20 to 23 (four) instead of 20 to 22.
			dashCount = freedCount+1;
		}

		// Collect up dashes for bar //
		for(int i=0; i<10; i++)
		{
			int dashIndex = levelStartDashIndex + i;

			// Only indices below dashCount become dashes, so a partly filled level gives fewer
			// than ten.
			if(dashIndex < dashCount)
			{
				DashData d = new DashData();
				// u runs from 0 to 0.9 in steps of 0.1, so even the tenth dash stops short of the
				// next trophy's colour. The added grey lightens every dash a little.
				float u = (float)i/(float)10;
				d.color = Color.Lerp(leftTrophy.color, rightTrophy.color, u) + new Color(0.05f,0.05f,0.05f);
				barDashes.Add(d);
			}
		}

		// Setup bar dashes //
		levelBar.SetupDashes(barDashes);

        

        if (mode == LevelBarMode.Blinking)
        {
            // SET UP BLINKY BAR! //
            lastDash = levelBar.dashes.GetLastItem();
            // Visible for 10 of every 16 frames. StopBlinking removes this listener.
            lastDash.ListenForUpdate(delegate()
            {
                lastDash.isVisible = Time.frameCount % 16 < 10;
            });
        }

		if(mode == LevelBarMode.Animated)
		{
			FXPlayer.AnimalUpped();
			levelBar.PrepForShow();
		}


   	}

    public bool IsLevelUp()
    {
        if (mode == LevelBarMode.Static)
        {
            return false;
        }

        // Static never levels up, and neither does Diamond. Otherwise the test is whether
        // freedCount+1 is a multiple of ten. For example, 19 gives a diff of 10, which is a level
        // up and sets newTrophy, while 18 gives a diff of 1.
        TrophyType anidexLevel = TrophyType.GetTrophyTypeForFreedCount(freedCount);
		if(anidexLevel != TrophyType.Diamond)
        {
		    int freedCountDiff = 10 - ((freedCount+1) % 10);
            bool levelingUp = freedCountDiff == 10;           
            if(levelingUp == true)
            {
                newTrophy = TrophyType.allTrophies[anidexLevel.index + 1];                
            }
            return levelingUp;
        }
        else
        {
            return false;
        }
    }

    public void StopBlinking()
    {
        // lastDash is only set in Blinking mode, so the other modes skip this.
        if (lastDash != null)
        {
            lastDash.RemoveListenForUpdate();
            lastDash.isVisible = false;
        }
    }

    public void Show()
    {
		if(mode == LevelBarMode.Animated)
		{
	   		levelBar.ShowLastDash();
			ShowTrophyInfo(false);
		}
        else if(mode == LevelBarMode.Static)
        {
            ShowTrophyInfo(false);
        }
        else if(mode == LevelBarMode.Blinking)
        {
            ShowTrophyInfo(true);
        }
    }

    public void ForceShow()
    {
        // Puts the blinking dash, if any, into a fixed visible state before the final dash is
        // shown with a plain caption.
        if (lastDash != null)
        {
            lastDash.isVisible = true;
            lastDash.width = 0;
        }

        levelBar.ShowLastDash();

        ShowTrophyInfo(false);
    }

	void ShowTrophyInfo(bool shouldShowUntil)
	{
        // Drops any earlier caption so repeated Show or ForceShow calls leave a single one.
        if (trophyLabelContainer != null)
        {
            trophyLabelContainer.RemoveFromContainer();
        }
		trophyLabelContainer = new FContainer();
		AddChild(trophyLabelContainer);


        TrophyType anidexLevel = TrophyType.GetTrophyTypeForFreedCount(freedCount);
        int modFreedCount;

        // For Blinking, this minus one cancels the plus one added below, so the count used is
        // freedCount. Animated uses freedCount+1, and Static uses freedCount.
        if (shouldShowUntil == true)
        {
            modFreedCount = freedCount - 1;
        }
        else
        {
            modFreedCount = freedCount;
        }

		if(anidexLevel != TrophyType.Diamond)
		{
			int FREED_ANIMALS_PER_TROPHY = Config.FREED_ANIMALS_PER_TROPHY;
            bool changeLevelAnimations = mode != LevelBarMode.Static;

			int adjustedFreedCount;
            if (changeLevelAnimations)
            {
                adjustedFreedCount = modFreedCount + 1;
            }
            else
            {
                adjustedFreedCount = modFreedCount;
            }

			// If the per-trophy count is 10, an adjusted count of 30 gives a diff of 10 (level
			// up), while 27 gives a diff of 3 for the countdown.
			int freedCountDiff = FREED_ANIMALS_PER_TROPHY - (adjustedFreedCount % FREED_ANIMALS_PER_TROPHY);
            bool levelingUp = freedCountDiff == FREED_ANIMALS_PER_TROPHY;
            // Blinking always shows the countdown and never the trophy announcement.
            if (shouldShowUntil == true) 
            {
                levelingUp = false;
            }

			TrophyType rightTrophy = TrophyType.allTrophies[anidexLevel.index+1];

			string title;
			// Static never announces. On an exact multiple it shows the countdown with the full
			// per-trophy count.
			if(levelingUp == true && changeLevelAnimations == true)
			{
                FXPlayer.AnimalLeveled();
				title = "GOT "+rightTrophy.title.ToUpper()+" TROPHY!";
			}
			else
			{
			    title = DZUtils.GetNameForInt(freedCountDiff).ToUpper()+" UNTIL "+ rightTrophy.title.ToUpper()+" TROPHY!";
			}

			DualLabel trophyLabel = new DualLabel(DZFonts.SMALL,title,Color.white,DZColors.TEXT_SHADOW);
			trophyLabel.y = 9 + extraYOffset;
			trophyLabelContainer.AddChild(trophyLabel);
			trophyLabel.scale = 0.5f;
			
            // Pops in from half scale to full over 0.4 s with a back-out overshoot.
            Go.to(trophyLabel, 0.4f, new TweenConfig().setDelay(0).scaleXY(1).backOut());

            if (levelingUp == true && changeLevelAnimations == true)
            {
                // Maps the label's origin into the effect manager's space so the star burst
                // appears at the caption. The caption then flashes between white and a lightened
                // trophy colour every 0.15 s.
                Vector2 labelPos = trophyLabel.LocalToOther(Vector2.zero, Core.sectionEffectManager);
                Core.sectionEffectManager.ShowParticleBurst(labelPos.x, labelPos.y, 30, "Extra/Particle_Star", 1f, 0.5f, new Color[] { Color.white, Color.yellow, rightTrophy.color, rightTrophy.color, rightTrophy.color });
                trophyLabel.ListenForUpdate(delegate()
                {
                    if (Time.time % 0.3f < 0.15f)
                    {
                        trophyLabel.mainLabel.color = new Color(1, 1, 1);
                    }
                    else
                    {
                        trophyLabel.mainLabel.color = rightTrophy.color + new Color(0.3f, 0.3f, 0.3f);
                    }
                });
            }
		}
		else
		{
			// At Diamond there is no next trophy, so a fixed caption replaces the countdown.
			DualLabel trophyLabel = new DualLabel(DZFonts.SMALL,"MAXED OUT!",Color.white,DZColors.TEXT_SHADOW);
			trophyLabelContainer.AddChild(trophyLabel);
			trophyLabel.y = 9 + extraYOffset;
			trophyLabel.scale = 0.5f;
			
            Go.to(trophyLabel, 0.4f, new TweenConfig().setDelay(0).scaleXY(1).backOut());		
		}
	}
}
