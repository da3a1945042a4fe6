//
// AdminBus.cs
//
using System;
using UnityEngine;

public class AdminBus : FContainer, FMultiTouchableInterface
{
	/// <summary>
	/// Picks the sprite in the constructor.
	/// </summary>
	public bool isFunky;
	public FSprite sprite;
	/// <summary>
	/// Tap area in local coordinates: 40 by 36 centred on the bus, spanning x -20 to 20 and y -18
	/// to 18.
	/// </summary>
	public Rect hitRect;

	/// <summary>
	/// Taps counted since the last reset; three in a row opens the bus section.
	/// </summary>
	public int numTaps;
	/// <summary>
	/// Seconds left before the tap count is dropped; each tap restarts it at 4.
	/// </summary>
	public float timeUntilNextTap;
	public float timeUntilActivate;

	/// <summary>
	/// Set by DoTap on the third tap and used by HandleUpdate on the next frame, so Activate runs
	/// from the update loop and not inside touch handling.
	/// </summary>
	public bool didDoCorrectTaps;

	//-----------------------------------------------------
	public AdminBus(bool isFunky)
	{
		this.isFunky = isFunky;
		AddChild(sprite = new FSprite(isFunky ? "Bus/funky_bus" : "Bus/bus"));

		hitRect = new Rect(-20, -18, 40, 36);

		ListenForUpdate(HandleUpdate);

		EnableMultiTouch();
	}

	//-----------------------------------------------------
	void Activate()
	{
		// Clears all tap state first, so a return to the lot starts with a fresh count.
		numTaps = 0;
		timeUntilActivate = 0;
		timeUntilNextTap = 0;
		didDoCorrectTaps = false;

		BusGame.selectedMode = BusGame.SelectedMode.None;

		Core.sectionManager.ShowSection(SectionType.Bus);
	}

	//-----------------------------------------------------
	void HandleUpdate()
	{
		// Taps must come less than 4 seconds apart. A gap of 4 seconds or more lets this reach
		// zero and drops the count.
		timeUntilNextTap -= Time.deltaTime;
		if (timeUntilNextTap <= 0) {
			numTaps = 0;
		}

		if (didDoCorrectTaps) {
			numTaps = 0;
			didDoCorrectTaps = false;
			Activate();
		}
	}

	//-----------------------------------------------------
	void DoTap()
	{
		numTaps += 1;
		timeUntilNextTap = 4;

		FXPlayer.BusTap();

		Vector2 pt = Core.sectionEffectManager.OtherToLocal(this, new Vector2(0, 0));

		// Only the third tap gives the larger white burst (50 stars); taps one and two give 25
		// yellow stars.
		if (numTaps == 3) {
			Core.sectionEffectManager.ShowParticleBurst(pt.x, pt.y, 50, "Extra/Particle_Star", Color.white);
			FXPlayer.BusCorrectTaps();
			didDoCorrectTaps = true;
		}
		else {
			Core.sectionEffectManager.ShowParticleBurst(pt.x, pt.y, 25, "Extra/Particle_Star", Color.yellow);
			didDoCorrectTaps = false;
		}
	}

	//-----------------------------------------------------
	public void HandleMultiTouch(FTouch[] touches)
	{
		// Only the first touch is checked, and only when it begins, so holding or dragging adds no
		// taps.
		if (touches.Length > 0 && touches[0].phase == TouchPhase.Began) {
			var localPos = GetLocalTouchPosition(touches[0]);
			if (hitRect.Contains(localPos)) {
				DoTap();
			}
		}
	}
}
