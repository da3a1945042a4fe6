/*
 * Builds the in-app purchase store popup, showing either the DiscoBux page or the coins page. The
 * chosen page is remembered in a static so that asking for Last reopens the same page. The toggle
 * button closes this popup and opens a new one on the other page. Buy buttons are built from
 * StoreManager's id and value arrays, and only for products that Unibiller returns. A tap on a buy
 * button goes to StoreManager.PurchaseItem. Closing, by button or by blocker tap, first makes
 * every button untouchable and then asks storePopupManager to close.
 */
using UnityEngine;
using System.Collections.Generic;

public class StorePopup : Popup {
	
	public SimpleButton closeButton;
	
	/// <summary>
	/// Shared by all instances; it is overwritten whenever a popup is built with an explicit state.
	/// </summary>
	public static StorePopupState lastKnownState = StorePopupState.Bux;
	public StorePopupState storeState = StorePopupState.Bux;
	
	/// <summary>
	/// Indexed by the same position as the matching StoreManager id array, so that array must not
	/// have more entries than this one (four for Bux, three for coins).
	/// </summary>
	public static SimpleButtonColor[] buxColors = new SimpleButtonColor[] {
		new SimpleButtonColor("Bux0", RXColor.GetColorFromHex(0x00BEF9u), "UI/Store/StoreButton_Cyan3"),
		new SimpleButtonColor("Bux1", RXColor.GetColorFromHex(0x00AEF4u), "UI/Store/StoreButton_Cyan2"),
		new SimpleButtonColor("Bux2", RXColor.GetColorFromHex(0x0097EAu), "UI/Store/StoreButton_Cyan1"),
		new SimpleButtonColor("Bux3", RXColor.GetColorFromHex(0x08CFD5u), "UI/Store/StoreButton_Seafoam")
	};
	
	public static SimpleButtonColor[] coinColors = new SimpleButtonColor[] {
		new SimpleButtonColor("Coin0", RXColor.GetColorFromHex(0xF2C612u), "UI/Store/StoreButton_Yellow1"),
		new SimpleButtonColor("Coin1", RXColor.GetColorFromHex(0xF0C00Du), "UI/Store/StoreButton_Yellow2"),
		new SimpleButtonColor("Coin2", RXColor.GetColorFromHex(0xEEBA09u), "UI/Store/StoreButton_Yellow3")
	};
	
	public static SimpleButtonColor[] spaceCoinColors = new SimpleButtonColor[] {
		new SimpleButtonColor("SpaceCoin0", RXColor.GetColorFromHex(0x7FAA10u), "UI/Store/StoreButton_Green1")
	};
	
	/// <summary>
	/// Every button made by CreateIAPButton is added here, so all of them can be disabled at once.
	/// </summary>
	public List<SimpleButton> buyButtons = new List<SimpleButton>();
	
