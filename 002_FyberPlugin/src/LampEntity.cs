/*
 * Lamppost prop. In disco zoo mode its light sprite switches to the on element and takes the party
 * color each frame, together with a faint glow placed in the zoo's disco world container. Leaving
 * disco switches back to the off element, resets both sprites to white and detaches the glow.
 */
using UnityEngine;

public class LampEntity : CollidableEntity {
	
	public FAtlasElement offElement;
	public FAtlasElement onElement;
	public FSprite lightSprite;
	public bool isOn;
	
	public FSprite lampGlow;
	
	public LampEntity (EntityArea entityArea, float startX, float startY) : base(new CollidableData("Region/Entrance/objects/lamppost", new RXRect(-6.0f, -3.0f, 12.0f, 9.0f)), entityArea, startX, startY) {
		this.offElement = Futile.atlasManager.GetElementWithName("Region/Entrance/objects/lamp_light_off");
		this.onElement = Futile.atlasManager.GetElementWithName("Region/Entrance/objects/lamp_light_on");
		
		this.lightSprite = new FSprite(this.offElement);
		// Sharing the post's anchorY lines the light element up with the post.
		this.lightSprite.anchorY = this.mainSprite.anchorY;
		this.holder.AddChild(this.lightSprite);
		
		// The glow belongs to no container until disco starts.
		this.lampGlow = new FSprite("Region/Disco/effects/DiscoLightA");
		this.lampGlow.alpha = 0.1f;
		this.lampGlow.scaleY = 0.8f;
		
		this.Update();
	}
	
	public override void HandleAdded () {
		base.HandleAdded();
		this.entityArea.entitiesToUpdate.Add(this);
	}
	
	public override void HandleRemoved () {
		base.HandleRemoved();
		// The glow lives outside the holder, so it must be detached separately.
		this.lampGlow.RemoveFromContainer();
		this.entityArea.entitiesToUpdate.Remove(this);
	} 
	
	public override void Update() {
		base.Update();
		
		// isOn is false when the base constructor calls Update, so the unassigned lampGlow is not
		// touched then.
		if (this.isOn) {
			FSprite sprite = this.lightSprite;
			Color newColor = Core.partyManager.currentColor;
			
			this.lampGlow.color = newColor;
			sprite.color = newColor;
		}
	}
	
	public override void GoToMode(ZooMode zooMode, PenMode penMode, float duration) {
		base.GoToMode(zooMode, penMode, duration);
		
		this.UpdateDisco();
	}
	
	private void UpdateDisco () {
		if (!this.isOn && this._zooMode == ZooMode.Disco) {
			this.isOn = true;
			this.lightSprite.element = this.onElement;
			
			FContainer discoContainer = ZooSection.instance.discoWorldContainer;
			// If the disco container is missing, the lamp still turns on, just without a glow.
			if (discoContainer != null) {
				discoContainer.AddChild(this.lampGlow);
				// The glow is outside the entity area, so the area's world offset is added to the
				// holder position. It is placed once and does not follow later moves.
				this.lampGlow.SetPosition(this.holder.x + this.entityArea.worldX, this.holder.y + this.entityArea.worldY);
			}
		}
		else if (this.isOn && this._zooMode != ZooMode.Disco) {
			this.lightSprite.element = this.offElement;
			
			this.isOn = false;
			this.lightSprite.color = Color.white;
			
			this.lampGlow.color = Color.white;
			this.lampGlow.RemoveFromContainer();
		}
	}
}
