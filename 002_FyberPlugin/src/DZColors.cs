/*
 * Shared palette of static UnityEngine colours for coins, currencies, popups, speech bubbles and
 * text. Three-argument colours get alpha 1, and four-argument ones set their own alpha. The
 * hex-built ones come from RXUtils.GetColorFromHex or RXColor.GetColorFromHex.
 */
using UnityEngine;

public class DZColors
{ 
	/// <summary>
	/// Every member is static, so no instance is needed to read the colours.
	/// </summary>
	public DZColors() 
	{
	}
	
	public static Color COIN = new Color(1, 0.9f, 0.1f);
	public static Color COIN_SHADOW = RXUtils.GetColorFromHex(0x823e16);
	
	public static Color SPACECOIN = new Color(0.85f, 0.95f, 1);
	/// <summary>
	/// Its low alpha, 0.2, lets this shadow tint what lies beneath rather than cover it.
	/// </summary>
	public static Color SPACECOIN_SHADOW = new Color(0, 0, 0.3f, 0.2f);
	
	public static Color WAKE_UP_BONUS = new Color(1, 0.9f, 0.5f);
	
	public static Color BUX = new Color(0.94f, 0.98f, 1);
	public static Color BUX_SHADOW = new Color(0, 0.05f, 0.1f, 0.2f);

	public static Color POPUP_BROWN = new Color(0.4f, 0.3f, 0.1f);
	/// <summary>
	/// Alpha 0 makes this shadow fully transparent, so it shows the same as NO_SHADOW despite its
	/// RGB values.
	/// </summary>
	public static Color POPUP_BROWN_SHADOW = new Color(0.2f, 0.1f, 0.05f, 0);

	public static Color NO_SHADOW = new Color(0, 0, 0, 0);
	public static Color POPUP_PURPLE = new Color(0.4f, 0.1f, 0.3f);
	public static Color POPUP_GREEN = new Color(0.15f, 0.3f, 0.1f);
	
	public static Color SPEECH_BG = new Color(0.94f, 0.98f, 1);
	public static Color SPEECH_TEXT = new Color(0.4f, 0.3f, 0.1f);
	public static Color SPEECH_TEXT_SHADOW = new Color(0.2f, 0.1f, 0.05f, 0.1f);
	
	// To use instead of white text
	public static Color TEXT_SHADOW = new Color(0, 0, 0, 0.3F);
	public static Color TEXT_SHADOW_LIGHT = new Color(0, 0, 0, 0.2F);
	
	public static Color TEXT_TIME_BLUE = RXColor.GetColorFromHex(0x00deff);
	public static Color TEXT_TIME_BLUE_LIGHT = new Color(0.7f,0.95f, 1);
	
	public static Color TEXT_COIN_YELLOW = RXColor.GetColorFromHex(0xffd800);
	public static Color TEXT_COIN_YELLOW_LIGHT = new Color(1, 1, 0.6f);
	
	public static Color TEXT_FREED_GREEN = RXColor.GetColorFromHex(0xa3fea0);
	
	public static Color LIGHT_YELLOW = new Color(1, 1, 0.7f);
	
	public static Color SLEEP_TINT = new Color(0.65f, 0.6f, 0.75f);
	public static Color DISCO_TINT = new Color(0.4f, 0.4f, 0.52f);

	public static Color SPACE_REQUESTS = new Color(1.0F, 0.8F, 0.25F);
}
