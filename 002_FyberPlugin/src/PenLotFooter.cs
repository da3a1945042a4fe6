/*
 * Builds and drives the footer for a pen lot. It shows an info button with the animal and pen
 * count, the title with a mode tag, and a section of awake or build progress plus coins per
 * minute. HandleUpdate runs every frame through ListenForUpdate. Each frame it refreshes the bars
 * and labels from the pen's data and calls UpdateMode when the pen or zoo mode changes. UpdateMode
 * swaps between the wake-up buttons and the stats section, recolors them and adds or drops the
 * hurry button. DoLayout then positions everything. Hurrying goes through an optional confirmation
 * into DoHurry.
 */
using UnityEngine;

public class PenLotFooter : Footer
{
	public PenLotData lotData;
	
	private PenData _penData;
	private AnimalData _animalData;
	private SimpleButton _infoButton;
	private FadeSequenceContainer _buttonLabelContainer;
	private FLabel _levelLabel;
	private FLabel _tapLabel;
	private FLabel _countLabel;
	private FSprite _animalSprite;
	private FSprite _animalShadowSprite;
	private FSprite _leftBG;
	private FSprite _rightBG;
	private DualLabel _titleLabel;
	private DualLabel _titleModeLabel;
	private DualLabel _awakeDescLabel;
	private DualLabel _awakeLiveLabel;
	private DualLabel _coinsDescLabel;
	private DualLabel _coinsLiveLabel;
	private SimpleButton _wakeButton;
	private SimpleButton _wakePenButton;
	private SimpleButton _hurryBuildButton;
	private FSprite _wakeSprite;
	private FSprite _glossBox;
	
	private FSprite _awakeProgressBG;
	private FWipeSprite _awakeProgressInner;
	private FSprite _coinsProgressBG;
	private FWipeSprite _coinsProgressInner;
	
	private ZooMode _zooMode;
	private PenMode _penMode;
	
	private FContainer _awakeContainer;
	
	private FAtlasElement _coinsBarElement;
	private FAtlasElement _discoBarElement;
	private FAtlasElement _awakeBarElement;
	private FAtlasElement _buildBarElement;
	
	/// <summary>
	/// Price of the hurry button, recomputed each frame while building; the button's enable check
	/// and DoHurry both read it.
	/// </summary>
	int hurryBuildBuxCost = 1;
	
	
	
	
	public PenLotFooter (PenLotData lotData) : base (lotData)
	{
		this.lotData = lotData;
		
		_penData = lotData.penData;
		
		_animalData = _penData.animalData;
		
		_coinsBarElement = Futile.atlasManager.GetElementWithName("UI/Footer/ProgressBar_CoinsInner");
		_discoBarElement = Futile.atlasManager.GetElementWithName("UI/Footer/ProgressBar_DiscoInner");
		_awakeBarElement = Futile.atlasManager.GetElementWithName("UI/Footer/ProgressBar_AwakeInner");
		_buildBarElement = Futile.atlasManager.GetElementWithName("UI/Footer/ProgressBar_BuildInner");
		
		AddChild(_infoButton = new SimpleButton(string.Empty, 54, 43, lotData.penData.animalData.region.theme.simpleButtonColor));
		_infoButton.SignalTap += HandleInfoTap;
		
		AddChild(_glossBox = new FSprite("Box"));
		
		_buttonLabelContainer = new FadeSequenceContainer();
		this.AddChild(_buttonLabelContainer);
		
		// The level shown under the info button depends on how many animals the pen holds.
		AniLevel level = AniLevel.GetLevelForPenCount(_penData.count);
		
		string levelText = level.fullTitle;
		
		_buttonLabelContainer.AddFadingNode(_levelLabel = new FLabel(DZFonts.SMALL, levelText), 5);
		_levelLabel.color = Color.white;
		_levelLabel.alpha = 0.8f;
		_levelLabel.SetAnchor(0.5f, 0.0f);
		
		_buttonLabelContainer.AddFadingNode(_tapLabel = new FLabel(DZFonts.SMALL, "TAP ME!"), 2);
		_tapLabel.color = Color.white;
		_tapLabel.alpha = 0.8f;
		_tapLabel.SetAnchor(0.5f, 0.0f);
		
		_buttonLabelContainer.Start();
		
		
		this.AddChild(_countLabel = new FLabel(DZFonts.MEDIUM_BOLD, DZFonts.MULTIPLY_X_CHAR + _penData.count));
		_countLabel.color = Color.white;
		_countLabel.alpha = 0.8f;
		_countLabel.SetAnchor(1.0f, 1.0f);
		
		this.AddChild(_animalShadowSprite = new FSprite("Extra/animal_shadow_big"));
		_animalShadowSprite.alpha = 0.13f;
		this.AddChild(_animalSprite = new FSprite(_animalData.bigElement));
		
		// Makes the shadow 20% wider than the animal sprite; UpdateMode repeats this whenever the
		// animal art changes.
		_animalShadowSprite.scaleX = _animalSprite.width / _animalShadowSprite.width * 1.2f;
		
		this.AddChild(_titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, _animalData.titlePlural.ToUpper(), Color.white, DZColors.TEXT_SHADOW));
		_titleLabel.SetAnchor(0.0f, 0.5f);
		
