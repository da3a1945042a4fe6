// Stand-in for UnityEngine.Purchasing.IAppleExtensions (Unity IAP billing): restoring purchases.
using System;

namespace UnityEngine.Purchasing
{
	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}
}
