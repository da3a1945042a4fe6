/*
 * Shows an alert with the coins earned while away, as a large centred number followed by a coin
 * glyph, plus a randomly worded OK button. UpdateCoinsEarned rewrites the number on an open popup.
 */
using UnityEngine;

public class WhileYouWereAwayPopup : AlertPopup {
	
	private MultiDualLabel label;
	
	public WhileYouWereAwayPopup(int coinsEarned) : base("While you were away...", string.Empty, 120, false) {
		// Add extra box atop existing popup
		AddBorderBox(0, 5, width-20, 36);
		
		DualLabel awayLabel = new DualLabel(DZFonts.SMALL, "YOUR ANIMALS EARNED", new Color(1, 1, 0.8f, 0.8f), DZColors.TEXT_SHADOW_LIGHT);
		contentContainer.AddChild(awayLabel);
		awayLabel.SetPosition(0, 16);
		
		label = new MultiDualLabel();
		contentContainer.AddChild(label);
		label.AddLabel(new DualLabel(DZFonts.MEDIUM_BOLD, DZUtils.Commafy(coinsEarned.ToString()) + " ", new Color(1, 1, 0.6f), DZColors.TEXT_SHADOW_LIGHT.CloneWithNewAlpha(0.15f)));
		label.AddLabel(new DualLabel(DZFonts.MEDIUM_BOLD, DZFonts.COIN_WITH_SPACE, Color.white, DZColors.TEXT_SHADOW_LIGHT.CloneWithNewAlpha(0.15f)));
		// Alignment is applied after both labels are added, because it depends on their combined
		// width.
		label.Align(0.5f);
		label.y = 5;
		label.x = 1;
		label.scale = 2;
		
		// Randomize OK
		okButton.mainLabel.text = (string) RXRandom.GetRandomItem("Great!", "Awesome!", "Fancy!", "Superb!", "Ok!", "Yay!");
	}
	
	public void UpdateCoinsEarned(int coinsEarned) {
		label.labels[0].text = DZUtils.Commafy(coinsEarned.ToString()) + " ";
		label.labels[1].text = DZFonts.COIN_WITH_SPACE;
		// Realigned because a new number can change the row's width.
		label.Align(0.5f);
	}
}
