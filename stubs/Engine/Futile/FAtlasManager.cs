// Stand-in for FAtlasManager (Futile framework): atlases, images and fonts load nothing; any
// element name gives a blank placeholder element, the same one each time for a name.
using System.Collections.Generic;
using UnityEngine;

public class FAtlasManager
{
	private readonly Dictionary<string, FAtlasElement> _elements = new Dictionary<string, FAtlasElement>();

	public FAtlasElement GetElementWithName(string elementName, bool shouldLogErrors = true)
	{
		if (elementName == null) elementName = string.Empty;
		FAtlasElement element;
		if (!_elements.TryGetValue(elementName, out element))
		{
			element = new FAtlasElement(elementName);
			_elements[elementName] = element;
		}
		return element;
	}

	public FAtlas LoadAtlasFromTexture(string name, Texture texture)
	{
		return new FAtlas(name);
	}

	public void LoadFont(string name, string elementName, string configPath, float offsetX, float offsetY)
	{
	}

	// The placeholder for this name is dropped, so a later load under the name gives a new one
	public void ActuallyUnloadAtlasOrImage(string name)
	{
		if (name != null) _elements.Remove(name);
	}
}
