// Part of the Unity IAP billing stand-in: the store behind the controller and its extensions. No
// purchase is ever paid: each fails as cancelled by the user, and a restore restores nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	internal class LocalStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		private readonly IStoreListener _listener;

		public ProductCollection products { get; private set; }

		internal LocalStore(IStoreListener listener, List<ProductDefinition> definitions)
		{
			_listener = listener;
			products = new ProductCollection(definitions);
		}

		public void InitiatePurchase(Product product)
		{
			_listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			if (this is T) return (T)(object)this;
			return default(T);
		}

		public void RestoreTransactions(Action<bool> callback)
		{
			if (callback != null) callback(true);
		}
	}
}
