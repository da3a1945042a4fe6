/*
 * Builds a scrolling stats panel with three parts: zoo-wide totals in a top box, a tier progress
 * bar, and a three-column grid of animal and freed counts per region. All of it is laid into
 * contentContainer by the AddBorderBox, AddHeader and AddStat helpers. Each update refreshes the
 * total-coins and coins-per-minute labels from live data, while the other numbers are read once at
 * construction. When sharing is enabled, sharing posts the animal count and coins per minute
 * unless toddler mode is on.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatsPanel : Panel
{
    /// <summary>
    /// Header tint shared by every header and the region grid title.
    /// </summary>
    public static Color HeaderColor = RXColor.GetColorFromHex(0xcfb897);

    /// <summary>
    /// The last total shown; the label is rewritten only when the total rises above it.
    /// </summary>
    public int prevTotalCoins;
    public DualLabel totalCoinsLbl;
    public DualLabel coinsPerMinLbl;
    public FSprite lbIcon;

    public StatsPanel() : base(PanelType.Stats)
    {
        Setup(Config.PANEL_WIDTH + 10f, Config.PANEL_HEIGHT);

        if(SharingManager.SharingEnabled){
            shouldShowShare = true;
        }

        DualLabel titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "Disco Zoo Stats");
        contentContainer.AddChild(titleLabel);
        titleLabel.y = -11f;

        // Boxes are anchored at top centre, so y is the top edge: this box spans -22 to -68.
        AddBorderBox(0f, -22, Config.PANEL_WIDTH - 20f, 46);


        // Top box: three stats on one row at x -39, -4 and 35, then the total on a second row.
        AddHeader(-39, -27, "ANIMALS");
		int zooAnimalCount = Core.zooData.GetZooAnimalCount();
		AddStat(-39, -36, DZUtils.Commafy(zooAnimalCount.ToString()));

        AddHeader(-4, -27, "FREED");
        int zooFreedCount = Core.zooData.GetZooFreedCount();
        AddStat(-4, -36, DZUtils.Commafy(zooFreedCount.ToString()), DZColors.TEXT_FREED_GREEN, DZColors.TEXT_SHADOW);

        AddHeader(35, -27, "COINS/MIN");
        double coinsPerMin = Core.accountant.GetTotalCoinsPerMinute();
		// Kept so HandleUpdate can rewrite it.
		coinsPerMinLbl = AddStat(35, -36, coinsPerMin.ToString("0.0") + DZFonts.COIN_WITH_SPACE , DZColors.TEXT_COIN_YELLOW_LIGHT, DZColors.TEXT_SHADOW);

        AddHeader(0, -49, "TOTAL COINS EARNED");
        this.prevTotalCoins = Core.statsData.totalCoinsEarned;
        totalCoinsLbl = AddStat(0, -58, DZUtils.Commafy(prevTotalCoins.ToString()) + DZFonts.COIN_WITH_SPACE, DZColors.TEXT_COIN_YELLOW_LIGHT, DZColors.TEXT_SHADOW);

        //Animal tier progress bar
        float tierBarHgt = 30;
        // The tier box runs from -72 down to -102. The region box starts 34 below -72, at -106,
        // leaving a 4-unit gap.
        float yStuff = tierBarHgt + 4;
        AddBorderBox(0f, -72f, Config.PANEL_WIDTH - 20f, tierBarHgt);
        TierProgressBar bar = new TierProgressBar();
        contentContainer.AddChild(bar);
        bar.SetPosition(0f, -71 - tierBarHgt / 2);

        // When questing is possible every region is listed; otherwise only the standard ones are.
        List<RegionData> regionList = (Core.questManager.canQuest) ? Core.animalPedia.regions : Core.animalPedia.standardRegions;

        int regionCount = regionList.Count;
        // Example: 7 regions give ceil(7/3) = 3 rows and a box 12 + 3 * 27 = 93 units high.
        int regionRowCount = Mathf.CeilToInt(regionList.Count / 3f);
        float regionsHeight = 12 + (regionRowCount * 27);

        AddBorderBox(0f, -72f - yStuff, Config.PANEL_WIDTH - 20f, regionsHeight);

        float regionsInitialY = -88 - yStuff;

        DualLabel regy = new DualLabel(DZFonts.SMALL_BOLD, "Animals Per Region");
        regy.SetPosition(0f, regionsInitialY + 10f);
        regy.mainLabel.color = HeaderColor;
        contentContainer.AddChild(regy);

        for(int r1 = 0; r1 < regionRowCount; r1++)
        {
            // The three columns sit at x -37, 0 and 37.
            float x = -37f;
            for(int c1 = 0; c1 < 3; c1++)
            {
                // Row-major index, so row 1, column 2 is region 5. Slots past the end of the list
                // are skipped, which leaves a partial last row.
                int id = (r1 * 3) + c1;
                if(id < regionCount)
                {
                    RegionData _region = regionList[id];
                    AddHeader(x, regionsInitialY, _region.title, DZFonts.SMALL_NARROW);

                    int animalCount = Core.zooData.GetAnimalCountForRegion(_region);
                    AddStat(x, regionsInitialY - 9, animalCount.ToString());

                    int freedCount = Core.zooData.GetFreedCountForRegion(_region);
                    // The freed count is drawn only when positive, as a faded, smaller line under
                    // the animal count.
                    if(freedCount > 0)
                    {
                        DualLabel freed = AddStat(x, regionsInitialY - 9 - 8, freedCount.ToString(), DZFonts.SMALL_NARROW, DZColors.TEXT_FREED_GREEN, DZColors.TEXT_SHADOW);
                        freed.alpha = 0.6f;
                    }

                    x += 37;
                }
            }

            regionsInitialY -= 27;
        }

        // Content runs down to the bottom of the region box plus a 10-unit margin. With a 93-unit
        // region box that is 72 + 34 + 93 + 10 = 209, minus the visible height.
        float maxScroll = 72 + yStuff + regionsHeight + 10 - height;
        EnableScrolling(maxScroll);

        // Registers HandleUpdate so the two live labels track the stats and accountant data.
        ListenForUpdate(HandleUpdate);
    }

    protected override void HandleUpdate()
    {
        base.HandleUpdate();

        int curTotalCoins = Core.statsData.totalCoinsEarned;
        if(curTotalCoins > prevTotalCoins)
        {
            totalCoinsLbl.text = DZUtils.Commafy(curTotalCoins.ToString()) + DZFonts.COIN_WITH_SPACE;
            prevTotalCoins = curTotalCoins;
        }

        double coinsPerMin = Core.accountant.GetTotalCoinsPerMinute();
		// Rewritten on every update, with one decimal place.
		coinsPerMinLbl.text = coinsPerMin.ToString("0.0") + DZFonts.COIN_WITH_SPACE;
    }

    public void AddBorderBox(float boxX, float boxY, float boxW, float boxH)
    {
        FSliceSprite box = new FSliceSprite("UI/Rounded2_InnerShadow", boxW, boxH, 4f, 4f, 4f, 4f);
        box.color = DZColors.POPUP_BROWN.CloneWithNewAlpha(0.4f);
        box.SetAnchor(0.5f, 1f);
        box.SetPosition(boxX, boxY);
        contentContainer.AddChild(box);
    }

    public DualLabel AddHeader(float hdrX, float hdrY, string hdrStr)
    {
        // The default header font is SMALL_NARROW.
        return AddHeader(hdrX, hdrY, hdrStr, DZFonts.SMALL_NARROW);
    }

    public DualLabel AddHeader(float hdrX, float hdrY, string hdrStr, string font)
    {
        DualLabel hdr = new DualLabel(font, hdrStr, HeaderColor, DZColors.TEXT_SHADOW);
        hdr.SetPosition(hdrX, hdrY);
        contentContainer.AddChild(hdr);
        return hdr;
    }

    public DualLabel AddStat(float statX, float statY, string statStr)
    {
        // The default stat is MEDIUM_BOLD white text with the standard shadow.
        return AddStat(statX, statY, statStr, DZFonts.MEDIUM_BOLD, Color.white, DZColors.TEXT_SHADOW);
    }

    public DualLabel AddStat(float statX, float statY, string statStr, Color textColor, Color shadowColor)
    {
        return AddStat(statX, statY, statStr, DZFonts.MEDIUM_BOLD, textColor, shadowColor);
    }

    public DualLabel AddStat(float statX, float statY, string statStr, string font, Color textColor, Color shadowColor)
    {
        DualLabel stat = new DualLabel(font, statStr, textColor, shadowColor);
        stat.SetPosition(statX, statY);
        contentContainer.AddChild(stat);
        return stat;
    }

    public override void Disable()
    {
        base.Disable();
    }

    public override void DoShare()
    {
        // Toddler mode blocks sharing and shows its notice instead.
        if(Core.settingsData.toddlerModeOn)
        {
            DZUtils.ShowDisabledForToddler();
            return;
        }

        int animalsCount = Core.zooData.GetZooAnimalCount();
        double coinsPerMin = Core.accountant.GetTotalCoinsPerMinute();
        SharingManager.Share("discozoo", "My Disco Zoo has " + animalsCount + " animals and earns " + coinsPerMin.ToString("0.0") + " coins per minute!", null);
    }
}
