using UnityEngine;

public class OptionsPanel : Panel
{
	private SimpleButton _firstButton;

	private SimpleButton _lastButton;

	private SimpleButton _iCloudButton;

	public OptionsPanel() : base(PanelType.Options)
	{
		Core.cloudManager.CheckAvailability();

		if (Config.FLURRY_ENABLED)
		{
		}
		base.Setup(Config.PANEL_WIDTH, Config.PANEL_HEIGHT);
		FSliceSprite fSliceSprite = new FSliceSprite("UI/Rounded2_InnerShadow", Config.PANEL_WIDTH - 20f, 52f, 4f, 4f, 4f, 4f);
		fSliceSprite.color = DZColors.POPUP_BROWN.CloneWithNewAlpha(0.4f);
		fSliceSprite.SetAnchor(0.5f, 1f);
		fSliceSprite.SetPosition(0f, -10f);
		contentContainer.AddChild(fSliceSprite);

		DualLabel dualLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "Audio");
		contentContainer.AddChild(dualLabel);
		dualLabel.y = -16f;
		DualLabel dualLabel2 = new DualLabel(DZFonts.SMALL, "Sounds are");
		dualLabel2.SetPosition(-28f, -27f);
		contentContainer.AddChild(dualLabel2);
		bool sfxOn = Core.settingsData.sfxOn;
		SimpleButton sfxButton = new SimpleButton((!sfxOn) ? "Off" : "On", 50f, 25f, (!sfxOn) ? SimpleButtonColor.Red : SimpleButtonColor.Green, true);
		sfxButton.SetPosition(-28f, -46f);
		contentContainer.AddChild(sfxButton);
		sfxButton.SignalTap += delegate (SimpleButton b)
		{
			Core.settingsData.sfxOn = !Core.settingsData.sfxOn;
			sfxButton.mainLabel.text = ((!Core.settingsData.sfxOn) ? "Off" : "On");
			sfxButton.color = ((!Core.settingsData.sfxOn) ? SimpleButtonColor.Red : SimpleButtonColor.Green);
			Core.audioManager.fxManager.isMuted = !Core.settingsData.sfxOn;
		};

		DualLabel dualLabel3 = new DualLabel(DZFonts.SMALL, "Music is");
		dualLabel3.SetPosition(28f, -27f);
		contentContainer.AddChild(dualLabel3);
		bool musicOn = Core.settingsData.musicOn;

		SimpleButton musicButton = new SimpleButton((!musicOn) ? "Off" : "On", 50f, 25f, (!musicOn) ? SimpleButtonColor.Red : SimpleButtonColor.Green, true);
		musicButton.SetPosition(28f, -46f);
		contentContainer.AddChild(musicButton);
		musicButton.SignalTap += delegate (SimpleButton b)
		{
			Core.settingsData.musicOn = !Core.settingsData.musicOn;
			musicButton.mainLabel.text = ((!Core.settingsData.musicOn) ? "Off" : "On");
			musicButton.color = ((!Core.settingsData.musicOn) ? SimpleButtonColor.Red : SimpleButtonColor.Green);
			Core.audioManager.musicManager.isMuted = !Core.settingsData.musicOn;
			if (Core.settingsData.musicOn)
			{
			}
		};
		fSliceSprite = new FSliceSprite("UI/Rounded2_InnerShadow", Config.PANEL_WIDTH - 20f, 72f, 4f, 4f, 4f, 4f);
		fSliceSprite.color = DZColors.POPUP_BROWN.CloneWithNewAlpha(0.4f);
		fSliceSprite.SetAnchor(0.5f, 1f);
		fSliceSprite.SetPosition(0f, -67f);
		contentContainer.AddChild(fSliceSprite);
		DualLabel dualLabel4 = new DualLabel(DZFonts.MEDIUM_BOLD, "Notifications");
		dualLabel4.SetPosition(0f, -74f);
		contentContainer.AddChild(dualLabel4);
		DualLabel dualLabel5 = new DualLabel(DZFonts.SMALL, "First animal\nfalls sleep");
		dualLabel5.SetAnchor(1f, 0.5f);
		dualLabel5.SetPosition(2f, -94f);
		contentContainer.AddChild(dualLabel5);
		bool shouldShowFirstAnimalSleepNotification = Core.settingsData.shouldShowFirstAnimalSleepNotification;
		this._firstButton = new SimpleButton((!shouldShowFirstAnimalSleepNotification) ? "Off" : "On", 50f, 25f, (!shouldShowFirstAnimalSleepNotification) ? SimpleButtonColor.Red : SimpleButtonColor.Green, true);
		this._firstButton.SetPosition(28f, -96f);
		this._firstButton.canTapWhileDisabled = true;
		this._firstButton.isEnabled = !Core.settingsData.toddlerModeOn;
		contentContainer.AddChild(this._firstButton);
		this._firstButton.SignalTap += delegate (SimpleButton b)
		{
			Core.settingsData.shouldShowFirstAnimalSleepNotification = !Core.settingsData.shouldShowFirstAnimalSleepNotification;
			this._firstButton.mainLabel.text = ((!Core.settingsData.shouldShowFirstAnimalSleepNotification) ? "Off" : "On");
			this._firstButton.color = ((!Core.settingsData.shouldShowFirstAnimalSleepNotification) ? SimpleButtonColor.Red : SimpleButtonColor.Green);
			Core.accountant.ScheduleLocalNotifications();
		};
		this._firstButton.SignalDisabledTap += delegate (SimpleButton b)
		{
			DZUtils.ShowDisabledForToddler();
		};
		DualLabel dualLabel6 = new DualLabel(DZFonts.SMALL, "Last animal\nfalls asleep");
		dualLabel6.SetAnchor(1f, 0.5f);
		dualLabel6.SetPosition(2f, -120f);
		contentContainer.AddChild(dualLabel6);
		bool shouldShowAllAnimalsSleepNotification = Core.settingsData.shouldShowAllAnimalsSleepNotification;
		this._lastButton = new SimpleButton((!shouldShowAllAnimalsSleepNotification) ? "Off" : "On", 50f, 25f, (!shouldShowAllAnimalsSleepNotification) ? SimpleButtonColor.Red : SimpleButtonColor.Green, true);
		this._lastButton.SetPosition(28f, -122f);
		this._lastButton.canTapWhileDisabled = true;
		this._lastButton.isEnabled = !Core.settingsData.toddlerModeOn;
		contentContainer.AddChild(this._lastButton);
		this._lastButton.SignalTap += delegate (SimpleButton b)
		{
			Core.settingsData.shouldShowAllAnimalsSleepNotification = !Core.settingsData.shouldShowAllAnimalsSleepNotification;
			this._lastButton.mainLabel.text = ((!Core.settingsData.shouldShowAllAnimalsSleepNotification) ? "Off" : "On");
			this._lastButton.color = ((!Core.settingsData.shouldShowAllAnimalsSleepNotification) ? SimpleButtonColor.Red : SimpleButtonColor.Green);
			Core.accountant.ScheduleLocalNotifications();
		};
		this._lastButton.SignalDisabledTap += delegate (SimpleButton b)
		{
			DZUtils.ShowDisabledForToddler();
		};

