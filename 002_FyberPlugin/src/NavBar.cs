/*
 * Lays out the bottom bar with a left slot and a right slot, each holding several buttons at one
 * spot, only one of which is attached at a time. UpdateStatus picks them from the panel manager's
 * current panel and history. The panel manager calls it after every change, so the bar is rebuilt
 * from state rather than switched by the buttons themselves. The bar background is itself a button
 * that opens or closes the store. Core.panelManager must exist before construction, because the
 * constructor ends by reading it.
 */
using UnityEngine;

public class NavBar : FContainer {
	public float width;
	public float height;
	
	private FButton _barBG;
	
	private SimpleButton _mapButton;
	
	private SimpleButton _menuButton;
	private SimpleButton _backButton;
	private SimpleButton _closeButton;
	private SimpleButton _mapCloseButton;
	private SimpleButton _shareButton;
	
	private FSliceSprite _leftShadow;
	private FSliceSprite _rightShadow;
	
	public NavBar() {
		width = Config.WIDTH;
		height = Config.NAVBAR_HEIGHT;
		
		_barBG = new FButton("UI/NavBar/BG");
		AddChild(_barBG);
		_barBG.SetAnchor(0.5f, 0);
		_barBG.sprite.width = Config.WIDTH;
		
		const float buttonWidth = 48;
		// The negative padding pushes the side buttons past the screen edges: the right slot sits
		// at width / 2 - 24 + 3, so the 48-wide button overhangs the edge by 3.
		const float buttonPadding = -3;
		const float buttonMoveY = -6;
		// Buttons are 9 taller than the bar and centred at buttonHeight / 2 - 6, so their bottom
		// edge sits 6 below the bar's base.
		float buttonHeight = height - 1 + 10;
		const float labelOffsetY = 3.5f;
		
		#region Left Buttons
		_mapButton = new SimpleButton("MAP", buttonWidth, buttonHeight, SimpleButtonColor.Cyan, true);
		_mapButton.SetPosition(width / 2 - buttonWidth / 2 - buttonPadding, buttonHeight / 2 + buttonMoveY);
		
		_mapCloseButton = new SimpleButton("CLOSE", buttonWidth, buttonHeight, SimpleButtonColor.Red, true);
		_mapCloseButton.SetPosition(_mapButton.GetPosition());
		
		_shareButton = new SimpleButton("SHARE", buttonWidth, buttonHeight, SimpleButtonColor.Pink, true);
		_shareButton.SetPosition(_mapButton.GetPosition());
		
		_mapButton.SignalTap += (button) => {
			// Outside the zoo there is no minimap, so the button closes panels and asks to quit
			// the explore or bus section instead; inside the zoo it toggles the minimap.
			if (ZooSection.instance == null) {
				// Just go back to zoo!
				if (Core.panelManager.currentPanel != null) Core.panelManager.CloseOpenPanels();
				if (Core.sectionManager.currentSection is ExploreSection) {
					DZUtils.ShowQuitRescue();
				} else if (Core.sectionManager.currentSection is BusSection) {
					DZUtils.ShowQuitFunkyBus();
				}
			} else {
				// Zoo!
				if (Core.panelManager.currentPanel != null &&
				    Core.panelManager.currentPanel.panelType == PanelType.Minimap) {
					Core.panelManager.CloseOpenPanels();
				} else {
					Core.panelManager.ShowPanel(PanelType.Minimap);
				}
			}
		};
		#endregion
		
		#region Menu Buttons
		_menuButton = new SimpleButton("MENU", buttonWidth, buttonHeight, SimpleButtonColor.MenuOrange, true);
		_menuButton.SetPosition(-width / 2 + buttonWidth / 2 + buttonPadding, buttonHeight / 2 + buttonMoveY);
		
		_backButton = new SimpleButton("BACK", buttonWidth, buttonHeight, SimpleButtonColor.Orange, true);
		_backButton.SetPosition(_menuButton.GetPosition());
		
		_closeButton = new SimpleButton("CLOSE", buttonWidth, buttonHeight, SimpleButtonColor.Red, true);
		_closeButton.SetPosition(_menuButton.GetPosition());

		// Every label is lifted by the same offset so all six buttons read alike.
		_closeButton.mainLabel.y = labelOffsetY;
		_backButton.mainLabel.y = labelOffsetY;
		_menuButton.mainLabel.y = labelOffsetY;
		_mapCloseButton.mainLabel.y = labelOffsetY;
		_mapButton.mainLabel.y = labelOffsetY;
		_shareButton.mainLabel.y = labelOffsetY;
		
		_menuButton.SignalTap += (button) => {
			Core.panelManager.ShowPanel(PanelType.MainMenu);
		};
		
		_backButton.SignalTap += (button) => {
			Core.panelManager.GoBack();
		};
		
		// The open panel decides how it closes, so a panel can intercept or confirm before going
		// away.
		_closeButton.SignalTap += (button) => {
			if (Core.panelManager.currentPanel != null) {
				Core.panelManager.currentPanel.HandleCloseTapped();
			}
		};
		
		_mapCloseButton.SignalTap += (button) => {
			Core.panelManager.CloseOpenPanels();
		};
		
		_shareButton.SignalTap += (button) => {
			if (Core.panelManager.currentPanel != null) Core.panelManager.currentPanel.DoShare();
		};
		#endregion
		
		// Shadows are added at the back, one wider and two taller than the buttons, at the two
		// slot positions. They stay put while the slot buttons swap above them.
		AddChildAtBack(_leftShadow = new FSliceSprite("UI/SimpleButtons/SimpleButton_MenuOrange", buttonWidth + 1, buttonHeight + 2, 8, 8, 8, 8));
		_leftShadow.SetPosition(_menuButton.GetPosition());
		_leftShadow.color = new Color(0, 0, 0, 0.05f);
		
		AddChildAtBack(_rightShadow = new FSliceSprite("UI/SimpleButtons/SimpleButton_MenuOrange", buttonWidth + 1, buttonHeight + 2, 8, 8, 8, 8));
		_rightShadow.SetPosition(_mapButton.GetPosition());
		_rightShadow.color = new Color(0, 0, 0, 0.05f);
		
		float statWidth = 76;
		float statHeight = height;
		// The highlight is a 76-wide box centred on the bar. Pressing while the store panel is
		// open closes it, and toddler mode suppresses the purchase popup.
		_barBG.SignalPress += delegate(FButton x) {
			Core.topEffectManager.ShowButtonHighlight(_barBG, new Vector2(0, statHeight / 2), statWidth, statHeight, Color.white);
			
			if (Core.panelManager.currentPanel != null && Core.panelManager.currentPanel.panelType == PanelType.Store) {
				Core.panelManager.CloseOpenPanels();
			} else if (!Core.settingsData.toddlerModeOn) {
				Core.storePopupManager.ShowPopup(new StorePopup(StorePopupState.Bux));
			}
		};
		
		UpdateStatus();
	}
	
