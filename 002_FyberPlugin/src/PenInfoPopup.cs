/*
 * Shows statistics for one pen in a stack of bordered boxes: rarity, count in the zoo and times
 * freed on top, then a level progress bar, then awake time and coins per minute, then total coins
 * earned. Box positions are computed first by walking x and y down the layout. Each box then gets
 * a small caption from CreateDesc and a value label centred on it. The total-coins label re-reads
 * its stat every update, while the other values are fixed when the popup is built. Manage Hats
 * closes the popup and opens the hat panel for this pen after a short delay.
 */
using System;

using UnityEngine;


public class PenInfoPopup : Popup
{
    public DualLabel titleLabel;
    public PenData penData;

    public SimpleButton okButton;
    public SimpleButton hatButton;

    public AniMultiLevelBar levelBar;

    // Boxes
    public PopupBorderBox rarityBox;
    public PopupBorderBox countBox;
    public PopupBorderBox freedBox;
    public PopupBorderBox levelBox;
    public PopupBorderBox awakeBox;
    public PopupBorderBox coinRateBox;
    public PopupBorderBox totalCoinsBox;


    public PenInfoPopup(PenData penData)
    {
        this.penData = penData;

        // The size is fixed at 140 by 200, so innerWidth is 124. The layout traces below use these
        // numbers.
        Setup(140, 200);

        // title
        string titleStr = penData.animalData.title + " Info";
        titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, titleStr, DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
        contentContainer.AddChild(titleLabel);
        titleLabel.y = this.height/2 - 11;


        // animal icons flank title
        AnimalIcon leftAni = new AnimalIcon(penData.animalData);
        // scaleX -1 mirrors the left icon. The icons sit 15 and 13 units beyond the title's half
        // text width.
        leftAni.scaleX = -1;
        leftAni.SetPosition(-titleLabel.textWidth/2 - 15, titleLabel.y - 2);
        contentContainer.AddChild(leftAni);

        AnimalIcon rightAni = new AnimalIcon(penData.animalData);
        rightAni.SetPosition(titleLabel.textWidth/2 + 13, titleLabel.y - 2);
        contentContainer.AddChild(rightAni);




        // labels box
        float innerWidth = width - 16;
        float boxWidth;
        float boxHeight;
        float x, y;







        // first box : Rarity, In Zoo, Freed
        float topBoxHeightOffset = 3;
        float bottomBoxHeightOffset = 3;
        float sideBoxWidthOffset = 3;

        // The top row's centre y is 100 - 42 = 58, and the rarity box centres at x -62 + 27 = -35.
        y = this.height/2 - 42;

        boxHeight = 24;
        boxWidth = 54;
        x = -innerWidth/2 + boxWidth/2;
        rarityBox = AddBorderBox(x, y, boxWidth, boxHeight);


        // Each step adds the previous box's half width, then the new half width plus a 3 gap.
        // Count lands at -35 + 27 + 16 + 3 = 11 and freed at 11 + 16 + 16 + 3 = 46, whose right
        // edge 62 meets innerWidth/2 exactly.
        x += boxWidth/2;
        boxWidth = 32;
        x += boxWidth/2 + sideBoxWidthOffset;
        countBox = AddBorderBox(x, y, boxWidth, boxHeight);


        x += boxWidth/2;
        boxWidth = 32;
        x += boxWidth/2 + sideBoxWidthOffset;
        freedBox = AddBorderBox(x, y, boxWidth, boxHeight);




        // second box : Level Progress

        y -= boxHeight/2 + bottomBoxHeightOffset;

        // y drops past the top row's half height and a 3 gap, then by the new half height: 58 - 12
        // - 3 - 15 = 28.
        x = 0;
        boxWidth = innerWidth;
        boxHeight = 30;
        y -= boxHeight/2;

        levelBox = AddBorderBox(x, y, boxWidth, boxHeight);




        // third box : Awake Time and Coins / Min


        y -= boxHeight/2 + topBoxHeightOffset;

        // The third row's centre is 28 - 15 - 3 - 14 = -4, and the awake box spans -62 to -2.
        boxWidth = 60;
        boxHeight = 28;
        x = -innerWidth/2 + boxWidth/2;
        y -= boxHeight/2;

        awakeBox = AddBorderBox(x, y, boxWidth, boxHeight);


        // The net shift is +63, putting the coin-rate box at x 30 with width 61, so it spans -0.5
        // to 60.5.
        x += boxWidth + sideBoxWidthOffset+1;
        x -= 1;

        boxWidth += 1;

        coinRateBox = AddBorderBox(x, y, boxWidth, boxHeight);



        // last box : Total Coins
        y -= boxHeight/2 + topBoxHeightOffset;

        // The last row's centre is -4 - 14 - 3 - 15 = -36.
        x = 0;
        boxWidth = innerWidth;
        boxHeight = 30;
        y -= boxHeight/2;

        totalCoinsBox = AddBorderBox(x, y, boxWidth, boxHeight);








        // Data



        // TOP BOX

        CreateDesc(rarityBox, "RARITY");

        AnimalRarity animalRarity = penData.animalData.rarity;

        DualLabel rarityLabel = new DualLabel(DZFonts.MEDIUM_BOLD, animalRarity.name.ToUpper(), animalRarity.lightColor, DZColors.TEXT_SHADOW);
        rarityLabel.SetPosition(rarityBox.x, rarityBox.y - 1);
        contentContainer.AddChild(rarityLabel);


        CreateDesc(countBox, "IN ZOO");

        DualLabel countLabel = new DualLabel(DZFonts.MEDIUM_BOLD, penData.count.ToString(), Color.white, DZColors.TEXT_SHADOW);
        countLabel.SetPosition(countBox.x, countBox.y - 1);
        contentContainer.AddChild(countLabel);
        
        
        CreateDesc(freedBox, "FREED");

        // The freed count uses a stat keyed by animal slug, while the total-coins stat below is
        // keyed by pen slug.
        int freedCount = Core.statsData.GetStat("freeAni_" + penData.animalData.slug);

        DualLabel freedLabel = new DualLabel(DZFonts.MEDIUM_BOLD, freedCount.ToString(), Color.white, DZColors.TEXT_SHADOW);
        freedLabel.SetPosition(freedBox.x, freedBox.y - 1);
        contentContainer.AddChild(freedLabel);






        // PROGRESS BOX


        contentContainer.AddChild(levelBar = new AniMultiLevelBar(penData, false));
        // The bar is drawn 6 below the box centre, leaving room for the caption added above it.
        levelBar.SetPosition(levelBox.x, levelBox.y - 6);

        CreateDesc(levelBox, "LEVEL PROGRESS");




        // LAST BOX


        CreateDesc(awakeBox, "AWAKE TIME");

        // Ticks are 100-nanosecond units, so dividing by TicksPerSecond gives seconds, truncated
        // by the cast. For example, 18,000,000,000 ticks is 1800 seconds.
        int maxSeconds = (int)(penData.levelMaxAwakeTicks / TimeSpan.TicksPerSecond);

        DualLabel awakeLabel = new DualLabel(DZFonts.MEDIUM_BOLD, DZUtils.FormatTime(maxSeconds, true), DZColors.TEXT_TIME_BLUE_LIGHT, DZColors.TEXT_SHADOW);
        awakeLabel.SetPosition(awakeBox.x, awakeBox.y);
        contentContainer.AddChild(awakeLabel);



        CreateDesc(coinRateBox, "COINS/MIN");

        // One decimal place is shown, e.g. 3 displays as "3.0" and 1.5 as "1.5".
        string coinRateStr = string.Format("{0:0.0}", penData.levelCoinsPerMinute) + DZFonts.COIN_WITH_SPACE;
        
        DualLabel coinRateLabel = new DualLabel(DZFonts.MEDIUM_BOLD, coinRateStr, DZColors.TEXT_COIN_YELLOW_LIGHT, DZColors.TEXT_SHADOW);
        coinRateLabel.SetPosition(coinRateBox.x, coinRateBox.y);
        contentContainer.AddChild(coinRateLabel);





        // total coins

        CreateDesc(totalCoinsBox, "TOTAL COINS EARNED");



        int totalCoins = Core.statsData.GetCoinStat("penEarn_" + penData.slug);

        DualLabel totalCoinsLabel = new DualLabel(DZFonts.MEDIUM_BOLD, DZUtils.Commafy(totalCoins.ToString()) + DZFonts.COIN_WITH_SPACE, DZColors.TEXT_COIN_YELLOW_LIGHT, DZColors.TEXT_SHADOW);
        totalCoinsLabel.SetPosition(totalCoinsBox.x, totalCoinsBox.y);
        contentContainer.AddChild(totalCoinsLabel);


        // fluid mechanics!
        totalCoinsLabel.ListenForUpdate(() =>
        {
            // The label is rebuilt each update from the same stat key, so earnings that arrive
            // while the popup is open appear live.
            totalCoinsLabel.text = DZUtils.Commafy(Core.statsData.GetCoinStat("penEarn_" + penData.slug).ToString()) + DZFonts.COIN_WITH_SPACE;
        });



        
        // hat button


        float bottomButtonWidth = 62;
        float bottomButtonHeight = 30;
        float buttonY = -height/2 + 22;
        float hatButtonX = 32;
        // The hat button is widened by 14 and Ok narrowed by 14, and both shift right by 7. The
        // hat button then spans -63 to 13 and Ok spans 15 to 63.
        float hatButtonWidthAdjust = 14;



        hatButton = new SimpleButton("Manage Hats", bottomButtonWidth + hatButtonWidthAdjust, bottomButtonHeight, SimpleButtonColor.Orange);
        contentContainer.AddChild(hatButton);
        hatButton.effectManager = Core.popupEffectManager;
        hatButton.y = buttonY;
        hatButton.x = -hatButtonX + hatButtonWidthAdjust/2;
        hatButton.SignalTap += (b) =>
        {
            Core.popupManager.CloseCurrentPopup();



            // show hat popup
            HatConfigPanel.penData = penData;

            // The pen is handed over through HatConfigPanel's static field, and the panel is shown
            // 0.15 seconds after this popup was told to close.
            Futile.instance.StartDelayedCallback(() =>
            {
                Core.panelManager.ShowPanel(PanelType.HatConfig);
            },
            0.15f);
        };




        // okay button hoo ha
        
        okButton = new SimpleButton("Ok!", bottomButtonWidth - hatButtonWidthAdjust, bottomButtonHeight, SimpleButtonColor.Green);
        contentContainer.AddChild(okButton);
        okButton.effectManager = Core.popupEffectManager;
        okButton.y = buttonY;
        okButton.x = hatButtonX + hatButtonWidthAdjust/2;
        okButton.SignalTap += (b) =>
        {
            Core.popupManager.CloseCurrentPopup();
        };





    }




    /// <summary>
    /// The caption is added to the popup itself rather than contentContainer, at the box's top edge
    /// less 3, in white at 60% alpha.
    /// </summary>
    private void CreateDesc(PopupBorderBox borderBox, string desc)
    {
        FLabel descLabel = new FLabel(DZFonts.SMALL, desc);
        AddChild(descLabel);
        descLabel.color = new Color(1, 1, 1, 0.6f);
        descLabel.x = borderBox.x;
        descLabel.y = borderBox.y + borderBox.height/2 - 3;
    }



    
    /// <summary>
    /// Here an outside tap closes the popup directly instead of going through a button handler.
    /// </summary>
    public override void HandleBlockerTap()
    {
        Core.popupManager.CloseCurrentPopup();
    }



    public override void Disable()
    {
        base.Disable();
    }
}
