// Stand-in for FRepeatMeshSprite (Futile framework extra): an element repeated to fill width x
// height points, scrolled by scrollX/scrollY, placed by its anchor.
public class FRepeatMeshSprite : FMeshNode
{
	private float _width;
	private float _height;
	private float _anchorX = 0.5f;
	private float _anchorY = 0.5f;

	public float scrollX = 0f;
	public float scrollY = 0f;

	public FRepeatMeshSprite(string elementName, float width, float height)
	{
		_element = Futile.atlasManager.GetElementWithName(elementName);
		_width = width;
		_height = height;
	}

	public float width
	{
		get { return _width; }
		set { _width = value; }
	}

	public float height
	{
		get { return _height; }
		set { _height = value; }
	}

	public float anchorX
	{
		get { return _anchorX; }
		set { _anchorX = value; }
	}

	public float anchorY
	{
		get { return _anchorY; }
		set { _anchorY = value; }
	}

	public void SetAnchor(float anchorX, float anchorY)
	{
		_anchorX = anchorX;
		_anchorY = anchorY;
	}
}
