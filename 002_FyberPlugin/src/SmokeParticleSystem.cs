/*
 * Smoke emitter with a 100-particle pool: each update spawns a particle after a random gap of 0 to
 * 0.1 s and sways every live particle sideways.
 */
using System;
using UnityEngine;

public class SmokeParticleSystem : FParticleSystem
{
	public FParticleDefinition pd;
	public float timeUntilNextParticle;

	public SmokeParticleSystem() : base(100)
	{
		pd = new FParticleDefinition("Extra/Particle_Dots");
	}

	protected override void HandleUpdate ()
	{
		base.HandleUpdate ();

		timeUntilNextParticle -= Time.deltaTime;
		if (timeUntilNextParticle < 0)
		{
			timeUntilNextParticle = RXRandom.Range(0, 0.1f);
			CreateParticle();
		}

		for (int i=0;i<_maxParticleCount;++i)
		{
			FParticle p = _particles[i];
			if (p.timeRemaining > 0)
			{
				// Phase (0 to 5) and frequency (2 to 3) are seeded by slot index, so each slot
				// sways smoothly instead of jittering; larger particles sway further.
				float currentTime = Time.time + RXRandom.SeedRange(i, 0, 5f);
				float speed = RXRandom.SeedRange(i, 2, 3f);
				p.x += Mathf.Sin(currentTime * speed) * 0.1f * p.scale;
			}
		}
	}

	void CreateParticle()
	{
		// One shared definition is rewritten before each AddParticle.
		pd.startScale = RXRandom.Range(0.2f, 0.5f);
		pd.endScale = RXRandom.Range(0.8f, 1f);
		pd.lifetime = RXRandom.Range(1.8f, 2.3f);
		pd.x = 0 + RXRandom.Range(-2f, 2f);
		pd.y = 0 + RXRandom.Range(-2f, 2f);
		pd.speedX = RXRandom.Range(-1, 1f);
		pd.speedY = RXRandom.Range(12, 15.5f);
		float gray = RXRandom.Range(0.15f, 0.4f);
		// About 10% of puffs are reddish, then 10% of the rest are orange (about 9% overall), and
		// the rest are gray; all fade to clear.
		if (RXRandom.Float() < 0.1f)
			pd.startColor = new Color(1f, gray, gray, 0.8f);
		else if (RXRandom.Float() < 0.1f)
			pd.startColor = new Color(1f, 0.6f, gray, 0.8f);
		else
			pd.startColor = new Color(gray, gray, gray, 0.8f);
		pd.endColor = new Color(0, 0, 0, 0);
		pd.startRotation = RXRandom.Range(0f, 360f);
		pd.endRotation = pd.startRotation + RXRandom.Range(-20f, 20f);

		AddParticle(pd);
	}
}
