/*
 * Skyway prop: a repeating skyway mesh drawWidth wide, with a blocking rect 24 points tall that
 * extends 2 points past each end. GoToMode tints the mesh for sleep and disco modes.
 */
using System;
using UnityEngine;

public class SpaceSkywayEntity : CollidableEntity {
	
	public FRepeatMeshSprite sprite;
	public float drawWidth;
	
	public SpaceSkywayEntity (EntityArea entityArea, float startX, float startY, float drawWidth) : base(new CollidableData(String.Empty, new RXRect(-2.0f, -12.0f, drawWidth+4.0f, 24.0f)), entityArea, startX, startY) {
		// The empty sprite path leaves the base holder null, so it is built here. The base
		// constructor's Update ran before this, so the position is set directly.
		this.holder = new FContainer();
		this.holder.SetPosition(startX, startY);
		this.sprite = new FRepeatMeshSprite("Region/HoldingPen/skyway", drawWidth, 30.0f);
		this.sprite.SetAnchor(0.0f, 0.5f);
		this.holder.AddChild(sprite);
	}
	
	// ---------------------------------------------------------------------------
	public override void GoToMode(ZooMode zooMode, PenMode penMode, float duration) {
		if (this._zooMode == zooMode && this._penMode == penMode) {
			return;
		}
		this._penMode = penMode;
		this._zooMode = zooMode;
		
		Color color;
		if (_penMode == PenMode.Sleeping) {
			color = DZColors.SLEEP_TINT;
		}
		else if (_penMode == PenMode.Discoing) {
			color = DZColors.DISCO_TINT;
		}
		else {
			color = Color.white;
		}
		
		// The repeat sprite is tinted instead of mainSprite, which stays null for this prop.
		if (this.sprite != null) {
			DZUtils.GoToColor(this.sprite, duration, color);
		}
	}
}
