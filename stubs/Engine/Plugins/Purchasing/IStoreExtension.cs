// Stand-in for UnityEngine.Purchasing.IStoreExtension (Unity IAP billing): base of store extensions.
namespace UnityEngine.Purchasing
{
	public interface IStoreExtension
	{
	}
}
