/*
 * Keeps at most one open panel, a list of earlier panel types and a dimming blocker that closes
 * everything when pressed. ShowPanel slides the old panel down and builds the new one from its
 * type, and GoBack reopens the last recorded type. Every path ends in UpdateStatus, so the NavBar
 * buttons follow the new state.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelManager : FContainer {
	private Blocker _blocker;
	private Panel _currentPanel;
	private List<PanelType> _previousPanelTypes = new List<PanelType>();
	
	public PanelManager() {
		// The blocker dims at 0.85 alpha behind panels; it is shown while a panel is open and
		// hidden otherwise.
		_blocker = new Blocker(this, 0.85f);
		
		_blocker.SignalPress += (button) => {
			CloseOpenPanels();
		};
	}
	
	/// <summary>
	/// Pop removes the last recorded type, and reopening passes false so the step back is not
	/// itself recorded; with no history everything closes.
	/// </summary>
	public void GoBack() {
		if (_previousPanelTypes.Count == 0) {
			CloseOpenPanels();
		} else {
			ShowPanel(_previousPanelTypes.Pop(), false);
		}
	}
	
	public void CloseOpenPanels() {
		if (_currentPanel != null) {
			CloseCurrentPanel();
		}
		_currentPanel = null;
		_blocker.Hide();
		_previousPanelTypes.Clear();
		
		UpdateStatus();
	}
	
	/// <summary>
	/// Only animates the panel away and disables it; the caller must clear or replace
	/// _currentPanel. Tweens are killed first so an unfinished opening slide cannot fight the
	/// close, and removeWhenComplete detaches the panel after 0.25 s.
	/// </summary>
	private void CloseCurrentPanel() {
		if (_currentPanel != null) {
			_currentPanel.Disable();
			
			Go.killAllTweensWithTarget(_currentPanel);
			Go.to(_currentPanel, 0.25f, new TweenConfig().floatProp("y", -Config.HALF_HEIGHT + Config.NAVBAR_HEIGHT).setEaseType(EaseType.ExpoInOut).removeWhenComplete());
			
			Go.killAllTweensWithTarget(_currentPanel.innerContainer);
			Go.to(_currentPanel.innerContainer, 0.25f, new TweenConfig().floatProp("y", 0).setEaseType(EaseType.ExpoInOut));
		}
	}
	
	public void ShowPanel(PanelType panelType) {
		ShowPanel(panelType, true);
	}
	
	public void ShowPanel(PanelType panelType, bool shouldCreateHistory) {
		
		// Asking for the panel already shown does nothing, which is why NavBar's minimap button
		// closes rather than reopens it.
		if (_currentPanel != null && _currentPanel.panelType == panelType) return;
		
		if (panelType == PanelType.None) {
			CloseOpenPanels();
			return;
		}
		
		float delay = 0;
		if (_currentPanel != null) {
			if (shouldCreateHistory) _previousPanelTypes.Add(_currentPanel.panelType);
			CloseCurrentPanel();
			// The new panel waits 0.2 s, so it starts rising just before the old panel's 0.25 s
			// close ends.
			delay += 0.2f;
		}
		
		Panel newPanel = null;
		
		if (panelType == PanelType.MainMenu) {
			newPanel = new MainMenuPanel();
		} else if (panelType == PanelType.Store) {
			newPanel = new StorePanel();
		} else if (panelType == PanelType.Options) {
			newPanel = new OptionsPanel();
		} else if (panelType == PanelType.Credits) {
			newPanel = new CreditsPanel();
		} else if (panelType == PanelType.Stats) {
			newPanel = new StatsPanel();
		} else if (panelType == PanelType.CoinStatus) {
			newPanel = new CoinStatusPanel();
		} else if (panelType == PanelType.Minimap) {
			newPanel = new Minimap();
		} else if (panelType == PanelType.RegionSelect) {
			newPanel = new RegionSelectPanel(false);
		} else if (panelType == PanelType.SpaceRegionSelect) {
			newPanel = new RegionSelectPanel(true);
		} else if (panelType == PanelType.PaperSelect) {
			newPanel = new PaperSelectPanel();
		} else if (panelType == PanelType.HatConfig) {
			newPanel = new HatConfigPanel();
		} else if (panelType == PanelType.HatStore) {
			newPanel = new HatStorePanel();
		} else if (panelType == PanelType.ToyConfig) {
			newPanel = new ToyConfigPanel();
		} else if (panelType == PanelType.Cloud) {
			newPanel = new CloudPanel();
		} else if (panelType == PanelType.QuestList) {
			newPanel = new QuestListPanel();
		}
		
		if (newPanel != null) {
			_currentPanel = newPanel;
			AddChild(newPanel);
			
			// The panel starts at the bar's top edge and rises by its own height, so a panel 200
			// high finishes 200 above that line after a BackOut overshoot.
			newPanel.y = -Config.HALF_HEIGHT + Config.NAVBAR_HEIGHT;
			Go.to(newPanel, 0.3f, new TweenConfig().floatProp("y", -Config.HALF_HEIGHT + Config.NAVBAR_HEIGHT + newPanel.height).setDelay(delay).setEaseType(EaseType.BackOut));
			
			float originalY = newPanel.contentContainer.y;
			// Content starts 30 lower and rises over 0.37 s, slightly longer than the panel, so it
			// settles after the frame.
			newPanel.contentContainer.y = originalY - 30;
			Go.to(newPanel.contentContainer, 0.37f, new TweenConfig().floatProp("y", originalY).setDelay(delay).setEaseType(EaseType.BackOut));
			
			FXPlayer.PanelSlideOpen();
			_blocker.Show();
		} else {
			_blocker.Hide();
		}
		
		UpdateStatus();
	}
	
	public void UpdateStatus() {
		Core.navBar.UpdateStatus();
	}
	
	public void ClearHistory() {
		_previousPanelTypes.Clear();
		UpdateStatus();
	}
	
	public Panel currentPanel { get { return _currentPanel; } }
	public List<PanelType> previousPanelTypes { get { return _previousPanelTypes; } }
	
	public bool IsShowing() {
		return (_currentPanel != null);
	}
}
