// Stand-in for FParticleDefinition (Futile framework): the settings a new particle is made from.
using UnityEngine;

public class FParticleDefinition
{
	public FAtlasElement element;

	public float x = 0f;
	public float y = 0f;
	public float speedX = 0f;
	public float speedY = 0f;
	public float lifetime = 1f;

	public float startScale = 1f;
	public float endScale = 1f;
	public Color startColor = Color.white;
	public Color endColor = Color.white;
	public float startRotation = 0f;
	public float endRotation = 0f;

	public FParticleDefinition(string elementName)
	{
		element = Futile.atlasManager.GetElementWithName(elementName);
	}
}
