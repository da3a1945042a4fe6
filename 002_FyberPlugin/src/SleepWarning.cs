/*
 * Builds a small dark badge whose invisible button, sized to the badge, sends the zoo view to the
 * nearest sleeping pen.
 */
using UnityEngine;

public class SleepWarning : FContainer {
	public FSliceSprite bg;
	public DualLabel animalsLabel;
	public DualLabel asleepLabel;
	public DualLabel numberLabel;
	public FButton goButton;
	
	public SleepWarning() {
		float y = 0;
		float w = 51;
		float h = 17;
		
		// Anchored at its top-right corner, the background spans x from -51 to 0 and y from -18 to
		// 0, so the labels sit at negative offsets inside it.
		AddChild(bg = new FSliceSprite("UI/Header/HeaderBG", w, h + 1, 6, 6, 6, 6));
		bg.SetAnchor(1, 1);
		bg.SetPosition(0, y);
		bg.color = new Color(0, 0.2f, 0.3f, 0.85f);
		
		AddChild(animalsLabel = new DualLabel(DZFonts.SMALL, "ANIMALS", Color.white, DZColors.TEXT_SHADOW));
		animalsLabel.SetAnchor(0, 0.5f);
		animalsLabel.SetPosition(-34, y - 4);
		
		AddChild(asleepLabel = new DualLabel(DZFonts.SMALL, "ASLEEP", Color.white, DZColors.TEXT_SHADOW));
		asleepLabel.SetAnchor(0, 0.5f);
		asleepLabel.SetPosition(animalsLabel.x, animalsLabel.y - 6);
		
		AddChild(numberLabel = new DualLabel(DZFonts.MEDIUM_BOLD, string.Empty, Color.white, DZColors.TEXT_SHADOW));
		numberLabel.SetAnchor(1, 0.5f);
		numberLabel.SetPosition(animalsLabel.x - 2, y - 7);
		
		goButton = new FButton("Box");
		AddChild(goButton);
		goButton.sprite.isVisible = false;
		// The hit area matches the 51 by 17 box and grows by 3 on each side to ease tapping.
		goButton.hitRect = new Rect(-w, -h, w, h).CloneWithExpansion(3);
		goButton.SignalRelease += HandleGoRelease;
	}
	
	private void HandleGoRelease (FButton button) {
		FXPlayer.NormalButtonTap();
		
		// Outside the zoo section there is no instance, so the tap only plays the sound.
		if (ZooSection.instance != null) {
			ZooSection.instance.GoToNearestSleepingPen();
		}
	}
}
