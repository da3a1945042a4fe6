// Stand-in for UnityEngine.Purchasing.PurchaseProcessingResult (Unity IAP billing).
namespace UnityEngine.Purchasing
{
	public enum PurchaseProcessingResult
	{
		Complete
	}
}
