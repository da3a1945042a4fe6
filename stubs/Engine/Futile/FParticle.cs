// Stand-in for FParticle (Futile framework): one particle of an FParticleSystem; alive while
// timeRemaining > 0.
using UnityEngine;

public class FParticle
{
	public FAtlasElement element;
	public float x;
	public float y;
	public float speedX;
	public float speedY;
	public float lifetime;
	public float timeRemaining;
	public float scale;
	public float startScale;
	public float endScale;
	public Color color;
	public Color startColor;
	public Color endColor;
	public float rotation;
	public float startRotation;
	public float endRotation;
}
