/*
 * Footer under the launch pad showing the current space destination, a hangar button that opens
 * the region-select panel, and a button that buys a rescue trip and starts the aircraft's
 * take-off. HandleUpdate runs each update and once at construction. It rewrites the labels and the
 * go button's look only when the current space region changes.
 */
using System;

public class LaunchPadLotFooter : Footer
{
    public LaunchPadLotData lotData;

    RegionData _region;
    MultiDualLabel _regionMulti;
    SimpleButton _changeButton;
    SimpleButton _goButton;

    public LaunchPadLotFooter(LaunchPadLotData lotData) : base (lotData)
    {
        this.lotData = lotData;

        _regionMulti = new MultiDualLabel();
        _regionMulti.AddLabel(new DualLabel(DZFonts.SMALL, "CURRENT DESTINATION:  ", UnityEngine.Color.white, UnityEngine.Color.black.CloneWithNewAlpha(0.2f)));
        _regionMulti.AddLabel(new DualLabel(DZFonts.SMALL_BOLD, "NONE", UnityEngine.Color.white, UnityEngine.Color.black.CloneWithNewAlpha(0.2f)));
        _regionMulti.Align(0.5f);
        _regionMulti.y = 21;

        AddChild (_regionMulti);

        _changeButton = new SimpleButton("SPACE\nHANGAR", 57, 34, SimpleButtonColor.DarkBlue, false);
        AddChild(_changeButton);
            

        // Until a region is known, the go button uses the Moon region's button color and has no
        // text.
        _goButton = new SimpleButton(string.Empty, 93, 34, Core.animalPedia.GetRegionWithSlug("Moon").theme.simpleButtonColor, false);
        _goButton.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD, string.Empty, DZColors.SPACECOIN, DZColors.SPACECOIN_SHADOW), 4, -3);
        AddChild(_goButton);
        // The check also sets canTapWhileDisabled. With no region, taps are ignored; with a region
        // but too few coins, a tap shows the needs-coins prompt.
        _goButton.SetEnableCheck(() => 
        {
            _goButton.canTapWhileDisabled = _region != null;
            if(_region == null) return false;
            if(Core.playerData.spaceCoins < _region.GetExploreCost()) return false;
            return true;
        });

        _goButton.SignalTap += (b) =>
        {
            _region.PurchaseRescueTrip();

            Core.sectionManager.ShowSection(SectionType.Explore, _region, 1f);

            // The launch-pad lot may not exist, so take-off is only requested when ZooSection
            // returns one.
            var lotPad = ZooSection.instance.GetLaunchPadLot();
            if(lotPad != null)
                lotPad.FlyAircraftUp();
        };

        _goButton.SignalDisabledTap += (b) =>
        {
            DZUtils.ShowNeedsSpaceCoins();
        };

        _changeButton.x = -47;
        _goButton.x = 29;

        _goButton.y = _changeButton.y = -3;

        _changeButton.SignalTap += (b) =>
        {
            Core.panelManager.ShowPanel(PanelType.SpaceRegionSelect);
        };

        ListenForUpdate(HandleUpdate);

        HandleUpdate();
    }

    void HandleUpdate()
    {
        if(_region != Core.playerData.currentSpaceRegion)
        {
            _region = Core.playerData.currentSpaceRegion;

            // When the region becomes null, the labels keep the previous destination's text.
            if(_region != null)
            {
                _regionMulti.labels[1].text = _region.title.ToUpper();
                _regionMulti.labels[0].mainLabel.color = _region.theme.lightTextColor;
                _regionMulti.labels[1].mainLabel.color = _region.theme.whiteTextColor;
                _regionMulti.Align(0.5f);

                _goButton.button.SetElements(_region.theme.simpleButtonColor.path, _region.theme.simpleButtonColor.path);
                _goButton.mainLabel.text = "START RESCUE!";

                _goButton.subLabel.text = DZUtils.Commafy(_region.GetExploreCost().ToString()) + DZFonts.SPACECOIN_WITH_SPACE;
            }
        }

        // The hangar blink is rechecked once every 30 frames, on frames where frameCount is 11,
        // 41, 71 and so on.
        if((UnityEngine.Time.frameCount + 19) % 30 == 0)
        {
            if(Core.zooData.IsNextSpaceRegionPurchasable())
            {
                _changeButton.shouldBlink = true;
            }
            else 
            {
                _changeButton.shouldBlink = false;
            }
        }
    }

    public override void Destroy()
    {
        
    }
}
