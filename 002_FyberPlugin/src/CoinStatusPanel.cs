/// <summary>
/// Shows a small panel with a title and one button. Tapping the button asks for confirmation, and
/// OK opens the store popup in its Bux state unless toddler mode is on.
/// </summary>
public class CoinStatusPanel : Panel {
	
	public CoinStatusPanel() : base(PanelType.CoinStatus) {
		Setup (Config.PANEL_WIDTH, 100);
		
		DualLabel mainLabel = new DualLabel (DZFonts.MEDIUM_BOLD, "COIN STATUS!");
		contentContainer.AddChild (mainLabel);
		mainLabel.y = -20;

		SimpleButton bananaButton = new SimpleButton ("Go to banana?", 100, 40, SimpleButtonColor.Purple, true);
		contentContainer.AddChild (bananaButton);
		// Content runs downward from 0, so -height/2 places the button at the panel's vertical
		// middle.
		bananaButton.y = -height/2;

		bananaButton.SignalTap += delegate(SimpleButton b) {
			AlertPopup popup = new AlertPopup("Go to the banana?", "Are you sure you want\nto go to the banana?", 110, true);
			popup.okButton.SignalTap += delegate(SimpleButton button) {
				if(!Core.settingsData.toddlerModeOn) {
					Core.storePopupManager.ShowPopup (new StorePopup(StorePopupState.Bux));
				}
			};
			
			Core.popupManager.ShowPopup(popup);
		};
	}
	
	public override void Disable ()
	{
		base.Disable ();
	}
}
