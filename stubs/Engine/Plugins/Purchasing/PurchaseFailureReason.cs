// Stand-in for UnityEngine.Purchasing.PurchaseFailureReason (Unity IAP billing): every purchase
// here fails as cancelled by the user.
namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason
	{
		UserCancelled
	}
}
