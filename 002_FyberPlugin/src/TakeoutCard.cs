/*
 * A card that an incident takes out of the card stack for itself: HappyEventIncident and
 * LostHatIncident keep their cards (HappyEventCard, LostHatCard) under this type. It adds nothing
 * to Card; the subclasses set their type and art in their own constructors, as other cards do.
 */
public class TakeoutCard : Card
{
	public TakeoutCard () : base ()
	{
	}
}
