// Stand-in for FShader (Futile framework): a named blend mode; nothing is rendered.
public class FShader
{
	public static readonly FShader Normal = new FShader("Normal");
	public static readonly FShader Additive = new FShader("Additive");

	public string name;

	private FShader(string name)
	{
		this.name = name;
	}
}
