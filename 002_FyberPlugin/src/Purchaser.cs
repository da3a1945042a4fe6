/*
 * Bridges the game to Unity IAP. Start builds a purchasing configuration, passes it to
 * StoreManager.Init, then hands it to UnityPurchasing.Initialize with this object as the listener.
 * The listener callbacks keep the controller and extension provider in static fields and report
 * readiness, completed purchases and failed purchases back to StoreManager. Because the fields are
 * static, any later instance sees an existing controller and skips initialization. Buy and restore
 * calls only log and return until both fields are set.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Core Purchaser class which handles the actual bridge to the app stores.
/// You shouldn't need to touch this script much.
/// </summary>
public class Purchaser:MonoBehaviour,IStoreListener {
	
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;
	
	void Start() {
		if (m_StoreController == null) {
			InitializePurchasing();
		}
	}
	
	public void InitializePurchasing() {
		if (IsInitialized()) {
			return;
		}
		
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// StoreManager.Init gets the builder before it goes to UnityPurchasing.Initialize.
		StoreManager.Init(this, builder);
        UnityPurchasing.Initialize(this, builder);
	}
	
	bool IsInitialized() {
		// Both fields are assigned only in OnInitialized, so this stays false until the store has
		// initialized successfully.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}
	
	public Product GetProductForId(string productId) {
		// Stays null when purchasing is not initialized or no product matches the id.
		Product product = null;
		if (IsInitialized()) {
			product = m_StoreController.products.WithID(productId);
		}
		return product;
	}
	
	public void BuyProduct(Product product) {
		if (IsInitialized()) {
			if (product != null && product.availableToPurchase) {
				DZDebug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				
				m_StoreController.InitiatePurchase(product);
			} else {
				DZDebug.Log("BuyProduct: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		} else {
			DZDebug.Log("BuyProduct FAIL. Not initialized.");
		}
	}

	public void BuyProductID(string productId) {
		if (IsInitialized()) {
			Product product = m_StoreController.products.WithID(productId);
			
			BuyProduct(product);
		} else {
			DZDebug.Log("BuyProductID FAIL. Not initialized.");
		}
	}
	
	public void RestorePurchases() {
		
		if (!IsInitialized()) {
            DZDebug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restores are attempted only on iPhone and macOS players, through the Apple extension; on
        // other platforms the method only logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {
            DZDebug.Log("RestorePurchases started ...");

			IAppleExtensions apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			apple.RestoreTransactions((result) => {
				DZDebug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		} else {
            DZDebug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
	}
	
    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        DZDebug.Log("OnInitialized: PASS");
		
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

		StoreManager.onBillerReady(true);
    }

    public void OnInitializeFailed(InitializationFailureReason error) {
        DZDebug.Log("OnInitializeFailed InitializationFailureReason:" + error);
		
		StoreManager.onBillerReady(false);
    }

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		StoreManager.onPurchaseComplete(args.purchasedProduct);
		
        // Returning Complete tells Unity IAP the purchase is finished once StoreManager has been
        // notified, so it is not kept pending.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		DZDebug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
		StoreManager.onPurchaseFailed(product);
    }
}
