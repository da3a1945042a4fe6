// Stand-in for UnityEngine.Purchasing.InitializationFailureReason (Unity IAP billing): only a
// parameter type here, as initialization never fails.
namespace UnityEngine.Purchasing
{
	public enum InitializationFailureReason
	{
	}
}
