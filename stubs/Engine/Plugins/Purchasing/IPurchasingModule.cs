// Stand-in for UnityEngine.Purchasing.IPurchasingModule (Unity IAP billing): a store module.
namespace UnityEngine.Purchasing
{
	public interface IPurchasingModule
	{
	}
}