		this.AddCloudButton();

		SimpleButton simpleButton = new SimpleButton("Advanced Options", 106f, 25f, SimpleButtonColor.Purple, false);
		simpleButton.SetPosition(0f, -182f);
		simpleButton.SignalTap += delegate (SimpleButton b)
		{
			Core.popupManager.ShowPopup(new AdvancedOptionsPopup());
		};
		contentContainer.AddChild(simpleButton);
		if (PlayerPrefs.HasKey("giftID"))
		{
			string text = PlayerPrefs.GetString("giftID");
			DualLabel dualLabel7 = new DualLabel(DZFonts.SMALL_NARROW, text, new Color(0.95f, 0.59f, 0f), new Color(0f, 0f, 0f, 0.3f));
			dualLabel7.SetAnchor(1f, 0f);
			dualLabel7.SetPosition(base.width / 2f - 7f, -base.height + 10f);
			contentContainer.AddChild(dualLabel7);
		}
		DualLabel dualLabel8 = new DualLabel(DZFonts.SMALL_NARROW, Core.versionString, new Color(0.95f, 0.59f, 0f), new Color(0f, 0f, 0f, 0.3f));
		dualLabel8.SetAnchor(0f, 0f);
		dualLabel8.SetPosition(-base.width / 2f + 7f, -base.height + 10f);
		contentContainer.AddChild(dualLabel8);
		ListenForUpdate(HandleUpdate);
	}

	private void AddCloudButton()
	{
		this._iCloudButton = new SimpleButton(Core.cloudManager.simpleName, 106f, 25f, SimpleButtonColor.Cyan, false);
		this._iCloudButton.SetPosition(0f, -155f);
		this._iCloudButton.canTapWhileDisabled = true;
		this._iCloudButton.isEnabled = !Core.settingsData.toddlerModeOn;
		contentContainer.AddChild(this._iCloudButton);
		this._iCloudButton.SignalTap += delegate (SimpleButton b)
		{
			if (UnityEngine.Social.localUser.authenticated)
            {
				Core.panelManager.ShowPanel(PanelType.Cloud);
			}
            else
            {
				LeaderboardManager.ShowGPGSSignIn("cloud services");
            }
		};
		this._iCloudButton.SignalDisabledTap += delegate (SimpleButton b)
		{
			DZUtils.ShowDisabledForToddler();
		};
	}

	public override void Disable()
	{
		base.Disable();
		if (Config.FLURRY_ENABLED)
		{
		}
	}

	private new void HandleUpdate()
	{
		if (this._firstButton != null)
		{
			this._firstButton.isEnabled = !Core.settingsData.toddlerModeOn;
		}
		if (this._lastButton != null)
		{
			this._lastButton.isEnabled = !Core.settingsData.toddlerModeOn;
		}
		if (this._iCloudButton != null)
        {
			this._iCloudButton.isEnabled = !Core.settingsData.toddlerModeOn;
		}
	}
}
