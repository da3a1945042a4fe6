/*
 * Celebrates a zoo rank change. Opening it records the new tier's index under the "TierUpgrade"
 * tutorial account, then picks popup lines by whether the tier has a region and whether that
 * region is unlocked.
 */
using System;

public class TierCard : Card
{	
	public Tier oldTier;
	public Tier newTier;
	
	public TierCard (Tier oldTier, Tier newTier)
	{
		cardType = CardType.Star;
		Setup("UI/Cards/Card_Star");
		this.oldTier = oldTier;
		this.newTier = newTier;
	}
	
	public override bool CheckEqual(Card card)
	{
		if(this==card) return true;
		
		TierCard tierCard = card as TierCard;
		// Only newTier is compared, so two rank-ups to the same tier count as one card whatever
		// oldTier is.
		if(tierCard != null && tierCard.newTier==this.newTier)
		{
			return true;
		}
		return false;
	}
	
	public override bool DoAction ()
	{
		Core.playerData.tutorialAccounts.Set("TierUpgrade",newTier.index); 
		FXPlayer.GotTierUpgrade();
		
		string[] lines;
		// A tier whose region is still locked adds a hint to buy that region's aircraft; a tier
		// without a region points the player to freeing animals.
		if(newTier.region != null)
		{
			if(!newTier.region.HasBeenUnlocked())
			{
				lines = new string[]{"Whoa, your zoo is now\n" + newTier.article + " " + newTier.name.ToUpper() + " ZOO!", "That means you can buy\nthe "+newTier.region.aircraft.title + " at\nthe AIRCRAFT HANGAR!"};
			}
			else
			{
				lines = new string[]{"Whoa, your zoo is now\n" + newTier.article + " " + newTier.name.ToUpper() + " ZOO!"};
			}
		}
		else
		{
			lines = new string[]{"Whoa, your zoo is now\n" + newTier.article + " " + newTier.name.ToUpper() + " ZOO!","Go free some animals\nto build up your gardens!"};
		}
		
		TutorialPopup popup = new TutorialPopup(100,lines);
		Core.popupManager.ShowPopup(popup);
		
		popup.okButton.SignalTap += delegate(SimpleButton b) {};
		
		return true;
	}
	
	public override bool IsValid ()
	{	
		// Once the tier manager moves past newTier, for example after a second rank-up, this card
		// is no longer valid.
		return Core.tierManager.currentTier == newTier;
	}
}
