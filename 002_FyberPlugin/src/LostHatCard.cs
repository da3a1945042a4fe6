/// <summary>
/// Card for a lost-hat incident that hands the tap to the incident's own popup and stays on screen
/// afterwards; it stops being valid once the incident manager's current incident is a different
/// one.
/// </summary>
public class LostHatCard : TakeoutCard
{	
	public LostHatIncident incident;
	
	public LostHatCard (LostHatIncident incident)
	{
		cardType = CardType.Incident;
		Setup("UI/Cards/Card_LostHat");
		this.incident = incident;
	}
	
	public override bool CheckEqual(Card card)
	{
		if(this==card) return true;
		
		LostHatCard lostHatCard = card as LostHatCard;
		if(lostHatCard != null && lostHatCard.incident==this.incident)
		{			
			return true;
		}
		return false;
	}
	
	public override bool DoAction ()
	{
		incident.ShowCardPopup();
		//Returning false does not close the card
		return false;
	}
	
	public override bool IsValid()
	{
		if(Core.incidentManager.currentIncident != incident) return false;
		
		return true;
	}
}
