/*
 * Builds the game's modal popups on top of a Popup base class. Each constructor sizes the panel
 * with Setup, adds labels, sprites and SimpleButtons, and wires each button's SignalTap delegate
 * to close the popup through the popup manager or to open a follow-up popup. Purchase popups check
 * the player's coins or bux, debit through Core.accountant and then raise SignalBuyComplete.
 * Chained flows such as confirmations, cloud settings and trophy info swap popups with
 * CloseThenShowPopup, and their cancel handlers rebuild the previous popup from scratch.
 * HandleBlockerTap overrides turn a tap outside the panel into a cancel or close tap, and Disable
 * overrides stop touches on the buttons.
 */
using UnityEngine;
using System;
using System.Text;

//====================================================================================================
//==== HORIZONTAL LINE OF POPUP TYPES
//====================================================================================================
#region Alert Popup

public class AlertPopup : Popup
{
	
	public DualLabel titleLabel;
	public DualLabel messageLabel;
	public SimpleButton okButton;
	public SimpleButton cancelButton;
	
	/// <summary>
	/// Layout is measured from the panel centre, so height * 0.5f is the top edge. The title sits
	/// 14 units below the top, the message 36 below, and the buttons 22 above the bottom. With
	/// canCancel false only the centred Ok button exists and cancelButton stays null.
	/// </summary>
	public AlertPopup(string title, string message, float height, bool canCancel = false)
	{
		width = Config.POPUP_WIDTH;
		
		Setup(width, height);

		titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD,title,DZColors.POPUP_BROWN,DZColors.POPUP_BROWN_SHADOW);
		contentContainer.AddChild(titleLabel);
		titleLabel.y = this.height * 0.5f - 14;

		messageLabel = new DualLabel(DZFonts.MEDIUM,message,DZColors.POPUP_BROWN,DZColors.POPUP_BROWN_SHADOW);
		contentContainer.AddChild(messageLabel);
		messageLabel.y = this.height * 0.5f - 36;

		float buttonWidth = 62;
		float buttonHeight = 30;
		float buttonY = -this.height * 0.5f + 22;

		okButton = new SimpleButton("Ok!", buttonWidth, buttonHeight,SimpleButtonColor.Green);
		contentContainer.AddChild(okButton);
		okButton.effectManager = Core.popupEffectManager;
		okButton.y = buttonY;
		
		// Default handler: Ok only closes the popup. Callers that add more with += run after this
		// close. Callers that assign with = replace it entirely.
		okButton.SignalTap += delegate(SimpleButton button) 
		{
			manager.CloseCurrentPopup();
		};
		
		if (canCancel)
		{
			cancelButton = new SimpleButton("Cancel", buttonWidth, buttonHeight,SimpleButtonColor.Red);
			contentContainer.AddChild(cancelButton);
			cancelButton.effectManager = Core.popupEffectManager;
			cancelButton.y = buttonY;
			
			cancelButton.SignalTap += delegate(SimpleButton button) 
			{
				manager.CloseCurrentPopup();
			};
			
			// Places the two buttons symmetrically about the centre. For a width of 200 and
			// 62-unit buttons: (200 - 124) / 6 + 31 - 2 ≈ 41.67, so Cancel sits at about -41.67
			// and Ok at about +41.67.
			float distance = ((width - buttonWidth - buttonWidth) / 6f) + (buttonWidth / 2f)-2;			
			cancelButton.x = -distance;
			okButton.x = distance;
		}
	}
	
	/// <summary>
	/// A tap outside the panel replays the cancel button's delegate, or Ok's when there is no
	/// cancel button. Every handler a caller attached to that button runs, exactly as if it had
	/// been tapped. The null checks cover a delegate that was assigned null.
	/// </summary>
	public override void HandleBlockerTap ()
	{
		if (cancelButton != null)
		{
			if (cancelButton.SignalTap != null)
			{
				cancelButton.SignalTap(cancelButton);
			}
		}
		else
		{
			if (okButton.SignalTap != null)
			{
				okButton.SignalTap(okButton);
			}
		}
	}
	
	/// <summary>
	/// cancelButton is optional here, so only Ok is always switched off.
	/// </summary>
	public override void Disable ()
	{
		base.Disable();
		okButton.button.isTouchable = false;
		if (cancelButton != null) cancelButton.button.isTouchable = false;
	}
}

#endregion

#region Buy Disco Popup

/// <summary>
/// Offers three paid disco lengths and a Cancel button. CreateBuyButton builds each tier with its
/// own price, duration and tracking slug.
/// </summary>
public class BuyDiscoPopup : Popup
{
	public DualLabel titleLabel;
	public DualLabel messageLabel;
	public SimpleButton cancelButton;
	public SimpleButton buySmall;
	public SimpleButton buyMedium;
	public SimpleButton buyLarge;

	
	public BuyDiscoPopup() : base()
	{
		Setup(Config.POPUP_WIDTH,206);
		// Asks the popup to show the player's bux balance, because every option here costs bux.
		needsBuxLabel = true;
		
		titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD,"Start a disco party?",DZColors.POPUP_BROWN,DZColors.POPUP_BROWN_SHADOW);
		contentContainer.AddChild(titleLabel);
		titleLabel.y = height * 0.5f - 14;
		
		messageLabel = new DualLabel(DZFonts.MEDIUM,"A disco keeps animals awake\n" + "and doubles their earnings!",DZColors.POPUP_BROWN,DZColors.POPUP_BROWN_SHADOW);
		contentContainer.AddChild(messageLabel);
		messageLabel.y = height * 0.5f - 36;

		
		// The tiers stack downward 36 units apart from y = 30, giving rows at 30, -6 and -42.
		float buttonWidth = 90;
		float buttonHeight = 36;
		float buttonPadding = 36;
		float startY = 30;
				
