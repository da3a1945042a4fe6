// Stand-in for PurchasableItem (Unibill billing plugin): a store item's id and shown price.
public class PurchasableItem
{
	public string Id { get; private set; }
	public string localizedPriceString { get; private set; }

	internal PurchasableItem(string id, string localizedPriceString)
	{
		Id = id;
		this.localizedPriceString = localizedPriceString;
	}
}
