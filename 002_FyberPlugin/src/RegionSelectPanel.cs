/*
 * Lists either the space or the standard regions as a column of rows, each a region button with a
 * square info button to its left. Regions are walked in list order. The first region not yet
 * unlocked becomes a purchase button, and every later region becomes a disabled, title-only
 * button. Tapping an unlocked region makes it the player's current region and closes panels. The
 * purchase button opens the matching aircraft, balloon or spacecraft popup, and the info button
 * opens a region info popup even when disabled.
 */
using UnityEngine;

public class RegionSelectPanel : Panel
{
    /// <summary>
    /// Selects space regions, spacecraft wording and space-coin costs.
    /// </summary>
    public bool isSpace;

    public RegionSelectPanel(bool isSpace) : base(PanelType.RegionSelect)
    {
        this.isSpace = isSpace;

        Setup(Config.PANEL_WIDTH + 10f, Futile.screen.height - 22f);

        DualLabel titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, isSpace ? "Choose rescue spacecraft!" : "Choose rescue aircraft!");
        contentContainer.AddChild(titleLabel);
        titleLabel.y = -15f;

        FXPlayer.OpenHangar();

        SetupRegions();
    }

    private void SetupRegions()
    {
        var regions = isSpace ? Core.animalPedia.spaceRegions : Core.animalPedia.standardRegions;

        // The info button is 27 units square, and the two buttons overlap by 1 unit because
        // spacing is -1. Example: on a wide panel the region button gets 150 - (27 - 1) = 124.
        float regionButWidth = Mathf.Min(150f, width - 14f);
        const float regionButHgt = 27f;

        float exploreButWidth = regionButHgt;

        const float spacingB = -1f;
        const float spacingA = -1f;

        const float baseY = -26f;

        regionButWidth -= (exploreButWidth + spacingB);

        int regionCount = regions.Count;
        // Example: 5 regions give 5 * 27 + 4 * -1 = 131 units.
        float totalHeight = (regionCount * regionButHgt) + ((regionCount - 1) * spacingA);

		// Set at the first locked region and kept for the rest of the loop.
		bool allLocked = false;
        float curY = 0f;

        for (int i = 0; i < regions.Count; i++)
        {
            RegionData region = regions[i];

            SimpleButton regionButton = new SimpleButton(string.Empty, regionButWidth, regionButHgt, region.theme.simpleButtonColor, false);
            // Shifting right by 13 keeps the pair centred: with width 124, the region button spans
            // -49..75 and the info button spans -75..-48.
            regionButton.x = (exploreButWidth + spacingB) / 2;
            // Rows step down 26 units (27 high, -1 spacing), starting 26 below the top.
            regionButton.y = baseY - regionButHgt / 2 - (i * (regionButHgt + spacingA));
            curY = regionButton.y - regionButHgt / 2;
            regionButton.effectManager = Core.popupEffectManager;
            contentContainer.AddChild(regionButton);


            bool needsUnlocking = false;

			if(allLocked)
			{
				regionButton.mainLabel.text = region.title + string.Empty;
				regionButton.isEnabled = false;
			}
			else
			{
				DualLabel regionCostLabel = new DualLabel(DZFonts.SMALL, string.Empty, Color.white, DZColors.TEXT_SHADOW);
				regionButton.AddChild(regionCostLabel);
				regionCostLabel.y = -3;
				regionButton.mainLabel.y = 7f;
				regionCostLabel.alpha = 0.9f;
                
				if(!region.HasBeenUnlocked())
				{
					needsUnlocking = true;
					allLocked = true;
				}

                if(needsUnlocking)
                {
                    // PURCHASE
                    if(region.aircraft == null)
                    {
                        // A locked region with no aircraft cannot be bought and gets no tap
                        // handler.
                        regionButton.mainLabel.text = "[COMING SOON]";
                    }
                    else
                    {
                        regionButton.mainLabel.text = "Buy " + region.aircraft.title;
                        regionButton.mainLabel.mainLabel.color = DZColors.LIGHT_YELLOW;
                        regionCostLabel.text = "(UNLOCKS " + region.title + ")";
                        regionCostLabel.mainLabel.color = DZColors.LIGHT_YELLOW;

						if(region.CheckIsPurchasable())
						{
							regionButton.shouldBlink = true;
						}

						regionButton.SignalTap += delegate(SimpleButton b)
						{
							if(isSpace)
							{
								SpacecraftPopup popup = new SpacecraftPopup(region);
								Core.popupManager.ShowPopup(popup);
								Core.panelManager.CloseOpenPanels();
							}
							else
							{
								// The region with slug "Farm" uses the balloon popup.
								if(region.slug == "Farm")
								{
									AircraftBalloonPopup popup = new AircraftBalloonPopup(region);
									Core.popupManager.ShowPopup(popup);
									Core.panelManager.CloseOpenPanels();
								}
								else
								{
									AircraftPopup popup = new AircraftPopup(region);
									Core.popupManager.ShowPopup(popup);
									Core.panelManager.CloseOpenPanels();
								}
							}
							
						};
                    }
                }
				else
				{
					regionButton.mainLabel.text = region.title;
					if(isSpace)
					{
						// The cost comes from the region, formatted with commas, in space coins or
						// coins.
						regionCostLabel.text = "(" + DZUtils.Commafy(region.GetExploreCost().ToString()) + DZFonts.SPACECOIN_WITH_SPACE + " per rescue)";
					} else {
						regionCostLabel.text = "(" + DZUtils.Commafy(region.GetExploreCost().ToString()) + DZFonts.COIN_WITH_SPACE + " per rescue)";
					}
                    regionCostLabel.mainLabel.color = DZColors.LIGHT_YELLOW;
					
					regionButton.SignalTap += delegate(SimpleButton b){
						if(isSpace){
							Core.playerData.currentSpaceRegion = region;
						} else {
							Core.playerData.currentRegion = region;
						}

						Core.panelManager.CloseOpenPanels();
					};
				}
			}

            //Explore Button
            SimpleButton exploreButton = new SimpleButton(string.Empty, exploreButWidth, regionButHgt, region.theme.simpleButtonColor, false);
			FSprite infoSprite = new FSprite("UI/Toast/ToastIcon_Info");
			infoSprite.SetPosition(0.25f, 0.5f);
			exploreButton.AddChild(infoSprite);
            contentContainer.AddChild(exploreButton);
            exploreButton.effectManager = Core.popupEffectManager;
			// Disabled on the purchase row and on every row after it; otherwise it matches the
			// region button.
			exploreButton.isEnabled = needsUnlocking ? false : regionButton.isEnabled;

			exploreButton.canTapWhileDisabled = true;
			infoSprite.alpha = exploreButton.isEnabled ? 1f : 0.8f;

            exploreButton.SignalTap += delegate(SimpleButton b){
                RegionInfoPopup popup = new RegionInfoPopup(region);
                // Needing the coins label makes the popup manager show both coins and bux above
                // the dim.
                popup.needsCoinsLabel = true;
                Core.popupManager.ShowPopup(popup);
            };

			// Copies the handlers attached to SignalTap at this moment, so disabled taps also open
			// the info popup. A handler added to SignalTap later would not be copied.
			exploreButton.SignalDisabledTap += exploreButton.SignalTap;

            exploreButton.y = regionButton.y;
            exploreButton.x = regionButton.x - regionButton.width / 2 - spacingB - (exploreButWidth / 2);

			// The highlight marks the single purchasable row.
			if(needsUnlocking)
			{
				FSliceSprite selection = new FSliceSprite ("UI/ButtonSelection", regionButWidth, regionButHgt, 12, 12, 12, 12);
				selection.SetPosition(regionButton.GetPosition());
				contentContainer.AddChild(selection);
				selection.alpha = 0.5f;
				selection.color = new Color(1, 1, 0.5f);
			}
        }

        // The scroll range covers all rows plus 32 units of heading space, minus the panel height.
        float maxScroll = totalHeight + 32f - height;
        EnableScrolling(maxScroll);
    }

    public override void Disable()
    {
        base.Disable();
    }
}
