/*
 * Drives one animal in a pen each frame. Update reads the first touch to steer the Hopper toward
 * the finger, or to catch a tap on a missing or lost-hat animal, and sends the animal after a
 * nearby PenBall. It then turns the hopper's jump height into squash, anchor and hat offsets on
 * the sprites. GoToMode swaps the sprite element and tint for sleep or disco and sets the hopper's
 * awake flag, speed and jump distance, so Update's disco wobble and frame animation follow the
 * mode it last set. HandleAdded puts the holder, the shadow and the update-list entry in place,
 * and Update runs only while that entry exists.
 */
using System;
using UnityEngine;

public class AnimalEntity : Entity, IHoppingEntity {
	
	public AnimalData animalData;
	
	public FContainer mainHolder;
	public FSprite mainSprite;
	
	public FSprite shadowSprite;
	
	public FSprite hatSprite;
	public HatData hatData;
	public float hatBaseY;
	
	/// <summary>
	/// Turns a jump height in points into an anchorY offset. For a 40-point-tall sprite it is
	/// 0.025, so a jumpY of 8 gives anchorY -0.2 and lifts the sprite 8 points off its holder.
	/// </summary>
	public float anchorYRatio;
	
	public Hopper hopper;
	
	public bool hasAnimation;
	public int frameIndex;
	public FAtlasElement[] frames;
	
	public bool hasVariations;
	public int variationIndex;
	public FAtlasElement[] variations;
	
	public bool hasSleepVariations;
	public FAtlasElement[] sleepVariations;
	
	public bool isMissing;
	public PenData penData;
	
	public bool isWearingLostHat;
	
	public bool hasBeenSpecialTapped;
	
	public PenBall ball;
	
	/// <summary>
	/// Random offset added to Time.frameCount so that animals spread their ball checks over
	/// different frames.
	/// </summary>
	public int calcIndex;
	/// <summary>
	/// Seconds left to chase the ball. It is set to 0.1 and counted down in Update, and while it is
	/// positive the ball replaces any touch target.
	/// </summary>
	public float timeToGoToBall;
	
	public AnimalEntity (AnimalData animalData, EntityArea entityArea, float startX, float startY) : base(entityArea, startX, startY) {
		this.animalData = animalData;
		
		this.calcIndex = RXRandom.Range(0, 10);
		
		this.mainHolder = new FContainer();
		this.mainSprite = new FSprite(animalData.smallElement);
		this.mainSprite.anchorY = 0.0f;
		this.mainHolder.AddChild(mainSprite);
		
		this.anchorYRatio = 1.0f/this.mainSprite.height;
		
		this.shadowSprite = new FSprite("Extra/animal_shadow");
		this.shadowSprite.alpha = 0.6f;
		// The shadow is as wide as the current element; GoToMode sets this width again after each
		// element swap.
		this.shadowSprite.width = this.mainSprite.localRect.width*1.0f;
		
		// Random starting facing. While the animal is idle, Update keeps this sign.
		this.mainHolder.scaleX = RXRandom.Bool() ? -1.0f : 1.0f;
		
		this.frames = animalData.animationFrames;
		this.hasAnimation = this.frames != null;
		this.variations = animalData.smallElementVariations;
		this.hasVariations  = this.variations != null;
		if (this.hasVariations) {
			DZDebug.Log("AnimalEntity (" + animalData.title + ") has sprite variations.");
			// The chosen index is kept so that GoToMode restores the same variation on waking and
			// picks the same index from sleepVariations while sleeping.
			this.variationIndex = RXRandom.Range(0, variations.Length);
			DZDebug.Log("Picked variation index = " + variationIndex);
			FAtlasElement element = this.variations[this.variationIndex];
			this.mainSprite.element = element;
		}
		this.sleepVariations = animalData.smallSleepVariations;
		this.hasSleepVariations = this.sleepVariations != null;
		
		this.hopper = new Hopper(this, animalData.hopperConfig);
	}
	
