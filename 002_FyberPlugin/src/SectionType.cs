/// <summary>
/// The three sections the section manager switches between. None means no section change is
/// pending.
/// </summary>
public enum SectionType
{
	None,
	Zoo,
	Explore,
	Bus
}
