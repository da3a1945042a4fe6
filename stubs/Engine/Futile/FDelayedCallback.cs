// Stand-in for FDelayedCallback (Futile framework): a call that Futile makes after a delay.
using System;

public class FDelayedCallback
{
	public Action func;
	public float delayTime;
	public float timeRemaining;

	public FDelayedCallback(Action func, float delayTime)
	{
		this.func = func;
		this.delayTime = delayTime;
		this.timeRemaining = delayTime;
	}
}
