/*
 * An int held by reference, so several objects can share one counter (the FlyCoins of one burst
 * count their arrivals in the same BoxedInt).
 */
public class BoxedInt
{
	public int value;
	
	public BoxedInt ()
	{
	}
	
	public BoxedInt (int value)
	{
		this.value = value;
	}
}
