/*
 * Opens the happy-event popup for one incident. A card matches another only when both hold the
 * same incident object, and it stays valid only while that incident is the incident manager's
 * current one.
 */
using UnityEngine;

public class HappyEventCard : TakeoutCard
{
	public HappyEventIncident incident;
	
	public HappyEventCard (HappyEventIncident incident)
	{
		cardType = CardType.Incident;
		Setup("UI/Cards/Card_Happy");
		this.incident = incident;
	}
	
	public override bool CheckEqual(Card card)
	{
		if(this==card) return true;
		
		HappyEventCard happyEventCard = card as HappyEventCard;
		if(happyEventCard != null && happyEventCard.incident==this.incident)
		{			
			return true;
		}
		return false;
	}
	
	public override bool DoAction ()
	{
		FXPlayer.HappyEvent_OpenCard();
		
		HappyEventPopup popup = new HappyEventPopup(incident);
		Core.popupManager.ShowPopup(popup);
		return true;
	}
	
	public override bool IsValid ()
	{
		return Core.incidentManager.currentIncident == incident;
	}
}
