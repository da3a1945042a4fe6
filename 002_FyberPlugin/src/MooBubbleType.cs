/// <summary>
/// Who a speech bubble in the zoo belongs to: an animal, a visitor, or a visitor's tip.
/// </summary>
public enum MooBubbleType
{
	Animal,
	Visitor,
	Tip
}
