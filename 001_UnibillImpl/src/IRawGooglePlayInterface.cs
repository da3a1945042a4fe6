/*
 * Declares raw store calls: initialise with a callback and key, poll consumables, purchase,
 * restore transactions.
 */
using UnityEngine;

namespace Unibill.Impl
{
public interface IRawGooglePlayInterface {
	
	void							initialise( GooglePlayBillingService callback , string publicKey );
	void							pollForConsumables( );
	void							purchase( string product );
	void							restoreTransactions( );

}

}
