// Stand-in for UnityEngine.Purchasing.StandardPurchasingModule (Unity IAP billing): the default
// store module; it stands for no real store.
namespace UnityEngine.Purchasing
{
	public class StandardPurchasingModule : IPurchasingModule
	{
		private StandardPurchasingModule()
		{
		}

		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}
}
