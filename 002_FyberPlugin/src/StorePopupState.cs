/// <summary>
/// Which page the store popup shows. Last reopens whichever page was shown most recently.
/// </summary>
public enum StorePopupState
{
	Bux,
	Coins,
	Last
}
