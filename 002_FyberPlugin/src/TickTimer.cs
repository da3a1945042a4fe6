using System;

public class TickTimer
{
	public long ticksLeft;
	public long useTicksLeft;
	public Action<long> ProcessTicks;
	public Action HandleEnd;
	public string name;

	public TickTimer(string name)
	{
		this.name = name;
		this.ticksLeft = 0;
	}

	public TickTimer()
	{
		this.name = string.Empty;
		this.ticksLeft = 0;
	}
}
