// Stand-in for UnityEngine.Purchasing.PurchaseEventArgs (Unity IAP billing): a paid purchase; never
// made here, as no purchase succeeds.
namespace UnityEngine.Purchasing
{
	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}
}
