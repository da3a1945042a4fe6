// Stand-in for FSimpleTileMap (Futile framework extra): a grid of elements, cols x rows tiles of
// tileWidth x tileHeight points, placed by its anchor.
public class FSimpleTileMap : FMeshNode
{
	private FAtlasElement[] _elements;
	private int _cols;
	private int _rows;
	private float _tileWidth;
	private float _tileHeight;
	private float _anchorX = 0.5f;
	private float _anchorY = 0.5f;

	public FSimpleTileMap(FAtlasElement[] elements, int cols, int rows, float tileWidth, float tileHeight)
	{
		_elements = elements;
		_cols = cols;
		_rows = rows;
		_tileWidth = tileWidth;
		_tileHeight = tileHeight;
		if (elements != null && elements.Length > 0) _element = elements[0];
	}

	public void SetAnchor(float anchorX, float anchorY)
	{
		_anchorX = anchorX;
		_anchorY = anchorY;
	}
}