	// ---------------------------------------------------------------------------
	public void SetHat (HatData hatData) {
		// Any earlier hat sprite is detached before a new one is built, so repeated calls leave a
		// single hat on the holder.
		if (this.hatSprite != null) {
			this.hatSprite.RemoveFromContainer();
		}
		this.hatData = hatData;
		if (hatData != null) {
			this.hatSprite = new FSprite(hatData.smallElement);
			this.mainHolder.AddChild(hatSprite);
			// Position and tint follow the current pen mode, so a hat put on during sleep or disco
			// matches the animal at once.
			if (_penMode == PenMode.Sleeping) {
				this.hatSprite.SetPosition(animalData.smallHatSleepPos);
			}
			else {
				this.hatSprite.SetPosition(animalData.smallHatPos);
			}
			// hatBaseY is the resting height that Update adds jumpY to, so it must be read again
			// whenever the hat is repositioned.
			this.hatBaseY = this.hatSprite.y;
			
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
			
			DZUtils.GoToColor(this.hatSprite, 0.1f, color);
		}
	}
	public void RemoveHat () {
		if (this.hatSprite != null) {
			this.hatSprite.RemoveFromContainer();
		}
		this.hatData = null;
	}
	
	// ---------------------------------------------------------------------------
	public override void HandleAdded() {
		base.HandleAdded();
		// Joining entitiesToUpdate is what gets Update called each frame. The body goes into
		// sortYContainer and the shadow into shadowContainer.
		this.entityArea.entitiesToUpdate.Add(this);
		this.entityArea.sortYContainer.AddChild(this.mainHolder);
		this.entityArea.shadowContainer.AddChild(this.shadowSprite);
		
		
	}
	public override void HandleRemoved() {
		base.HandleRemoved();
		this.entityArea.entitiesToUpdate.Remove(this);
		this.mainHolder.RemoveFromContainer();
		this.shadowSprite.RemoveFromContainer();
	}
	