		// The tick counts match the labels at 10,000,000 ticks per second: 600000000 is 60
		// seconds, 36000000000 is 3600 seconds and 288000000000 is 28800 seconds, or 8 hours.
		buySmall = CreateBuyButton(0,startY,buttonWidth,buttonHeight,"1 Minute",1,600000000L,SimpleButtonColor.Cyan,"small");
		buyMedium = CreateBuyButton(0,startY-buttonPadding,buttonWidth,buttonHeight,"1 Hour",10,36000000000L,SimpleButtonColor.Purple,"medium");
		buyLarge = CreateBuyButton(0,startY-(buttonPadding*2),buttonWidth,buttonHeight,"8 Hours",50,288000000000L,SimpleButtonColor.Pink,"large");
		
		// Cancel sits 22 above the bottom edge, as in AlertPopup, and closes through the shared
		// Core.popupManager.
		cancelButton = new SimpleButton("Cancel",62,30,SimpleButtonColor.Red);
		contentContainer.AddChild(cancelButton);
		cancelButton.effectManager = Core.popupEffectManager;
		cancelButton.y = -this.height * 0.5f + 22;
		
		cancelButton.SignalTap += delegate(SimpleButton button) 
		{
			Core.popupManager.CloseCurrentPopup();
		};
	}
	
	/// <summary>
	/// Returns one tier button whose sub-label shows its bux price. In toddler mode the button is
	/// disabled, but canTapWhileDisabled keeps taps raising SignalDisabledTap, which explains the
	/// block. The tap closure reads buySmall, buyMedium and buyLarge. Those fields are only
	/// assigned after all three CreateBuyButton calls return, and a tap can only come after that,
	/// so the closure finds them set.
	/// </summary>
	public SimpleButton CreateBuyButton(float createX, float createY, float createWidth, float createHeight, string label, int bux, long ticks, SimpleButtonColor buttonColor, string trackingSlug)
	{
	
		SimpleButton button = new SimpleButton(label,createWidth,createHeight,buttonColor,false);		
		button.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD,bux + DZFonts.MULTIPLY_X_CHAR + DZFonts.BUX_CHAR,Color.white,DZColors.TEXT_SHADOW),5,-4);
		
		button.SetPosition(createX,createY);		
		button.canTapWhileDisabled = true;		
		button.isEnabled = !Core.settingsData.toddlerModeOn;
		
		contentContainer.AddChild(button);

		button.SignalTap += delegate(SimpleButton button2) 
		{
			// When bux is short, nothing is debited and the needs-bux prompt is shown instead.
			if (Core.playerData.bux >= bux)
			{
				// disable all three
				buySmall.button.isTouchable = false;
				buyMedium.button.isTouchable = false;
				buyLarge.button.isTouchable = false;

				// All three tiers are locked before the debit and close, so another tap during the
				// close cannot start a second charge. The slug makes each tier's spend
				// distinguishable, for example "BuyDisco_small".
				Core.accountant.ModifyBux(-bux,"BuyDisco_" + trackingSlug);
				Core.popupManager.CloseCurrentPopup();
				Core.accountant.StartDisco(ticks);
				// Each successful disco purchase also grants 5 XP.
				Core.playerData.IncreaseXP(5);
			}
			else
			{
				DZUtils.ShowNeedsBux();
			}
		};
		
		button.SignalDisabledTap += delegate(SimpleButton button2) 
		{
			DZUtils.ShowDisabledForToddler();
		};
		
		return button;
	}
	
	/// <summary>
	/// A tap outside the panel acts like Cancel.
	/// </summary>
	override public void HandleBlockerTap ()
	{
		if (cancelButton.SignalTap != null)
		{
			cancelButton.SignalTap(cancelButton);
		}
	}
}

#endregion

#region Buy Toy Popup

/// <summary>
/// Lets the player buy a toy with coins or with bux. Both paths raise SignalBuyComplete, and the
/// bux path goes through a confirmation AlertPopup first.
/// </summary>
public class BuyToyPopup : Popup
{	
	public DualLabel titleLabel;
	public DualLabel messageLabel;
	public MultiDualLabel costLabel;
	public SimpleButton buyButton;
	public SimpleButton cancelButton;
	public ToyData toyData;
	/// <summary>
	/// Raised after either kind of purchase. It is null unless the caller subscribes, so it is
	/// checked before each call.
	/// </summary>
	public Action SignalBuyComplete;

	public BuyToyPopup(ToyData toyData)
	{
		this.toyData = toyData;
		
		// height is set before Setup because the same value feeds both Setup and every position
		// below.
		height = 160;
		this.needsCoinsLabel = true;
		this.needsBuxLabel = true;
		
		Setup(Config.POPUP_WIDTH,height);
		
		string title = "Buy a " + toyData.title + "?";
		string message = toyData.description;
		
		titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD,title, DZColors.POPUP_BROWN,DZColors.POPUP_BROWN_SHADOW);
		contentContainer.AddChild(titleLabel);
		titleLabel.y = this.height * 0.5f - 11;
		
		messageLabel = new DualLabel(DZFonts.MEDIUM,message,DZColors.POPUP_BROWN,DZColors.POPUP_BROWN_SHADOW);
		contentContainer.AddChild(messageLabel);
		// Anchored at its top edge, so a longer description grows downward from 25 units below the
		// top.
		messageLabel.SetAnchor(0.5f,1f);
		messageLabel.alpha = 0.90f;
		messageLabel.y = this.height * 0.5f - 25;
		
		// display sprite of toy custom to what you buy
		float messageBottom = messageLabel.y - messageLabel.textHeight;
		// The toy sprite is centred between the bottom of the description and a point 86 below the
		// top. For height 160 that point is -6. A message at y 55 with textHeight 30 ends at 25,
		// putting the sprite at (25 + -6) / 2 = 9.5.
		float spriteTop = this.height * 0.5f - 86;
		
		FSprite image =  new FSprite(toyData.element);
		image.scale = 2.0f;
		image.y = (messageBottom + spriteTop) / 2f;
		// The sprite is added to the popup itself rather than to contentContainer.
		this.AddChild(image);
		
