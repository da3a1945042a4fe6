/// <summary>
/// Holds one animal's hat offsets, keyed by animal slug, as x and y values for the small and big
/// sprites, each awake and asleep. Hatter.Setup copies them into the matching AnimalData as Vector2
/// positions.
/// </summary>
public class HatPosition
{
	public string animalSlug;

	public float smallX;

	public float smallY;

	public float smallSleepX;

	public float smallSleepY;

	public float bigX;

	public float bigY;

	public float bigSleepX;

	public float bigSleepY;

	public HatPosition(string animalSlug, float smallX, float smallY, float smallSleepX, float smallSleepY, float bigX, float bigY, float bigSleepX, float bigSleepY)
	{
		this.animalSlug = animalSlug;
		this.smallX = smallX;
		this.smallY = smallY;
		this.smallSleepX = smallSleepX;
		this.smallSleepY = smallSleepY;
		this.bigX = bigX;
		this.bigY = bigY;
		this.bigSleepX = bigSleepX;
		this.bigSleepY = bigSleepY;
	}
}
