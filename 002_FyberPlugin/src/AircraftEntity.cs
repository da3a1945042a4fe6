/*
 * Wraps an Aircraft as a sortable world entity. Its container holds the shadow, the particle
 * system when present and the aircraft, in that order, so the shadow draws underneath. Update
 * places the container and fades and shrinks the shadow as the aircraft rises.
 */
using UnityEngine;

public class AircraftEntity : Entity
{
    public FContainer container;

    public Aircraft aircraft;

    public FContainer shadow;

    public AircraftEntity(AircraftData aircraftData, EntityArea entityArea, float startX, float startY):
        base (entityArea, startX, startY)
    {
        this.container = new FContainer();

        this.aircraft = new Aircraft(aircraftData);
        this.shadow = aircraft.CreateShadow();

        this.container.AddChild(shadow);

        if (this.aircraft.particleSystem != null)
        {
            this.container.AddChild(this.aircraft.particleSystem);
        }

        this.container.AddChild(this.aircraft);

        // Called once here so position and shadow are correct before the first frame.
        Update();
	}

    public override void HandleAdded()
    {
        base.HandleAdded();

        entityArea.sortYContainer.AddChild(container);
    }

	public override void Update()
	{
        this.container.SetPosition(x, y);

        // Height h = aircraft.y + inner.y + 2. At rest h = 2, giving alpha 1.06 and scale ≈ 0.933.
        // Alpha bottoms out at 0.1 once h ≥ 50, and scale bottoms out at 0.7 once h ≥ 30.
        float smallShadowAmount = 1f - Mathf.Clamp01((aircraft.y + aircraft.inner.y + 2f)/ 50f);
        float bigShadowAmount = 1f - Mathf.Clamp01((aircraft.y + aircraft.inner.y + 2f) / 30f);
        shadow.alpha = smallShadowAmount + 0.1f;
        shadow.scale = 0.7f + (bigShadowAmount * 0.25f);
        shadow.x = aircraft.inner.x;
	}

    public override void HandleRemoved()
    {
        base.HandleRemoved();
        container.RemoveFromContainer();
    }

    public override void GoToMode(ZooMode zooMode, PenMode penMode, float duration)
    {
        // Skipping unchanged modes keeps the color fade from restarting.
        if (this._zooMode == zooMode &&
            this._penMode == penMode)
        {
            return;
        }
        this._penMode = penMode;
        this._zooMode = zooMode;

        aircraft.GoToMode(zooMode, penMode, duration);
    }
}
