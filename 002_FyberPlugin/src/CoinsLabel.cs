/*
 * Shows the coin balance beside its icon, easing toward the real value on every update.
 * DoInstantUpdate skips the counting by snapping the shown value to the balance first.
 */
using UnityEngine;

public class CoinsLabel : FContainer
{
	private FSprite _coin;
	private DualLabel _coinsLabel;
	
	public CoinsLabel ()
	{
		// Coins
		AddChild (_coinsLabel = new DualLabel (DZFonts.MEDIUM_BOLD, string.Empty, DZColors.COIN, DZColors.COIN_SHADOW));
		_coinsLabel.SetAnchor(0, 0.5f);
		_coinsLabel.y = -8;
		AddChild (_coin = new FSprite ("UI/NavBar/Coin"));
		_coin.y = -11;
		
		displayCoins = Core.playerData.coins;
		
		ListenForUpdate (HandleUpdate);
		
		HandleUpdate ();
	}
	
	public void DoInstantUpdate ()
	{
		displayCoins = Core.playerData.coins;
		HandleUpdate ();
	}

	//Wallet animation stuff
	float displayCoins;
	
	/// <summary>
	/// The eased value moves 10% of the gap per call and is rounded before commas are added, so it
	/// settles once rounding reaches the target.
	/// </summary>
	public void HandleUpdate ()
	{	
		//Update the wallet
		displayCoins += (Core.playerData.coins - displayCoins) * 0.1f;
		
		string wallet = Mathf.RoundToInt (displayCoins).ToString ();
		wallet = DZUtils.Commafy(wallet);
		
		
		
		//Set the text
		if (_coinsLabel.text != wallet) {
			
			//Update text
			_coinsLabel.text = wallet;
			
			//Update icons
			float loc = 1f;
			// A loc of 1 leaves a one-unit gap. For example, an icon 20 wide and text 30 wide give
			// a total of 51, which puts the icon centre at -15.5 and the text's left edge at -4.5.
			float totalWidth = _coin.width + loc + _coinsLabel.mainLabel.textRect.width;

			float startX = -totalWidth / 2f;
			_coin.x = startX + _coin.width / 2f;
			_coinsLabel.x = startX + _coin.width + loc;
		}
	}
}
