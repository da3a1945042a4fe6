/// <summary>
/// How a level bar shows its newest dash: Static shows the count as it is, Animated grows the new
/// dash in, Blinking flashes the dash that would be added.
/// </summary>
public enum LevelBarMode
{
	Static,
	Animated,
	Blinking
}
