// Stand-in for UnityEngine.Purchasing.UnityPurchasing (Unity IAP billing): initialization succeeds at
// once with the products the builder was given; billing answers unpaid (see LocalStore).
namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			LocalStore store = new LocalStore(listener, builder.products);
			listener.OnInitialized(store, store);
		}
	}
}
