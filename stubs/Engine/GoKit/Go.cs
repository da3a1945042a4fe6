// Stand-in for GoKit's Go (GoKit tweens): starts tweens and steps them every frame by
// Time.deltaTime from a hidden MonoBehaviour made on first use; cleared when the engine resets.
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour
{
	private static Go _instance;
	private static readonly List<Tween> _tweens = new List<Tween>();

	static Go()
	{
		EngineLoop.OnReset += Forget;
	}

	public static Tween to(object target, float duration, TweenConfig config)
	{
		Tween tween = new Tween(target, duration, config);
		_tweens.Add(tween);
		if (_instance == null)
		{
			_instance = new GameObject("GoKit").AddComponent<Go>();
		}
		return tween;
	}

	// Removes the target's tweens where they are, without completing them
	public static void killAllTweensWithTarget(object target)
	{
		for (int i = _tweens.Count - 1; i >= 0; i--)
		{
			if (_tweens[i].target == target)
			{
				_tweens[i].isDone = true;
				_tweens.RemoveAt(i);
			}
		}
	}

	private void Update()
	{
		if (this != _instance) return;

		// Tweens started during this step (by handlers) wait for the next frame
		Tween[] current = _tweens.ToArray();
		float dt = Time.deltaTime;
		for (int i = 0; i < current.Length; i++)
		{
			Tween tween = current[i];
			if (tween.isDone) continue;
			bool isEnd;
			try
			{
				isEnd = tween.Step(dt);
			}
			catch
			{
				tween.isDone = true;
				_tweens.Remove(tween);
				throw;
			}
			if (isEnd)
			{
				tween.isDone = true;
				_tweens.Remove(tween);
				tween.FireComplete();
			}
		}
	}

	private static void Forget()
	{
		_tweens.Clear();
		_instance = null;
	}
}
