/*
 * Presents a newspaper review for a region, carrying the score before and after the change.
 */
using UnityEngine;

public class NewspaperCard : Card
{
	public RegionData region;
	public ReviewScore oldScore;
	public ReviewScore newScore;
	
	public NewspaperCard (RegionData region, ReviewScore oldScore, ReviewScore newScore)
	{
		cardType = CardType.Newspaper;
		Setup("UI/Cards/Card_Newspaper");
		this.region = region;
		this.oldScore = oldScore;
		this.newScore = newScore;
	}
	
	public override bool CheckEqual(Card card)
	{
		if(this==card) return true;
		
		NewspaperCard newspaperCard = card as NewspaperCard;
		// oldScore is not compared, so a card for the same region and new score matches whatever
		// the previous score was.
		if(newspaperCard != null && newspaperCard.region==this.region && newspaperCard.newScore==this.newScore)
		{			
			return true;
		}
		return false;
	}
	
	public override bool DoAction ()
	{
		string title;
		
		// An old score of F reads as a first review; any other old score reads as an improvement.
		if(oldScore==ReviewScore.F) title=region.newspaperTitle+"\nreviewed your zoo!";
		else title = "Improved review from\n"+region.newspaperTitle+"!";
		
		PaperReviewPopup popup = new PaperReviewPopup(region, newScore, false);
		popup.titleLabel.text = title;
		// Plain assignment replaces any tap handlers already on the button, so OK only closes the
		// current popup.
		popup.okButton.SignalTap = delegate(SimpleButton but) { Core.popupManager.CloseCurrentPopup(); };
		
		Core.popupManager.ShowPopup(popup);
		return true;
	}
	
	public override bool IsValid ()
	{	
		// The card expires as soon as the paperboy reports a different score for the region.
		return (Core.paperboy.GetReviewScoreForRegion(region)==newScore);
	}
}
