/*
 * Bus sprite with simple vertical physics. Taps set speedY, and each Advance applies gravity
 * scaled by BusGame.fullDeltaTime, moves y and tilts the sprite, with funky mode flipping the
 * direction. StartSmoke attaches a smoke emitter after a crash.
 */
using UnityEngine;

public class LiveBus : FunkyEntity
{
	FSprite sprite;
	public bool isFunky;
	public float speedY;
	public FParticleSystem smokeSystem;

	public LiveBus(bool isFunky) : base()
	{
		this.isFunky = isFunky;
		AddChild(sprite = new FSprite(isFunky ? "Bus/funky_bus" : "Bus/bus"));
		sprite.anchorY = 0.3f;
	}

	public void SetFunky(bool isFunky)
	{
		this.isFunky = isFunky;
		sprite.element = Futile.atlasManager.GetElementWithName(isFunky ? "Bus/funky_bus" : "Bus/bus");
	}

	public override void Advance ()
	{
		float gravity = 0.1f;
		speedY += -gravity * BusGame.fullDeltaTime;
		// Falling speed is capped at 2.5 per frame unit. After a 1.7 tap at 60 fps, speedY reaches
		// 0 after 17 frames.
		if (speedY < -2.5f)
			speedY = -2.5f;

		if (isFunky)
		{
			// In funky mode a tap pushes the bus down and gravity pulls it up; the tilt is
			// mirrored to match, up to 4 degrees.
			y -= speedY * BusGame.fullDeltaTime;
			rotation = -Mathf.Clamp(-speedY * (1/3f), -1, 1) * 4;
		}
		else
		{
			y += speedY * BusGame.fullDeltaTime;
			rotation = Mathf.Clamp(-speedY * (1/3f), -1, 1) * 4;
		}
	}
	
	public void StartSmoke(Vector2 smokePos)
	{
		smokeSystem = new SmokeParticleSystem();
		AddChild(smokeSystem);
		smokeSystem.SetPosition(smokePos);
	}
}
