/// <summary>
/// Base incident. Start reports failure unless overridden, and End hands control back to
/// Core.incidentManager.
/// </summary>
public class Incident
{
	public Incident ()
	{
	}

	public virtual bool Start () {
		return false;
	}

	public virtual void End() {
		Core.incidentManager.EndCurrentIncident();
	}
}
