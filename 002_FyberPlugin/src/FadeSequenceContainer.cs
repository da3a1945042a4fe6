/*
 * Shows its nodes one at a time, in the order added, each for its number of seconds, fading out
 * and in between them and starting over after the last. Only the shown node is a child, so the
 * nodes keep their own alpha. With a single node it just stays.
 */
using System.Collections.Generic;
using UnityEngine;

public class FadeSequenceContainer : FContainer
{
	public const float FADE_DURATION = 0.25f;
	
	private List<FNode> _nodes = new List<FNode>();
	private List<int> _durations = new List<int>();
	private int _currentIndex = -1;
	private float _timeLeft;
	private bool _isFading;
	
	public FadeSequenceContainer ()
	{
	}
	
	public void AddFadingNode (FNode node, int seconds)
	{
		_nodes.Add(node);
		_durations.Add(seconds);
	}
	
	public void Start ()
	{
		if(_nodes.Count == 0) return;
		
		ShowNode(0);
		
		if(_nodes.Count > 1) ListenForUpdate(HandleUpdate);
	}
	
	private void HandleUpdate ()
	{
		if(_isFading) return;
		
		_timeLeft -= Time.deltaTime;
		if(_timeLeft <= 0)
		{
			_isFading = true;
			Go.to(this, FADE_DURATION, new TweenConfig().floatProp("alpha", 0).onComplete(HandleFadeOutComplete));
		}
	}
	
	private void HandleFadeOutComplete ()
	{
		ShowNode((_currentIndex + 1) % _nodes.Count);
		Go.to(this, FADE_DURATION, new TweenConfig().floatProp("alpha", 1).onComplete(HandleFadeInComplete));
	}
	
	private void HandleFadeInComplete ()
	{
		_isFading = false;
	}
	
	private void ShowNode (int index)
	{
		if(_currentIndex >= 0) _nodes[_currentIndex].RemoveFromContainer();
		
		_currentIndex = index;
		AddChild(_nodes[_currentIndex]);
		_timeLeft = _durations[_currentIndex];
	}
}
