/*
 * Little stars that pop up at random spots inside a rect, grow, spin and fade, one after another,
 * for as long as the node is on the stage. Set color to tint them. With shouldBeAdditive they glow
 * (additive shader), as on trophy statues; toy balls use the plain shader.
 */
using UnityEngine;

public class SparkleSprite : FContainer
{
	public Rect rect;
	public bool shouldBeAdditive;
	public Color color = Color.white;
	
	private float _timeUntilNext;
	
	public SparkleSprite (Rect rect, bool shouldBeAdditive)
	{
		this.rect = rect;
		this.shouldBeAdditive = shouldBeAdditive;
		
		ListenForUpdate(HandleUpdate);
	}
	
	private void HandleUpdate ()
	{
		_timeUntilNext -= Time.deltaTime;
		if(_timeUntilNext > 0) return;
		
		_timeUntilNext = RXRandom.Range(0.2f, 0.6f);
		
		FSprite star = new FSprite("Extra/Particle_Star");
		if(shouldBeAdditive) star.shader = FShader.Additive;
		star.SetPosition(RXRandom.Range(rect.x, rect.x + rect.width), RXRandom.Range(rect.y, rect.y + rect.height));
		star.color = color;
		star.scale = 0;
		star.rotation = RXRandom.Range(0f, 360f);
		AddChild(star);
		
		float duration = RXRandom.Range(0.4f, 0.7f);
		Go.to(star, duration / 2f, new TweenConfig().floatProp("scale", RXRandom.Range(0.4f, 0.8f)).setEaseType(EaseType.QuadOut));
		Go.to(star, duration, new TweenConfig().floatProp("rotation", star.rotation + 90f).floatProp("alpha", 0).setDelay(duration / 2f).removeWhenComplete());
	}
}
