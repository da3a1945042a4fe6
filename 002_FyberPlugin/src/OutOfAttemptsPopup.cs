/*
 * Builds and runs the out-of-attempts popup on a ScratchPage. Show lays out a message and up to
 * three buttons with staggered scale-in tweens, and hooks the Chartboost rewarded-video events.
 * Buying with bux or finishing a rewarded video sets didBuyMore, locks every button and calls
 * Close; the done button closes without setting it. Close unhooks the ad events and fades the
 * page's blocker, and when that fade ends the page either gains scratchesToBuy or reveals its grid
 * and shows game over. Audio is muted while an ad plays and afterwards restored only for the
 * channels the player's settings leave on.
 */
using UnityEngine;

public class OutOfAttemptsPopup : FContainer
{
	public FContainer boxContainer;
	public FSprite boxSprite;
	public DualLabel outOfAttemptsLabel;
	public DualLabel rescuedLabel;
	public SimpleButton moreFreeButton;
	public SimpleButton buyMoreButton;
	public SimpleButton  doneButton;
	/// <summary>
	/// Set just before Close by a bux purchase or a rewarded view; Close and HandleCloseComplete
	/// read it to choose between granting attempts and ending the game.
	/// </summary>
	public bool didBuyMore;
	public int scratchesToBuy;
	/// <summary>
	/// Static, so once the player has confirmed one video, later popups in the same run start the
	/// ad without asking again.
	/// </summary>
	public static bool shouldShowVideoAdConfirm = true;
	
	private ScratchPage scratchPage;
	
	public OutOfAttemptsPopup (ScratchPage scratchPage) : base ()
	{
		this.scratchPage = scratchPage;
	}
	
	public void Show(float delay)
	{
		if(Config.CHARTBOOST_VID_ENABLED)
		{
			// These handlers stay attached until Close removes them, so Show and Close must stay
			// paired or handlers pile up across popups.
			ChartboostSDK.Chartboost.didDismissRewardedVideo += HandledidDismissRewardedVideo;
			ChartboostSDK.Chartboost.didCompleteRewardedVideo += HandledidCompleteRewardedVideo;
			ChartboostSDK.Chartboost.willDisplayVideo += HandlewillDisplayVideo;
		}
		FXPlayer.OpenMoreAttempts(delay);
		
		RegionTheme t = scratchPage.theme;
		// The layout is measured from this baseline: the label sits 29 above it, the offer buttons
		// 14 below, and the done button another 42 under those.
		float y = -Config.SCRATCH_TAB_HEIGHT / 2;
		
		AddChild(outOfAttemptsLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "You're out of\nrescue attempts :(", t.whiteTextColor, DZColors.TEXT_SHADOW));
		
		// Capped by both the per-purchase amount and what is left under the maximum, floored at
		// zero. For example, extra 5, max 20 and 18 used gives min(5, 2) = 2; with 22 used the
		// difference is -2, so the result is 0.
		scratchesToBuy = Mathf.Max(0, Mathf.Min(Config.SCRATCHES_EXTRA, Config.SCRATCHES_MAX - scratchPage.totalScratchesUsed));
		float xPad = 8;
		
		AddChild(moreFreeButton = new SimpleButton("Get "+scratchesToBuy+" free\nattempt"+scratchesToBuy.PluralS(), 72 - xPad, 42, SimpleButtonColor.Cyan, false));
		AddChild(buyMoreButton = new SimpleButton("Buy "+scratchesToBuy+" more\nattempt"+scratchesToBuy.PluralS(), 72 + xPad, 42, SimpleButtonColor.Pink, false));
		AddChild(doneButton = new SimpleButton("I'm\ndone", 90, 38, SimpleButtonColor.Green, false));
		float xMovement = 37;
		
		if(!Core.tutor.CanShowMoreAttemptsPopup())
		{
			// The button labels are already built with the old count, but a zero here hides both
			// offers and means nothing is granted on close.
			scratchesToBuy = 0;
		}
		
