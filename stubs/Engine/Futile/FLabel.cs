// Stand-in for FLabel (Futile framework): text in a font. No font ships, so textRect is measured
// with a fixed placeholder metric: every character CHAR_WIDTH points wide, lines LINE_HEIGHT high.
using UnityEngine;

public class FLabel : FFacetElementNode
{
	public const float CHAR_WIDTH = 4f;
	public const float LINE_HEIGHT = 8f;

	protected string _fontName;
	protected string _text;
	protected FTextParams _textParams;
	protected float _anchorX = 0.5f;
	protected float _anchorY = 0.5f;
	protected Color _color = Color.white;
	protected Color _alphaColor = Color.white;
	protected Rect _textRect;
	protected bool _isMeshDirty = false;
	// Filled by a renderer; none here
	protected FLetterQuadLine[] _letterQuadLines = new FLetterQuadLine[0];

	public FLabel(string fontName, string text) : this(fontName, text, new FTextParams())
	{
	}

	public FLabel(string fontName, string text, FTextParams textParams)
	{
		_fontName = fontName;
		_textParams = textParams;
		// Not through the virtual setter: a sub-class is not built yet
		_text = text ?? string.Empty;
		UpdateTextRect();
	}

	public virtual string text
	{
		get { return _text; }
		set
		{
			_text = value ?? string.Empty;
			UpdateTextRect();
		}
	}

	// Rect of the text in this node's space, placed by the anchor
	public Rect textRect
	{
		get { return _textRect; }
	}

	public float anchorX
	{
		get { return _anchorX; }
		set { _anchorX = value; UpdateTextRect(); }
	}

	public float anchorY
	{
		get { return _anchorY; }
		set { _anchorY = value; UpdateTextRect(); }
	}

	public void SetAnchor(float newX, float newY)
	{
		_anchorX = newX;
		_anchorY = newY;
		UpdateTextRect();
	}

	public Color color
	{
		get { return _color; }
		set
		{
			_color = value;
			_alphaColor = value;
			_alphaColor.a *= _alpha;
		}
	}

	// Sub-classes that build their own mesh override this; nothing draws here
	public virtual void PopulateRenderLayer()
	{
	}

	private void UpdateTextRect()
	{
		string shown = _text ?? string.Empty;
		string[] lines = shown.Split('\n');
		int longest = 0;
		for (int i = 0; i < lines.Length; i++)
		{
			if (lines[i].Length > longest) longest = lines[i].Length;
		}
		float w = longest * CHAR_WIDTH;
		float h = lines.Length * LINE_HEIGHT;
		_textRect = new Rect(-_anchorX * w, -_anchorY * h, w, h);
		_isMeshDirty = true;
	}
}
