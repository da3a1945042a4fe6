/*
 * Builds a zoo-tier progress widget in its constructor. It shows a label with the current tier
 * name, then either a maxed message or the number of animals still needed, and a wipe bar in the
 * current tier's colour. The bar shows progress from the current tier's animal threshold toward
 * the next one. Nothing updates after construction.
 */
using UnityEngine;

public class TierProgressBar : FContainer
{
    public FContainer barHolder;
    public FSprite progressBG;
    public FWipeSprite progressBar;

    public TierProgressBar()
    {
        Tier curTier = Core.tierManager.currentTier;
        Tier nextTier = Core.tierManager.GetNextTier(curTier);

        string curZooSize = curTier.name.ToUpper();
        // Maxed when the current tier's index is at or beyond the max tier's index.
        bool maxed = curTier.index >= Core.tierManager.maxTier.index;

        int zooCount = Core.zooData.GetZooAnimalCount();
        int needed = nextTier.numAnimals;
        // Clamped so that a zoo already past the threshold shows 0.
        int toGo = Mathf.Max(0, needed - zooCount);

        var maxSprite = new MultiDualLabel();
        maxSprite.AddLabel(new DualLabel(DZFonts.SMALL, "ZOO SIZE:  "));
        maxSprite.AddLabel(new DualLabel(DZFonts.SMALL_BOLD, curZooSize + " ZOO"));
        maxSprite.Align(.5f);
        AddChild(maxSprite);
        maxSprite.SetPosition(0, 9);

        if (maxed)
        {
            bool diamondsComplete = Core.zooData.CheckAllStandardDiamondsComplete();
            // At the max tier the text depends on whether all standard diamonds are complete.
            string diamondText = diamondsComplete ? "[MAXED OUT!]" : "[GET TROPHIES!]";

            DualLabel awesome = new DualLabel(DZFonts.SMALL_BOLD, diamondText);
            AddChild(awesome);
            awesome.alpha = .75f;
            awesome.SetPosition(0, -8);

            awesome.mainLabel.color = Core.tierManager.maxTier.color;
        }
        else
        {
            MultiDualLabel animalCount = new MultiDualLabel();
            animalCount.AddLabel(new DualLabel(DZFonts.SMALL, DZUtils.Commafy(toGo.ToString()) + " ANIMAL" + (toGo == 1 ? "" : "S") + " UNTIL UPGRADE"));
            AddChild(animalCount);
            animalCount.alpha = .75f;
            animalCount.SetPosition(0, -8);

            animalCount.Align(.5f);
        }

        AddChild(barHolder = new FContainer());
        barHolder.SetPosition(0, -2);

        progressBG = new FSprite("UI/Stats/TierProgressBar_BG");
        barHolder.AddChild(progressBG);

        progressBar = new FWipeSprite("UI/Stats/TierProgressBar_Bar");
        barHolder.AddChild(progressBar);
        progressBar.color = curTier.color;

        if(!maxed)
        {
            int totalNeeded = nextTier.numAnimals - curTier.numAnimals;
            // Example: current 50, next 100, zoo 80 gives totalNeeded 50, toGo 20 and percent 0.6.
            float percent = ((float)totalNeeded - toGo) / (float)totalNeeded;
            DZDebug.Log("total delta " + totalNeeded + " vs needed " + toGo);
            UpdatePercent(percent);
        }
    }

    private void UpdatePercent(float percent)
    {
        // Maps 0 to 1 onto 0.02 to 0.97 of the wipe, so 0.6 becomes 0.59.
        progressBar.wipeLeftAmount = .02f + percent * .95f;
    }
}