		float doneDelay;
		if(scratchesToBuy == 0)
		{
			// With only the done button shown, it pops in at 0.4, right after the label at 0.2.
			doneDelay = 0.4f;
			buyMoreButton.isVisible = false;
			moreFreeButton.isVisible = false;
			doneButton.SetPosition(0, y - 20);
		}
		else
		{
			doneDelay = 0.5f;
			
			moreFreeButton.SetPosition(-xMovement - xPad / 2, y - 14);
			buyMoreButton.SetPosition(xMovement - xPad / 2, y - 14);
			doneButton.SetPosition(0, buyMoreButton.y - 42);
			
			// The price rises with each purchase on this page, because extraAttemptsBought picks
			// the next entry of the cost table.
			int cost = Config.MORE_ATTEMPTS_BUX_COST[scratchPage.extraAttemptsBought];
			buyMoreButton.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD, cost+DZFonts.MULTIPLY_X_CHAR+DZFonts.BUX_CHAR, Color.white, DZColors.TEXT_SHADOW), 5, -8);
			
			buyMoreButton.SignalTap += HandleBuyMoreTap;
			
			buyMoreButton.scale = 0;
			Go.to(buyMoreButton, 0.3f, new TweenConfig().setDelay(delay+0.3f).floatProp("scale", 1).setEaseType(EaseType.BackOut));
			
			if(!Config.CHARTBOOST_VID_ENABLED || !ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.Default))
			{
				//We want to permanently disable the button if the cb api doesn't support ads
				moreFreeButton.isEnabled = false;
			}
			
			// A disabled free button still takes taps and shows the no-offers alert instead of
			// ignoring the player.
			moreFreeButton.canTapWhileDisabled = true; //We want users to be able to try again
			moreFreeButton.SignalTap += HandleMoreFreeTap;
			moreFreeButton.SignalDisabledTap += HandleDisabledMoreFreeTap;
			
			moreFreeButton.scale = 0;
			Go.to(moreFreeButton, 0.3f, new TweenConfig().setDelay(delay+0.4f).floatProp("scale", 1).setEaseType(EaseType.BackOut));
		}
		
		outOfAttemptsLabel.y = y + 29;
		
		outOfAttemptsLabel.scale = 0;
		Go.to(outOfAttemptsLabel, 0.3f, new TweenConfig().setDelay(delay+0.2f).floatProp("scale", 1).setEaseType(EaseType.BackOut));
		
		doneButton.scale = 0;
		Go.to(doneButton, 0.3f, new TweenConfig().setDelay(delay+doneDelay).floatProp("scale", 1).setEaseType(EaseType.BackOut));
		
		doneButton.SignalTap += HandleDoneTap;
	}
	
	private void HandleMoreFreeTap(SimpleButton button)
	{
		if(shouldShowVideoAdConfirm)
		{
			AlertPopup popup = new AlertPopup("Watch a Video?", "Would you like to watch\na short video for "+scratchesToBuy+"\nmore attempt"+scratchesToBuy.PluralS()+"?", 100, true);
			
			popup.okButton.SignalTap += (SimpleButton ok)=>
			{
				// The dialog's OK button is passed along, but HandleShowAd does not use its
				// argument.
				HandleShowAd(ok);
			};
			
			Core.popupManager.ShowPopup(popup);
		}
		else
		{
			HandleShowAd(button);
		}
	}
	
	private void HandleShowAd(SimpleButton button)
	{
		shouldShowVideoAdConfirm = false;
		if (Config.CHARTBOOST_VID_ENABLED)
		{	
			ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.Default);
		}
		else if (Config.VUNGLE_ENABLED)
		{
			// Without Chartboost, this call only mutes both channels; the Chartboost path mutes in
			// HandlewillDisplayVideo instead.
			Core.audioManager.fxManager.isMuted = true;
			Core.audioManager.musicManager.isMuted = true;
		}
	}
	
	private void HandlewillDisplayVideo(ChartboostSDK.CBLocation obj)
	{
		//Mute game audio during an ad
		Core.audioManager.fxManager.isMuted = true;
		Core.audioManager.musicManager.isMuted = true;
	}
	
	private void HandleDisabledMoreFreeTap(SimpleButton button)
	{
		AlertPopup popup = new AlertPopup("No Free Offers", "Sorry, no free offers\nat this time. Check\nback later!", 100, false);
		Core.popupManager.ShowPopup(popup);
	}
	
	private void HandleBuyMoreTap(SimpleButton button)
	{
		// The price is read again at tap time; the index moves up only after a purchase succeeds.
		int cost = Config.MORE_ATTEMPTS_BUX_COST[scratchPage.extraAttemptsBought];
		if(Core.playerData.bux >= cost)
		{
			scratchPage.extraAttemptsBought++;
			
			if(Config.FLURRY_ENABLED) FlurryPlugin.instance.LogEvent("ExtraAttempts", "Get", "bux_"+scratchPage.extraAttemptsBought);
			
			// Locking all three buttons keeps a second tap during the closing tween from charging
			// or closing again.
			moreFreeButton.button.isTouchable = false;
			buyMoreButton.button.isTouchable = false;
			doneButton.button.isTouchable = false;
			
			didBuyMore = true;
			
			// The negative amount takes the price away from the player's bux balance.
			Core.accountant.ModifyBux(-cost, "MoreAttempts");

			Close(0);
		}
		else
		{
			DZUtils.ShowNeedsBux();
		}
	}
	
	private void HandleDoneTap(SimpleButton button)
	{
		moreFreeButton.button.isTouchable = false;
		buyMoreButton.button.isTouchable = false;
		doneButton.button.isTouchable = false;
		Close(0);
		FXPlayer.RescueDone();
	}
	
	private void GiveRewardForVideoView ()
	{
		scratchPage.videoViews++;
		if(Config.FLURRY_ENABLED) FlurryPlugin.instance.LogEvent("ExtraAttempts", "Get", "vungle_"+scratchPage.videoViews);
	
		moreFreeButton.button.isTouchable = false;
		buyMoreButton.button.isTouchable = false;
		doneButton.button.isTouchable = false;
			
		didBuyMore = true;
			
		// The popup closes only when the player taps OK on this thank-you alert.
		AlertPopup popup = new AlertPopup("Thanks For Watching", "Here are "+scratchesToBuy+" more attempt"+scratchesToBuy.PluralS()+"!", 80, false);
		popup.okButton.SignalTap += (SimpleButton ok2) => {
				Close(0);
		};
		Core.popupManager.ShowPopup(popup);
	}
			
	/// <summary>
	/// Grants the reward only when the viewed time reaches the full ad length; audio is restored
	/// either way.
	/// </summary>
	private void HandleAdViewedEvent (double viewTime, double adLength)
	{
		//Unmute audio items
		if(Core.settingsData.sfxOn)
		{
			Core.audioManager.fxManager.isMuted = false;
		}
		if(Core.settingsData.musicOn)
		{
			Core.audioManager.musicManager.isMuted = false;
		}

		//run the incentive reward code
		if(viewTime >= adLength){
			GiveRewardForVideoView ();
		}
	}
	
	//Chartboost Event Handler used to trigger when the user has viewed the Rewarded Video enough to count for the incentive bonus
	private void HandledidCompleteRewardedVideo (ChartboostSDK.CBLocation arg1, int arg2)
	{
		// Each channel is unmuted only if its setting is on, so a player who turned music off
		// stays muted.
		if(Core.settingsData.sfxOn)
		{
			Core.audioManager.fxManager.isMuted = false;
		}
		if(Core.settingsData.musicOn)
		{
			Core.audioManager.musicManager.isMuted = false;
		}
		//run the incentive reward code
		GiveRewardForVideoView ();
	}
	
	private void HandledidDismissRewardedVideo (ChartboostSDK.CBLocation obj)
	{
		if(Core.settingsData.sfxOn)
		{
			Core.audioManager.fxManager.isMuted = false;
		}
		if(Core.settingsData.musicOn)
		{
			Core.audioManager.musicManager.isMuted = false;
		}
		//Chartboost does not autocache Rewarded videos like it does mediation
		ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.Default);
	}
	
	private void Close(float delay)
	{
		//remove all of the Chartboost Listeners
		if(Config.CHARTBOOST_VID_ENABLED)
		{
			ChartboostSDK.Chartboost.didCompleteRewardedVideo -= HandledidCompleteRewardedVideo;
			ChartboostSDK.Chartboost.didDismissRewardedVideo -= HandledidDismissRewardedVideo;
			ChartboostSDK.Chartboost.willDisplayVideo -= HandlewillDisplayVideo;
		}
		
		RemoveListenForUpdate();
		
		if(didBuyMore) FXPlayer.GotMoreAttempts();
		
		// Tweens already running on the blocker are stopped so the fade-out cannot be overridden;
		// its completion drives HandleCloseComplete.
		Go.killAllTweensWithTarget(scratchPage.blocker);
		Go.to(scratchPage.blocker, 0.5f, new TweenConfig().setDelay(delay).floatProp("alpha", 0).onComplete(HandleCloseComplete));
		
		Go.to(this, 0.3f, new TweenConfig().setDelay(delay).floatProp("scale", 0.3f).setEaseType(EaseType.BackIn));
		Go.to(this, 0.3f, new TweenConfig().setDelay(delay).floatProp("alpha", 0).removeWhenComplete());
	}
	
	private void HandleCloseComplete(AbstractTween obj)
	{
		if(didBuyMore) {
			// Clearing the page's reference tells the page this popup is gone before it continues
			// play.
			scratchPage.ooaPopup = null;
			scratchPage.blocker.RemoveFromContainer();//Hack to make sure Carousel is not lost
			
			// Granted only now, after the fade, so the page's count changes once the popup is out
			// of the way.
			scratchPage.scratchCount += scratchesToBuy;
			
			//Do as if we desctructed this box, so scratch page can do "FXPlayer" stuffs
			scratchPage.HandleOOAClose();

		} else {
			// Without a purchase the round ends: the grid is revealed and game over waits for the
			// reveal animation.
			scratchPage.grid.Reveal();
			scratchPage.ooaPopup = null;
			
			//Do as if we desctructed this box, so scratch page can do "FXPlayer" stuffs
			scratchPage.HandleOOAClose();
			scratchPage.ShowGameOver(Config.ANIMAL_REVEAL_DURATION);
		}
	}
}
