/*
 * Builds a settings popup with a two-step full game reset, a purchase restore and a toddler-mode
 * switch, all acting on the shared Core managers and settings. The reset and restore buttons stay
 * tappable while disabled, so a disabled tap can show the toddler notice. A per-frame update keeps
 * their enabled state in step with Core.settingsData.toddlerModeOn. The toddler switch flips that
 * flag through alerts whose dismiss handlers show a newly built AdvancedOptionsPopup. A tap on the
 * blocker runs the close button's handlers.
 */
using UnityEngine;

public class AdvancedOptionsPopup : Popup
{
	private SimpleButton _closeButton;
	private SimpleButton _resetButton;
	private SimpleButton _restoreButton;
	
	public AdvancedOptionsPopup ()
	{
		// Fixes the popup at 160 high. The title sits at height/2 - 11, and each button below is
		// placed 28 units under the one above it.
		Setup(Config.POPUP_WIDTH, 160);
		
		DualLabel titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "Advanced Options", DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
		titleLabel.y = height / 2 - 11;
		contentContainer.AddChild(titleLabel);
    
		_resetButton = new SimpleButton("Reset Game", 80f, 25f, SimpleButtonColor.Red);
		_resetButton.SetPosition(0f, titleLabel.y - 28f);
		// Without canTapWhileDisabled, the SignalDisabledTap handler below would never fire in
		// toddler mode.
		_resetButton.canTapWhileDisabled = true;
		_resetButton.isEnabled = !Core.settingsData.toddlerModeOn;
		_resetButton.SignalTap += delegate(SimpleButton b)
		{
			AlertPopup confirmPopup = new AlertPopup("Reset all data?", "Warning! This will reset\nall of the game's data.\nYour save game will\nbe deleted!", 160f, true);
			// The first alert's Ok opens a second alert. Data is wiped only from the extra red
			// button on that second alert, never from the Ok itself.
			confirmPopup.okButton.SignalTap += delegate(SimpleButton but) {
				AlertPopup finalConfirm = new AlertPopup("Are you sure?", "For real, this deletes\nEVERYTHING. Last chance.\nTap 'DELETE ALL DATA' in\nthe Top Left.", 160f, false);
				SimpleButton deleteButton = new SimpleButton("DELETE ALL DATA", 96, 20, SimpleButtonColor.Red);
				// With x = -width/2 + buttonWidth/2, the button's left edge lines up with the
				// alert's left edge. With y = height/2 + 10, it sits above the alert's top edge.
				deleteButton.SetPosition(-finalConfirm.width / 2 + deleteButton.width / 2, finalConfirm.height / 2 + 10f);
				finalConfirm.contentContainer.AddChild(deleteButton);
				deleteButton.SignalTap += delegate(SimpleButton delBut) {
					// The order is: reset effects, wipe PlayerPrefs, clear both data managers
					// (only when Core.instance exists), close panels and the popup, reload, and
					// finally reinitialise settings.
					FXPlayer.ResetGame();
					PlayerPrefs.DeleteAll();
					if (Core.instance != null)
					{
						Core.globalDataManager.Clear();
						Core.localDataManager.Clear();
					}
					Core.panelManager.CloseOpenPanels();
					Core.popupManager.CloseCurrentPopup();
					Core.ReloadAndRefresh();
					Core.settingsData.Init();// clear settings.
				};
				// The Ok button keeps AlertPopup's own close handler, so relabelling it "Cancel"
				// turns it into a plain dismiss.
				finalConfirm.okButton.mainLabel.text = "Cancel";
				Core.popupManager.ShowPopup(finalConfirm);
			};
			// AlertPopup subscribes its close handler first. So when Ok is tapped, this alert
			// closes before the ShowPopup call above shows the final confirmation.
			Core.popupManager.CloseThenShowPopup(confirmPopup);
		};
		_resetButton.SignalDisabledTap += delegate(SimpleButton b)
		{
			DZUtils.ShowDisabledForToddler();
		};
		contentContainer.AddChild(_resetButton);
		
		_restoreButton = new SimpleButton("Restore Purchases", 110f, 25f, SimpleButtonColor.Cyan);
		_restoreButton.SetPosition(0f, _resetButton.y - 28f);
		_restoreButton.canTapWhileDisabled = true;
		_restoreButton.isEnabled = !Core.settingsData.toddlerModeOn;
		_restoreButton.SignalTap += HandleRestore;
		_restoreButton.SignalDisabledTap += delegate(SimpleButton b)
		{
			DZUtils.ShowDisabledForToddler();
		};
		contentContainer.AddChild(_restoreButton);
		
		DualLabel toddlerLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "Toddler Mode is", DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
		// Anchor (1, 0.5) right-aligns the label at x = 24, which leaves the On/Off button at x =
		// 42 just to its right.
		toddlerLabel.SetAnchor(1f, 0.5f);
		toddlerLabel.SetPosition(24f, _restoreButton.y - 33f);
		contentContainer.AddChild(toddlerLabel);
		
		// Text and colour are read once here, and HandleUpdate does not refresh them. After a
		// toggle, the flow shows a newly built popup instead.
		string buttonText = Core.settingsData.toddlerModeOn ? "On" : "Off";
		SimpleButtonColor buttonColor = Core.settingsData.toddlerModeOn ? SimpleButtonColor.Green : SimpleButtonColor.Red;
		SimpleButton toddlerButton = new SimpleButton(buttonText, 30f, 28f, buttonColor);
		toddlerButton.SetPosition(42, toddlerLabel.y - 2);
		toddlerButton.SignalTap += HandleToddlerMode;
		contentContainer.AddChild(toddlerButton);
		
		_closeButton = new SimpleButton("Close", 62f, 30f, SimpleButtonColor.Orange);
		_closeButton.SetPosition(0f, -height/2+22f);
		_closeButton.SignalTap += delegate(SimpleButton b)
		{
			Core.popupManager.CloseCurrentPopup();
		};
		contentContainer.AddChild(_closeButton);
		
		ListenForUpdate(HandleUpdate);
	}
	