		costLabel = new MultiDualLabel();
		costLabel.AddLabel(new DualLabel(DZFonts.SMALL_BOLD,"COST: " + DZUtils.Commafy(toyData.coinCost.ToString()), DZColors.LIGHT_YELLOW,DZColors.TEXT_SHADOW));
		costLabel.AddLabel(new DualLabel(DZFonts.SMALL_BOLD,DZFonts.COIN_WITH_SPACE,Color.white,DZColors.TEXT_SHADOW));
		costLabel.Align(0.5f);

		// Rounded backing for the cost text: 10 units wider than the text, 14 tall, with 4-unit
		// slice borders. It is added before costLabel so it draws underneath.
		FSliceSprite priceSprite = new FSliceSprite("UI/Rounded2",costLabel.textWidth+10, 14, 4, 4, 4, 4);
		priceSprite.color = DZColors.POPUP_BROWN;		
		contentContainer.AddChild(priceSprite);

		contentContainer.AddChild(costLabel);
		costLabel.y = -this.height * 0.5f + 75;
		costLabel.x += 0.5f;
		
		// Sits 2 units below the cost text's centre.
		priceSprite.y = costLabel.y-2;
		
		float baseButtonWidth = 62;
		float baseButtonHeight = 30;
		float buttonY = -this.height * 0.5f + 47;
		
		buyButton = new SimpleButton("Buy!", baseButtonWidth, baseButtonHeight,SimpleButtonColor.Green);
		contentContainer.AddChild(buyButton);
		buyButton.effectManager = Core.popupEffectManager;
		buyButton.y = buttonY;
		// The enable check below disables Buy when coins fall short. This flag keeps such taps
		// live so they reach SignalDisabledTap and show the needs-coins prompt.
		buyButton.canTapWhileDisabled = true;
		
		//limit the ability to buy if not enough coins are available
		buyButton.SetEnableCheck(delegate 
		{
			return Core.playerData.coins >= toyData.coinCost;
		});
		
		buyButton.SignalDisabledTap += delegate(SimpleButton button) 
		{
			DZUtils.ShowNeedsCoins();			
		};
		
		// Coin purchase. The balance is not rechecked here, because the enable check above gates
		// taps. Order: debit, stat, close, optional Flurry event, then SignalBuyComplete.
		buyButton.SignalTap += delegate(SimpleButton button) 
		{
			Core.accountant.ModifyCoins(-toyData.coinCost,"buyToy_" + toyData.name);
			Core.statsData.ModifyStat("BuyToyForCoins",1);
			Core.popupManager.CloseCurrentPopup();
			if (Config.FLURRY_ENABLED)
			{
				FlurryPlugin.instance.LogEvent("Toys","Buy","Coins_" + toyData.name);
			}
			
			if (SignalBuyComplete != null)
			{
				SignalBuyComplete();
			}
		};
		
		cancelButton = new SimpleButton("Nope",baseButtonWidth,baseButtonHeight,SimpleButtonColor.Red);
		contentContainer.AddChild(cancelButton);
		cancelButton.effectManager = Core.popupEffectManager;
		cancelButton.y = buttonY;
		
		cancelButton.SignalTap += delegate(SimpleButton button) 
		{
			Core.popupManager.CloseCurrentPopup();
		};
		
		// Same symmetric placement formula as AlertPopup, here for Nope on the left and Buy on the
		// right.
		float distance = ((width - baseButtonWidth - baseButtonWidth) / 6f) + (baseButtonWidth / 2f)-2;			
		
		cancelButton.x = -distance;
		buyButton.x = distance;
		
		// Full-width bux purchase strip, 24 tall and 29 units below the coin buttons. It is
		// disabled in toddler mode but still taps through to the toddler notice.
		SimpleButton buy1Button = new SimpleButton(string.Empty,Config.POPUP_WIDTH - 15,24,SimpleButtonColor.Cyan,false);
		contentContainer.AddChild(buy1Button);		
		buy1Button.effectManager = Core.popupEffectManager;
		buy1Button.y = buttonY-29;		
		buy1Button.canTapWhileDisabled = true;		
		buy1Button.isEnabled = !Core.settingsData.toddlerModeOn;
		
		string buy1Str = "BUY FOR DISCOBUX? " + DZUtils.Commafy(toyData.buxCost.ToString()) + DZFonts.SPACE_CHAR +DZFonts.BUX_CHAR;
		DualLabel buy1Label = new DualLabel(DZFonts.SMALL, buy1Str, Color.white,DZColors.TEXT_SHADOW);

		buy1Label.y=2;
		
		buy1Button.AddChild(buy1Label);
		RXWatcher.Watch(buy1Label);
		
		// With enough bux, this popup is replaced by a confirmation AlertPopup. Ok's added handler
		// runs after the alert's own close, debits bux and raises SignalBuyComplete. Cancel's
		// added handler runs after that close and reopens a fresh BuyToyPopup for the same toy.
		buy1Button.SignalTap += delegate(SimpleButton button) 
		{
			if (Core.playerData.bux >= toyData.buxCost)
			{
				string msg = "Are you sure you want to\n" + "spend " + toyData.buxCost + " DISCOBUX to buy\n" + "a " + toyData.title + " now?";
				AlertPopup popup = new AlertPopup("Buy Now?",msg,120f,true);
				popup.needsBuxLabel = true;
				popup.okButton.SignalTap += delegate(SimpleButton button2) 
				{
					Core.accountant.ModifyBux(-toyData.buxCost,"buyToy_" + toyData.name);
					Core.statsData.ModifyStat("BuyToyForBux",1);
					if (Config.FLURRY_ENABLED)
					{
						FlurryPlugin.instance.LogEvent("Toys","Buy","Bux_" + toyData.name);
					}
					
					if (SignalBuyComplete != null)
					{
						SignalBuyComplete();
					}
				};
				popup.cancelButton.SignalTap += delegate(SimpleButton button2) 
				{
					Core.popupManager.ShowPopup(new BuyToyPopup(toyData));
				};
				
				// Closing this popup before showing the confirmation avoids stacking the two.
				Core.popupManager.CloseThenShowPopup( popup );
			}
			else
			{
				DZUtils.ShowNeedsBux();
			}
		};
		buy1Button.SignalDisabledTap += delegate(SimpleButton button) 
		{
			DZUtils.ShowDisabledForToddler();
		};
		
