/// <summary>
/// Shows an animal's small sprite on a chip background and layers a hat sprite over it when hat
/// data is present. Setting hatData rebuilds the look through UpdateState. There are three looks:
/// with no animal the sprite is hidden and the background is dimmed to 0.3. With an animal but no
/// hat, the plain background and semi-transparent sprites are used. With both, the animal region's
/// background is used at full alpha and the hat is placed at the animal's smallHatPos offset.
/// </summary>
public class AnimalHatChip : FContainer
{
	protected HatData _hatData;

	public AnimalData animalData;
	
	public FButton bg;
	public FContainer animalHolder;
	public FSprite animalSprite;
	public FSprite hatSprite;
	public bool hasAnimal;
	
	public AnimalHatChip(AnimalData animalData, HatData hatData, bool hasAnimal)
	{
		this.animalData = animalData;
		this._hatData = hatData;
		this.hasAnimal = hasAnimal;
		
		bg = new FButton ("HatConfig/HatChipBG", "HatConfig/HatChipBG");
		AddChild (bg);


		animalHolder = new FContainer ();
		AddChild (animalHolder);
		
		animalSprite = new FSprite (animalData.smallElement);
		animalSprite.anchorY = 0;
		animalHolder.AddChild (animalSprite);

		// With anchorY 0 the sprite's bottom sits at the holder origin, so lowering the holder by
		// half the sprite height centres the animal vertically on the chip.
		animalHolder.y -= animalSprite.height/2;
		
		UpdateState ();
	}

	private void UpdateState() {
		if(hasAnimal) {
			animalSprite.isVisible = true;

			if(_hatData == null) {
				bg.sprite.element = Futile.atlasManager.GetElementWithName("HatConfig/HatChipBG");
				bg.SetElements(bg.sprite.element, bg.sprite.element, null);
				bg.alpha = 0.6f;
				animalSprite.alpha = 0.7f;
				// The old hat sprite is detached before the field is cleared or replaced, so
				// repeated hatData sets never leave a stale hat in the holder.
				if(hatSprite != null) {
					hatSprite.RemoveFromContainer();
				}
				hatSprite = null;
			} else {
				bg.sprite.element = Futile.atlasManager.GetElementWithName("Explore/" + animalData.region.slug + "/HatChipBG");
				bg.SetElements(bg.sprite.element, bg.sprite.element, null);
				bg.alpha = 1f;
				animalSprite.alpha = 1f;
				if(hatSprite != null) {
					hatSprite.RemoveFromContainer();
				}
				hatSprite = new FSprite(hatData.smallElement);
				animalHolder.AddChild(hatSprite);
				// The hat is a sibling of the animal in animalHolder, so the offset is measured
				// from the animal's own position and both move together with the holder.
				hatSprite.SetPosition(animalSprite.GetPosition() + animalData.smallHatPos);
			}
			
		} else {
			animalSprite.isVisible = false;
			bg.sprite.element = Futile.atlasManager.GetElementWithName("HatConfig/HatChipBG");
			bg.SetElements(bg.sprite.element, bg.sprite.element, null);
			bg.alpha = 0.3f;
		}
	}

	public HatData hatData
	{
		get
		{
			return _hatData;
		}
		set
		{
			_hatData = value;
			UpdateState();
		}
	}
}
