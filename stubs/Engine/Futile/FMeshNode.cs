// Stand-in for FMeshNode (Futile framework extra): a node drawn from a custom mesh (none here).
public class FMeshNode : FFacetElementNode
{
	public FMeshNode()
	{
	}
}
