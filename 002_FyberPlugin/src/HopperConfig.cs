/*
 * How a kind of hopper moves: speed in points per second, the length and height of one jump, the
 * range of distances for one trip, and the range of seconds to wait between trips. Each species
 * sets its own through the chained setters (AnimalRegions); visitors set the fields directly.
 */
public class HopperConfig
{
	public float baseSpeed = 10f;
	public float jumpDistance = 5f;
	public float jumpHeight = 3f;

	public float distMin = 5f;
	public float distMax = 30f;

	public float waitMinTime = 1f;
	public float waitMaxTime = 4f;

	public HopperConfig SetSpeed(float baseSpeed)
	{
		this.baseSpeed = baseSpeed;
		return this;
	}

	public HopperConfig SetJumpDistance(float jumpDistance)
	{
		this.jumpDistance = jumpDistance;
		return this;
	}

	public HopperConfig SetJumpHeight(float jumpHeight)
	{
		this.jumpHeight = jumpHeight;
		return this;
	}

	public HopperConfig SetDistMax(float distMax)
	{
		this.distMax = distMax;
		return this;
	}

	public HopperConfig SetWaitMinTime(float waitMinTime)
	{
		this.waitMinTime = waitMinTime;
		return this;
	}

	public HopperConfig SetWaitMaxTime(float waitMaxTime)
	{
		this.waitMaxTime = waitMaxTime;
		return this;
	}
}
