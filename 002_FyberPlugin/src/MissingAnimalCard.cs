/*
 * One of possibly several cards for a missing-animal incident, told apart by index. Each stays
 * open after a tap and opens the incident's popup.
 */
using System;

public class MissingAnimalCard : Card
{	
	public MissingAnimalIncident incident;
	public int index;
	
	public MissingAnimalCard (MissingAnimalIncident incident, int index)
	{
		cardType = CardType.Incident;
		Setup("UI/Cards/Card_MissingAnimal");
		this.incident = incident;
		this.index = index;
	}
	
	public override bool CheckEqual(Card card)
	{
		if(this==card) return true;
		
		MissingAnimalCard missingAnimalCard = card as MissingAnimalCard;
		if(missingAnimalCard != null && missingAnimalCard.incident==this.incident && missingAnimalCard.index==this.index)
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
		
		// The index must fall inside incident.endPens: with three end pens, indexes 0 to 2 stay
		// valid and index 3 does not.
		if(incident.endPens.Count <= index) return false;
		
		return true;
	}
}
