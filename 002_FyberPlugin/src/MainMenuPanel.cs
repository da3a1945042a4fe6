/*
 * Builds the main menu: a title picked at random from a fixed set, then a column of Store, Tips,
 * Credits and More Games buttons. A bottom row holds Options, Stats and a leaderboard icon button.
 * Store, More Games and the leaderboard button are disabled in toddler mode but stay tappable, so
 * taps can show the toddler notice. HandleUpdate ties the leaderboard button's enabled state and
 * icon alpha to Social.localUser authentication.
 */
using UnityEngine;

public class MainMenuPanel : Panel
{		
	private DualLabel _titleLabel;
	
	private SimpleButton _storeButton;
	private SimpleButton _tipsButton;
	private SimpleButton _creditsButton;
	private SimpleButton _moreGamesButton;
	private SimpleButton _optionsButton;
	private SimpleButton _statsButton;
	private SimpleButton _leaderboardsBtn;
	
	private FSprite _lbIcon;
	
	public MainMenuPanel() : base(PanelType.MainMenu)
	{
		this.Setup(Config.PANEL_WIDTH, 180.0f);

		this.AddDebugButtons();
		
		string randomText = (string)RXRandom.GetRandomItem("Whatcha wanna do?", "What's cooking?", "What's poppin?", "Lookin good!", "Whaddya want?", "Hey there!", "What's up?", "Where to, boss?", "Where to?", "What's the plan?", "I'm a menu!");
		
		this._titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, randomText);
		this.contentContainer.AddChild(this._titleLabel);
		this._titleLabel.y = -14.0f;
		
		float buttonWidth = 100.0f;
		
		float buttonHeight = 32.0f;
		float smallHeight = 24.0f;
		
		float buttonY = -40.0f;
		float buttonSpacing = 1.0f;

		this.contentContainer.AddChild(this._storeButton = new SimpleButton("Store", buttonWidth, buttonHeight, SimpleButtonColor.MenuOrange, true));
		this._storeButton.y = buttonY;
		this._storeButton.canTapWhileDisabled = true;
		this._storeButton.isEnabled = !Core.settingsData.toddlerModeOn;
		
		// Each step down is the full height plus spacing: Store sits at -40 and Tips at -73.
		buttonY -= buttonHeight + buttonSpacing;
	
		this.contentContainer.AddChild(this._tipsButton = new SimpleButton("Tips & Help", buttonWidth, buttonHeight, SimpleButtonColor.Cyan, true));
		this._tipsButton.y = buttonY;
		
		// Neighbours of different heights are spaced by the sum of their half heights: (32 + 24)/2
		// + 1 = 29 puts Credits at -102, and More Games then lands at -127.
		buttonY -= (buttonHeight + smallHeight)/2.0f + buttonSpacing;
		
		this.contentContainer.AddChild(this._creditsButton = new SimpleButton("Credits", buttonWidth, smallHeight, SimpleButtonColor.Purple, true));
		this._creditsButton.y = buttonY;
		
		buttonY -= smallHeight + buttonSpacing;
	
		this.contentContainer.AddChild(this._moreGamesButton = new SimpleButton("More Games", buttonWidth, smallHeight, SimpleButtonColor.Purple, true));
		this._moreGamesButton.y = buttonY;
		this._moreGamesButton.canTapWhileDisabled = true;
		this._moreGamesButton.isEnabled = !Core.settingsData.toddlerModeOn;

		buttonY -= smallHeight + buttonSpacing;
		
		this._storeButton.SignalTap += delegate(SimpleButton b) {			
			Core.storePopupManager.ShowPopup(new StorePopup(StorePopupState.Bux));
		};
		
		this._storeButton.SignalDisabledTap += delegate(SimpleButton b) {	
			DZUtils.ShowDisabledForToddler();
		};
		
		this._tipsButton.SignalTap += delegate(SimpleButton b) {
			Core.popupManager.ShowPopup(new TipsPopup());
		};

