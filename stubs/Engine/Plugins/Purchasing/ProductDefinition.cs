// Stand-in for UnityEngine.Purchasing.ProductDefinition (Unity IAP billing): a registered product's ids.
namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		internal ProductType type;

		internal ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			storeSpecificId = id;
			this.type = type;
		}
	}
}
