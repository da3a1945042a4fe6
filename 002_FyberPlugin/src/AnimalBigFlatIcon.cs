/*
 * An animal's big sprite as a flat silhouette in one colour, as shown on quest chips for the
 * animals a quest asks for.
 */
using UnityEngine;

public class AnimalBigFlatIcon : FContainer
{
	public AnimalData animalData;
	public FSprite sprite;
	
	public AnimalBigFlatIcon (AnimalData animalData)
	{
		this.animalData = animalData;
		
		AddChild(sprite = new FSprite(animalData.bigElement));
		sprite.color = new Color(0.2f, 0.15f, 0.3f);
	}
}