	// ---------------------------------------------------------------------------
	public override void GoToMode(ZooMode zooMode, PenMode penMode, float duration) {
		// Asking for the same mode pair again returns early, so no tween restarts and the hopper
		// keeps its settings.
		if (_zooMode == zooMode && _penMode == penMode) {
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
		
		DZUtils.GoToColor(this.mainSprite, duration, color);
		if (_penMode == PenMode.Sleeping) {
			if (this.hasSleepVariations) {
				this.mainSprite.element = this.sleepVariations[this.variationIndex];
			}
			else {
				this.mainSprite.element = this.animalData.smallSleepElement;
			}
			this.shadowSprite.width = this.mainSprite.localRect.width*1.0f;
			
			this.hopper.isAwake = false;
			this.mainHolder.rotation = 0.0f;
			
			if (this.hatSprite != null) {
				this.hatSprite.SetPosition(animalData.smallHatSleepPos);
			}
		}
		else {
			if (this.hatSprite != null) {
				this.hatSprite.SetPosition(animalData.smallHatPos);
			}
			
			if (this.hasVariations) {
				this.mainSprite.element = this.variations[this.variationIndex];
			}
			else {
				this.mainSprite.element = this.animalData.smallElement;
			}
			this.shadowSprite.width = this.mainSprite.localRect.width*1.0f;
			
			this.hopper.isAwake = true;
			// Disco raises jumpDistance by 20% and baseSpeed by 10% over the config; a config
			// jumpDistance of 10 becomes 12. Other awake modes restore the config values and clear
			// the tilt that Update adds in disco.
			if (_penMode == PenMode.Discoing) {
				this.hopper.jumpDistance = this.hopper.config.jumpDistance*1.2f;
				this.hopper.baseSpeed = this.hopper.config.baseSpeed*1.1f;
			}
			else {
				this.hopper.jumpDistance = this.hopper.config.jumpDistance;
				this.hopper.baseSpeed = this.hopper.config.baseSpeed;
				this.mainHolder.rotation = 0.0f;
				
			}
		}
		
		if (this.hatSprite != null) {
			DZUtils.GoToColor(this.hatSprite, duration, color);
			// Read again because the hat was just repositioned for the new mode.
			this.hatBaseY = this.hatSprite.y;
		}
	}
	
	// ---------------------------------------------------------------------------
	public override void Update() {
		// Only touch slot 0 is consulted, so only the first finger steers animals.
		FTouchSlot touchSlot = Futile.touchManager.GetTouchSlot(0);
		
		// Reset every frame. Only a touch inside the area or an active ball chase below sets it
		// back to true.
		this.hopper.shouldGoToTarget = false;
		
		if (ZooSection.instance != null && touchSlot.doesHaveTouch && this.entityArea.isOnStage) {
			// A touch passes only if it hit nothing or hit something ranked below touchTop, so
			// touches on higher-priority UI are ignored here.
			if (touchSlot.touchable == null || touchSlot.touchable.touchPriority < ZooSection.instance.touchTop.touchPriority) {
				// Missing or lost-hat animals stop following the finger. They react only to a
				// touch that begins inside a 24-point square around the holder's origin, in holder
				// coordinates.
				if (this.isMissing || this.isWearingLostHat) {
					if (touchSlot.didJustBegin) {
						
						Vector2 touchPos = this.mainHolder.GetLocalTouchPosition(touchSlot.touch);
						float extraSize = 12.0f;
						if (new Rect(-extraSize, -extraSize, extraSize*2, extraSize*2).Contains(touchPos)) {
							this.HandleSpecialTap();
						}
					}
				}
				else {
					// The touch is mapped into frontContainer space and followed only if it falls
					// inside the area's bounds.
					Vector2 localTouchPos = this.entityArea.frontContainer.GetLocalTouchPosition(touchSlot.touch);
					if (this.entityArea.bounds.Contains(localTouchPos)) {
						this.hopper.shouldGoToTarget = true;
						this.hopper.targetX = localTouchPos.x;
						this.hopper.targetY = localTouchPos.y;
					}
				}
			}
		}
		
		// Runs one frame in five, staggered by calcIndex. If the ball's flight is at least 99%
		// done and distSq is under 50 (about 7 points), the animal kicks it. Otherwise, within 640
		// (about 25 points), each check has an even chance of starting a 0.1-second chase.
		if (this.ball != null && (Time.frameCount + this.calcIndex)%5 == 0) {
			bool willKick = false; 
			float dX = (this.x - this.ball.x);
			float dY = (this.y - this.ball.y);
			float distSq = dX*dX + dY*dY;
			
			if (this.ball.flightPercent >= 0.99f && distSq < 50.0f) {
				this.ball.Kick();
				willKick = true;
			}
			
			if (!willKick && distSq < 640.0f) {
				if (RXRandom.Float() < 0.5f) {
					this.timeToGoToBall = 0.1f;
				}
				
			}
		}
		// While the chase timer is positive, the ball's position overrides any touch target set
		// above.
		if (this.timeToGoToBall > 0.0f) {
			this.timeToGoToBall -= Time.deltaTime;
			this.hopper.shouldGoToTarget = true;
			this.hopper.targetX = this.ball.x;
			this.hopper.targetY = this.ball.y;
		}
		
		this.hopper.Update();
		
		// Moving left (speedX < 0) gives scaleX 1 and moving right gives -1; an idle animal keeps
		// its last sign.
		float scaleX = this.mainHolder.scaleX < 0.0f ? -1.0f : 1.0f;
		float moveScale = 1.0f;
		if (this.hopper.isMoving) {
			scaleX = this.hopper.speedX < 0.0f ? 1.0f : -1.0f;
			// moveScale runs from 0.85 on the ground to 1.1 at the top of a jump. Dividing scaleX
			// by it widens a low animal and narrows a high one; at the peak scaleY is 1.1 and
			// scaleX is about 0.91.
			moveScale = 0.85f + 0.25f*(this.hopper.jumpY/this.hopper.jumpHeight);
		}
		else {
			moveScale = 1.0f;
		}
		this.mainHolder.scaleX = scaleX/moveScale;
		this.mainHolder.scaleY = moveScale;
		
		// A negative anchorY lifts the body by jumpY points while the holder and shadow stay on
		// the ground.
		this.mainSprite.anchorY = -this.hopper.jumpY * this.anchorYRatio;
		if (this.hatSprite != null) {
			// The hat is a separate child, so it is raised by jumpY directly.
			this.hatSprite.y = this.hatBaseY + this.hopper.jumpY;
		}
		this.mainHolder.SetPosition(this.x, this.y);
		this.shadowSprite.SetPosition(this.x, this.y);
		
		if (this._penMode == PenMode.Discoing) {
			// In disco, any pause between jumps is cut to 0.001 seconds so the animal keeps
			// hopping. While moving, it tilts by a sine of jump progress, up to 15 degrees either
			// way, with one full swing per jump.
			if (this.hopper.timeToWait > 0.0f) {
				this.hopper.timeToWait = 0.001f;
			}
			if (this.hopper.isMoving) {
				float analogX = this.hopper.jumpingTimeToUse/this.hopper.timePerJump;
				this.mainHolder.rotation = Mathf.Sin(analogX*Mathf.PI*2.0f)*15.0f;
			}
		}
		
		if (this.hasAnimation && this._penMode != PenMode.Sleeping) {
			
			// Every twelfth frame advances one frame and wraps at frames.Length; sleeping freezes
			// the animation.
			if (Time.frameCount%12 == 0) {
				this.frameIndex = (this.frameIndex+1)%this.frames.Length;
				this.mainSprite.element = this.frames[this.frameIndex];
			}
			
		}
		
		if (this.isMissing || this.isWearingLostHat) {
			// Once every 60 frames, an exclamation mark appears 10 points above the holder in
			// bubbleContainer. Over half a second it fades, grows to 1.5 times and rises 14
			// points, then removes itself, and a tick sound plays.
			if (Time.frameCount%60 == 0) {
				Vector2 bubblePos = ZooSection.instance.bubbleContainer.OtherToLocal(this.mainHolder, new Vector2(0.0f, 10.0f));
				FSprite excSprite = new FSprite("Extra/ExclamationMark");
				ZooSection.instance.bubbleContainer.AddChild(excSprite);
				excSprite.SetPosition(bubblePos);
				Go.to(excSprite, 0.5f, new TweenConfig().alpha(0.0f).scaleXY(1.5f).y(excSprite.y + 14.0f).removeWhenComplete());
				
				FXPlayer.MissingAnimal_ExclamationMarkTick();
			}
		}
	}
	
	// ---------------------------------------------------------------------------
	public void MarkMissing (PenData penData) {
		this.isMissing = true;
		this.penData = penData;
	}
	
	public void MarkLostHat () {
		this.isWearingLostHat = true;
	}
	
	// ---------------------------------------------------------------------------
	private void HandleSpecialTap () {
		// The flag makes the first qualifying tap count once; later taps do nothing.
		if (this.hasBeenSpecialTapped) {
			return;
		}
		this.hasBeenSpecialTapped = true;
		if (this.isMissing) {
			// The current incident is used only if it is the matching type; otherwise the tap is
			// spent with no effect.
			MissingAnimalIncident activeIncident = Core.incidentManager.currentIncident as MissingAnimalIncident;
			if (activeIncident != null) {
				activeIncident.HandleRescue(this, this.penData);
			}
		}
		else if (this.isWearingLostHat) {
			LostHatIncident activeIncident = Core.incidentManager.currentIncident as LostHatIncident;
			if (activeIncident != null) {
				activeIncident.HandleHatFound(this);
			}
		}
	}
	
	public Hopper GetHopper () {
		return this.hopper;
	}
}
