// Stand-in for RXStringExtensions (Futile framework): string extension methods.
public static class RXStringExtensions
{
	public static string ToUpperFirstLetter(this string text)
	{
		if (string.IsNullOrEmpty(text)) return text;
		return char.ToUpperInvariant(text[0]) + text.Substring(1);
	}
}
