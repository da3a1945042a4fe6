/// <summary>
/// Card for a sell-animal incident that plays an effect and opens the sale popup. It matches only
/// cards for the same incident object and is valid only while that incident is current.
/// </summary>
public class SellAnimalCard : Card
{
	public SellAnimalIncident incident;
	
	public SellAnimalCard (SellAnimalIncident incident)
	{
		cardType = CardType.Incident;
		Setup("UI/Cards/Card_SellAnimal");
		this.incident = incident;
	}
	
	public override bool CheckEqual(Card card)
	{
		if(this==card) return true;
		
		SellAnimalCard sellAnimalCard = card as SellAnimalCard;
		if(sellAnimalCard != null && sellAnimalCard.incident==this.incident)
		{			
			return true;
		}
		return false;
	}
	
	public override bool DoAction ()
	{
		FXPlayer.SellAnimal_OpenCard();
		SellAnimalPopup popup = new SellAnimalPopup(incident);
		Core.popupManager.ShowPopup(popup);
		return true;
	}
	
	public override bool IsValid ()
	{
		return Core.incidentManager.currentIncident == incident;
	}
}