		this.AddChild(_titleModeLabel = new DualLabel(DZFonts.SMALL_NARROW, "(AWAKE)", Color.white, DZColors.TEXT_SHADOW));
		_titleModeLabel.SetAnchor(0.0f, 0.5f);
		
		
		// The mode tag is placed right after the title text in DoLayout, so it is hidden when the
		// animal has a long title.
		if (_animalData.hasLongTitle) {
			_titleModeLabel.isVisible = false;
		}

		
		_wakeButton = new SimpleButton("WAKE UP!", 100, 32, SimpleButtonColor.Cyan);
		_wakeButton.effectManager = Core.sectionEffectManager;
		_wakeButton.SignalTap += HandleWakeTap;
		
		_wakePenButton = new SimpleButton(string.Empty, 60, 54, SimpleButtonColor.Cyan);
		_wakePenButton.effectManager = Core.sectionEffectManager;
		// Both wake buttons share one handler, so either one wakes the pen.
		_wakePenButton.SignalTap += HandleWakeTap;
		
		_wakeSprite = new FSprite("UI/Misc/WakeUp");
		_wakePenButton.AddChild(_wakeSprite);
		
		
		_awakeContainer = new FContainer();
		
		_awakeContainer.AddChild(_leftBG = new FSprite("UI/Footer/FooterSectionBG"));
		_leftBG.SetAnchor(0.0f, 1.0f);
		_awakeContainer.AddChild(_rightBG = new FSprite("UI/Footer/FooterSectionBG"));
		_rightBG.SetAnchor(0.0f, 1.0f);
		
		
		_awakeContainer.AddChild(_awakeDescLabel = new DualLabel(DZFonts.SMALL_NARROW, "UNTIL SLEEP", RXColor.GetColorFromHex(0x94F1FFu), DZColors.TEXT_SHADOW));
		_awakeDescLabel.SetAnchor(0.5f, 0.5f);
		
