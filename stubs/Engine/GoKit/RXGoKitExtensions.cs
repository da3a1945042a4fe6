// Stand-in for RXGoKitExtensions (Futile framework's GoKit helpers): TweenConfig shortcuts for
// node properties, eases and completion actions.
using System;

public static class RXGoKitExtensions
{
	public static TweenConfig alpha(this TweenConfig config, float alpha)
	{
		return config.floatProp("alpha", alpha);
	}

	public static TweenConfig x(this TweenConfig config, float x)
	{
		return config.floatProp("x", x);
	}

	public static TweenConfig y(this TweenConfig config, float y)
	{
		return config.floatProp("y", y);
	}

	public static TweenConfig scaleXY(this TweenConfig config, float scale)
	{
		return config.floatProp("scaleX", scale).floatProp("scaleY", scale);
	}

	public static TweenConfig backOut(this TweenConfig config)
	{
		return config.setEaseType(EaseType.BackOut);
	}

	public static TweenConfig expoIn(this TweenConfig config)
	{
		return config.setEaseType(EaseType.ExpoIn);
	}

	public static TweenConfig expoOut(this TweenConfig config)
	{
		return config.setEaseType(EaseType.ExpoOut);
	}

	public static TweenConfig onComplete(this TweenConfig config, Action onComplete)
	{
		return config.onComplete((AbstractTween tween) => onComplete());
	}

	// Takes the target node out of its container when the tween completes
	public static TweenConfig removeWhenComplete(this TweenConfig config)
	{
		return config.onComplete((AbstractTween tween) =>
		{
			FNode node = ((Tween)tween).target as FNode;
			if (node != null) node.RemoveFromContainer();
		});
	}

	// Hides the target node when the tween completes
	public static TweenConfig hideWhenComplete(this TweenConfig config)
	{
		return config.onComplete((AbstractTween tween) =>
		{
			FNode node = ((Tween)tween).target as FNode;
			if (node != null) node.isVisible = false;
		});
	}
}