		RXWatcher.Watch(buy1Button);
	}
	
	/// <summary>
	/// A tap outside the panel acts like Nope.
	/// </summary>
	public override void HandleBlockerTap ()
	{
		if (cancelButton.SignalTap != null)
		{
			cancelButton.SignalTap(cancelButton);
		}
	}
	
	/// <summary>
	/// buy1Button is a local and is not reached here. Only Buy and Nope are switched off.
	/// </summary>
	override public void Disable()
	{
		base.Disable();
		
		buyButton.button.isTouchable = false;
		cancelButton.button.isTouchable = false;		
	}

}

#endregion

#region Cloud Popup

/// <summary>
/// Shows the best cloud save as a tappable slot that can load it, plus a settings button. It reuses
/// AlertPopup's Ok as an orange Close button and adds a zoo stats line above it.
/// </summary>
public class CloudPopup : AlertPopup
{
	public CloudPopup() : base(Core.cloudManager.simpleName, string.Empty, 160, false)
	{
		// The background is widened by 10 after AlertPopup has built it.
		bg.width += 10;
		
		bool cloudAvailable = Core.cloudManager.isAvailable;

		// A signed-in local user forces availability on, and this is also written back to
		// Core.cloudManager.isAvailable.
		if (Social.localUser.authenticated)
		{
			Core.cloudManager.isAvailable = cloudAvailable = true;
		}
		
		// Set only when the best save's zoo is full. It switches both the slot label and the stats
		// line from animal counts to freed counts.
		bool freedom = false;

		if (cloudAvailable)
		{
			// With no save returned, a "No better saves found." label replaces the slot.
			CloudSave best = Core.cloudManager.LoadBestSave();

			if (best != null)
			{
				SimpleButton slotButton = new SimpleButton(best.deviceName,140,40,SimpleButtonColor.Cyan,false);

				string dateString = DZUtils.GetTicksAsDateString( (long)(best.summary.ticks) );
				
				int maxAnimals = Core.zooData.GetMaxPossibleAnimalsInZoo();

				// A save whose zoo holds at least the maximum possible animals is labelled by
				// freed count instead of animals held.
				if (best.summary.animalsInZoo >= maxAnimals)
				{
					freedom = true;
					slotButton.AddSubLabel(new DualLabel(DZFonts.SMALL, best.summary.animalsFreed + " FREED (" + dateString + ")",Color.white,DZColors.TEXT_SHADOW),5,-4);
				}
				else
				{
					slotButton.AddSubLabel(new DualLabel(DZFonts.SMALL, best.summary.animalsInZoo + " ANIMALS  (" + dateString + ")",Color.white,DZColors.TEXT_SHADOW),5,-4);
				}
				
				AddChild(slotButton);

				slotButton.SignalTap += delegate(SimpleButton button) 
				{
					AlertPopup popup;
					
					// A save with a higher data version than the running game is refused with an
					// info alert that has no cancel button.
					if (best.summary.version > Core.dataVersion)
					{
						popup = new AlertPopup("Incompatible save","Sorry, but this save\nis from a newer version\nof the game.",110,false);
					}
					else
					{
						popup = new AlertPopup("Load from " + Core.cloudManager.simpleName + "?","Are you sure you want to\nload the game from\n" + best.deviceName + "?\n\nThis will overwrite\nyour current game.",140,true);
					
						// Added after the alert's own close. It loads the save, closes the next
						// popup and shuts any open panels so they do not show pre-load state.
						popup.okButton.SignalTap += delegate(SimpleButton but) 
						{
							best.Load();
							Core.popupManager.CloseCurrentPopup();
							Core.panelManager.CloseOpenPanels();
						};
					}

					// Only the load confirmation has a cancel button. There, cancelling rebuilds a
					// fresh CloudPopup, which re-reads the current save state.
					if (popup.cancelButton != null)
					{
						popup.cancelButton.SignalTap += delegate(SimpleButton but) 
						{
							Core.popupManager.ShowPopup(new CloudPopup());
						};
					}
					
					Core.popupManager.CloseThenShowPopup( popup );
				};
				
			}
			else
			{
				DualLabel noSavesLabel = new DualLabel(DZFonts.MEDIUM,"No better saves found.",DZColors.POPUP_BROWN,DZColors.POPUP_BROWN_SHADOW);
				noSavesLabel.y = 8;
				AddChild(noSavesLabel);
			}
			
			// Small button in the top-right corner, placed 19 in from the right edge and 17 down
			// from the top.
			SimpleButton settingsButton = new SimpleButton(string.Empty,41,25,SimpleButtonColor.Cyan,false);
			settingsButton.SetPosition(width/2-19,height/2-17);
			AddChild(settingsButton);
			
			DualLabel settingsLabel = new DualLabel(DZFonts.SMALL_NARROW,"SETTINGS");
			settingsLabel.SetPosition(1,2);
			settingsButton.AddChild(settingsLabel);

			settingsButton.SignalTap += delegate(SimpleButton button) 
			{
				CloudSettings popup = new CloudSettings();
				Core.popupManager.CloseThenShowPopup(popup);
				
				// Assigned with = rather than +=, so the settings popup's Ok no longer just
				// closes. It swaps back to a new CloudPopup instead. The assignment follows
				// CloseThenShowPopup, which is fine because no tap can happen in between.
				popup.okButton.SignalTap = delegate(SimpleButton b) 
				{
					Core.popupManager.CloseThenShowPopup(new CloudPopup());
				};
			};
		}
		else
		{
			DualLabel notAvailLabel = new DualLabel(DZFonts.MEDIUM,Core.cloudManager.simpleName + " is not available :(",DZColors.POPUP_BROWN,DZColors.POPUP_BROWN_SHADOW);
			notAvailLabel.y = 8;
			AddChild(notAvailLabel);
		}

		string statsStr;
		
		if (freedom)
		{
			statsStr = "You have freed " + Core.zooData.GetZooFreedCount() + " animals.";
		}
		else
		{
			statsStr = "Your zoo has " + Core.zooData.GetZooAnimalCount() + " animals.";
		}

		DualLabel statsLabel = new DualLabel(DZFonts.SMALL,statsStr);
		float textWidth = statsLabel.textWidth;
		// The border box and stats text sit just above the Close button, at 25 and 27 units above
		// its centre.
		AddBorderBox(0,okButton.y+25,textWidth+10,10);
		statsLabel.y = okButton.y + 27;
		contentContainer.AddChild(statsLabel);
		
		// Ok is repurposed as Close. Its default close handler from AlertPopup is kept.
		okButton.mainLabel.text = "Close";
		okButton.color = SimpleButtonColor.Orange;
	}
}

