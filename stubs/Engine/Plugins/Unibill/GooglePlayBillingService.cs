// Stand-in for Unibill.Impl.GooglePlayBillingService (Unibill billing plugin): named only as the
// callback type of the game's IRawGooglePlayInterface.
namespace Unibill.Impl
{
	public class GooglePlayBillingService
	{
	}
}
