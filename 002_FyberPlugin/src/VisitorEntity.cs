/*
 * A visitor picks a random numbered people sprite with a random F or M letter and walks by
 * hopping, driven by a Hopper built with a random speed factor. Each update advances the hopper,
 * then turns its state into facing, a wobble or rocking rotation, disco squash, and a raised
 * anchor for the jump height while the shadow stays on the ground. GoToMode tints the sprite by
 * pen mode and swaps the hopper's jump parameters for disco.
 */
using System;
using UnityEngine;

public class VisitorEntity : Entity, IHoppingEntity
{
	public VisitorEntity(EntityArea entityArea, float startX, float startY) : base(entityArea, startX, startY)
	{
		string personNumber = RXRandom.Range(0, 64).ToString();
		string gender = (!RXRandom.Bool()) ? "F" : "M";
		string elementName = "People/People" + gender + personNumber;
		this.Init(Futile.atlasManager.GetElementWithName(elementName));
	}

	protected void Init(FAtlasElement element)
	{
		this.mainSprite = new FSprite(element);
		this.mainSprite.anchorY = 0f;
		// Converts pixels to anchor units. With a 40-pixel sprite and jumpY of 4, Update sets
		// anchorY to −0.1, which draws the visitor 4 pixels above its feet.
		this.anchorYRatio = 1f / this.mainSprite.height;
		this.shadowSprite = new FSprite("Extra/animal_shadow");
		this.shadowSprite.width = this.mainSprite.localRect.width;
		this.shadowSprite.alpha = 0.6f;
		this.mainSprite.scaleX = (!RXRandom.Bool()) ? 1 : -1;
		// A factor between 1 and 2 scales both speed (5 to 10) and jump distance (1.35 to 2.7), so
		// faster visitors also take longer hops.
		float speedFactor = RXRandom.Range(1f, 2f);
		HopperConfig hopperConfig = new HopperConfig();
		hopperConfig.baseSpeed = speedFactor * 5f;
		hopperConfig.jumpDistance = 1.35f * speedFactor;
		hopperConfig.jumpHeight = 0.1f;
		hopperConfig.distMin = 5f;
		hopperConfig.distMax = 25f;
		hopperConfig.waitMinTime = 0.1f;
		hopperConfig.waitMaxTime = RXRandom.Range(1f, 10f);
		this.hopper = new Hopper(this, hopperConfig);
	}

	public override void HandleAdded()
	{
		base.HandleAdded();
		this.entityArea.entitiesToUpdate.Add(this);
		this.entityArea.sortYContainer.AddChild(this.mainSprite);
		this.entityArea.shadowContainer.AddChild(this.shadowSprite);
	}

	public override void HandleRemoved()
	{
		base.HandleRemoved();
		this.entityArea.entitiesToUpdate.Remove(this);
		this.mainSprite.RemoveFromContainer();
		this.shadowSprite.RemoveFromContainer();
	}

	public override void Update()
	{
		this.hopper.Update();
		// Keeps the current facing while standing; while moving, the sign of speedX decides it
		// instead.
		float facing = (this.mainSprite.scaleX >= 0f) ? 1f : -1f;
		float squash = 1f;
		if (this.hopper.isMoving)
		{
			facing = ((this.hopper.speedX >= 0f) ? 1f : -1f);
			float jumpProgress = this.hopper.jumpingTimeToUse / this.hopper.timePerJump;
			if (this._zooMode == ZooMode.Disco)
			{
				// In disco, a saw wave rocks the visitor ±15° and squash goes from 0.75 on the
				// ground to 1.25 at the jump top. Dividing scaleX by the squash keeps the
				// visitor's area roughly constant.
				this.mainSprite.rotation = (RXMath.Saw(jumpProgress) * 2f - 1f) * 15f;
				squash = 0.75f + 0.5f * (this.hopper.jumpY / this.hopper.jumpHeight);
			}
			else
			{
				// Outside disco, one full sine wobble of ±7° happens per jump.
				this.mainSprite.rotation = Mathf.Sin(jumpProgress * Mathf.PI * 2f) * 7f;
			}
		}
		else
		{
			squash = 1f;
			this.mainSprite.rotation = 0f;
		}
		this.mainSprite.scaleX = facing / squash;
		this.mainSprite.scaleY = squash;
		this.mainSprite.anchorY = -this.hopper.jumpY * this.anchorYRatio;
		this.mainSprite.SetPosition(this.x, this.y);
		this.shadowSprite.SetPosition(this.x, this.y);
		// Cuts any wait to near zero in disco so visitors keep hopping.
		if (this._zooMode == ZooMode.Disco && this.hopper.timeToWait > 0f)
		{
			this.hopper.timeToWait = 0.001f;
		}
	}

	public override void GoToMode(ZooMode zooMode, PenMode penMode, float duration)
	{
		// Returns early when nothing changed so the colour tween is not restarted.
		if (this._zooMode == zooMode && this._penMode == penMode)
		{
			return;
		}
		this._penMode = penMode;
		this._zooMode = zooMode;
		Color to;
		if (this._penMode == PenMode.Sleeping)
		{
			to = DZColors.SLEEP_TINT;
		}
		else if (this._penMode == PenMode.Discoing)
		{
			to = DZColors.DISCO_TINT;
		}
		else
		{
			to = Color.white;
		}
		DZUtils.GoToColor(this.mainSprite, duration, to);
		if (this._zooMode == ZooMode.Disco)
		{
			this.hopper.jumpHeight = 2f;
			this.hopper.jumpDistance = 5f;
			this.hopper.baseSpeed = 12f;
		}
		else
		{
			// Restores the per-visitor values chosen in Init.
			this.hopper.jumpHeight = this.hopper.config.jumpHeight;
			this.hopper.jumpDistance = this.hopper.config.jumpDistance;
			this.hopper.baseSpeed = this.hopper.config.baseSpeed;
		}
	}

	public Hopper GetHopper()
	{
		return this.hopper;
	}

	public FSprite mainSprite;

	public FSprite shadowSprite;

	public float anchorYRatio;

	public Hopper hopper;
}
