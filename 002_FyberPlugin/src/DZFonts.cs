/*
 * The font names the labels use, and the characters that the fonts draw as currency icons.
 * Prices are written as text, e.g. "12" + MULTIPLY_X_CHAR + BUX_CHAR, or amount + COIN_WITH_SPACE.
 */
public static class DZFonts
{
	public const string TINY = "Tiny";
	public const string GARDEN_TINY = "GardenTiny";
	public const string SMALL = "Small";
	public const string SMALL_BOLD = "SmallBold";
	public const string SMALL_NARROW = "SmallNarrow";
	public const string MEDIUM = "Medium";
	public const string MEDIUM_BOLD = "MediumBold";
	
	// Characters the fonts map to icons
	public const string BUX_CHAR = "^";
	public const string COIN_CHAR = "$";
	public const string SPACECOIN_CHAR = "~";
	public const string MULTIPLY_X_CHAR = "x";
	public const string SPACE_CHAR = " ";
	
	public const string BUX_WITH_SPACE = SPACE_CHAR + BUX_CHAR;
	public const string COIN_WITH_SPACE = SPACE_CHAR + COIN_CHAR;
	public const string SPACECOIN_WITH_SPACE = SPACE_CHAR + SPACECOIN_CHAR;
}
