/// <summary>
/// The hat placement tool's view of an animal. HatTool toggles between the first two values
/// ((int)mode + 1) % 2, i.e. the small sprite awake and asleep.
/// </summary>
public enum HatToolMode
{
	SmallAwake,
	SmallSleep,
	BigAwake,
	BigAsleep
}
