/*
 * A store popup offering the ZooPedia. After the title it builds one of three bodies. With IAP
 * enabled and store data loaded, it shows a description and a buy button priced from the store
 * item. With IAP enabled but no store data, it shows a connection error. With IAP disabled, it
 * shows a notice. A Close button closes it through storePopupManager, and a tap on the blocker
 * runs the same handler.
 */
using UnityEngine;

public class BuyZoopediaPopup : Popup{
	public DualLabel titleLabel;
	public SimpleButton okButton;

	public BuyZoopediaPopup()
    {
        popupBGElementName = "UI/Store/StorePopupBG";
		Setup(Config.POPUP_WIDTH,146);

		titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD,"Hey there, want to buy\n the ZooPedia?",DZColors.POPUP_BROWN,DZColors.POPUP_BROWN_SHADOW);
		contentContainer.AddChild(titleLabel);
		// Puts the title 14 units below the popup's top edge.
		titleLabel.y = height/2 - 14;

        if (Config.IAP_ENABLED == true)
        {
            if (StoreManager.StoreDataAvailable == true)
            {

                DualLabel storeXmlDesc = new DualLabel(DZFonts.MEDIUM, "The ZooPedia contains the\npatterns for every single\nanimal in the game!", DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
                contentContainer.AddChild(storeXmlDesc);
                storeXmlDesc.y = titleLabel.y - 30;

                // The store id is the prefix joined to the ZooPedia id. If Unibiller has no such
                // item, the error is logged and the popup keeps only the description and Close.
                string itemId = StoreManager.StoreIdPrefix + StoreManager.ZoopediaId;
                PurchasableItem zooItem = Unibiller.GetPurchasableItemById(itemId);
                if (zooItem != null)
                {
                    string titleText = "Buy ZooPedia!";
                    // A missing localized price shows as "ERROR" before AsciifyPrice formats it.
                    string priceText = zooItem.localizedPriceString ?? "ERROR";
                    priceText = StoreManager.AsciifyPrice(priceText);

                    SimpleButton buyButton = new SimpleButton(titleText, 100, 38, SimpleButtonColor.Cyan);

                    // Add extra price label //
                    buyButton.AddSubLabel(new DualLabel(DZFonts.SMALL, priceText, Color.white, DZColors.TEXT_SHADOW), 5, -4);

                    contentContainer.AddChild(buyButton);
                    buyButton.effectManager = Core.popupEffectManager;
                    buyButton.y = -11;

                    buyButton.canTapWhileDisabled = true;
                    // Toddler mode disables the purchase but still accepts taps, which route to
                    // the toddler notice.
                    buyButton.isEnabled = !Core.settingsData.toddlerModeOn;

                    buyButton.SignalTap += delegate(SimpleButton b)
                    {
                        // Buys the item captured above through StoreManager.
                        StoreManager.PurchaseItem(zooItem);
                    };
                    buyButton.SignalDisabledTap += delegate(SimpleButton b)
                    {
                        DZUtils.ShowDisabledForToddler();
                    };
                }
                else
                {
                    DZDebug.Log("ERROR: Couldn't find the IAP item with id = " + itemId);
                }

            }
            else
            {

                DualLabel storeErrLabel = new DualLabel(DZFonts.MEDIUM, "There was an error getting\nstore information. Check\nyour internet connection,\nyour device's settings, or\ntry again later.", DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
                contentContainer.AddChild(storeErrLabel);
            }
        }
        else
        {
            DualLabel storeDisabled = new DualLabel(DZFonts.MEDIUM, "Store is currently\ndisabled for beta.");
            contentContainer.AddChild(storeDisabled);
        }

		okButton = new SimpleButton("Close",62,30,SimpleButtonColor.Red);
		contentContainer.AddChild(okButton);
		okButton.effectManager = Core.popupEffectManager;
		// Places Close 22 units above the bottom edge.
		okButton.y = -height/2+22;
		okButton.SignalTap += delegate(SimpleButton b){
			Core.storePopupManager.CloseCurrentPopup();
		};
	}

	public override void HandleBlockerTap ()
	{
		// Reuses Close's handler so tapping outside closes the popup. If nothing is subscribed,
		// nothing happens.
		if(okButton.SignalTap != null) okButton.SignalTap(okButton);
	}
}
