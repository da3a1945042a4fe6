/*
 * A label with a shadow: the shadow label sits one point below the main label and both show the
 * same text. Blink makes the main label alternate between its colour and a blink colour, each
 * shown for blinkRate seconds, for as long as the label is on the stage.
 */
using UnityEngine;

public class DualLabel : FContainer
{
	public FLabel shadowLabel;
	public FLabel mainLabel;
	
	/// <summary>
	/// Seconds each colour of a blink is shown.
	/// </summary>
	public float blinkRate = 0.3f;
	
	private bool _isBlinking;
	private Color _baseColor;
	private Color _blinkColor;
	
	public DualLabel (string fontName, string text) : this(fontName, text, Color.white, DZColors.TEXT_SHADOW)
	{
	}
	
	public DualLabel (string fontName, string text, Color mainColor, Color shadowColor)
	{
		if(text == null) text = string.Empty;
		
		AddChild(shadowLabel = new FLabel(fontName, text));
		shadowLabel.color = shadowColor;
		shadowLabel.y = -1;
		
		AddChild(mainLabel = new FLabel(fontName, text));
		mainLabel.color = mainColor;
	}
	
	public string text
	{
		get { return mainLabel.text; }
		set
		{
			if(value == null) value = string.Empty;
			mainLabel.text = value;
			shadowLabel.text = value;
		}
	}
	
	public float textWidth
	{
		get { return mainLabel.textRect.width; }
	}
	
	public float textHeight
	{
		get { return mainLabel.textRect.height; }
	}
	
	public void SetAnchor (float x, float y)
	{
		mainLabel.SetAnchor(x, y);
		shadowLabel.SetAnchor(x, y);
	}
	
	/// <summary>
	/// Starts alternating the main label between its current colour and blinkColor. Calling it
	/// again only changes the blink colour.
	/// </summary>
	public void Blink (Color blinkColor)
	{
		_blinkColor = blinkColor;
		
		if(!_isBlinking)
		{
			_isBlinking = true;
			_baseColor = mainLabel.color;
			// The update runs on the inner label, so users of this container keep its own update.
			mainLabel.ListenForUpdate(HandleBlinkUpdate);
		}
	}
	
	private void HandleBlinkUpdate ()
	{
		float rate = Mathf.Max(0.01f, blinkRate);
		bool isBlinkOn = Time.time % (rate * 2f) < rate;
		mainLabel.color = isBlinkOn ? _blinkColor : _baseColor;
	}
}
