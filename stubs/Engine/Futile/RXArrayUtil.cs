// Stand-in for RXArrayUtil (Futile framework): array helpers.
public static class RXArrayUtil
{
	public static T[] CreateArrayFilledWithItem<T>(T item, int count)
	{
		T[] items = new T[count];
		for (int i = 0; i < count; i++)
		{
			items[i] = item;
		}
		return items;
	}
}
