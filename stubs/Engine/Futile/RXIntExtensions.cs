// Stand-in for RXIntExtensions (Futile framework): int extension methods.
public static class RXIntExtensions
{
	// "s" unless the number is 1, for plurals
	public static string PluralS(this int number)
	{
		return number == 1 ? string.Empty : "s";
	}
}