	/// <summary>
	/// Runs on every update, so a toddler-mode change made while this popup exists shows up on the
	/// reset and restore buttons.
	/// </summary>
	private void HandleUpdate ()
	{
		_resetButton.isEnabled = !Core.settingsData.toddlerModeOn;
		_restoreButton.isEnabled = !Core.settingsData.toddlerModeOn;
	}
	
	private void HandleRestore (SimpleButton button)
	{
		// Restore is attempted only when store data has loaded. Otherwise an error alert is shown
		// through CloseThenShowPopup.
		if (StoreManager.StoreDataAvailable)
		{
			StoreManager.RestorePurchases();
		} 
		else 
		{
			AlertPopup alert = new AlertPopup("Store Problem", "There was an error getting\nstore information. Check\nyour internet connection,\nyour device's settings, or\ntry again later.", 120, false);
			Core.popupManager.CloseThenShowPopup(alert);
		}
	}
	
	/// <summary>
	/// Switching off needs a second tap on a Confirm button at the alert's top-left corner.
	/// Switching on toggles at once. Each path ends in an alert whose Ok shows a new
	/// AdvancedOptionsPopup.
	/// </summary>
	private void HandleToddlerMode (SimpleButton button)
	{
		if (Core.settingsData.toddlerModeOn)
		{
			string title = "Disable Toddler Mode?";
			string message = "Disabling Toddler Mode will\nallow access to the in-game\nstore, ads, and DiscoBux\nspending.\n\nTap the 'Confirm' button\nin the Top Left.";
			AlertPopup alert = new AlertPopup(title, message, 160f, false);
			alert.okButton.mainLabel.text = "Cancel";
			alert.okButton.SignalTap += delegate(SimpleButton b) {
				Core.popupManager.ShowPopup(new AdvancedOptionsPopup());
			};
			SimpleButton confirmButton = new SimpleButton("Confirm", 60, 20, SimpleButtonColor.Red);
			// Confirm is 60 wide, so x = -width/2 + 30 aligns its left edge with the alert's left
			// edge. The +10 lifts it above the top edge.
			confirmButton.SetPosition(-alert.width / 2 + 30, alert.height / 2 + 10f);
			confirmButton.SignalTap += delegate(SimpleButton b) {
				ToggleToddlerMode();
				string title2 = "Toddler Mode Off";
				string message2 = "Toddler Mode is now Off.\nAccess to the in-game store,\nads, and DiscoBux spending\nare now enabled.";
				AlertPopup alert2 = new AlertPopup(title2, message2, 120, false);
				alert2.okButton.SignalTap += delegate(SimpleButton b2) {
					Core.popupManager.ShowPopup(new AdvancedOptionsPopup());
				};
				Core.popupManager.CloseThenShowPopup(alert2);
			};
			// The Confirm button is added to the alert itself, not to its contentContainer.
			alert.AddChild(confirmButton);
			Core.popupManager.CloseThenShowPopup(alert);
		}
		else
		{
			ToggleToddlerMode();
			string title2 = "Toddler Mode On";
			string message2 = "Toddler Mode is now On.\nAccess to the in-game store,\nads, and DiscoBux spending\nare now disabled.";
			AlertPopup alert2 = new AlertPopup(title2, message2, 120, false);
			alert2.okButton.SignalTap += delegate(SimpleButton b) {
				Core.popupManager.ShowPopup(new AdvancedOptionsPopup());
			};
			Core.popupManager.CloseThenShowPopup(alert2);
		}
	}
	/// <summary>
	/// Only flips the stored flag. The On/Off button built in the constructor keeps its old text
	/// and colour.
	/// </summary>
	private void ToggleToddlerMode ()
	{
		Core.settingsData.toddlerModeOn = !Core.settingsData.toddlerModeOn;
	}
	
	public override void HandleBlockerTap ()
	{
		// The null check matters because invoking a delegate with no subscribers throws. A blocker
		// tap then behaves exactly like Close.
		if (_closeButton.SignalTap != null) _closeButton.SignalTap(_closeButton);
	}
}