		_awakeContainer.AddChild(_awakeLiveLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "0", RXColor.GetColorFromHex(0x00DEFFu), DZColors.TEXT_SHADOW));
		_awakeLiveLabel.SetAnchor(0.5f, 0.5f);
		
		
		_awakeContainer.AddChild(_coinsDescLabel = new DualLabel(DZFonts.SMALL_NARROW, "COINS/MIN", RXColor.GetColorFromHex(0xEADB87u), DZColors.TEXT_SHADOW));
		_coinsDescLabel.SetAnchor(0.5f, 0.5f);
		
		_awakeContainer.AddChild(_coinsLiveLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "0", RXColor.GetColorFromHex(0xFFD800u), DZColors.TEXT_SHADOW));
		_coinsLiveLabel.SetAnchor(0.5f, 0.5f);
		
		_awakeContainer.AddChild(_awakeProgressBG = new FSprite("UI/Footer/ProgressBar_BG"));
		_awakeContainer.AddChild(_awakeProgressInner = new FWipeSprite("UI/Footer/ProgressBar_AwakeInner"));
		_awakeProgressBG.anchorX = 0;
		_awakeProgressInner.anchorX = 0;
		
		_awakeContainer.AddChild(_coinsProgressBG = new FSprite("UI/Footer/ProgressBar_BG"));
		_awakeContainer.AddChild(_coinsProgressInner = new FWipeSprite("UI/Footer/ProgressBar_CoinsInner"));
		_coinsProgressBG.anchorX = 0;
		_coinsProgressInner.anchorX = 0;
		
		
		this.ListenForUpdate(HandleUpdate);
		
		
		_zooMode = Core.accountant.IsDisco() ? ZooMode.Disco : ZooMode.Normal;
		// None here ensures the first HandleUpdate sees a pen mode differing from the pen's own,
		// unless that is also None, so UpdateMode sets up the widgets before anything is shown.
		_penMode = PenMode.None;
		
		// Running once here gives the footer correct bars and labels before the first frame
		// update.
		HandleUpdate();
	}
	
	
	void HandleUpdate ()
	{
		///////////
		// AWAKE BAR
		///////////
		float f = (float)(_penData.awakeTimer.ticksLeft) / _penData.levelMaxAwakeTicks;
		
		// Maps the remaining-time fraction into 0.04–0.96: a fully rested pen (f=1) gives 0.04 and
		// an expired timer gives 0.96. The building branch below overwrites this value.
		_awakeProgressInner.wipeLeftAmount = 0.04f + (1.0f - f) * 0.92f;
		
		///////////
		// COINS BAR
		///////////
		
		float coinsBarPercent = _penData.bilcoins / 1000000000f;
		
		// Falling below the shown value (for example after a payout) snaps the bar down and spawns
		// a flash. The flash tweens its scale and alpha over 0.3 s, then removes itself. It is
		// offset by half the width because the bar's anchorX is 0.
		if (coinsBarPercent < _coinsProgressInner.wipeLeftAmount) {
			_coinsProgressInner.wipeLeftAmount = coinsBarPercent;
			FSprite coinsBarFlash = new FSprite("UI/Footer/ProgressBar_CoinsInner");
			_awakeContainer.AddChild(coinsBarFlash);
			coinsBarFlash.x = _coinsProgressInner.x + _coinsProgressInner.width / 2;
			coinsBarFlash.y = _coinsProgressInner.y;
			Go.to (coinsBarFlash, 0.3f, new TweenConfig().floatProp("scaleX", 1.1f).floatProp("scaleY", 2f).floatProp("alpha", 0).removeWhenComplete());
		} else {
			// Rising values ease in by 10% of the gap each frame; at 0.2 with a target of 0.6, the
			// next frame shows 0.24.
			_coinsProgressInner.wipeLeftAmount += (coinsBarPercent - _coinsProgressInner.wipeLeftAmount) * 0.1f;
		}
		
		float coinsPerMinute = (float)_penData.levelCoinsPerMinute;
		
		int coinsBoostLevel = 1;
		
		// Disco doubles only the multiplier shown after the rate, not coinsPerMinute itself, so
		// 12.34 displays as "12.3 × 2".
		if (_penData.penMode == PenMode.Discoing) {
			coinsBoostLevel *= 2;
		}
		
		if (coinsBoostLevel > 1) {
			_coinsLiveLabel.text = string.Format("{0:0.0} " + DZFonts.MULTIPLY_X_CHAR + " " + coinsBoostLevel, coinsPerMinute);
		} else {
			_coinsLiveLabel.text = string.Format("{0:0.0}", coinsPerMinute);
		}
		
		
		///////////
		// BUILD COUNT
		///////////

		bool penBuilding = _penData.IsBuilding ();
		
		if (penBuilding) {
			
			_awakeProgressInner.alpha = 1.0f;
			
			// Fraction of build time left; with buildTicks 100 and 25 ticks left, the bar gets
			// 0.04 + 0.75·0.92 = 0.73.
			float barPercent = (float)(_penData.buildTimer.ticksLeft) / _penData.animalData.buildTicks;
			
			_awakeProgressInner.wipeLeftAmount = 0.04f + (1.0f - barPercent) * 0.92f;
			
			// Turns ticks into whole seconds at ten million per second, rounding up, so 25,000,001
			// ticks show as 3 seconds.
			int percentBuildSecondsLeft = Mathf.CeilToInt(_penData.buildTimer.ticksLeft / 10000000f);
			
			_awakeLiveLabel.text = DZUtils.FormatTime(percentBuildSecondsLeft);
			
			_awakeDescLabel.text = "UNTIL READY";
			
			// The button is created in UpdateMode, which runs later in this method, so cost and
			// sublabel refresh from the frame after building starts.
			if (_hurryBuildButton != null) {
				hurryBuildBuxCost = DZUtils.GetBuxCostForTicks(_penData.buildTimer.ticksLeft);
				
				_hurryBuildButton.subLabel.text = hurryBuildBuxCost + DZFonts.MULTIPLY_X_CHAR + DZFonts.BUX_CHAR;
			}

		} else {
			if (_penData.penMode != PenMode.Discoing) {
				_awakeProgressInner.alpha = 1.0f;
				
				int percentAwakeSecondsLeft = Mathf.CeilToInt(_penData.awakeTimer.ticksLeft / 10000000f);
				
				_awakeLiveLabel.text = DZUtils.FormatTime(percentAwakeSecondsLeft);
				
			} else  {
				
				// The disco art and a full bar are reapplied every frame during disco.
				_awakeProgressInner.element = _discoBarElement;
				_awakeProgressInner.wipeLeftAmount = 1;
			
				// Alpha flips between 0.8 and 1.0 every 0.1 s of game time.
				bool flashOff = Time.time % 0.2f < 0.1f;
				
				_awakeProgressInner.alpha = flashOff ? 0.8f : 1.0f;
				
				_awakeLiveLabel.text = "DISCO!";
			}
			
			_awakeDescLabel.text = "UNTIL SLEEP";
		}
		
		
		///////////
		// MODE UPDATE
		///////////
		if (_penMode != _penData.penMode || _zooMode != _penData.zooMode) {
			_penMode = _penData.penMode;
			_zooMode = _penData.zooMode;
			UpdateMode();
			
		}
		
		DoLayout();
		
	}
	
	void UpdateMode ()
	{
		if (_penMode == PenMode.Sleeping) {
			// Sleeping swaps the stats section for the two wake buttons. Touch is re-enabled here
			// because HandleWakeTap turns it off.
			_awakeContainer.RemoveFromContainer();
			
			AddChild(_wakeButton);
			_wakeButton.button.isTouchable = true;
			
			AddChild(_wakePenButton);
			_wakePenButton.button.isTouchable = true;
			
			_animalSprite.element = _animalData.bigSleepElement;
			_animalShadowSprite.scaleX = _animalSprite.width / _animalShadowSprite.width * 1.2f;
			
			_wakePenButton.scale = 0.0f;
			
			
			// Clearing earlier tweens lets the pop-in restart from scale 0 when the pen falls
			// asleep again.
			Go.killAllTweensWithTarget(_wakePenButton);
			Go.to(_wakePenButton, 0.3f, new TweenConfig().scaleXY(1.0f).backOut());
			
			// A wake-up bonus of exactly 1 tints the wake art and label to signal the coin burst
			// HandleWakeTap will give.
			if (_penData.wakeUpBonus == 1) {
				_wakeSprite.color = DZColors.WAKE_UP_BONUS;
				_wakeButton.mainLabel.mainLabel.color  = DZColors.WAKE_UP_BONUS;
			} else {
				_wakeSprite.color = Color.white;
				_wakeButton.mainLabel.mainLabel.color = Color.white;
			}
			
		} else {
			AddChild(_awakeContainer);
			_wakeButton.RemoveFromContainer();
			_wakePenButton.RemoveFromContainer();
			
			_animalSprite.element = _animalData.bigElement;
			_animalShadowSprite.scaleX = _animalSprite.width / _animalShadowSprite.width * 1.2f;
			
		}
		
		// This chain has no Building case, so the block below handles Building on its own. None
		// leaves the bar element and colors as they were.
		if (_penMode == PenMode.Normal) {
			_awakeProgressInner.element = _awakeBarElement;
			_titleModeLabel.text = "(AWAKE)";
			_titleModeLabel.mainLabel.color = RXColor.GetColorFromHex(0x66FF77u);
			_awakeLiveLabel.mainLabel.color = RXColor.GetColorFromHex(0x00DEFFu);
			_awakeDescLabel.mainLabel.color = RXColor.GetColorFromHex(0x94F1FFu);
			
			
		} else if (_penMode == PenMode.Sleeping) {
			_titleModeLabel.text = "(ASLEEP)";
			_titleModeLabel.mainLabel.color = RXColor.GetColorFromHex(0xFF7766u);
		} else if (_penMode == PenMode.Discoing) {
			_awakeProgressInner.element = _discoBarElement;
			_titleModeLabel.text = "(DISCO!)";
			_titleModeLabel.mainLabel.color = RXColor.GetColorFromHex(0xFFAAEEu);
			_awakeLiveLabel.mainLabel.color = RXColor.GetColorFromHex(0xEB44EEu);
			_awakeDescLabel.mainLabel.color = RXColor.GetColorFromHex(0xEE8DFFu);
		}
		
		
		if (_penMode == PenMode.Building) {
			_awakeProgressInner.element = _buildBarElement;
			_titleModeLabel.text = "(BUILDING)";
			_titleModeLabel.mainLabel.color = RXColor.GetColorFromHex(0xFFAA55u);
			_awakeLiveLabel.mainLabel.color = RXColor.GetColorFromHex(0xFF8C00u);
			_awakeDescLabel.mainLabel.color = RXColor.GetColorFromHex(0xFFBC6Bu);
			
			// While building, the coins half of the section is hidden, and the hurry button takes
			// its column in DoLayout.
			_rightBG.isVisible = false;
			_coinsDescLabel.isVisible = false;
			_coinsLiveLabel.isVisible = false;
			_coinsProgressBG.isVisible = false;
			_coinsProgressInner.isVisible = false;
			
			// The button is made lazily once per building stretch. Being tappable while disabled
			// lets a tap without enough bux, or in toddler mode, explain why it is unavailable.
			if (_hurryBuildButton == null) {
				_hurryBuildButton = new SimpleButton("HURRY!", 48, 32, SimpleButtonColor.Pink);
				_hurryBuildButton.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD, string.Empty, Color.white, DZColors.TEXT_SHADOW), 5, -3);
				_hurryBuildButton.effectManager = Core.sectionEffectManager;
				_hurryBuildButton.SignalTap += HandleHurryBuildTap;
				_hurryBuildButton.canTapWhileDisabled = true;
				_hurryBuildButton.SetEnableCheck(delegate {
					return Core.playerData.bux >= hurryBuildBuxCost && !Core.settingsData.toddlerModeOn;
				});
				_hurryBuildButton.SignalDisabledTap += delegate{

					if ( Core.settingsData.toddlerModeOn ) {
						DZUtils.ShowDisabledForToddler();
					} else {
						DZUtils.ShowNeedsBux();
					}
				};
			}
			AddChild(_hurryBuildButton);

			
		} else {
			_rightBG.isVisible = true;
			_coinsDescLabel.isVisible = true;
			_coinsLiveLabel.isVisible = true;
			_coinsProgressBG.isVisible = true;
			_coinsProgressInner.isVisible = true;
			
			if (_hurryBuildButton != null) {
				_hurryBuildButton.RemoveFromContainer();
			}
			
			// Dropping the reference means the next Building mode builds a fresh button.
			_hurryBuildButton = null;
		}
	}
	
	void HandleWakeTap (SimpleButton button)
	{
		// Turning off both buttons stops repeat taps before the mode change removes them.
		_wakeButton.button.isTouchable = false;
		_wakePenButton.button.isTouchable = false;
		
		
		if (_penData.wakeUpBonus == 1) {
			// popup money bonus effect
			Vector2 wakeFXPos = Core.popupEffectManager.OtherToLocal(_wakePenButton, new Vector2(0, 0));
			
			Core.popupEffectManager.DoCoinBurst(wakeFXPos, RXRandom.Range(25, 100), "wakeUpBonus");
		}
		
		_penData.WakeUp();
		
		Core.accountant.shouldShowDiscoNotification = false;
	}
	
	void HandleHurryBuildTap (SimpleButton button)
	{
		// Costs of 10 or more bux ask for confirmation first; cheaper hurries run at once.
		if (hurryBuildBuxCost >= 10) {
			AlertPopup popup = new AlertPopup("Hurry construction?", "Are you sure you want to\nspend " + hurryBuildBuxCost+ " DISCOBUX to finish\nthe " + _penData.animalData.title+" habitat\nconstruction now?", 120f, true);
			popup.okButton.SignalTap += delegate {
				DoHurry();
			};
			Core.popupManager.ShowPopup(popup);
		} else {
			DoHurry();
		}
	}
	
	void DoHurry ()
	{
		// Rechecked here because a confirmation popup can be accepted after the build finished or
		// the bux dropped. The hurry leaves one tick on the timer, charges the bux under a tag
		// naming the animal, and grants 5 XP.
		if ( _penData.buildTimer.ticksLeft > 0 && Core.playerData.bux >= hurryBuildBuxCost) {
			_penData.buildTimer.ticksLeft = 1;
			Core.accountant.ModifyBux(-hurryBuildBuxCost, "hurryPen_" + _penData.animalData.slug);
			Core.playerData.IncreaseXP(5);
			FXPlayer.DoHurry();
		}
	}
	
	
	
	void HandleInfoTap (SimpleButton button)
	{
		PenInfoPopup popup = new PenInfoPopup(_penData);
		Core.popupManager.ShowPopup(popup);
	}
	
	
	
	
	
	public override void Destroy ()
	{
		
	}
	
	void DoLayout ()
	{
		// The box for the info button, in footer-local units. The section columns below are
		// derived from its right edge.
		float invisibleFooterX = -51f;
		float invisibleFooterY = 1f;
		float invisibleFooterWidth = 54f;
		float invisibleFooterHeight = 42f;
		
		_glossBox.width = invisibleFooterWidth - 6f;
		_glossBox.height = 17f;
		_glossBox.alpha = 0.1f;
		_glossBox.SetPosition(invisibleFooterX, invisibleFooterY + 9f);
		
		_infoButton.SetPosition(invisibleFooterX, invisibleFooterY-0.5f);
		
		_buttonLabelContainer.SetPosition(invisibleFooterX + 1, invisibleFooterY - invisibleFooterHeight/2 + 10f);
		
		_animalSprite.SetPosition(invisibleFooterX, invisibleFooterY + 3f);
		_animalShadowSprite.SetPosition(invisibleFooterX, _animalSprite.y - _animalSprite.height / 2);
		
		
		_countLabel.SetPosition(invisibleFooterX + invisibleFooterWidth/2 - 4, invisibleFooterY + invisibleFooterHeight / 2 - 4);
		
		
		float sectionWidth = 48f;
		
		float extraLeftAdjust = 1;
		
		// With the values above, leftX is -23, centerX is 26, rightX is 51 and centerX2 is 2.
		// These are the awake bar, coins bar, coins labels and awake labels.
		float leftX = invisibleFooterX + invisibleFooterWidth / 2 + extraLeftAdjust;
		float centerX = leftX + sectionWidth + extraLeftAdjust;
		float rightX = centerX + sectionWidth / 2 + extraLeftAdjust;
		float centerX2 = leftX + sectionWidth / 2 + extraLeftAdjust;
		
		// The rows sit below invisMidY at 11: the bar at 8, the background at 4, the live labels
		// at -2 and the description labels at -11.
		float invisMidY = 11;
		float barY = invisMidY - 3f;
		float bgY = invisMidY - 7f;
		float labelY = invisMidY - 13f;
		float barLabelY = invisMidY - 22f;
		
		_titleLabel.SetPosition(leftX + 1, invisMidY + 8f);
		
		_titleModeLabel.SetPosition(_titleLabel.x + _titleLabel.textWidth + 2, invisMidY + 8f);
		
		_awakeProgressBG.SetPosition(leftX, barY);

		_awakeProgressInner.SetPosition(leftX, barY);
		
		_coinsProgressBG.SetPosition(centerX, barY);
		_coinsProgressInner.SetPosition(centerX, barY);
		
		_leftBG.SetPosition(leftX, bgY);
		_rightBG.SetPosition(centerX, bgY);
		
		_awakeLiveLabel.SetPosition(centerX2, labelY);
		_awakeDescLabel.SetPosition(centerX2, barLabelY);
		
		_coinsLiveLabel.SetPosition(rightX, labelY);
		_coinsDescLabel.SetPosition(rightX, barLabelY);
		
		// The wake button's x sits half its width right of leftX, in the awake section's place.
		_wakeButton.SetPosition(leftX + _wakeButton.width/2, invisMidY - 16f);
		
		// The pen button is placed at the pen's position given by Config rather than inside the
		// footer's section layout.
		_wakePenButton.SetPosition(0, Config.PEN_Y_RELATIVE_TO_FOOTER);
		
		if (_hurryBuildButton != null) {
			_hurryBuildButton.SetPosition(rightX, invisMidY - 16f);
		}
	}
}
