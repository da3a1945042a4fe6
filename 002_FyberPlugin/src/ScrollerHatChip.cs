/// <summary>
/// Shows one hat type with the player's owned count on the animal region's chip background. The
/// chip is dimmed to half alpha when the count is zero. ModifyHatCount updates both the chip and
/// the player's hat set, and ShowHighlight and HideHighlight toggle a highlight overlay.
/// </summary>
public class ScrollerHatChip : FContainer
{
	public static float WIDTH = 30;
	public static float HEIGHT = 24;
	
	public HatData hatData;
	public FSprite bg;
	public AnimalData animalData;
	public FSprite highlight;
	public DualLabel countLabel;
	
	public FSprite hatSprite;
	
	public int count;
	
	public ScrollerHatChip(HatData hatData, AnimalData animalData)
	{
		this.hatData = hatData;
		this.animalData = animalData;

		bg = new FSprite ("Explore/" + animalData.region.slug + "/HatChipBG");
		AddChild (bg);

		count = Core.playerData.hatSet.GetCount (hatData);

		countLabel = new DualLabel (DZFonts.SMALL, string.Empty, UnityEngine.Color.white, DZColors.TEXT_SHADOW);
		AddChild (countLabel);
		countLabel.SetPosition (0, -4);

		hatSprite = new FSprite (hatData.smallElement);
		hatSprite.anchorY = 0;
		AddChild (hatSprite);

		// The resulting y is sourceRect.y + sourceRect.height - 16. For example, a rect at y 4
		// with height 10 places the hat at -2, which aligns hats of different trimmed sizes
		// consistently.
		float yOffset = 16 - hatSprite.element.sourceRect.y;
		
		hatSprite.SetPosition (0, -yOffset+hatSprite.element.sourceRect.height);

		UpdateCount ();
	}

	private void UpdateCount() {
		string str = DZFonts.MULTIPLY_X_CHAR + count.ToString ();
		countLabel.text = str;

		if (count == 0) {
			alpha = 0.5f;
		} else {
			alpha = 1f;
		}
	}

	/// <summary>
	/// The chip's own count is clamped at 0. The player's hat set receives the unclamped delta.
	/// </summary>
	public void ModifyHatCount(int delta) {
		count += delta;
		if (count < 0) {
			count = 0;
		}

		Core.playerData.hatSet.ModifyHatCount (hatData, delta);

		UpdateCount ();

		if(delta > 0) {
			// Running tweens are killed and the scale is reset first, so rapid increments restart
			// the pop from 1 instead of compounding.
			Go.killAllTweensWithTarget(countLabel);
			countLabel.scale = 1;
			Go.to(countLabel, 0.2f, new TweenConfig().scaleXY(1.2f).backOut().onComplete(delegate{
				countLabel.scale = 1;
			}));
		}
	}
	
	public void ShowHighlight() {
		// The highlight is created once; further calls do nothing until HideHighlight clears it.
		if (highlight == null) {
			AddChild (highlight = new FSprite ("HatConfig/HatChipHighlight"));
			highlight.alpha = 0.3f;
		}
	}
	
	public void HideHighlight() {
		if (highlight != null) {
			highlight.RemoveFromContainer ();
			highlight = null;
		}
	}
}
