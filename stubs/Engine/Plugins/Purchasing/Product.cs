// Stand-in for UnityEngine.Purchasing.Product (Unity IAP billing): a product the code registered,
// offered for sale.
namespace UnityEngine.Purchasing
{
	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public bool availableToPurchase { get { return true; } }

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
		}
	}
}
