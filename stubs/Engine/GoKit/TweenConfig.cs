// Stand-in for GoKit's TweenConfig (GoKit tweens): the properties, delay, ease and completion
// handlers of a tween, chained by the caller.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TweenConfig
{
	internal readonly List<TweenProperty> properties = new List<TweenProperty>();
	internal readonly List<Action<AbstractTween>> onCompleteHandlers = new List<Action<AbstractTween>>();
	internal float delay;
	internal EaseType easeType = EaseType.Linear;

	public TweenConfig floatProp(string propName, float endValue, bool isRelative = false)
	{
		properties.Add(new TweenProperty(propName, endValue, isRelative));
		return this;
	}

	public TweenConfig colorProp(string propName, Color endValue, bool isRelative = false)
	{
		properties.Add(new TweenProperty(propName, endValue, isRelative));
		return this;
	}

	public TweenConfig setDelay(float seconds)
	{
		delay = seconds;
		return this;
	}

	public TweenConfig setEaseType(EaseType easeType)
	{
		this.easeType = easeType;
		return this;
	}

	// Handlers are kept in order and all fire when the tween completes
	public TweenConfig onComplete(Action<AbstractTween> onComplete)
	{
		if (onComplete != null) onCompleteHandlers.Add(onComplete);
		return this;
	}
}
