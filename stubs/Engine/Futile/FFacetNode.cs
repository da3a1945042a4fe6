// Stand-in for FFacetNode (Futile framework): a node drawn with quads (facets) and a shader; no
// render layer is ever assigned, so _firstFacetIndex stays -1.
public class FFacetNode : FNode
{
	protected FShader _shader = FShader.Normal;
	protected FFacetRenderLayer _renderLayer = null;
	protected int _firstFacetIndex = -1;

	public FFacetNode()
	{
	}

	public FShader shader
	{
		get { return _shader; }
		set { _shader = value; }
	}
}
