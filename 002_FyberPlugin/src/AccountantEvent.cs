public class AccountantEvent
{

}

public class DiscoEndedEvent : AccountantEvent
{
	public override string ToString()
	{
		return "[DiscoEnded]";
	}
}

public class PenBuildCompleteEvent : AccountantEvent
{
	public PenData penData;

	public PenBuildCompleteEvent(PenData penData)
	{
		this.penData = penData;
	}

	public override string ToString()
	{
		return "[PenBuildComplete " + penData.animalData.slug + "]";
	}
}

public class PenCoinsEarnedEvent : AccountantEvent
{
	public int numCoins;
	public PenData penData;

	public PenCoinsEarnedEvent(PenData penData, int numCoins)
	{
		this.penData = penData;
		this.numCoins = numCoins;
	}

	public override string ToString()
	{
		return "[PenCoinsEarned " + penData.animalData.slug + ": " + numCoins + " coins]";
	}
}

public class PenFellAsleepEvent : AccountantEvent
{
	public PenData penData;

	public PenFellAsleepEvent(PenData penData)
	{
		this.penData = penData;
	}

	public override string ToString()
	{
		return "[PenFellAsleep " + penData.animalData.slug + "]";
	}
}
