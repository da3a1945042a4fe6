/*
 * Sign prop that shows the player's space coin count, easing toward the stored total each frame.
 * An invisible button over it opens the coin store, or shows the disabled notice in toddler mode.
 */
using System;

public class SpaceCoinSignEntity : CollidableEntity {
	
	public DualLabel label;
	private float displayCoins;
	
	public SpaceCoinSignEntity (EntityArea entityArea, float startX, float startY) : base(new CollidableData("Region/LaunchPad/moon_sign", new RXRect(-24.0f, -5.0f, 48.0f, 9.0f)), entityArea, startX, startY) {
		
		this.label = new DualLabel(DZFonts.SMALL_BOLD, String.Empty, DZColors.SPACECOIN, DZColors.SPACECOIN_SHADOW);
		this.holder.AddChild(this.label);
		this.label.SetPosition(0.5f, 13.0f);
		
		SimpleButton storeButton = new SimpleButton(String.Empty, 55.0f, 27.0f, SimpleButtonColor.Blue, false);
		this.holder.AddChild(storeButton);
		storeButton.y = 10.0f;
		// Alpha 0 hides the button art, but it still takes taps over a 55-by-27 area, 10 points up
		// the holder.
		storeButton.alpha = 0.0f;
		storeButton.SignalTap += delegate (SimpleButton obj) {
			if (Core.settingsData.toddlerModeOn) {
				DZUtils.ShowDisabledForToddler();
			}
			else {
				Core.storePopupManager.ShowPopup(new StorePopup(StorePopupState.Coins));
			}
		};
		
		// Snaps the shown count to the real total so the sign does not count up from zero when
		// first built.
		this.DoInstantUpdate();
	}
	
	// ---------------------------------------------------------------------------
	public void DoInstantUpdate () {
		// Skips easing and jumps straight to the stored total.
		this.displayCoins = Core.playerData.spaceCoins;
		this.Update();
	}
	
	// ---------------------------------------------------------------------------
	public override void HandleAdded () {
		base.HandleAdded();
		this.entityArea.entitiesToUpdate.Add(this);
	}
	
	// ---------------------------------------------------------------------------
	public override void HandleRemoved () {
		base.HandleRemoved();
		this.entityArea.entitiesToUpdate.Remove(this);
	}
	
	// ---------------------------------------------------------------------------
	public override void Update() {
		base.Update();
		
		// The label check is needed because the base constructor calls Update before the label
		// exists.
		if (this.label != null) {
			// Closes a tenth of the gap each frame; counting from 0 toward 1000 shows 100, 190,
			// 271 and so on until rounding reaches the total.
			this.displayCoins += ((float)Core.playerData.spaceCoins - this.displayCoins)*0.1f;
			string labelString = UnityEngine.Mathf.RoundToInt(this.displayCoins).ToString();
			labelString = DZUtils.Commafy(labelString) + DZFonts.SPACECOIN_WITH_SPACE;
			// The label is assigned only when the text changes, so it is not re-set every frame.
			if (this.label.text != labelString) {
				this.label.text = labelString;
			}
		}
	}
}