	/// <summary>
	/// Left slot: menu when nothing or the minimap is open, close when a panel has no history, back
	/// otherwise. Right slot: share for panels that ask for it, map otherwise, and map-close while
	/// the minimap is open.
	/// </summary>
	public void UpdateStatus() {
		if (Core.panelManager.currentPanel == null || Core.panelManager.currentPanel.panelType == PanelType.Minimap) {
			AddChild(_menuButton);
			_backButton.RemoveFromContainer();
			_closeButton.RemoveFromContainer();
		} else if (Core.panelManager.previousPanelTypes.Count == 0) {
			AddChild(_closeButton);
			_menuButton.RemoveFromContainer();
			_backButton.RemoveFromContainer();
		} else {
			AddChild(_backButton);
			_menuButton.RemoveFromContainer();
			_closeButton.RemoveFromContainer();
		}
		
		if (Core.panelManager.currentPanel == null || Core.panelManager.currentPanel.panelType != PanelType.Minimap) {
			if (Core.panelManager.currentPanel != null && Core.panelManager.currentPanel.shouldShowShare) {
				AddChild(_shareButton);
				_mapButton.RemoveFromContainer();
				_mapCloseButton.RemoveFromContainer();
			} else {
				AddChild(_mapButton);
				_shareButton.RemoveFromContainer();
				_mapCloseButton.RemoveFromContainer();
			}
		} else if (Core.panelManager.previousPanelTypes.Count == 0) {
			AddChild(_mapCloseButton);
			_mapButton.RemoveFromContainer();
			_shareButton.RemoveFromContainer();
		} else {
			AddChild(_mapCloseButton);
			_mapButton.RemoveFromContainer();
			_shareButton.RemoveFromContainer();
		}
	}
	
	public SimpleButton mapButton { get { return _mapButton; } }
}
