// Stand-in for UnityEngine.Purchasing.ProductCollection (Unity IAP billing): the registered products.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ProductCollection
	{
		private readonly List<Product> _products = new List<Product>();

		internal ProductCollection(List<ProductDefinition> definitions)
		{
			for (int i = 0; i < definitions.Count; i++)
			{
				_products.Add(new Product(definitions[i]));
			}
		}

		// Null when no product has that id
		public Product WithID(string id)
		{
			for (int i = 0; i < _products.Count; i++)
			{
				if (_products[i].definition.id == id) return _products[i];
			}
			return null;
		}
	}
}
