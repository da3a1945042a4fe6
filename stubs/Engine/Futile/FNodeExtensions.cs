// Stand-in for FNodeExtensions (Futile framework): RemoveFromContainer as an extension method (FNode
// declares the same call as an instance method, which node.RemoveFromContainer() binds to first).
public static class FNodeExtensions
{
	public static void RemoveFromContainer(this FNode node)
	{
		if (node.container != null) node.container.RemoveChild(node);
	}
}
