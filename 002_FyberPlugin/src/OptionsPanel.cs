/*
 * Builds the options panel: an audio box with toggles for sound effects and music, a notifications
 * box with two sleep-notification toggles, a cloud button, an advanced-options button, and a
 * version label with an optional gift label along the bottom edge. Each toggle flips a flag on
 * Core.settingsData, redraws its own text and colour, and applies the change at once, either by
 * muting the matching audio manager or by rescheduling local notifications. The notification and
 * cloud buttons are disabled while toddler mode is on but still accept taps, which show the
 * toddler-mode notice. HandleUpdate re-reads toddler mode every frame so these buttons follow
 * changes to it.
 */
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
		// The audio box is anchored at its top edge, so it runs from y -10 down to -62 inside
		// contentContainer.
		FSliceSprite fSliceSprite = new FSliceSprite("UI/Rounded2_InnerShadow", Config.PANEL_WIDTH - 20f, 52f, 4f, 4f, 4f, 4f);
		fSliceSprite.color = DZColors.POPUP_BROWN.CloneWithNewAlpha(0.4f);
		fSliceSprite.SetAnchor(0.5f, 1f);
		fSliceSprite.SetPosition(0f, -10f);
		contentContainer.AddChild(fSliceSprite);

		DualLabel audioLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "Audio");
		contentContainer.AddChild(audioLabel);
		audioLabel.y = -16f;
		DualLabel soundsLabel = new DualLabel(DZFonts.SMALL, "Sounds are");
		soundsLabel.SetPosition(-28f, -27f);
		contentContainer.AddChild(soundsLabel);
		bool sfxOn = Core.settingsData.sfxOn;
		// The initial text and colour come from the stored flag: on shows a green "On" and off
		// shows a red "Off". The tap handler keeps them in step afterwards.
		SimpleButton sfxButton = new SimpleButton((!sfxOn) ? "Off" : "On", 50f, 25f, (!sfxOn) ? SimpleButtonColor.Red : SimpleButtonColor.Green, true);
		sfxButton.SetPosition(-28f, -46f);
		contentContainer.AddChild(sfxButton);
		// The handler reads the setting again on every tap instead of using the captured sfxOn, so
		// repeated taps keep toggling correctly.
		sfxButton.SignalTap += delegate (SimpleButton b)
		{
			Core.settingsData.sfxOn = !Core.settingsData.sfxOn;
			sfxButton.mainLabel.text = ((!Core.settingsData.sfxOn) ? "Off" : "On");
			sfxButton.color = ((!Core.settingsData.sfxOn) ? SimpleButtonColor.Red : SimpleButtonColor.Green);
			// Applies the new value to the effects manager right away.
			Core.audioManager.fxManager.isMuted = !Core.settingsData.sfxOn;
		};

		DualLabel musicLabel = new DualLabel(DZFonts.SMALL, "Music is");
		musicLabel.SetPosition(28f, -27f);
		contentContainer.AddChild(musicLabel);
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
		// The notifications box starts at y -67, five units below the bottom edge of the audio box
		// at -62, and runs 72 units down to -139.
		fSliceSprite = new FSliceSprite("UI/Rounded2_InnerShadow", Config.PANEL_WIDTH - 20f, 72f, 4f, 4f, 4f, 4f);
		fSliceSprite.color = DZColors.POPUP_BROWN.CloneWithNewAlpha(0.4f);
		fSliceSprite.SetAnchor(0.5f, 1f);
		fSliceSprite.SetPosition(0f, -67f);
		contentContainer.AddChild(fSliceSprite);
		DualLabel notificationsLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "Notifications");
		notificationsLabel.SetPosition(0f, -74f);
		contentContainer.AddChild(notificationsLabel);
		DualLabel firstAsleepLabel = new DualLabel(DZFonts.SMALL, "First animal\nfalls sleep");
		// Right-anchored at x 2, so each two-line label ends just left of its button centred at x
		// 28.
		firstAsleepLabel.SetAnchor(1f, 0.5f);
		firstAsleepLabel.SetPosition(2f, -94f);
		contentContainer.AddChild(firstAsleepLabel);
		bool shouldShowFirstAnimalSleepNotification = Core.settingsData.shouldShowFirstAnimalSleepNotification;
		this._firstButton = new SimpleButton((!shouldShowFirstAnimalSleepNotification) ? "Off" : "On", 50f, 25f, (!shouldShowFirstAnimalSleepNotification) ? SimpleButtonColor.Red : SimpleButtonColor.Green, true);
		this._firstButton.SetPosition(28f, -96f);
		// canTapWhileDisabled lets the disabled button still raise SignalDisabledTap, which is
		// wired below to show the toddler-mode notice.
		this._firstButton.canTapWhileDisabled = true;
		this._firstButton.isEnabled = !Core.settingsData.toddlerModeOn;
		contentContainer.AddChild(this._firstButton);
		this._firstButton.SignalTap += delegate (SimpleButton b)
		{
			Core.settingsData.shouldShowFirstAnimalSleepNotification = !Core.settingsData.shouldShowFirstAnimalSleepNotification;
			this._firstButton.mainLabel.text = ((!Core.settingsData.shouldShowFirstAnimalSleepNotification) ? "Off" : "On");
			this._firstButton.color = ((!Core.settingsData.shouldShowFirstAnimalSleepNotification) ? SimpleButtonColor.Red : SimpleButtonColor.Green);
			// Notifications are rescheduled after every change so the new preference applies
			// without waiting for another trigger.
			Core.accountant.ScheduleLocalNotifications();
		};
		this._firstButton.SignalDisabledTap += delegate (SimpleButton b)
		{
			DZUtils.ShowDisabledForToddler();
		};
		DualLabel lastAsleepLabel = new DualLabel(DZFonts.SMALL, "Last animal\nfalls asleep");
		lastAsleepLabel.SetAnchor(1f, 0.5f);
		lastAsleepLabel.SetPosition(2f, -120f);
		contentContainer.AddChild(lastAsleepLabel);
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

		SimpleButton advancedButton = new SimpleButton("Advanced Options", 106f, 25f, SimpleButtonColor.Purple, false);
		advancedButton.SetPosition(0f, -182f);
		advancedButton.SignalTap += delegate (SimpleButton b)
		{
			Core.popupManager.ShowPopup(new AdvancedOptionsPopup());
		};
		contentContainer.AddChild(advancedButton);
		// The gift id label appears only when PlayerPrefs holds the key. It sits at the bottom
		// right, mirroring the version label at the bottom left.
		if (PlayerPrefs.HasKey("giftID"))
		{
			string giftID = PlayerPrefs.GetString("giftID");
			DualLabel giftIDLabel = new DualLabel(DZFonts.SMALL_NARROW, giftID, new Color(0.95f, 0.59f, 0f), new Color(0f, 0f, 0f, 0.3f));
			giftIDLabel.SetAnchor(1f, 0f);
			// Anchored at its bottom-right corner, 7 units in from the panel's right edge and 10
			// units above its bottom.
			giftIDLabel.SetPosition(base.width / 2f - 7f, -base.height + 10f);
			contentContainer.AddChild(giftIDLabel);
		}
		DualLabel versionLabel = new DualLabel(DZFonts.SMALL_NARROW, Core.versionString, new Color(0.95f, 0.59f, 0f), new Color(0f, 0f, 0f, 0.3f));
		versionLabel.SetAnchor(0f, 0f);
		versionLabel.SetPosition(-base.width / 2f + 7f, -base.height + 10f);
		contentContainer.AddChild(versionLabel);
		// Registers the per-frame check that keeps the three lockable buttons in step with toddler
		// mode.
		ListenForUpdate(HandleUpdate);
	}

	/// <summary>
	/// Places the cloud button at y -155, between the notifications box and the advanced button,
	/// labelled with the cloud manager's simpleName. A tap opens the cloud panel only when the
	/// social local user is authenticated; otherwise it starts sign-in through
	/// LeaderboardManager.ShowGPGSSignIn.
	/// </summary>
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

	/// <summary>
	/// Declared with new rather than override, so Panel's virtual HandleUpdate stays as it is. Only
	/// the ListenForUpdate call in this constructor runs this method, and it sets each lockable
	/// button's isEnabled to the opposite of toddler mode.
	/// </summary>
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
