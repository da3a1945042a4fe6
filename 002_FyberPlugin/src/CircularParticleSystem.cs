/*
 * A ring of particles behind a rescued animal: particles of one element are emitted at random
 * angles on a circle of startRadius and fly outward to endRadius over their lifetime, at
 * particlesPerSecond while the system is on the stage. particleDef is reused for every particle,
 * so its colours can be set from outside; with shouldRotate each particle turns as it flies.
 */
using UnityEngine;

public class CircularParticleSystem : FParticleSystem
{
	public FParticleDefinition particleDef;
	public bool shouldRotate;
	
	public float lifetime;
	public int particlesPerSecond;
	public float endRadius;
	public float startRadius;
	
	private float _timeUntilNext;
	
	public CircularParticleSystem (FAtlasElement element, int maxParticleCount, float lifetime, int particlesPerSecond, float endRadius, int startRadius) : base(maxParticleCount)
	{
		this.lifetime = lifetime;
		this.particlesPerSecond = particlesPerSecond;
		this.endRadius = endRadius;
		this.startRadius = startRadius;
		
		particleDef = new FParticleDefinition(element.name);
		particleDef.lifetime = lifetime;
		particleDef.startScale = 0.6f;
		particleDef.endScale = 1f;
	}
	
	protected override void HandleUpdate ()
	{
		base.HandleUpdate();
		
		if(particlesPerSecond <= 0) return;
		
		_timeUntilNext -= Time.deltaTime;
		while(_timeUntilNext <= 0)
		{
			_timeUntilNext += 1f / particlesPerSecond;
			CreateParticle();
		}
	}
	
	private void CreateParticle ()
	{
		float angle = RXRandom.Range(0f, Mathf.PI * 2f);
		float cos = Mathf.Cos(angle);
		float sin = Mathf.Sin(angle);
		float speed = (endRadius - startRadius) / Mathf.Max(0.01f, lifetime);
		
		particleDef.x = cos * startRadius;
		particleDef.y = sin * startRadius;
		particleDef.speedX = cos * speed;
		particleDef.speedY = sin * speed;
		
		if(shouldRotate)
		{
			particleDef.startRotation = RXRandom.Range(0f, 360f);
			particleDef.endRotation = particleDef.startRotation + RXRandom.Range(-90f, 90f);
		}
		else
		{
			particleDef.startRotation = 0;
			particleDef.endRotation = 0;
		}
		
		AddParticle(particleDef);
	}
}
