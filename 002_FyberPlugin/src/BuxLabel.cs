/*
 * Shows the bux balance beside its icon, counting toward the real value instead of jumping.
 * HandleUpdate runs once here and then on every update, and re-centres the icon and text only when
 * the shown text changes.
 */
using UnityEngine;

public class BuxLabel : FContainer
{
	private FSprite _bux;
	private DualLabel _buxLabel;
	
	public BuxLabel ()
	{
		// Bux
		AddChild (_buxLabel = new DualLabel (DZFonts.SMALL_BOLD, string.Empty, DZColors.BUX, DZColors.BUX_SHADOW));
		_buxLabel.SetAnchor(0, 0.5f);
		_buxLabel.y = -8;
		AddChild (_bux = new FSprite ("UI/NavBar/Bux_Tiny"));
		_bux.y = -11;
		
		displayBux = Core.playerData.bux;
		
		ListenForUpdate (HandleUpdate);
		
		HandleUpdate ();
	}
	
	public void DoInstantUpdate ()
	{
		displayBux = Core.playerData.bux;
		HandleUpdate ();
	}

	//Wallet animation stuff
	float displayBux;
	
	/// <summary>
	/// Each call closes 10% of the remaining gap, so counting from 0 toward 100 shows 10, 19, 27.
	/// </summary>
	public void HandleUpdate ()
	{	
		//Update the wallet
		displayBux += (Core.playerData.bux - displayBux) * 0.1f;
		
		string wallet = Mathf.RoundToInt (displayBux).ToString ();
		wallet = DZUtils.Commafy(wallet);
		
		
		
		//Set the text
		if (_buxLabel.text != wallet) {
			
			//Update text
			_buxLabel.text = wallet;
			
			//Update icons
			float loc = -1f;
			// A loc of -1 overlaps the icon and the text by one unit. The pair is centred on the
			// origin.
			float totalWidth = _bux.width + loc + _buxLabel.mainLabel.textRect.width;

			float startX = -totalWidth / 2f;
			_bux.x = startX + _bux.width / 2f;
			_buxLabel.x = startX + _bux.width + loc;
		}
	}
}
