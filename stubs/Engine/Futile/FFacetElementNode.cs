// Stand-in for FFacetElementNode (Futile framework): a facet node showing an atlas element.
public class FFacetElementNode : FFacetNode
{
	protected FAtlasElement _element;

	public FFacetElementNode()
	{
	}

	public virtual FAtlasElement element
	{
		get { return _element; }
		set { _element = value; }
	}

	public void SetElementByName(string elementName)
	{
		element = Futile.atlasManager.GetElementWithName(elementName);
	}
}