#endregion

#region Cloud Settings

/// <summary>
/// Deletes all cloud saves behind two confirmations, then explains that local data is untouched.
/// Each cancel returns to a rebuilt settings popup.
/// </summary>
public class CloudSettings : AlertPopup
{
	public CloudSettings() : base(Core.cloudManager.simpleName + " Settings",string.Empty, 100, false)
	{
		bool cloudAvailable = Core.cloudManager.isAvailable;
		
		if (cloudAvailable)
		{

			SimpleButton resetButton = new SimpleButton("Delete " + Core.cloudManager.simpleName + " Data", 110, 25, SimpleButtonColor.Red,false);
			resetButton.SetPosition(0,8);
			AddChild(resetButton);
			RXWatcher.Watch(resetButton);
			
			resetButton.SignalTap += delegate(SimpleButton b) 
			{
				// First warning. The Ok handler added below runs after this alert's own close,
				// then shows the second warning.
				AlertPopup popup = new AlertPopup("Are You Sure?","WARNING:\nThis will delete ALL\n" + "save game data\n" + "stored in " + Core.cloudManager.simpleName + ".\n" + "\n" + "Delete all data?", 160, true);
				
				popup.okButton.SignalTap +=  delegate(SimpleButton b2) 
				{
					AlertPopup secondPopup = new AlertPopup("Last Chance", "This will even delete your\n" 
					                                        + Core.cloudManager.simpleName + " game data uploaded\n"
					                                        + "from other devices.\n" 
					                                        + "\n"
					                                        + "Are you sure?", 140, true);
					secondPopup.okButton.SignalTap += delegate(SimpleButton b3) 
					{
						// Deletes only the cloud copies. The third alert tells the player that
						// local data must be reset separately from the options menu.
						Core.cloudManager.DeleteAllSaves();
						AlertPopup thirdPopup = new AlertPopup("Local Save Data", Core.cloudManager.simpleName + " data deleted!\n" +
							"\n" + 
						    "Your local game data\n" + 
						    "has NOT been reset.\n" + 
						    "You can do this from\n" +  
						    "the Options Menu.",140, false);
						
						Core.popupManager.ShowPopup(thirdPopup);
					};
					// Assigned with =, replacing the default close. ReopenSettings swaps this
					// alert for a new CloudSettings with CloseThenShowPopup.
					secondPopup.cancelButton.SignalTap = delegate(SimpleButton b3)
					{
						ReopenSettings(b3);
					};
					Core.popupManager.ShowPopup(secondPopup);
				};
				popup.cancelButton.SignalTap = delegate(SimpleButton b2) 
				{
					ReopenSettings(b2);
				};
				
				Core.popupManager.CloseThenShowPopup(popup);
			};
		}
		else
		{
			// When the cloud is unavailable, no delete button is built and the empty message label
			// carries the notice instead.
			messageLabel.text = Core.cloudManager.simpleName + " is not available :(";
		}
		
		okButton.mainLabel.text = "Close";
		okButton.color = SimpleButtonColor.Orange;
	}
	
	/// <summary>
	/// The button argument is unused. The parameter only lets the method be called straight from
	/// SignalTap delegates.
	/// </summary>
	void ReopenSettings(SimpleButton but)
	{
		Core.popupManager.CloseThenShowPopup(new CloudSettings());
	}
}

#endregion

#region CrossPromo Popup

/// <summary>
/// Sizes itself to its content. It lays out the optional icon, the word-wrapped message and two
/// buttons downward from y = 0, then shifts everything up by half the total height and calls Setup
/// last.
/// </summary>
public class CrossPromoPopup : Popup
{
	public FSprite icon;
	public DualLabel messageLabel;
	public SimpleButton okButton;
	public SimpleButton cancelButton;
	
