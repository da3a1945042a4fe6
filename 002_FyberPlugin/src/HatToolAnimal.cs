/*
 * Shows an animal with the hat currently selected in HatTool.instance, and picks the sprites and
 * stored hat position for one of four size and sleep modes. Each frame it reads the arrow keys and
 * nudges the hat by half a unit. Every nudge is written straight back into the animal's matching
 * position field, so the edit lives on in the AnimalData.
 */
using UnityEngine;

public class HatToolAnimal : FContainer
{
	public AnimalData animal;

	public HatData hat;

	public FSprite animalSprite;

	public FSprite hatSprite;

	public HatToolMode mode;

	public HatToolAnimal(AnimalData animal)
	{
		this.animal = animal;
		hat = Core.hatter.allHatDatas[HatTool.instance.hatIndex];
		mode = HatTool.instance.mode;
		switch (mode)
		{
		case HatToolMode.SmallAwake:
			animalSprite = new FSprite(animal.smallElement);
			hatSprite = new FSprite(hat.smallElement);
			hatSprite.SetPosition(animal.smallHatPos);
			break;
		case HatToolMode.SmallSleep:
			animalSprite = new FSprite(animal.smallSleepElement);
			hatSprite = new FSprite(hat.smallElement);
			hatSprite.SetPosition(animal.smallHatSleepPos);
			break;
		case HatToolMode.BigAwake:
			animalSprite = new FSprite(animal.bigElement);
			hatSprite = new FSprite(hat.bigElement);
			hatSprite.SetPosition(animal.bigHatPos);
			break;
		case HatToolMode.BigAsleep:
			animalSprite = new FSprite(animal.bigSleepElement);
			hatSprite = new FSprite(hat.bigElement);
			hatSprite.SetPosition(animal.bigHatSleepPos);
			break;
		}
		AddChild(animalSprite);
		// With anchorY at 0 the animal's bottom edge sits at the container origin, so hat
		// positions are measured from there; the hat is added after the animal so it draws on top.
		animalSprite.anchorY = 0f;
		AddChild(hatSprite);
		ListenForUpdate(HandleUpdate);
	}

	private void HandleUpdate()
	{
		// Because this is an else-if chain, only one arrow is handled per frame, checked in the
		// order left, right, down, up.
		if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			MoveHat(-1, 0);
		}
		else if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			MoveHat(1, 0);
		}
		else if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			MoveHat(0, -1);
		}
		else if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			MoveHat(0, 1);
		}
	}

	private void MoveHat(int deltaX, int deltaY)
	{
		hatSprite.x += deltaX * 0.5f;
		hatSprite.y += deltaY * 0.5f;
		switch (mode)
		{
		case HatToolMode.SmallAwake:
			animal.smallHatPos = hatSprite.GetPosition();
			break;
		case HatToolMode.SmallSleep:
			animal.smallHatSleepPos = hatSprite.GetPosition();
			break;
		case HatToolMode.BigAwake:
			animal.bigHatPos = hatSprite.GetPosition();
			break;
		case HatToolMode.BigAsleep:
			animal.bigHatSleepPos = hatSprite.GetPosition();
			break;
		}
	}
}
