// Stand-in for UnityEngine.Purchasing.IStoreListener (Unity IAP billing): the game's billing callbacks.
namespace UnityEngine.Purchasing
{
	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);

		void OnInitializeFailed(InitializationFailureReason error);

		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);

		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}
}
