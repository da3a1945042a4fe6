/*
 * Draws a toy ball in a pen that sits still until Kick sends it on a timed hop to a random free
 * spot. Once HandleAdded registers the ball, Update runs each frame and moves it along the
 * straight line from the kick point to the target. During that move a parabola lifts the ball and
 * squashes or stretches it, while the shadow stays on the ground at the same x and y. GoToMode
 * retints the ball when the pen mode changes.
 */
using UnityEngine;

public class PenBall : Entity
{
	
	public ToyData toyData;
	public PenLot penLot;
	public FContainer baseContainer;
	public FContainer ballContainer;
	public FSprite ballSprite;
	public FSprite ballShadow;
	public FSprite ballOverlay;
	public FContainer innerBall;
	/// <summary>
	/// Height above the ground for the current frame, written by Update and used as the ball
	/// container's y offset.
	/// </summary>
	public float altitude;

	public float targetX;
	public float targetY;
	public float kickX;
	public float kickY;
	public float flightTime = 1.0f;
	/// <summary>
	/// Flight progress, from 0 at the kick to 1 on landing; starting at 1 means no flight is
	/// running.
	/// </summary>
	public float flightPercent = 1.0f;
	public float rotationSpeed;
	public float flightMaxAltiude = 1.0f;
	
	public SparkleSprite sparkle;
	
	public PenBall (ToyData toyData, PenLot penLot, EntityArea entityArea, float startX, float startY) : base (entityArea, startX, startY)
	{
		this.toyData = toyData;
		this.penLot = penLot;
		
		ballShadow = new FSprite(toyData.element);
		ballShadow.scaleY = 0.2f;
		ballShadow.color = new Color(0, 0, 0, 0.2f);
		
		baseContainer = new FContainer();
		
		altitude = 0;
		
		ballContainer = new FContainer();
		baseContainer.AddChild(ballContainer);
		
		innerBall = new FContainer();
		innerBall.y = 4;
		ballContainer.AddChild(innerBall);
		
		ballSprite = new FSprite(toyData.element);
		innerBall.AddChild(ballSprite);
		
		ballOverlay = new FSprite("Toys/BallOverlay");
		innerBall.AddChild(ballOverlay);
		
		if (toyData.shouldSparkle) {
			sparkle = new SparkleSprite(new Rect(-8, -8, 16, 16), false);
			innerBall.AddChild(sparkle);
			ballOverlay.alpha = 0.5f;
		}
		


		
		// Start, kick point and target are all equal, so with flightPercent at 1 Update keeps the
		// ball at its start.
		this.kickX = this.targetX = startX;
		this.kickY = this.targetY = startY;
				
		UpdateMode(0.1f);
	}
	
	override public void HandleAdded ()
	{
		base.HandleAdded ();
		entityArea.entitiesToUpdate.Add (this);
		entityArea.backContainer.AddChild(ballShadow);
		entityArea.sortYContainer.AddChild(baseContainer);
	}
	
	override public void HandleRemoved ()
	{
		base.HandleRemoved ();
		entityArea.entitiesToUpdate.Remove (this);
		baseContainer.RemoveFromContainer();
		ballShadow.RemoveFromContainer();
	}
	
	override public void Update ()
	{
		if (flightPercent < 1) {
			flightPercent = Mathf.Min(1.0f, flightPercent + Time.deltaTime / flightTime);
			ballSprite.rotation += rotationSpeed;
		}
		
		x = kickX + ((targetX - kickX) * flightPercent);
		y = kickY + ((targetY - kickY) * flightPercent);
		
		
		// Equals 4·h·p·(1−p): it is 0 at p=0 and p=1 and peaks at h when p=0.5; with h=20 and
		// p=0.25, altitude is 15.
		altitude = flightMaxAltiude * ( -4 ) * (flightPercent) * ( -1 + (flightPercent));
		
		// s runs from 0.95 on the ground to 1.15 at the peak, and scaleX = 1/s narrows the ball as
		// it stretches, about 0.87 at the peak.
		float s = 0.95f + 0.2f * (altitude / flightMaxAltiude);
		ballContainer.scaleX = 1/s;
		ballContainer.scaleY = s;
		
		ballShadow.SetPosition(x, y);
		baseContainer.SetPosition(x, y);
		
		ballContainer.y = altitude * 1.0f;
		
	}
	
	public void Kick ()
	{
		rotationSpeed = RXRandom.Range(-4.0f, 4.0f);
		
		flightTime = RXRandom.Range(1.2f, 1.5f);
		flightMaxAltiude = RXRandom.Range(16f, 24f);
		flightPercent = 0;
		
		float pad = 20;
		
		int attempt = 0;
		// Tries up to 99 random points inside the lot, padded 20 horizontally and 32 vertically.
		// The kick origin and target change only when a point misses every entity, but the flight
		// restarts either way.
		while (++attempt < 100) {
			float newTargetX = RXRandom.Range(0+pad,Config.LOT_WIDTH-pad);
			float newTargetY = RXRandom.Range(0+pad+12,Config.LOT_HEIGHT-pad-12);
			if (!entityArea.CheckPointHit(newTargetX, newTargetY)) {
				targetX = newTargetX;
				targetY = newTargetY;
				kickX = this.x;
				kickY = this.y;
				
				break;
			}
		}
		
		
	}
	
	override public void GoToMode(ZooMode zooMode, PenMode penMode, float duration)
	{
		// Returning early when nothing changed avoids restarting the color tween.
		if (_zooMode == zooMode && _penMode == penMode) return;
		
		_penMode = penMode;
		_zooMode = zooMode;
		
		UpdateMode(duration);
	}
	
	
	void UpdateMode (float duration)
	{
		Color tint;
		
		if (_penMode == PenMode.Sleeping) {
			tint = DZColors.SLEEP_TINT;
		} else if (_penMode == PenMode.Discoing) {
			tint = DZColors.DISCO_TINT;
		} else {
			tint = Color.white;
		}
		
		DZUtils.GoToColor(ballSprite, duration, tint);
		
		if (sparkle != null) {
			// Adding 0.3 grey keeps the sparkle lighter than the ball's tint.
			sparkle.color = tint + new Color(0.3f, 0.3f, 0.3f);
		}
	}
}
