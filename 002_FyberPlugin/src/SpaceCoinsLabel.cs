/*
 * Shows the space-coin balance with its icon to the left, right-aligned on its origin, counting
 * toward the real value on every update like CoinsLabel. DoInstantUpdate jumps to the balance.
 */
using UnityEngine;

public class SpaceCoinsLabel : FContainer
{
	private FSprite _spaceCoin;
	private DualLabel _spaceCoinsLabel;
	
	//Wallet animation stuff
	float displaySpaceCoins;
	
	public SpaceCoinsLabel ()
	{
		AddChild(_spaceCoinsLabel = new DualLabel(DZFonts.SMALL_BOLD, string.Empty, DZColors.SPACECOIN, DZColors.SPACECOIN_SHADOW));
		_spaceCoinsLabel.SetAnchor(1, 0.5f);
		_spaceCoinsLabel.y = -8;
		AddChild(_spaceCoin = new FSprite("UI/NavBar/SpaceCoin"));
		_spaceCoin.y = -11;
		
		displaySpaceCoins = Core.playerData.spaceCoins;
		
		ListenForUpdate(HandleUpdate);
		
		HandleUpdate();
	}
	
	public void DoInstantUpdate ()
	{
		displaySpaceCoins = Core.playerData.spaceCoins;
		HandleUpdate();
	}
	
	/// <summary>
	/// Closes 10% of the gap to the balance per call; the icon is moved only when the text changes.
	/// </summary>
	public void HandleUpdate ()
	{
		displaySpaceCoins += (Core.playerData.spaceCoins - displaySpaceCoins) * 0.1f;
		
		string wallet = DZUtils.Commafy(Mathf.RoundToInt(displaySpaceCoins).ToString());
		
		if(_spaceCoinsLabel.text != wallet)
		{
			_spaceCoinsLabel.text = wallet;
			
			// The text ends at the origin and the icon sits one point left of it.
			_spaceCoinsLabel.x = 0;
			_spaceCoin.x = -_spaceCoinsLabel.textWidth - 1 - _spaceCoin.width / 2f;
		}
	}
}
