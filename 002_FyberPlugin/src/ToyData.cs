/// <summary>
/// Describes one toy for sale: its name, which also selects the atlas element "Toys/" + name, a
/// one-character code, a display title and its two prices.
/// </summary>
public class ToyData
{
    public string name;
    public char character;
    public string title;
    public FAtlasElement element;
    public int buxCost;
    public int coinCost;

    public string description;

    public bool shouldSparkle;

    public ToyData(string name, char character, string title, int buxCost, int coinCost)
    {
        this.name = name;
        this.character = character;
        this.title = title;
        this.element = Futile.atlasManager.GetElementWithName("Toys/" + name);

        this.buxCost = buxCost;
        this.coinCost = coinCost;
    }
}
