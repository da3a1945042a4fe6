// Stand-in for FParticleSystem (Futile framework): a fixed pool of particles that move by their
// speed and go from start to end scale, colour and rotation over their lifetime, while on stage.
using UnityEngine;

public class FParticleSystem : FFacetNode
{
	protected int _maxParticleCount;
	protected FParticle[] _particles;
	private int _nextIndex = 0;

	public FParticleSystem(int maxParticleCount)
	{
		_maxParticleCount = maxParticleCount;
		_particles = new FParticle[maxParticleCount];
		for (int i = 0; i < maxParticleCount; i++)
		{
			_particles[i] = new FParticle();
		}
		ListenForUpdate(HandleUpdate);
	}

	// Uses a dead particle if there is one, else the next in turn
	public void AddParticle(FParticleDefinition definition)
	{
		if (_maxParticleCount == 0) return;
		FParticle particle = null;
		for (int i = 0; i < _maxParticleCount; i++)
		{
			int index = (_nextIndex + i) % _maxParticleCount;
			if (_particles[index].timeRemaining <= 0f)
			{
				particle = _particles[index];
				_nextIndex = (index + 1) % _maxParticleCount;
				break;
			}
		}
		if (particle == null)
		{
			particle = _particles[_nextIndex];
			_nextIndex = (_nextIndex + 1) % _maxParticleCount;
		}

		particle.element = definition.element;
		particle.x = definition.x;
		particle.y = definition.y;
		particle.speedX = definition.speedX;
		particle.speedY = definition.speedY;
		particle.lifetime = definition.lifetime;
		particle.timeRemaining = definition.lifetime;
		particle.startScale = definition.startScale;
		particle.endScale = definition.endScale;
		particle.scale = definition.startScale;
		particle.startColor = definition.startColor;
		particle.endColor = definition.endColor;
		particle.color = definition.startColor;
		particle.startRotation = definition.startRotation;
		particle.endRotation = definition.endRotation;
		particle.rotation = definition.startRotation;
	}

	protected virtual void HandleUpdate()
	{
		float deltaTime = Time.deltaTime;
		for (int i = 0; i < _maxParticleCount; i++)
		{
			FParticle particle = _particles[i];
			if (particle.timeRemaining <= 0f) continue;
			particle.timeRemaining -= deltaTime;
			if (particle.timeRemaining <= 0f)
			{
				particle.timeRemaining = 0f;
				continue;
			}
			float t = particle.lifetime > 0f ? 1f - particle.timeRemaining / particle.lifetime : 1f;
			particle.x += particle.speedX * deltaTime;
			particle.y += particle.speedY * deltaTime;
			particle.scale = Mathf.Lerp(particle.startScale, particle.endScale, t);
			particle.color = Color.Lerp(particle.startColor, particle.endColor, t);
			particle.rotation = Mathf.Lerp(particle.startRotation, particle.endRotation, t);
		}
	}
}