	public CrossPromoPopup(FSprite icon, string message, string yesText, string noText) : base()
	{
		float padding = 10;
		float buttonPadding = 7;
		
		float y = 0f;		
		y -= padding;
		
		if (icon != null)
		{
			icon.SetAnchor(0.5f,1f);
			icon.SetPosition(0,y);
			contentContainer.AddChild(icon);
			// Moves below the icon with an 8-unit gap, since padding - 2 is 8.
			y -= icon.height + padding-2;
		}
		
		// Greedy word wrap: words are split on single spaces and added one at a time. A newline
		// goes before any word that would push the measured width past POPUP_WIDTH - 20. Split
		// always yields at least one token, so messageTokens[0] exists even for an empty message.
		string[] messageTokens = message.Split(new char[] {' '});
		float maxPopupTextWidth = Config.POPUP_WIDTH-20;
		
		StringBuilder currentMessageString = new StringBuilder(message.Length+8);		
		currentMessageString.Append(messageTokens[0]);
		
		messageLabel = new DualLabel(DZFonts.MEDIUM, currentMessageString.ToString(),DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
		StringBuilder checkMessageString = new StringBuilder(message.Length+8);	
		
		for (int i=1; i<messageTokens.Length; i++)
		{
			// The reused builder is cleared, then loaded with the whole text so far plus the next
			// word. That candidate is set on messageLabel only to read its textWidth.
			checkMessageString.Length = 0;
			checkMessageString.Append(currentMessageString.ToString()).Append(" ").Append(messageTokens[i]);
			
			messageLabel.text = checkMessageString.ToString();
			
			if (messageLabel.textWidth > maxPopupTextWidth)
			{
				currentMessageString.Append("\n").Append(messageTokens[i]);
			}
			else
			{
				currentMessageString.Append(" ").Append(messageTokens[i]);
			}
		}
		
		// The label is restored to the wrapped text after the last measurement overwrote it.
		messageLabel.text = currentMessageString.ToString();
		messageLabel.SetAnchor(0.5f,1f);
		messageLabel.SetPosition(0,y);
		contentContainer.AddChild(messageLabel);
		y -= messageLabel.textHeight + padding;
		
		
		
		float buttonWidth = 62;
		float buttonHeight = 30;
		// 15 is half the 30-unit button height, so the buttons' top edge meets y.
		float buttonY = y - 15;
		
		okButton = new SimpleButton(yesText, buttonWidth, buttonHeight,SimpleButtonColor.Green);
		contentContainer.AddChild(okButton);
		okButton.effectManager = Core.popupEffectManager;
		okButton.y = buttonY;
		
		okButton.SignalTap += delegate(SimpleButton button) 
		{
			manager.CloseCurrentPopup();
		};
		
		cancelButton = new SimpleButton(noText, buttonWidth, buttonHeight,SimpleButtonColor.Red);
		contentContainer.AddChild(cancelButton);
		cancelButton.effectManager = Core.popupEffectManager;
		cancelButton.y = buttonY;
		
		cancelButton.SignalTap += delegate(SimpleButton button) 
		{
			manager.CloseCurrentPopup();
		};
		
		float distance = ((Config.POPUP_WIDTH - buttonWidth - buttonWidth) / 6f) + (buttonWidth / 2f)-2;			
		cancelButton.x = -distance;
		okButton.x = distance;

		y -= buttonHeight + buttonPadding;
		
		// h is the total content height and bonusY re-centres it. With a 40-tall icon, 36-tall
		// text and these pads, y ends at -141, so h is 141 and every item moves up 70.5. The
		// icon's top then sits 10 below the top edge and the buttons' bottom 7 above the bottom
		// edge.
		float h = Mathf.Abs(y);
		float bonusY = h*0.5f;
		
		if (icon != null)
		{
			icon.y += bonusY;
		}
		
		messageLabel.y += bonusY;
		okButton.y += bonusY;
		cancelButton.y += bonusY;
		
		// Setup comes last because the height is only known after layout.
		Setup(Config.POPUP_WIDTH,h);
	}
	
	override public void HandleBlockerTap ()
	{
		if (cancelButton != null)
		{
			if (cancelButton.SignalTap != null)
			{
				cancelButton.SignalTap(cancelButton);
			}
		}
		else
		{
			if (okButton.SignalTap != null)
			{
				okButton.SignalTap(okButton);
			}
		}
	}
	
	override public void Disable()
	{
		base.Disable();
		
		okButton.button.isTouchable = false;
		
		if (cancelButton != null)
		{
			cancelButton.button.isTouchable = false;
		}
	}
}
#endregion

#region DZNews Popup

/// <summary>
/// News popup whose height is summed from its title, message, optional texture image and button
/// row, with 12-unit pads between them.
/// </summary>
public class DZNewsPopup : Popup
{
	public Texture2D imgTex;
	public SimpleButton okButton;
	public SimpleButton cancelButton;	
	
	public DZNewsPopup(string title, string message, Texture2D imgTex, bool canCancel) : base()
	{
		this.imgTex = imgTex;
		
		float buttonWidth = 62;
		float buttonHeight = 30;
		
		DualLabel titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, title,DZColors.POPUP_BROWN,DZColors.POPUP_BROWN_SHADOW);
		DualLabel messageLabel = new DualLabel(DZFonts.MEDIUM,message,DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
		float finalHeight = 0f;
		float pad = 12f;
		
	
		float titleH = titleLabel.textHeight;
		finalHeight += pad+titleH;

		float messageH = messageLabel.textHeight;
		finalHeight += pad+messageH;
		
		// Scale from texture pixels to popup units. With displayScale 2 it is 0.25, so a 400×200
		// texture shows at 100×50.
		float imgH = Futile.displayScale/8f;
		float imageScaledH = 0f;
		if (imgTex != null)
		{
			imageScaledH = imgTex.height * imgH;
			finalHeight += pad + imageScaledH;
		}
		
		// Button row plus a pad above and below it.
		finalHeight += pad+buttonHeight+pad;
		
		Setup(Config.POPUP_WIDTH,finalHeight);

		contentContainer.AddChild(titleLabel);
		titleLabel.y = (this.height*0.5f) - 14;
		
		contentContainer.AddChild(messageLabel);
		// Default message position when there is no image. Otherwise it is repositioned above the
		// image below.
		messageLabel.y = 9;
		
		if (imgTex != null)
		{
			// The texture's instance ID makes the atlas name distinct for each texture.
			string imgName = "DZNewsImage_" + imgTex.GetInstanceID();
			Futile.atlasManager.LoadAtlasFromTexture(imgName, imgTex);
			FSprite image = new FSprite(imgName);
			image.width = imgTex.width * imgH;
			image.height = imageScaledH;
			// The image's bottom sits one pad above the button row: bottom edge, pad, button
			// height, pad, then half the image height to its centre.
			image.y = -this.height * 0.5f + pad + buttonHeight + pad + imageScaledH * 0.5f;
			contentContainer.AddChild(image);
			// The message is centred one pad above the image's top edge.
			messageLabel.y = image.y + imageScaledH * 0.5f + pad + messageH * 0.5f;
		}

		float buttonY = -this.height * 0.5f + 22;
		
		okButton = new SimpleButton("Ok!", buttonWidth, buttonHeight,SimpleButtonColor.Green);
		contentContainer.AddChild(okButton);
		okButton.effectManager = Core.popupEffectManager;
		okButton.y = buttonY;
		
		okButton.SignalTap += delegate(SimpleButton button) 
		{
			manager.CloseCurrentPopup();
		};
		
		if (canCancel)
		{
			cancelButton = new SimpleButton("Cancel", buttonWidth, buttonHeight,SimpleButtonColor.Red);
			contentContainer.AddChild(cancelButton);
			cancelButton.effectManager = Core.popupEffectManager;
			cancelButton.y = buttonY;
			
			cancelButton.SignalTap += delegate(SimpleButton button) 
			{
				manager.CloseCurrentPopup();
			};
			
			float distance = ((width - buttonWidth - buttonWidth) / 6f) + (buttonWidth / 2f)-2;			
			cancelButton.x = -distance;
			okButton.x = distance;
		}
	}
	
