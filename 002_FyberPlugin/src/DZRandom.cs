/*
 * Produces repeatable pseudo-random numbers from a seed and an offset, so the same pair always
 * yields the same value. The parameterless overloads draw from a current state holding a seed, an
 * offset and a counter. Each call advances the counter by one and hashes the seed with offset plus
 * counter. PushState starts a fresh sequence at counter 0, and PopState returns to the state
 * pushed before it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//not really a random, more like a Uniform
public static class DZRandom{			
	/// <summary>
	/// Scales a masked 31-bit value to roughly the 0 to 1 range.
	/// </summary>
	private const float INT_TO_FLOAT = 1.0f/(float)int.MaxValue;


	private static List<DZRandomState> _stateStack = new List<DZRandomState>() {};
	private static DZRandomState _topState = new DZRandomState(0,0,0);
	
	public struct DZRandomState
	{
		public int seed;
		public int offset;
		public int counter;
		
		public DZRandomState(int seed, int offset, int counter)
		{
			this.seed = seed;
			this.offset = offset;
			this.counter = counter;
		}
	}
	
	/// <summary>
	/// Multiplies and adds with wraparound, then clears the sign bit so the result is never
	/// negative; for example Int(0,0) gives 12345.
	/// </summary>
	public static int Int(int seed, int offset)
	{
		//RXRandom doesn't cut off for positive ints so do it here
		return ((seed * 7413 + offset * 7)  * 1103515245 + 12345) & int.MaxValue;
	}
	
	public static float Float(int seed, int offset)
	{
		return (float)((seed * 7413 + offset * 7)  * 1103515245 + 12345 & int.MaxValue) * INT_TO_FLOAT;
	}

	public static int Range(int seed, int offset, int min, int max)
	{
		return min + Int(seed,offset)%(max - min); //could be faster but %(max-min) makes it inclusive/exclusive the way everything else works
	}
	
	public static float Range(int seed, int offset, float min, float max)
	{
		return min + (max-min)*Float(seed,offset);
	}
	
	public static void PushState(int seed, int offset)
	{
		DZRandomState s = new DZRandomState(seed, offset, 0);
		if(_stateStack.Count > 0) _stateStack[_stateStack.Count - 1] = _topState;
		_stateStack.Add(s);
		_topState = s;
	}
	
	public static void PopState()
	{
		// Never pops the last entry, so once any state has been pushed, one always stays on the
		// stack.
		if(_stateStack.Count > 1)
		{
			_stateStack.RemoveAt(_stateStack.Count - 1);
			_topState = _stateStack[_stateStack.Count - 1];
		}
	}
	
	public static int Int()
	{
		_topState.counter += 1;
		return DZRandom.Int(_topState.seed, _topState.offset+_topState.counter);
	}
	
	public static float Float()
	{
		_topState.counter += 1;
		return DZRandom.Float(_topState.seed, _topState.offset+_topState.counter);
	}

	public static int Range(int min, int max)
	{
		_topState.counter += 1;
		return DZRandom.Range(_topState.seed, _topState.offset+_topState.counter, min, max);
	}
	
	public static float Range(float min, float max)
	{
		_topState.counter += 1;
		return DZRandom.Range(_topState.seed, _topState.offset+_topState.counter, min, max);
	}
	
	public static void Test()
	{
		int numSamples = 100000;
		float sum = 0;
		for(int i = 0; i < numSamples; ++i)
		{
			float a = Float(RXRandom.Range(0,100),0);
			sum += a;
		}
		float ave = sum/numSamples;
		DZDebug.Log("average is "+ave);
		
		for(int i = 0; i < 20; ++i)
		{
			DZDebug.Log("Seeded rand = "+Float(i,0));
		}
	}
}
