/*
 * Holds four per-letter tracks (colour, position offset, rotation and scale), each a Sequence with
 * one key per letter. Init sizes all tracks to the text's non-newline character count with neutral
 * values. ColorTo, PositionTo, RotationTo and ScaleTo give every key a random target and start
 * that track's timer at Time.time. Update then evaluates each enabled track with a per-letter
 * phase delay and disables it once every key has finished; Lerp and Appply blend directly toward
 * the targets instead. The getters read the current value for a letter index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FTextEffect
{
	private Sequence<ColorKey> colorNodes;
	private Sequence<Vector2Key> positionNodes;
	private Sequence<FloatKey> rotationNodes;
	private Sequence<Vector2Key> scaleNodes;
	
	public FTextEffect()
	{
		colorNodes = new Sequence<ColorKey>();
		positionNodes = new Sequence<Vector2Key>();
		rotationNodes = new Sequence<FloatKey>();
		scaleNodes = new Sequence<Vector2Key>();
		
	}
	
	public void Init(string text)
	{
		// Newlines don't get a slot; "Hi\nYo" gives 4.
		int size = 0;
		for(int i=0; i<text.Length;++i)
		{
			if(text[i] !='\n')
			{
				size++;
			}
		}
		colorNodes.Init(new ColorKey(Color.white),size);
		positionNodes.Init(new Vector2Key(Vector2.zero),size);
		rotationNodes.Init(new FloatKey(0.0f),size);
		scaleNodes.Init(new Vector2Key(Vector2.one),size);
	}
	
	public void ColorTo(Color[] colorsTo, float duration, EaseType easeType)
	{
		for(int i=0; i<colorNodes.size;++i)
		{
			// Each letter independently picks a random colour from the array.
			colorNodes[i].ValueTo(RXRandom.GetRandomItem<Color>(colorsTo));
		}
		colorNodes.Tween(duration, easeType);
	}
	
	public void ColorTo(Color colorsTo, float duration, EaseType easeType)
	{
		ColorTo(new Color[]{colorsTo},duration, easeType);
	}
	
	public void PositionTo(Vector2 position, float radius, float duration, EaseType easeType)
	{
		for(int i=0; i<positionNodes.size;++i)
		{
			// Each letter's target is a random point within radius of the given position.
			positionNodes[i].ValueTo(position + UnityEngine.Random.insideUnitCircle * radius);
		}
		positionNodes.Tween(duration, easeType);
	}
	
	public void RotationTo(float rotationMin, float randomRotation, float duration, EaseType easeType)
	{
		for(int i=0; i<rotationNodes.size;++i)
		{
			// Each letter gets a random angle between the two arguments.
			rotationNodes[i].ValueTo(UnityEngine.Random.Range(rotationMin,randomRotation));
		}
		rotationNodes.Tween(duration, easeType);
	}
	
	public void ScaleTo(Vector2 scaleMin, Vector2 scaleMax, float duration, EaseType easeType)
	{
		for(int i=0; i<scaleNodes.size;++i)
		{
			scaleNodes[i].ValueTo(new Vector2(UnityEngine.Random.Range(scaleMin.x,scaleMax.x), UnityEngine.Random.Range(scaleMin.y,scaleMax.y)));
		}
		scaleNodes.Tween(duration, easeType);
	}
	
	/// <summary>
	/// Blends the current values toward their targets by a fraction, whether or not a track is
	/// enabled.
	/// </summary>
	public void Lerp(float lerp)
	{
		colorNodes.Lerp(lerp);
		positionNodes.Lerp(lerp);
		rotationNodes.Lerp(lerp);
		scaleNodes.Lerp(lerp);
	}
	
	/// <summary>
	/// Acts only on enabled tracks: each one snaps to its targets through Lerp(1) and is then
	/// disabled.
	/// </summary>
	public void Appply()
	{
		colorNodes.Apply();
		positionNodes.Apply();
		rotationNodes.Apply();
		scaleNodes.Apply();
	}

	public void Update(float time, float phase)
	{
		colorNodes.Update(time, phase);
		positionNodes.Update(time, phase);
		rotationNodes.Update(time, phase);
		scaleNodes.Update(time, phase);
	}
	
	public Color GetColor(int idx)
	{
		return colorNodes[idx].val;
	}
	
	/// <summary>
	/// Combines the letter's position, rotation and scale into one matrix.
	/// </summary>
	public FMatrix GetTransform(int idx)
	{
		FMatrix transform = new FMatrix();
		Vector2 position = GetPosition(idx);
		float rotation = GetRotation(idx);
		Vector2 scale = GetScale(idx);
		
		transform.SetRotateThenScale(position.x,position.y,scale.x, scale.y, rotation);	
		return transform;
	}
	
	public Vector2 GetPosition(int idx)
	{
		return positionNodes[idx].val;
	}
	
	public float GetRotation(int idx)
	{
		return rotationNodes[idx].val;
	}
	
	public Vector2 GetScale(int idx)
	{
		return scaleNodes[idx].val;
	}

	public class BaseSequence
	{
		public bool enabled;
		public float duration;
		public float startTime;
		public float endTime;
		/// <summary>
		/// Called as (time, start, change, duration) by the keys' Tween methods.
		/// </summary>
		public Func<float,float,float,float,float> easeFunction;
	}

	public abstract class BaseKey
	{
		public abstract bool Tween(BaseSequence seq, float time);
		public abstract void Lerp(float lerp);
	}

	public class ColorKey : BaseKey
	{
		public Color val;
		public Color valStart;
		public Color valDiff;
		
		public ColorKey() : this(Color.white)
		{
		}
		
		/// <summary>
		/// Copy constructor used by Sequence.Init through Activator; only val is copied, so start
		/// and diff begin at their defaults.
		/// </summary>
		public ColorKey(ColorKey newcolor)
		{
			val = newcolor.val;
		}
		
		public ColorKey(Color newcolor)
		{
			val = newcolor;
		}
		
		/// <summary>
		/// Records the start and the change, so the eased value is start plus diff times progress.
		/// </summary>
		public void ValueTo(Color colorTo)
		{
			valStart = val;
			valDiff = colorTo - val;
		}

		public override void Lerp(float lerp)
		{
			// Lerps from the current value rather than the start, so repeated calls close in on
			// the target; 0.5 twice covers 75%.
			val = Color.Lerp(val, valStart + valDiff, lerp);
		}

		public override bool Tween(BaseSequence seq, float time)
		{
			// Eases progress from 0 to 1 and interpolates unclamped, so an overshooting ease
			// carries through; the key is done once progress reaches 1.
			float value = seq.easeFunction(time, 0, 1, seq.duration);
			val = GoTweenUtils.unclampedColorLerp(valStart,valDiff,value);
			return value >= 1.0f;
		}
	}

	public class Vector2Key : BaseKey
	{
		public Vector2 val;
		public Vector2 valStart;
		public Vector2 valDiff;
		
		public Vector2Key() : this(Vector2.zero)
		{
		}
		
		public Vector2Key(Vector2Key newvector)
		{
			val = newvector.val;
		}
		
		public Vector2Key(Vector2 newvector)
		{
			val = newvector;
		}

		public void ValueTo(Vector2 vectorTo)
		{
			valStart = val;
			valDiff = vectorTo - val;
		}

		public override void Lerp(float lerp)
		{
			val = Vector2.Lerp(val, valStart + valDiff, lerp);
		}

		public override bool Tween(BaseSequence seq, float time)
		{
			float value = seq.easeFunction(time, 0, 1, seq.duration);
			val = GoTweenUtils.unclampedVector2Lerp(valStart,valDiff,value);
			return value >= 1.0f;
		}
	}

	public class FloatKey : BaseKey
	{
		public float val;
		public float valStart;
		public float valDiff;

		public FloatKey() : this(0.0f)
		{
		}

		public FloatKey(FloatKey newval)
		{
			val = newval.val;
		}

		public FloatKey(float newval)
		{
			val = newval;
		}

		public void ValueTo(float floatTo)
		{
			valStart = val;
			valDiff = floatTo - val;
		}

		public override void Lerp(float lerp)
		{
			val = Mathf.Lerp(val, valStart + valDiff, lerp);
		}

		public override bool Tween(BaseSequence seq, float time)
		{
			// Unlike the other keys, the ease works on the value directly, and the key is done
			// when time reaches the duration.
			val = seq.easeFunction(time, valStart, valDiff, seq.duration);
			return time >= seq.duration;
		}
	}

	public class Sequence<T> : BaseSequence where T : BaseKey
	{
		public List<T> nodes;

		public Sequence()
		{
			nodes = new List<T>();
		}

		public void Init(T element, int size)
		{
			nodes.Clear();
			for(int i=0; i<size;++i)
			{
				// Each node is a new instance built from the template by a constructor taking T,
				// so nodes don't share state.
				T time = (T)Activator.CreateInstance(typeof(T),element);
				nodes.Add(time);
			}
			// A freshly sized track stays idle until Tween is called.
			enabled = false;
		}

		public void Lerp(float lerp)
		{
			for(int i=0; i<nodes.Count;++i)
			{
				nodes[i].Lerp(lerp);
			}
		}

		public void Apply()
		{
			if(!enabled)
			{
				return;
			}
			Lerp(1.0f);	
			enabled = false;
		}

		public T this[int i] {
			get{
				return nodes[i];
			}
			set{
				nodes[i] = value;
			}
		}

		public int size
		{
			get{
				return nodes.Count;
			}
		}

		public void Tween(float dur, EaseType easeType)
		{
			easeFunction = GoTweenUtils.easeFunctionForType(easeType);
			duration = dur;
			// Update's time argument must come from this same clock.
			startTime = UnityEngine.Time.time;
			endTime = startTime + duration;
			enabled = true;
		}

		public void Update(float time, float phaseShift)
		{
			if(!enabled)
			{
				return;
			}
			// Letter i starts i·phaseShift later, and the clamp keeps its time within 0 to
			// duration. Example: shift 0.1 at 0.5 seconds in gives letter 0 a time of 0.5, while
			// letter 5 and later stay at 0.
			float phase = 0.0f;
			bool tweenEnd = true;
			for(int i=0; i<nodes.Count;++i)
			{
				tweenEnd &= nodes[i].Tween(this, Mathf.Clamp(time - phase - startTime, 0.0f, duration));
				phase += phaseShift;
			}
			// The track disables itself once every key reports done, which is (n−1)·phaseShift
			// after the duration.
			enabled = !tweenEnd;
		}
	}

}
