/*
 * DecorData holds one catalogue entry: a save character, a display title, a price, and whether
 * that price is in bux or coins. It also resolves its atlas element from the name.
 */
using UnityEngine;

public class DecorData
{
	public DecorData(string name, char character, string title, int cost, bool costIsBux)
	{
		// name also serves as the atlas key below, so it must match a "Decor/" element.
		this.name = name;
		this.character = character;
		this.title = title;
		// The sprite element is looked up once here, so the atlas must already be loaded when
		// entries are built.
		this.element = Futile.atlasManager.GetElementWithName("Decor/" + name);
		this.cost = cost;
		this.costIsBux = costIsBux;
	}

	public string name;
	public char character;
	public string title;
	public FAtlasElement element;
	public int cost;
	public bool costIsBux;
}
