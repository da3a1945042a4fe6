// Stand-in for Unibiller (Unibill billing plugin): any id the code asks for is an item priced
// "$0.99", the same item each time. Cleared on engine reset.
using System.Collections.Generic;
using UnityEngine;

public static class Unibiller
{
	private const string PRICE = "$0.99";

	private static readonly Dictionary<string, PurchasableItem> _items = new Dictionary<string, PurchasableItem>();

	static Unibiller()
	{
		EngineLoop.OnReset += Forget;
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		PurchasableItem item;
		if (!_items.TryGetValue(id, out item))
		{
			item = new PurchasableItem(id, PRICE);
			_items[id] = item;
		}
		return item;
	}

	private static void Forget()
	{
		_items.Clear();
	}
}
