/// <summary>
/// Lays out the credits top to bottom with the shared curY cursor. Each Add* helper places a
/// header, text line or link button at curY in one of three columns and moves curY down by that
/// element's spacing. After layout, the total distance travelled sets the scroll range.
/// </summary>
public class CreditsPanel : Panel {
	/// <summary>
	/// Column x is -ColWidth + col × ColWidth, so columns 0, 1 and 2 sit at x -30, 0 and 30.
	/// </summary>
	private static float ColWidth = 30f;

	public CreditsPanel() : base(PanelType.Credits) {
		Setup (Config.PANEL_WIDTH, Config.PANEL_HEIGHT);
		
		AddHeader ("Disco Zoo by", 1);
		AddLineItem ("Bluefield Games", 1);
		// Passing false for incrementY keeps curY in place, so the next button shares this row in
		// column 2.
		AddTwitterBtn ("Alex Carter", "http://social.example/AlexCarter", 0, false);
		AddTwitterBtn ("Sam Porter", "http://social.example/SamPorter", 2, true);
		AddHeader ("Additional art by", 1);
		AddTwitterBtn ("artcorner", "http://social.example/artcorner", 1, true, 80, SimpleButtonColor.Cyan);
		AddHeader ("Published by", 1);
		AddTwitterBtn ("Northpeak", "http://social.example/Northpeak", 1, true);
		AddHeader ("Made in Unity", 1);
		AddLineItem ("with Futile", 1);
		AddHeader ("Thanks to", 1);
		AddLineItem ("Our families and friends", 1);
		AddLineItem ("All our testers", 1);
		
		AddGap (5);
		AddTwitterBtn ("Rate the Game!", Config.RATE_ME_URL, 1, true, 80, SimpleButtonColor.Pink);
		AddGap (5);
		
		AddLineItem ('©'.ToString() + "2014 Bluefield Games", 1);
		
		// Scroll range is the laid-out depth plus 10, minus the visible height. For example, curY
		// -300 with height 250 gives 60.
		float scrollAmount = 10 + UnityEngine.Mathf.Abs(curY) - height;
		
		DZDebug.Log ("curY = " + curY + ", height = " + height + ", scrollAmount = " + scrollAmount);
		
		EnableScrolling (scrollAmount);
		
		ListenForUpdate (HandleUpdate);
	}
	
	/// <summary>
	/// The field initializer runs before the constructor body, so layout always starts from -7.
	/// </summary>
	public float curY = -7;
	
	
	private void AddGap(float gap) {
		curY -= gap;
	}
	
	private void AddHeader(string headerStr, int col) {
		// Each header takes 18 in total: 6 above its baseline and 12 below.
		curY -= 6;
		
		DualLabel header = new DualLabel (DZFonts.MEDIUM_BOLD, headerStr);
		contentContainer.AddChild (header);
		
		float headerX = -ColWidth + col * ColWidth;
		header.SetPosition (headerX, curY);
		
		curY -= 12;
	}
	
	private void AddLineItem(string itemStr, int col) {
		AddLineItem (itemStr, col, true);
	}
	
	private void AddLineItem(string itemStr, int col, bool incrementY) {
		DualLabel header = new DualLabel (DZFonts.SMALL, itemStr);
		contentContainer.AddChild (header);
		
		float headerX = -ColWidth + col * ColWidth;
		header.SetPosition (headerX, curY);
		
		if(incrementY) {
			curY -= 11;
		}
	}
	
	private void AddTwitterBtn(string title, string urlStr, int col, bool incrementY) {
		AddTwitterBtn (title, urlStr, col, incrementY, 60, SimpleButtonColor.Cyan);
	}
	
	/// <summary>
	/// The button is centred 8 below curY and, if incrementY is set, takes 21 of height. Because it
	/// stays tappable while disabled, toddler mode routes taps to SignalDisabledTap, which shows a
	/// notice instead of opening the link.
	/// </summary>
	private void AddTwitterBtn(string title, string urlStr, int col, bool incrementY, float width, SimpleButtonColor btnColor) {
		SimpleButton button = new SimpleButton (string.Empty, width, 23, btnColor);

		button.AddSubLabel(new DualLabel (DZFonts.SMALL, title), 0, 3);
		button.subLabel.x += 1;

		button.canTapWhileDisabled = true;

		button.isEnabled = !Core.settingsData.toddlerModeOn;

		contentContainer.AddChild (button);

		float buttonX = -ColWidth + col * ColWidth;
		button.SetPosition (buttonX, curY-8);
		
		
		
		button.SignalTap += delegate(SimpleButton b) {
			UnityEngine.Application.OpenURL(urlStr);
		};

		button.SignalDisabledTap += delegate(SimpleButton b) {
			DZUtils.ShowDisabledForToddler();
		};
		
		if(incrementY) {
			curY -= 21;
		}
	}
}