	/// <summary>
	/// With no cancel button, a tap outside the panel does nothing, so the player has to press Ok.
	/// </summary>
	public override void HandleBlockerTap ()
	{
		if (cancelButton != null)
		{
			if (cancelButton.SignalTap != null)
			{
				cancelButton.SignalTap(cancelButton);
			}
		}
	}
}

#endregion

#region Freedom Progress Popup

/// <summary>
/// Fixed 150×230 panel listing one row per animal in the region, showing trophy or pen level. It
/// has Close and Info buttons.
/// </summary>
public class FreedomProgressPopup : Popup
{
	public MultiDualLabel titleLabel;
	public SimpleButton okButton;
	public SimpleButton helpButton;
	public RegionData region;
	
	public FreedomProgressPopup(RegionData region)
	{
		this.region = region;
		
		width = 150;
		height = 230;
		Setup(width,height);
		
		// The whole popup is shifted down 10 units after Setup.
		y -= 10;
		titleLabel = new MultiDualLabel();
		titleLabel.AddLabel(new DualLabel(DZFonts.MEDIUM_BOLD,region.title,DZColors.POPUP_BROWN,DZColors.POPUP_BROWN_SHADOW));
		
		titleLabel.AddLabel(new DualLabel(DZFonts.MEDIUM," Freedom Progress",DZColors.POPUP_BROWN,DZColors.POPUP_BROWN_SHADOW));
		titleLabel.Align(0.5f);
		contentContainer.AddChild(titleLabel);
		titleLabel.y = height * 0.5f - 9;
		
		float animalBoxY = -36;
		float animalBoxPadding = 26;
		
		// Rows start 36 below the top and step down 26 each. With height 230, rows sit at y 79,
		// 53, 27 and so on.
		for (int i=0; i<region.animalDatas.Count; i++)
		{
			float animalBoxCreatedY = (height*0.5f) + animalBoxY - (i * animalBoxPadding);
			CreateAnimalBox(region.animalDatas[i],animalBoxCreatedY);
		}
		
		float buttonWidth = 62;
		float buttonHeight = 30;
		float buttonY = -this.height * 0.5f + 18;
		float buttonPadding = 33;
		
		// Close sits 33 left of centre and Info 33 right, 18 above the bottom edge.
		okButton = new SimpleButton("Close", buttonWidth, buttonHeight,SimpleButtonColor.Orange);
		contentContainer.AddChild(okButton);
		okButton.effectManager = Core.popupEffectManager;
		okButton.y = buttonY;
		okButton.x = -buttonPadding;
		
		okButton.SignalTap += delegate(SimpleButton button) 
		{
			Core.popupManager.CloseCurrentPopup();
		};
		
		
		helpButton = new SimpleButton("Info", buttonWidth, buttonHeight,SimpleButtonColor.Blue);
		contentContainer.AddChild(helpButton);
		helpButton.effectManager = Core.popupEffectManager;
		helpButton.y = buttonY;
		helpButton.x = buttonPadding;
		
		helpButton.SignalTap += delegate(SimpleButton button) 
		{
			AlertPopup popup = new AlertPopup("Freedom Trophy Info","You will get better trophies\nas you free more animals\nduring rescues.",150,false);

			Core.popupManager.CloseThenShowPopup(popup);

			// Replaces the info alert's close handler, so Ok swaps back to a rebuilt progress
			// popup for the same region.
			popup.okButton.SignalTap = delegate(SimpleButton but) 
			{
				Core.popupManager.CloseThenShowPopup( new FreedomProgressPopup(region) );
			};
		};
	}
	
