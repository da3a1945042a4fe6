//
// TokenAnimal.cs
//
using System;
using UnityEngine;

public class TokenAnimal : FContainer
{
	public AnimalData animal;
	public FSprite sprite, shadowSprite;

	bool _isMystery;
	float _anchorY;

	public bool shouldWiggle;
	public float wiggleBaseTime;
	public bool wasAnimalMystery;

	public float timeUntilWiggleSound = 5;

	//---------------------------------------------------------
	public TokenAnimal(AnimalData animal, float anchorY = 0.5f) {
		// anchorY sets where the sprite hangs from this container's origin; the shadow is placed
		// from it.
		this.animal = animal; _anchorY = anchorY;

		AddChild(shadowSprite = new FSprite("Extra/animal_shadow_big"));
		shadowSprite.color = new Color(1, 1, 1, 0.13f);

		AddChild(sprite = new FSprite(animal.bigElement));

		// Mystery animals are drawn as a 70% opaque black silhouette. Mythical ones also swap to a
		// generic mystery image.
		_isMystery = animal.IsMystery();
		if (_isMystery) {
			wasAnimalMystery = true;
			if (animal.rarity == AnimalRarity.Mythical) {
				sprite.element = Futile.atlasManager.GetElementWithName("Extra/MysteryAnimalBig");
			}
			sprite.color = new Color(0, 0, 0, 0.7f);
		}

		ListenForUpdate(HandleUpdate);
		sprite.anchorY = _anchorY;
		// The shadow is 10% wider than the sprite and sits at the sprite's bottom edge, since it
		// moves down by height × anchorY.
		shadowSprite.width = sprite.localRect.width * 1.1f;
		shadowSprite.y = sprite.y - sprite.height * _anchorY;
	}

	//---------------------------------------------------------
	void HandleUpdate()
	{
		if (shouldWiggle) {
			float currentBottom = -sprite.localRect.height;
			// Oscillates at 15 rad/s from wiggleBaseTime. scaleX stays between 0.925 and 1.025,
			// and scaleY is its inverse to keep the area, e.g. 1.025 gives about 0.976.
			float t = Mathf.Sin((Time.time - wiggleBaseTime) * 15);
			float sx = 0.975f + t * 0.05f;
			sprite.scaleX = sx;
			sprite.scaleY = 1.0f / sx;
			sprite.y = currentBottom + (-currentBottom) * sprite.scaleY;

			shadowSprite.width = sprite.localRect.width * 1.1f * (sprite.scaleX + 1) / 2; // /2 because shadow only scales in 1

			timeUntilWiggleSound -= Time.deltaTime;
			if (timeUntilWiggleSound < 0) {
				timeUntilWiggleSound = RXRandom.Range(3f, 8f);
			}
		}

		// Checks every 10th frame whether the animal has stopped being a mystery. Clearing the
		// flag first makes the reveal run once.
		if (wasAnimalMystery && Time.frameCount % 10 == 0 && !animal.IsMystery()) {
			wasAnimalMystery = false;
			Reveal();
		}
	}

	//---------------------------------------------------------
	public void Reveal()
	{
		// Stops the update loop during the reveal; StartWiggle adds it back.
		RemoveListenForUpdate();
		_isMystery = false;

		if (animal.rarity == AnimalRarity.Mythical) {
			// Mythical animals cross-fade: the mystery sprite fades out and grows, then is
			// removed. A fresh sprite and the shadow fade in over 0.5 s after a 0.2 s delay.
			Go.to(sprite, 0.6f, new TweenConfig().alpha(0).scaleXY(1.2f).removeWhenComplete());

			AddChild(sprite = new FSprite(animal.bigElement));
			sprite.element = animal.bigElement;
			sprite.anchorY = _anchorY;
			shadowSprite.width = sprite.localRect.width * 1.1f;
			shadowSprite.y = sprite.y - sprite.height * _anchorY;
			sprite.alpha = 0;
			shadowSprite.alpha = 0;
			Go.to(sprite, 0.5f, new TweenConfig().alpha(1).setDelay(0.2f));
			Go.to(shadowSprite, 0.5f, new TweenConfig().alpha(1).setDelay(0.2f));
		}
		else {
			// Other animals keep their sprite, and the silhouette tint fades to white over 1
			// second.
			Go.to(sprite, 1, new TweenConfig ().colorProp("color", Color.white, false));
		}

		StartWiggle(null);
	}

	//---------------------------------------------------------
	void StartWiggle(AbstractTween obj)
	{
		shouldWiggle = true;
		// Resets the sine phase so the wiggle starts from scale 0.975.
		wiggleBaseTime = Time.time;
		ListenForUpdate(HandleUpdate);
	}
}
