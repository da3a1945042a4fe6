/*
 * A labelled button: a slice-button background drawn from its colour's element and a DualLabel
 * centred on it, with an optional sub label (a price or a reward) under the main label. A release
 * inside the button calls SignalTap while the button is enabled; while it is disabled the tap only
 * counts when canTapWhileDisabled is set, and then calls SignalDisabledTap instead. An enable
 * check, when set, decides isEnabled again on every update while the button is on the stage.
 */
using System;
using UnityEngine;

public class SimpleButton : FContainer
{
	public FSliceButton button;
	public DualLabel mainLabel;
	public DualLabel subLabel;
	
	/// <summary>
	/// Where the tap highlight is drawn; buttons in popups use the popup effect manager.
	/// </summary>
	public EffectManager effectManager;
	
	public Action<SimpleButton> SignalTap;
	public Action<SimpleButton> SignalDisabledTap;
	
	public bool canTapWhileDisabled;
	
	/// <summary>
	/// Share buttons turn this off so the highlight is not in the screenshot.
	/// </summary>
	public bool shouldDoTapEffect = true;
	
	private bool _isEnabled = true;
	private bool _shouldAppearSelected;
	private bool _shouldBlink;
	private Color _labelColor;
	
	private SimpleButtonColor _color;
	private float _width;
	private float _height;
	private Func<bool> _enableCheck;
	
	private static Color UP_COLOR = Color.white;
	private static Color DOWN_COLOR = new Color(0.8f, 0.8f, 0.8f);
	private static Color SELECTED_COLOR = new Color(0.75f, 0.75f, 0.75f);
	private static Color DISABLED_COLOR = new Color(0.55f, 0.55f, 0.55f, 0.8f);
	private static Color BLINK_COLOR = new Color(1f, 1f, 0.45f);
	
	public SimpleButton (string text, float width, float height, SimpleButtonColor color) : this(text, width, height, color, true)
	{
	}
	
	/// <summary>
	/// isBold picks the bold medium font for the label, otherwise the plain one.
	/// </summary>
	public SimpleButton (string text, float width, float height, SimpleButtonColor color, bool isBold) : this(text, width, height, color, isBold, isBold ? DZFonts.MEDIUM_BOLD : DZFonts.MEDIUM)
	{
	}
	
	public SimpleButton (string text, float width, float height, SimpleButtonColor color, bool isBold, string fontName)
	{
		_width = width;
		_height = height;
		_color = color;
		
		AddChild(button = new FSliceButton(width, height, color.path, color.path));
		button.SignalRelease += (b) => HandleTap();
		
		AddChild(mainLabel = new DualLabel(fontName, text, Color.white, DZColors.TEXT_SHADOW));
		
		effectManager = Core.topEffectManager;
		
		UpdateLook();
		
		ListenForUpdate(HandleUpdate);
	}
	
	private void HandleTap ()
	{
		if(_isEnabled)
		{
			FXPlayer.NormalButtonTap();
			
			if(shouldDoTapEffect && effectManager != null)
			{
				effectManager.ShowButtonHighlight(this, Vector2.zero, _width, _height, Color.white);
			}
			
			if(SignalTap != null) SignalTap(this);
		}
		else if(canTapWhileDisabled)
		{
			FXPlayer.DisabledButtonTap();
			
			if(SignalDisabledTap != null) SignalDisabledTap(this);
		}
	}
	
	private void HandleUpdate ()
	{
		if(_enableCheck != null)
		{
			isEnabled = _enableCheck();
		}
		
		if(_shouldBlink)
		{
			bool isBlinkOn = Time.time % 0.5f < 0.25f;
			mainLabel.mainLabel.color = isBlinkOn ? BLINK_COLOR : _labelColor;
		}
	}
	
	/// <summary>
	/// The check runs at once and then on every update; it overrides isEnabled set by hand.
	/// </summary>
	public void SetEnableCheck (Func<bool> enableCheck)
	{
		_enableCheck = enableCheck;
		if(_enableCheck != null) isEnabled = _enableCheck();
	}
	
	/// <summary>
	/// Adds a second label under the main one: the main label moves to mainLabelY and the sub label
	/// sits at subLabelY. A sub label added before is replaced.
	/// </summary>
	public DualLabel AddSubLabel (DualLabel label, float mainLabelY, float subLabelY)
	{
		if(subLabel != null) subLabel.RemoveFromContainer();
		
		subLabel = label;
		AddChild(subLabel);
		
		mainLabel.y = mainLabelY;
		subLabel.y = subLabelY;
		
		return subLabel;
	}
	
	private void UpdateLook ()
	{
		if(!_isEnabled)
		{
			button.SetColors(DISABLED_COLOR, DISABLED_COLOR);
		}
		else if(_shouldAppearSelected)
		{
			button.SetColors(SELECTED_COLOR, SELECTED_COLOR);
		}
		else
		{
			button.SetColors(UP_COLOR, DOWN_COLOR);
		}
	}
	
	public bool isEnabled
	{
		get { return _isEnabled; }
		set
		{
			if(_isEnabled == value) return;
			_isEnabled = value;
			UpdateLook();
		}
	}
	
	public bool shouldAppearSelected
	{
		get { return _shouldAppearSelected; }
		set
		{
			_shouldAppearSelected = value;
			UpdateLook();
		}
	}
	
	/// <summary>
	/// While set, the main label flashes; turning it off puts back the label's colour from when
	/// the blinking began.
	/// </summary>
	public bool shouldBlink
	{
		get { return _shouldBlink; }
		set
		{
			if(_shouldBlink == value) return;
			_shouldBlink = value;
			
			if(value)
			{
				_labelColor = mainLabel.mainLabel.color;
			}
			else
			{
				mainLabel.mainLabel.color = _labelColor;
			}
		}
	}
	
	public SimpleButtonColor color
	{
		get { return _color; }
		set
		{
			_color = value;
			button.SetElements(_color.path, _color.path);
		}
	}
	
	public float width
	{
		get { return _width; }
		set
		{
			_width = value;
			button.width = value;
		}
	}
	
	public float height
	{
		get { return _height; }
	}
}