	/// <summary>
	/// Builds one 140×24 row at baseY: a tinted background, the animal icon at the left, a name
	/// plus status label, and a level bar.
	/// </summary>
	private void CreateAnimalBox(AnimalData animal,float baseY)
	{
		float boxWidth = 140;
		float boxHeight = 24;
			
		FSliceSprite bgSprite2 = new FSliceSprite("UI/Rounded2_InnerShadow",boxWidth,boxHeight,4,4,4,4);
		bgSprite2.SetPosition(0,baseY);
		bgSprite2.color = animal.rarity.lightColor * DZColors.POPUP_BROWN;
		bgSprite2.alpha = 0.4f;

		contentContainer.AddChild(bgSprite2);


		AnimalIcon icon = new AnimalIcon(animal);
		icon.SetPosition(-boxWidth*0.5f+12,baseY);
		contentContainer.AddChild(icon);

		
		int freedCount = animal.GetFreedCount();
		TrophyType trophyType = null;
		
		string str;
		Color darkerColor;
		Color lighterColor;
		
		PenData penData = Core.zooData.GetPenForAnimal(animal);
		// An animal with no pen counts as 0 in the pen.
		int animalInPenCount = penData == null ? 0 : penData.count;
		
		// Trophy mode applies once any animal is freed or the pen is exactly full. Its status text
		// and colours come from the trophy type for the freed count, brightened by adding 0.4 and
		// 0.55 to each channel. Otherwise they come from the pen level for the current count.
		if (freedCount > 0 || animalInPenCount == Config.MAX_ANIMALS_PER_PEN)
		{
			trophyType = TrophyType.GetTrophyTypeForFreedCount(freedCount);
			darkerColor = trophyType.color +new Color(0.4f,0.4f,0.4f);
			darkerColor = darkerColor.CloneWithNewAlpha(0.9f);
			lighterColor = trophyType.color +new Color(0.55f,0.55f,0.55f);
			str = "(" + trophyType.title.ToUpper() + ")";
		}
		else
		{
			AniLevel aniLevel = AniLevel.GetLevelForPenCount(animalInPenCount);
			str = "(" + aniLevel.title.ToUpper() + ")";
			darkerColor = aniLevel.color +new Color(0.4f,0.4f,0.4f);
			darkerColor = darkerColor.CloneWithNewAlpha(0.8f);
			lighterColor = new Color(0.9f,0.9f,0.9f);
		}
		
		float textX = -boxWidth*0.5f+23;
		
		MultiDualLabel animalLabel = new MultiDualLabel();
		animalLabel.AddLabel(new DualLabel(DZFonts.SMALL_BOLD,animal.title.ToUpper(),lighterColor,new Color(0,0,0,0.2f)));
		animalLabel.AddLabel(new DualLabel(DZFonts.SMALL,  " "+ str,darkerColor,new Color(0,0,0,0.2f)));
		animalLabel.Align(0);
		
		contentContainer.AddChild(animalLabel);
		animalLabel.x = textX;
		animalLabel.y = baseY + 6;
		
		// trophyType stays null only in the pen-level branch. It picks the pen level bar there and
		// the static freedom bar otherwise.
		if (trophyType == null)
		{
			AniMultiLevelBar mLevel = new AniMultiLevelBar(Core.zooData.GetPenForAnimal(animal),true);
			contentContainer.AddChild(mLevel);
			mLevel.SetPosition(textX+51,baseY-3);
			
		}
		else
		{
			AniFreedomLevelBar level = new AniFreedomLevelBar(animal,animal.GetFreedCount(),LevelBarMode.Static);
			contentContainer.AddChild(level);
			level.SetPosition(textX+51,baseY+1);
		}
	}
	
	/// <summary>
	/// A tap outside the panel acts like Close.
	/// </summary>
	override public void HandleBlockerTap ()
	{
		if (okButton.SignalTap != null)
		{
			okButton.SignalTap(okButton);
		}
	}
	
	override public void Disable()
	{
		base.Disable();
	}
}
#endregion

#region GPGS Signin Popup

/// <summary>
/// Asks the player to sign in to Google Play Games before using the named feature. Sign In starts
/// authentication and closes the popup. Cancel only closes it.
/// </summary>
public class GPGSSignInPopup : Popup
{
	public DualLabel titleLabel;
	public DualLabel messageLabel;
	public SimpleButton okButton;
	public SimpleButton cancelButton;
	
	public GPGSSignInPopup(string gpgsAreaString) : base()
	{
		Setup(Config.POPUP_WIDTH,140);
		
		titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD,"Sign In", DZColors.POPUP_BROWN,DZColors.POPUP_BROWN_SHADOW);
		contentContainer.AddChild(titleLabel);
		titleLabel.y = this.height * 0.5f - 14;
		
		string message = "You must sign in to\n" + "Google Play Games to\n" + "access " + gpgsAreaString + ".";
		messageLabel = new DualLabel(DZFonts.MEDIUM,message,DZColors.POPUP_BROWN,DZColors.POPUP_BROWN_SHADOW);
		contentContainer.AddChild(messageLabel);
		messageLabel.y = 32;
		RXWatcher.Watch(messageLabel);
		
		float baseButtonWidth = 80;
		float buttonY = -this.height * 0.5f + 60;
		
		// Taller 41-unit button. Its label is pushed 16 right to make room for the 32×32 logo at x
		// -20.
		okButton = new SimpleButton("Sign In",baseButtonWidth, 41,SimpleButtonColor.Red);
		contentContainer.AddChild(okButton);
		okButton.effectManager = Core.popupEffectManager;
		okButton.y = buttonY;
		okButton.mainLabel.x = 16;
		
		FSprite googLogo = new FSprite("UI/Misc/GPlusLogo");
		googLogo.SetPosition(-20,1);
		googLogo.width = 32;
		googLogo.height = 32;
		okButton.AddChild(googLogo);
		
		RXWatcher.Watch(okButton);
		RXWatcher.Watch(googLogo);
		RXWatcher.Watch(okButton.mainLabel);
		
		// Authentication is started and the popup closes right away, without waiting for a result.
		okButton.SignalTap += delegate(SimpleButton button) 
		{
			LeaderboardManager.Authenticate();
			manager.CloseCurrentPopup();
		};
		
		cancelButton = new SimpleButton("Cancel", baseButtonWidth, 30,SimpleButtonColor.Orange);
		contentContainer.AddChild(cancelButton);
		cancelButton.effectManager = Core.popupEffectManager;
		// Cancel sits 36 units below Sign In rather than beside it.
		cancelButton.y = buttonY - 36;
		RXWatcher.Watch(cancelButton);
		cancelButton.SignalTap += delegate(SimpleButton button) 
		{
			manager.CloseCurrentPopup();
		};
	}
	
	/// <summary>
	/// A tap outside the panel acts like Cancel.
	/// </summary>
	override public void HandleBlockerTap ()
	{
		if (cancelButton.SignalTap != null)
		{
			cancelButton.SignalTap(cancelButton);
		}
	}
	
	override public void Disable()
	{
		base.Disable();
		
		okButton.button.isTouchable = false;
		cancelButton.button.isTouchable = false;
	}
}

#endregion
