/*
 * Traffic light prop with three stacked box lamps that cycle through indices 0, 1 and 2 on a
 * timer. Each light picks its own period between 1 and 3 seconds. In disco zoo mode the cycle
 * stops and all three lamps take the party color each frame. Leaving disco restarts the timer and
 * lights a random lamp.
 */
using System;
using UnityEngine;

public class CityStopLightEntity : CollidableEntity {
	
	public bool isDiscoing;
	
	public FSprite[] lightSprites = new FSprite[3];
	public int lightIndex = -1;
	public float lightChangeTime = 3.0f;
	public float lightTimer = 3.0f;
	
	// ---------------------------------------------------------------------------
	public CityStopLightEntity (CollidableData collData, EntityArea entityArea, float startX, float startY) : base(collData, entityArea, startX, startY) {
		
		// Each light gets its own period, so lights placed together change at different times.
		this.lightChangeTime = RXRandom.Range(1.0f, 3.0f);
		this.lightTimer = this.lightChangeTime;
		
		// Lamps start at y 10 and step up by 2, so they sit at y 10, 12 and 14 with index 0
		// lowest.
		Vector2 pos = new Vector2(-1.0f, 10.0f);
		for (int i = 0; i < 3; i++) {
			this.lightSprites[i] = new FSprite("Box");
			this.lightSprites[i].width = 1.0f;
			this.lightSprites[i].height = 1.0f;
			this.lightSprites[i].SetAnchor(0.0f, 0.0f);
			this.lightSprites[i].SetPosition(pos);
			this.holder.AddChild(this.lightSprites[i]);
			pos.y += 2.0f;
		}
		
		// lightIndex starts at -1, so this first call always paints all three lamps.
		this.SetTrafficLightIndex(RXRandom.Range(0, 3));
		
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
		
		if (isDiscoing) {
			for (int i = 0; i < 3; i++) {
				lightSprites[i].color = Core.partyManager.currentColor;
			}
		}
		else {
			this.lightTimer -= Time.deltaTime;
			if (this.lightTimer < 0.0f) {
				
				// Advances 0 to 1 to 2 and back to 0. Adding the period instead of resetting keeps
				// the overshoot; a timer at -0.02 with a 2-second period becomes 1.98.
				int newIndex = (this.lightIndex + 1)%3;
				
				this.SetTrafficLightIndex(newIndex);
				
				this.lightTimer += this.lightChangeTime;
			}
		}
	}
	
	// ---------------------------------------------------------------------------
	public override void GoToMode(ZooMode zooMode, PenMode penMode, float duration) {
		base.GoToMode(zooMode, penMode, duration);
		
		this.UpdateDisco();
	}
	
	// ---------------------------------------------------------------------------
	private void SetTrafficLightIndex (int newIndex) {
		// The lit index gets full green, yellow or red, and the other two get their fixed hex
		// colors. A call with the current index repaints nothing.
		if (this.lightIndex != newIndex) {
			this.lightIndex = newIndex;
			this.lightSprites[0].color = this.lightIndex == 0 ? Color.green : RXColor.GetColorFromHex(0x008800u);
			this.lightSprites[1].color = this.lightIndex == 1 ? Color.yellow : RXColor.GetColorFromHex(0x888800u);
			this.lightSprites[2].color = this.lightIndex == 2 ? Color.red : RXColor.GetColorFromHex(0x880000u);
		}
	}
	
	private void UpdateDisco () {
		if (!isDiscoing && _zooMode == ZooMode.Disco) {
			isDiscoing = true;
			for (int i = 0; i < 3; i++) {
				lightSprites[i].color = Core.partyManager.currentColor;
			}
		}
		else if (isDiscoing && _zooMode != ZooMode.Disco) {
			isDiscoing = false;
			// Leaving disco gives a full period before the next change and picks a random lamp.
			lightTimer = lightChangeTime;
			lightIndex = -1;
			SetTrafficLightIndex(RXRandom.Range(0, 3));
		}
	}
}
