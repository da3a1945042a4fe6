/*
 * Scene prop that blocks movement. It optionally draws a sprite in a holder and registers a copy
 * of its data rectangle with the area as a blocking rect, keeping both at the entity position plus
 * the data offset. The constructor calls Update once to place them, and subclasses that animate
 * add themselves to the update list. GoToMode only tints the sprite for sleep or disco.
 */
using System;
using UnityEngine;

public class CollidableEntity : Entity {
	
	public CollidableData collidableData;
	
	public FContainer holder;
	public FSprite mainSprite;
	
	public RXRect hitRect;
	
	public float offsetX;
	public float offsetY;
	
	// ---------------------------------------------------------------------------
	public CollidableEntity (CollidableData collidableData, EntityArea entityArea, float startX, float startY) : base(entityArea, startX, startY) {
		this.collidableData = collidableData;
		
		// An empty spritePath leaves holder and mainSprite null. Subclasses that add children to
		// holder need a sprite path or must build the holder themselves.
		if (this.collidableData.spritePath != String.Empty) {
			this.holder = new FContainer();
			this.mainSprite = new FSprite(this.collidableData.spritePath);
			this.mainSprite.SetAnchor(this.collidableData.anchor);
			this.holder.AddChild(this.mainSprite);
		}
		
		this.offsetX = this.collidableData.offset.x;
		this.offsetY = this.collidableData.offset.y;
		
		// A clone, so moving hitRect never changes the data rect, which Update reads as the fixed
		// offset.
		this.hitRect = this.collidableData.rect.Clone();
		
		this.Update();
	}
	
	// ---------------------------------------------------------------------------
	public override void HandleAdded () {
		base.HandleAdded();
		if (this.holder != null) {
			// shouldBeAtBack places the prop in backContainer instead of sortYContainer.
			if (this.collidableData.shouldBeAtBack) {
				this.entityArea.backContainer.AddChild(this.holder);
			}
			else {
				this.entityArea.sortYContainer.AddChild(this.holder);
			}
		}
		// The same hitRect instance is added here and removed later, so it must not be replaced
		// while the entity is in the area.
		this.entityArea.AddBlockingRect(this.hitRect);
	}
	
	// ---------------------------------------------------------------------------
	public override void Update () {
		if (this.holder != null) {
			this.holder.SetPosition(this.x + this.offsetX, this.y + this.offsetY);
		}
		// With the entity at x 100, a data rect x of -15 and offsetX 0, hitRect.x becomes 85.
		this.hitRect.x = this.x + this.collidableData.rect.x + this.offsetX;
		this.hitRect.y = this.y + this.collidableData.rect.y + this.offsetY;
	}
	
	// ---------------------------------------------------------------------------
	public override void HandleRemoved () {
		base.HandleRemoved();
		if (this.holder != null) {
			this.holder.RemoveFromContainer();
		}
		this.entityArea.RemoveBlockingRect(this.hitRect);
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
		
		if (mainSprite != null) {
			DZUtils.GoToColor(this.mainSprite, duration, color);
		}
	}
}
