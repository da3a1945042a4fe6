/*
 * A small picture of an animal (its small sprite), centred on the origin, as shown beside pen
 * titles. Flip it with scaleX = -1 to face left.
 */
using UnityEngine;

public class AnimalIcon : FContainer
{
	public AnimalData animalData;
	public FSprite sprite;
	
	public AnimalIcon (AnimalData animalData)
	{
		this.animalData = animalData;
		
		AddChild(sprite = new FSprite(animalData.smallElement));
	}
}
