/*
 * A centred line "prefix + balance + space-coin icon", e.g. "You have 12 ~", kept up to date with
 * the player's space coins.
 */
using UnityEngine;

public class SpaceCoinsPrefixLabel : FContainer
{
	public string prefix;
	
	private DualLabel _label;
	
	public SpaceCoinsPrefixLabel (string prefix)
	{
		this.prefix = prefix;
		
		AddChild(_label = new DualLabel(DZFonts.MEDIUM_BOLD, string.Empty, DZColors.SPACECOIN, DZColors.SPACECOIN_SHADOW));
		
		ListenForUpdate(HandleUpdate);
		HandleUpdate();
	}
	
	private void HandleUpdate ()
	{
		string text = prefix + DZUtils.Commafy(Core.playerData.spaceCoins.ToString()) + DZFonts.SPACECOIN_WITH_SPACE;
		if(_label.text != text) _label.text = text;
	}
}
