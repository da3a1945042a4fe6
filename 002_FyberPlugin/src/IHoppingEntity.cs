/*
 * An entity that moves by a Hopper (animals and visitors). MooBubble reads the hopper's jump
 * height through it so the bubble bobs with the jumps.
 */
public interface IHoppingEntity
{
	Hopper GetHopper();
}
