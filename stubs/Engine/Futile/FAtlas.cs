// Stand-in for FAtlas (Futile framework): a loaded atlas or image, kept only by name.
public class FAtlas
{
	public string name;

	public FAtlas(string name)
	{
		this.name = name;
	}
}
