// Stand-in for UnityEngine.Purchasing.ProductType (Unity IAP billing).
namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable
	}
}
