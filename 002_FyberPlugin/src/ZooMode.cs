/// <summary>
/// The whole zoo's mode: normal, or a disco running. Regular is another name for Normal (the
/// helipad lot sets it where every other lot sets Normal, and they all compare only against
/// Disco), so both names are one value.
/// </summary>
public enum ZooMode
{
	Normal,
	Regular = Normal,
	Disco
}
