/*
 * Street light prop. A 2-by-1 box at (6, 12) in the holder is the lamp; in disco zoo mode it takes
 * the party manager's current color every frame, and it returns to white when disco ends.
 */
using UnityEngine;

public class CityLightEntity : CollidableEntity {
	
	public FSprite lightSprite;
	public Vector2 lightOffset = new Vector2(6.0f, 12.0f);
	public bool isDiscoing;
	
	// ---------------------------------------------------------------------------
	public CityLightEntity (CollidableData collData, EntityArea entityArea, float startX, float startY) : base(collData, entityArea, startX, startY) {
		this.lightSprite = new FSprite("Box");
		this.lightSprite.width = 2.0f;
		this.lightSprite.height = 1.0f;
		this.lightSprite.SetAnchor(0.0f, 0.0f);
		this.lightSprite.SetPosition(this.lightOffset);
		this.lightSprite.color = Color.white;
		// Adds to the base holder, so the CollidableData must have a non-empty sprite path or
		// holder is null here.
		this.holder.AddChild(this.lightSprite);
		
		RXWatcher.Watch(this);
		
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
		
		// isDiscoing changes only in UpdateDisco, so Update just follows the party color while it
		// is set.
		if (isDiscoing) {
			lightSprite.color = Core.partyManager.currentColor;
		}
		
	}
	
	// ---------------------------------------------------------------------------
	public override void GoToMode(ZooMode zooMode, PenMode penMode, float duration) {
		// The base call stores the new _zooMode that UpdateDisco reads, so it must come first.
		base.GoToMode(zooMode, penMode, duration);
		
		this.UpdateDisco();
	}
	
	private void UpdateDisco () {
		// Acts only when the disco state changes. Entering sets the party color at once, and
		// leaving restores white.
		if (!isDiscoing && _zooMode == ZooMode.Disco) {
			isDiscoing = true;
			lightSprite.color = Core.partyManager.currentColor;
		}
		else if (isDiscoing && _zooMode != ZooMode.Disco) {
			isDiscoing = false;
			lightSprite.color = Color.white;
		}
	}
}
