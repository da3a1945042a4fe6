/// <summary>
/// Named values for incident kinds. IncidentManager compares them with ==, which is reference
/// equality here, so only these four static instances match.
/// </summary>
public class IncidentType
{
	public static IncidentType SellAnimal = new IncidentType("SellAnimal");
	public static IncidentType MissingAnimal = new IncidentType("MissingAnimal");
	public static IncidentType HappyEvent = new IncidentType("HappyEvent");
	public static IncidentType LostHat = new IncidentType("LostHat");

	public string name;

	public IncidentType (string name)
	{
		this.name = name;
	}
}
