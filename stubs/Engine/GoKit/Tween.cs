// Stand-in for GoKit's Tween (GoKit tweens): drives its target's named properties from their values
// when the delay ends to their end values over the duration, with the ease, then fires its handlers.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class Tween : AbstractTween
{
	// Frame-time sums may fall a hair short of the duration
	private const float END_EPSILON = 0.00001f;

	private readonly float _duration;
	private readonly Func<float, float, float, float, float> _ease;
	private readonly TweenProperty[] _properties;
	private readonly Action<AbstractTween>[] _onCompleteHandlers;

	private float _delayLeft;
	private float _elapsed;
	private bool _hasStarted;
	private MemberInfo[] _members;
	private object[] _starts;
	private object[] _ends;

	// Set once the tween is complete or killed
	internal bool isDone;

	public object target { get; private set; }

	internal Tween(object target, float duration, TweenConfig config)
	{
		this.target = target;
		_duration = Math.Max(0f, duration);
		_delayLeft = config.delay;
		_ease = GoTweenUtils.easeFunctionForType(config.easeType);
		// Copied, so a config changed or reused later does not change this tween
		_properties = config.properties.ToArray();
		_onCompleteHandlers = config.onCompleteHandlers.ToArray();
	}

	// Advances by dt seconds; true when the tween has reached its end
	internal bool Step(float dt)
	{
		if (_delayLeft > 0f)
		{
			_delayLeft -= dt;
			if (_delayLeft > 0f) return false;
			dt = -_delayLeft;
			_delayLeft = 0f;
		}
		if (!_hasStarted)
		{
			_hasStarted = true;
			ReadStarts();
		}
		_elapsed += dt;
		bool isEnd = _elapsed >= _duration - END_EPSILON;
		Apply(isEnd ? _duration : _elapsed);
		return isEnd;
	}

	internal void FireComplete()
	{
		for (int i = 0; i < _onCompleteHandlers.Length; i++)
		{
			_onCompleteHandlers[i](this);
		}
	}

	private void ReadStarts()
	{
		int count = _properties.Length;
		_members = new MemberInfo[count];
		_starts = new object[count];
		_ends = new object[count];
		for (int i = 0; i < count; i++)
		{
			// A name the target lacks is skipped, as nothing can show it
			MemberInfo member = _properties[i].FindMember(target);
			if (member == null) continue;
			_members[i] = member;
			_starts[i] = TweenProperty.GetValue(member, target);
			_ends[i] = _properties[i].EndFrom(_starts[i]);
		}
	}

	private void Apply(float time)
	{
		for (int i = 0; i < _members.Length; i++)
		{
			if (_members[i] == null) continue;
			object value;
			if (_starts[i] is Color)
			{
				Color start = (Color)_starts[i];
				float amount = _ease(time, 0f, 1f, _duration);
				value = GoTweenUtils.unclampedColorLerp(start, (Color)_ends[i] - start, amount);
			}
			else
			{
				float start = (float)_starts[i];
				value = _ease(time, start, (float)_ends[i] - start, _duration);
			}
			TweenProperty.SetValue(_members[i], target, value);
		}
	}
}
