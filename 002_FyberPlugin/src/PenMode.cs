/// <summary>
/// One pen's mode. None is only a "not set yet" value, so the first real mode always counts as a
/// change. The accountant sets Awake and Disco on the pen data while the footers and lots test
/// that same value against Normal and Discoing, and the visitor area gets PartyTime for a disco:
/// so Awake is another name for Normal, and Disco and PartyTime are other names for Discoing.
/// </summary>
public enum PenMode
{
	None,
	Normal,
	Awake = Normal,
	Sleeping,
	Building,
	Discoing,
	Disco = Discoing,
	PartyTime = Discoing
}