	public StorePopup(StorePopupState state) : base() {
		if(state == StorePopupState.Last) {
			// We asked for the last one
			storeState = lastKnownState;
		}
		else {
			storeState = state;
			lastKnownState = state;
		}
		
		this.height = 214;
		needsCoinsLabel = true;
		// The space coin label appears if quests are available or the player already holds space
		// coins.
		needsSpaceCoinsLabel = Core.questManager.canQuest || Core.playerData.spaceCoins > 0;
		popupBGElementName = "UI/Store/StorePopupBG";
		
		Setup(Config.POPUP_WIDTH, height);
		
		
		// Title
		FSprite title = new FSprite("UI/Store/StoreTitle");
		title.y = height/2 - 14;
		contentContainer.AddChild(title);
		RXWatcher.Watch(title);
		
		closeButton = new SimpleButton("Close", 50, 24, SimpleButtonColor.Orange, false);
		// Placed relative to the screen's bottom-left corner; subtracting the popup's own y
		// converts that into content coordinates.
		closeButton.SetPosition((-Config.HALF_WIDTH + 26), (-Config.HALF_HEIGHT + 13) - y);
		contentContainer.AddChild(closeButton);
		// Buttons are disabled first so that nothing else can be tapped while the close animation
		// runs.
		closeButton.SignalTap += delegate(SimpleButton b) {
			SetAllBuyButtonsTouchable(false);
			closeButton.button.isTouchable = false;
			
			Core.storePopupManager.CloseCurrentPopup();
		};
		
		
		// Setup the store buttons
		if(Config.IAP_ENABLED) {
			// Without store data no buy buttons are built, and only an error label is shown.
			if(StoreManager.StoreDataAvailable) {
				
				
				// Toggle button
				FSliceSprite topBox = AddBorderBox(0, height/2 - 26, Config.POPUP_WIDTH-14, 37);
				float toggleButtonHeight = 33;
				SimpleButton toggleButton;
				
				if(storeState == StorePopupState.Bux) {
					// The toggle always offers the page not currently shown.
					toggleButton = new SimpleButton(DZFonts.COIN_CHAR+" GET COINS "+DZFonts.COIN_CHAR, topBox.width-4, toggleButtonHeight, coinColors[0], false);
				}
				else {
					toggleButton = new SimpleButton(DZFonts.BUX_CHAR+" GET DISCOBUX "+DZFonts.BUX_CHAR, topBox.width-4, toggleButtonHeight, buxColors[0], false);
				}
				toggleButton.SetPosition(0, topBox.y - 3 - toggleButtonHeight/2);
				contentContainer.AddChild(toggleButton);
				
				toggleButton.SignalTap += delegate(SimpleButton b) {
					SetAllBuyButtonsTouchable(false);
					
					if(storeState == StorePopupState.Bux) {
						// Building the new popup with an explicit state also updates
						// lastKnownState.
						Core.storePopupManager.CloseThenShowPopup(new StorePopup(StorePopupState.Coins));
					}
					else {
						Core.storePopupManager.CloseThenShowPopup(new StorePopup(StorePopupState.Bux));
					}
				};
				
				if(storeState == StorePopupState.Bux) { DoBuxSetup(topBox); } else { DoCoinsSetup(topBox); };
			}
			else {
				// Tell user that there was an error
				DualLabel errorLabel = new DualLabel(DZFonts.MEDIUM, "There was an error getting\nstore information. Check\nyour internet connection,\nyour device's settings, or\ntry again later.", DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
				contentContainer.AddChild(errorLabel);
			}
		}
		else {
			DualLabel storeOffLabel = new DualLabel(DZFonts.MEDIUM, "Store is currently\ndisabled for beta.");
			contentContainer.AddChild(storeOffLabel);
		}
		
	}
	
	private void DoBuxSetup(FSliceSprite topBox) {
		// Border boxes are top-anchored, so this y is the box's top edge, set 3 below the bottom
		// of topBox.
		FSliceSprite addFundsBox = AddBorderBox(0, topBox.y - topBox.height - 3, topBox.width, 140);
		
		string[] iconElements = new string[] { "TinyBuxstack", "SmallBuxstack", "LargeBuxstack", "HugeBuxstack" };
		float[] iconOffsets = new float[] {    -2, -2, 0, 0 };
		
		float buttonWidth = (topBox.width - 4);
		float buttonHeight = 33;
		// The first button is centred 3 below the box top, and each later button sits 34 lower (33
		// + 1). For example, with the box top at 50, buttons sit at 30.5, then -3.5.
		float buttonY = addFundsBox.y - 3 - buttonHeight/2;
		for(int i = 0; i < StoreManager.StoreBuxIds.Length; i++) {
			string id = StoreManager.StoreIdPrefix + StoreManager.StoreBuxIds[i];
			PurchasableItem IAPItem = Unibiller.GetPurchasableItemById(id);
			// A missing product is logged and skipped without moving buttonY, so the remaining
			// buttons close up with no gap.
			if(IAPItem != null) {
				string description = DZUtils.Commafy(StoreManager.StoreBuxValues[i].ToString()) + " "+DZFonts.BUX_CHAR;
				string price = ((IAPItem.localizedPriceString) != null) ? IAPItem.localizedPriceString : "ERROR";
				
				SimpleButton buyButton = CreateIAPButton(buttonWidth, buttonHeight, price, description, iconElements[i], iconOffsets[i], buxColors[i]);
				buyButton.y = buttonY;
				contentContainer.AddChild(buyButton);
				RXWatcher.Watch(buyButton);
				
				// IAPItem is declared inside the loop body, so each closure captures its own
				// product rather than the last one.
				buyButton.SignalTap += delegate(SimpleButton b) {
					StoreManager.PurchaseItem(IAPItem);
				};
				
				buttonY -= buttonHeight+1;
			}
			else {
				DZDebug.Log("ERROR: Couldn't find the IAP item with id = "+id);
			}
		}
	}
	
	private void DoCoinsSetup(FSliceSprite topBox) {
		// The coins page stacks two boxes, 1 unit apart: a large one for coin packs and a small
		// one below it for space coins.
		FSliceSprite addFundsBox = AddBorderBox(0, topBox.y - topBox.height - 1, topBox.width, 105);
		FSliceSprite spaceCoinsBox = AddBorderBox(0, addFundsBox.y - addFundsBox.height - 1, addFundsBox.width, 37);
		
		string[] iconElements = new string[] { "SmallCoinStack", "LargeCoinStack", "HugeCoinStack" };
		float[] iconOffsets = new float[] {    0, 0, 0 };
		
		string[] spaceIconElements = new string[] { "SpaceCoinStack" };
		float[] spaceIconOffsets = new float[] {    0 };
		
		// Setup add funds buttons
		float buttonWidth = (topBox.width - 4);
		float buttonHeight = 33;
		float buttonY = addFundsBox.y - 3 - buttonHeight/2;
		
		for(int i = 0; i < StoreManager.StoreCoinIds.Length; i++) {
			string id = StoreManager.StoreIdPrefix + StoreManager.StoreCoinIds[i];
			PurchasableItem IAPItem = Unibiller.GetPurchasableItemById(id);
			if(IAPItem != null) {
				string description = DZUtils.Commafy(StoreManager.StoreCoinValues[i].ToString()) + " "+DZFonts.COIN_CHAR;
				string price = ((IAPItem.localizedPriceString) != null) ? IAPItem.localizedPriceString : "ERROR";
				
				SimpleButton buyButton = CreateIAPButton(buttonWidth, buttonHeight, price, description, iconElements[i], iconOffsets[i], coinColors[i]);
				buyButton.y = buttonY;
				contentContainer.AddChild(buyButton);
				RXWatcher.Watch(buyButton);
				
				buyButton.SignalTap += delegate(SimpleButton b) {
					StoreManager.PurchaseItem(IAPItem);
				};
				
				buttonY -= buttonHeight+1;
			}
			else {
				DZDebug.Log("ERROR: Couldn't find the IAP item with id = "+id);
			}
		}
		
		// Setup add space coins buttons
		buttonY = spaceCoinsBox.y - 3 - buttonHeight/2;
		for(int i = 0; i < StoreManager.StoreSpaceCoinIds.Length; i++) {
			string id = StoreManager.StoreIdPrefix + StoreManager.StoreSpaceCoinIds[0];
			PurchasableItem IAPItem = Unibiller.GetPurchasableItemById(id);
			if(IAPItem != null) {
				string description = DZUtils.Commafy(StoreManager.StoreSpaceCoinValues[i].ToString()) + " "+DZFonts.SPACECOIN_CHAR;
				string price = ((IAPItem.localizedPriceString) != null) ? IAPItem.localizedPriceString : "ERROR";
				
				SimpleButton buyButton = CreateIAPButton(buttonWidth, buttonHeight, price, description, spaceIconElements[i], spaceIconOffsets[i], spaceCoinColors[0]);
				buyButton.SetPosition(0, buttonY);
				contentContainer.AddChild(buyButton);
				RXWatcher.Watch(buyButton);
				
				buyButton.SignalTap += delegate(SimpleButton b) {
					StoreManager.PurchaseItem(IAPItem);
				};
				
				buttonY -= buttonHeight+1;
			}
			else {
				DZDebug.Log("ERROR: Couldn't find the IAP item with id = "+id);
			}
		}
	}
	
	
	public override void Show(float delay) {
		base.Show(delay);
		
		// Close button in
		closeButton.scale = 0;
		// Scale is zeroed first so the close button pops in with a back-out ease, 0.1s after the
		// popup's own delay.
		Go.to (closeButton, 0.3f, new TweenConfig().scaleXY(1).setDelay(delay+0.1f).backOut());
	}
	
	private void SetAllBuyButtonsTouchable(bool touchable) {
		foreach(SimpleButton b in buyButtons) {
			b.button.isTouchable = touchable;
		}
	}
	
	/// <summary>
	/// Adds a half-transparent, 9-slice rounded box anchored at its top centre and returns it, so
	/// callers can place the next element from its y and height.
	/// </summary>
	private FSliceSprite AddBorderBox(float boxX, float boxY, float boxW, float boxH) {
		FSliceSprite border = new FSliceSprite("UI/Rounded2_InnerShadow", boxW, boxH, 4, 4, 4, 4);
		border.alpha = 0.5f;
		border.SetAnchor(0.5f, 1);
		border.SetPosition(boxX, boxY);
		contentContainer.AddChild(border);
		RXWatcher.Watch(border);
		return border;
	}
	
	/// <summary>
	/// Builds one purchase button with the amount as the main label and the price as the sub-label.
	/// Both labels are shifted right by a quarter of the width minus 3, and the icon is mirrored to
	/// the same distance on the left. For example, bWidth 100 gives labels at x 22 and the icon at
	/// x -22. The button is also registered in buyButtons.
	/// </summary>
	private SimpleButton CreateIAPButton(float bWidth, float bHeight, string price, string description, string iconElem, float iconOffset, SimpleButtonColor buttonColor) {
		DZDebug.Log("CreateIAPButton: price = "+price+", description = "+description);
		
		// NOTE: We need to parse the price to fix it
		string asciifiedPrice = StoreManager.AsciifyPrice(price);
		
		// Main box
		SimpleButton buyButton = new SimpleButton(description, bWidth, bHeight, buttonColor, false);
		buyButton.AddSubLabel(new DualLabel(DZFonts.SMALL, asciifiedPrice), 6, -4);
		float labelX = (bWidth / 4) - 3;
		buyButton.mainLabel.x = labelX;
		buyButton.subLabel.x = labelX;
		
		// Prize icon
		FSprite icon = new FSprite("UI/Store/"+iconElem);
		buyButton.AddChild(icon);
		icon.x = -labelX;
		icon.y = iconOffset;
		RXWatcher.Watch(icon);
		
		buyButtons.Add(buyButton);
		
		return buyButton;
	}
	
	/// <summary>
	/// A blocker tap runs the close button's handler, so it also disables the buttons before
	/// closing. Without a handler it does nothing.
	/// </summary>
	public override void HandleBlockerTap() {
		// Allow the user to cancel out the view
		if (closeButton.SignalTap != null) {
			closeButton.SignalTap(closeButton);
		}
	}
}
