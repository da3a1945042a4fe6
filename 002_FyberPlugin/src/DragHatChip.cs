/// <summary>
/// Shows a hat sprite on the animal region's chip background, scaled to 1.5, and keeps the animal
/// and hat data it was built from.
/// </summary>
public class DragHatChip : FContainer
{
	public AnimalData animalData;
	public HatData hatData;
	
	public FSprite bg;
	public FContainer hatHolder;
	public FSprite hatSprite;
	
	public DragHatChip(AnimalData animalData, HatData hatData)
	{
		this.animalData = animalData;
		this.hatData = hatData;
		
		bg = new FSprite ("Explore/" + animalData.region.slug + "/HatChipBG");
		AddChild (bg);


		hatHolder = new FContainer ();
		AddChild (hatHolder);
		
		hatSprite = new FSprite (hatData.smallElement);
		hatHolder.AddChild (hatSprite);

		scale = 1.5f;
	}
}
