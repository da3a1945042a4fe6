/*
 * Announces a newly unlocked garden region with a tutorial popup; two cards compare equal when
 * they name the same region.
 */
using UnityEngine;

public class GardenTrophyCard : Card
{
	public RegionData region;
	
	public GardenTrophyCard (RegionData region)
	{
		this.region = region;
		cardType = CardType.Star;
		Setup("UI/Cards/Card_Trophy");
	}
	
	public override bool CheckEqual(Card card)
	{
		if(this==card) return true;
		
		GardenTrophyCard gardenTrophyCard = card as GardenTrophyCard;
		if(gardenTrophyCard != null && gardenTrophyCard.region==this.region)
		{
			return true;
		}
		
		return false;
	}
	
	public override bool DoAction ()
	{
		FXPlayer.GotTrophyGarden();
		
		string[] lines;
		// The first garden card ever opened shows a two-line intro and sets "GardenCardIntro" to
		// 1, so every later card shows only the short unlock line with the region title.
		if(Core.playerData.tutorialAccounts.Get("GardenCardIntro")==0)
		{
			Core.playerData.tutorialAccounts.Set("GardenCardIntro",1);
			lines = new string[]{"You maxed out an animal,\nso now you have a\nFREEDOM GARDEN!","You can find the gardens\nbetween the helipad\nand the office."};
		}
		else
		{
			lines = new string[]{"You just unlocked the\n"+region.title+" garden!\n\nAwesome!"};
		}
		
		TutorialPopup popup = new TutorialPopup(100,lines);
		Core.popupManager.ShowPopup(popup);
		
		popup.okButton.SignalTap += delegate(SimpleButton obj) {};
		
		return true;
	}
	
	public override bool IsValid ()
	{	
		// Always valid, so the card stays until the player opens it.
		return true;
	}
}
