// Stand-in for RXListExtensions (Futile framework): List extension methods.
using System.Collections.Generic;

public static class RXListExtensions
{
	public static T GetLastItem<T>(this List<T> list)
	{
		if (list.Count == 0) return default(T);
		return list[list.Count - 1];
	}

	// Removes and returns the last item
	public static T Pop<T>(this List<T> list)
	{
		if (list.Count == 0) return default(T);
		T item = list[list.Count - 1];
		list.RemoveAt(list.Count - 1);
		return item;
	}

	// Removes and returns the first item
	public static T Shift<T>(this List<T> list)
	{
		if (list.Count == 0) return default(T);
		T item = list[0];
		list.RemoveAt(0);
		return item;
	}
}
