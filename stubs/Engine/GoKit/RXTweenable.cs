// Stand-in for RXTweenable (Futile framework's RX utilities): a float "amount" to tween by name,
// raising SignalChange on every change; also a delayed action made from a tween.
using System;

public class RXTweenable
{
	public event Action SignalChange;

	private float _amount;

	public RXTweenable(float amount)
	{
		_amount = amount;
	}

	public float amount
	{
		get { return _amount; }
		set
		{
			_amount = value;
			if (SignalChange != null) SignalChange();
		}
	}

	// Tweens amount to the given value
	public void To(float amount, float duration, TweenConfig config)
	{
		Go.to(this, duration, config.floatProp("amount", amount));
	}

	// Calls action once delay seconds of frames have passed
	public static RXTweenable DelayAction(float delay, Action action)
	{
		RXTweenable tweenable = new RXTweenable(0f);
		tweenable.To(1f, delay, new TweenConfig().onComplete((AbstractTween tween) => action()));
		return tweenable;
	}
}
