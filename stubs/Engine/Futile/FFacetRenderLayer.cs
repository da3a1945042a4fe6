// Stand-in for FFacetRenderLayer (Futile framework): the mesh arrays a facet node would fill; nodes
// here are never given one, since nothing is drawn.
using UnityEngine;

public class FFacetRenderLayer : FRenderableLayerInterface
{
	public Vector3[] vertices = new Vector3[0];
	public Vector2[] uvs = new Vector2[0];
	public Color[] colors = new Color[0];

	public void HandleVertsChange()
	{
	}
}