		this._creditsButton.SignalTap += delegate(SimpleButton b) {			
			Core.panelManager.ShowPanel(PanelType.Credits);
		};
		
		this._moreGamesButton.SignalTap += delegate(SimpleButton b) {
			Core.popupManager.ShowPopup(new MoreGamesPopup());
		};
		
		this._moreGamesButton.SignalDisabledTap += delegate(SimpleButton b) {			
			DZUtils.ShowDisabledForToddler();
		};
				
		this.CreateStatsAndOptions();		
	}
	

	
	private void CreateStatsAndOptions()
	{
		float buttonY = 22.0f;
		
		this.contentContainer.AddChild(this._optionsButton = new SimpleButton("Options", 50.0f, 30.0f, SimpleButtonColor.Orange, true));
		// The bottom row is placed from the panel's height, at -180 + 22 = -158 for this panel.
		this._optionsButton.y = -this.height + buttonY;
		this._optionsButton.x = -37.0f;
		RXWatcher.Watch(this._optionsButton);

		this.contentContainer.AddChild(this._statsButton = new SimpleButton("Stats", 44.0f, 30.0f, SimpleButtonColor.Orange, true));
		this._statsButton.y = -this.height + buttonY;
		this._statsButton.x = 10.0f;
		RXWatcher.Watch(this._statsButton);
		
		// Built with an empty title; its only content is the icon added below.
		this._leaderboardsBtn = new SimpleButton(string.Empty, 30.0f, 30.0f, SimpleButtonColor.Orange, false);
		this._leaderboardsBtn.SetPosition(47.0f, -this.height + buttonY);
		this._leaderboardsBtn.canTapWhileDisabled = true;

		this._lbIcon = new FSprite("UI/Misc/Leaderboards");
		this._lbIcon.SetPosition(0.5f, 1.5f);
		this._leaderboardsBtn.AddChild(this._lbIcon);
		
		this._leaderboardsBtn.isEnabled = !Core.settingsData.toddlerModeOn;
		this.contentContainer.AddChild(this._leaderboardsBtn);
		
		this._leaderboardsBtn.SignalTap += delegate(SimpleButton b) {
			
			LeaderboardManager.HandleLeaderboardButton(LeaderboardManager.totalAnimalsLB);
			
		};
		
		// Shows the toddler notice only in toddler mode; when the button is off because the player
		// is not signed in, a tap does nothing visible.
		this._leaderboardsBtn.SignalDisabledTap += delegate(SimpleButton b) {			
			if (Core.settingsData.toddlerModeOn)
			{
				DZUtils.ShowDisabledForToddler();
			}
		};
		
		RXWatcher.Watch(this._leaderboardsBtn);

		this._optionsButton.SignalTap += this.HandleOptionsTap;
		this._statsButton.SignalTap += this.HandleStatsTap;
	}

	private void HandleOptionsTap(SimpleButton button)
	{
		Core.panelManager.ShowPanel(PanelType.Options);
	}

	private void HandleStatsTap(SimpleButton button)
	{
    	Core.panelManager.ShowPanel(PanelType.Stats);
	}

	private void HandleUpdate()
	{
		// Toggles only when the state differs, dimming the icon to half alpha while the player is
		// not authenticated.
		if (this._leaderboardsBtn.isEnabled && !UnityEngine.Social.localUser.authenticated)
		{
			this._leaderboardsBtn.isEnabled = false;	
			this._lbIcon.alpha = 0.5f;	
		}
		else if (!this._leaderboardsBtn.isEnabled && UnityEngine.Social.localUser.authenticated)
		{
			this._leaderboardsBtn.isEnabled = true;
			this._lbIcon.alpha = 1.0f;
		}		
	}
	
	public override void Disable()
	{
		base.Disable();
		
		this._storeButton.button.isTouchable = false;

		this._optionsButton.button.isTouchable = false;
		this._statsButton.button.isTouchable = false;
	}
	
	private void AddDebugButtons()
	{

	}
}
