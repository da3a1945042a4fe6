/*
 * Decides on each call whether to show an ad, but never in toddler mode and only after the second
 * region is unlocked. A static counter chooses between a full-screen Chartboost interstitial and a
 * custom ad whose text and icon arrive through a callback that builds a popup. A separate method
 * shows a fixed popup advertising another game.
 */
using UnityEngine;
using System;
using System.IO;

public class CrossPromoManager {

    /// <summary>
    /// Static, so all instances share it; it advances only on checks made after the unlock.
    /// </summary>
    static int _numTimesExited = 4;

    public CrossPromoManager() 
    {
    }

    public void DoCrossPromoCheck()
    {
        if(Core.settingsData.toddlerModeOn){return;}

        bool	unlockedSecondRegion   	= Core.playerData.tutorialAccounts.Get("SecondRegion") == 1;

        if( unlockedSecondRegion )
        {
            // With Chartboost disabled the modulo is never evaluated, and every check falls
            // through to the custom ad.
            if( Config.CHARTBOOST_ENABLED && (_numTimesExited % Config.CROSSPROMO_AD_RATE == 0) ) 
            {
                ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
            }
            else if( Config.TINYADS_ENABLED )
            {
                TinyAdsPlugin.RequestAndDisplayCustomAd(DisplayTinyAd);
            }
        
            _numTimesExited++;
        }
    }

    ///
    /// TINYADS SYSTEM
    ///
    public void DisplayTinyAd(string adText, string noButtonText, string yesButtonText, string iconPngPath)
    {
        FSprite iconSprite = null;

        // A null or empty path gives a popup with no icon.
        if( iconPngPath != null && iconPngPath.Length > 0 )
        {
            byte[] bytes = File.ReadAllBytes(iconPngPath);
            Texture2D tempFile = new Texture2D(1, 1);
            tempFile.LoadImage(bytes);
            string textureName = "TinyAdIcon";
            // Unloading first frees an earlier ad's icon held under the same name, so the new
            // texture replaces it.
            Futile.atlasManager.ActuallyUnloadAtlasOrImage(textureName);
            Futile.atlasManager.LoadAtlasFromTexture(textureName, tempFile);

            iconSprite = new FSprite(textureName);
            iconSprite.scale = 1.5f * Futile.displayScaleInverse;
        }


        CrossPromoPopup popup = new CrossPromoPopup( iconSprite, adText, yesButtonText, noButtonText );

        // Only the accept button reports a clickthrough.
        popup.okButton.SignalTap += (SimpleButton b) => TinyAdsPlugin.CustomAdClickthrough();

        Core.popupManager.ShowPopup(popup);
    }

    /// 
    /// CROSSY ROAD SYSTEM
    ///
    public void DisplayCrossyRoadPromo()
    {
        FSprite iconSprite = new FSprite("UI/Misc/CrossyRoadIcon");

        string adText = "If you enjoy Disco Zoo,\nyou'll love Crossy Road!\nIt's FREE, check it out!";
        string okButtonText = "Get It!";
        string declineButtonText = "Nope";


        CrossPromoPopup popup = new CrossPromoPopup( iconSprite, adText, okButtonText, declineButtonText );

        popup.okButton.SignalTap += (SimpleButton b) =>
        {
            // The tap is logged before the store page opens.
            if(Config.FLURRY_ENABLED) {FlurryPlugin.instance.LogEvent("CrossPromo", "Type", "ClickedCrossyPopup");}
            Application.OpenURL("https://itunes.apple.com/app/crossy-road-endless-arcade/id924373886");
        };

        Core.popupManager.ShowPopup(popup);

    }
}
