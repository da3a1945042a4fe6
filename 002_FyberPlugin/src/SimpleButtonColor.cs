/*
 * The look of a SimpleButton: a name, the button's main colour and the slice-sprite element its
 * background uses. The shared colours are below; region themes, the store and the party lights
 * make their own.
 */
using UnityEngine;

public class SimpleButtonColor
{
	public static SimpleButtonColor Blue = new SimpleButtonColor("Blue", new Color(0.2f, 0.5f, 0.95f));
	public static SimpleButtonColor DarkBlue = new SimpleButtonColor("DarkBlue", new Color(0.15f, 0.25f, 0.6f));
	public static SimpleButtonColor Cyan = new SimpleButtonColor("Cyan", new Color(0f, 0.75f, 0.98f));
	public static SimpleButtonColor Green = new SimpleButtonColor("Green", new Color(0.4f, 0.8f, 0.1f));
	public static SimpleButtonColor Orange = new SimpleButtonColor("Orange", new Color(1f, 0.6f, 0.1f));
	public static SimpleButtonColor MenuOrange = new SimpleButtonColor("MenuOrange", new Color(1f, 0.5f, 0.15f));
	public static SimpleButtonColor Pink = new SimpleButtonColor("Pink", new Color(1f, 0.4f, 0.7f));
	public static SimpleButtonColor Purple = new SimpleButtonColor("Purple", new Color(0.6f, 0.3f, 0.85f));
	public static SimpleButtonColor Red = new SimpleButtonColor("Red", new Color(0.9f, 0.2f, 0.15f));
	public static SimpleButtonColor Trophy = new SimpleButtonColor("Trophy", new Color(0.95f, 0.75f, 0.2f));
	
	public string name;
	public Color color;
	public string path;
	
	/// <summary>
	/// A colour that is only an element path (the bus game's play buttons, the party lights).
	/// </summary>
	public SimpleButtonColor (string path) : this(path, Color.white, path)
	{
	}
	
	public SimpleButtonColor (string name, Color color, string path)
	{
		this.name = name;
		this.color = color;
		this.path = path;
	}
	
	private SimpleButtonColor (string name, Color color) : this(name, color, "UI/SimpleButtons/SimpleButton_" + name)
	{
	}
}
