/*
 * Builds one tile for the holding-pen strip: a region background, a black copy of the animal
 * sprite at 20% alpha placed one unit lower as a drop shadow under the full-colour sprite, and a
 * count label beneath. Call UpdateCount after changing count so the label follows.
 */
using UnityEngine;

public class HoldingPenPlot : Plot
{
	public AnimalData animal;

	public int count;

	public FSprite bg;

	public FSprite toySprite;

	public DualLabel countLabel;

	public bool isFirstTime = true;

	public HoldingPenPlot(AnimalData animal, int count, int index) : base(index)
	{
		this.animal = animal;
		this.count = count;
		base.AddChild(this.bg = new FSprite("Explore/" + animal.region.slug + "/PlotBG"));
		float animalY = 2f;
		FSprite animalSprite = new FSprite(animal.bigElement);
		animalSprite.color = Color.black;
		animalSprite.alpha = 0.2f;
		animalSprite.y = -1f + animalY;
		base.AddChild(animalSprite);
		animalSprite = new FSprite(animal.bigElement);
		animalSprite.y = animalY;
		base.AddChild(animalSprite);
		this.countLabel = new DualLabel(DZFonts.SMALL_BOLD, string.Empty, Color.white, DZColors.TEXT_SHADOW);
		this.countLabel.SetPosition(0f, -11f);
		base.AddChild(this.countLabel);
		this.UpdateCount();
	}

	public void UpdateCount()
	{
		// The label shows the multiply character followed by count; for example, a count of 3
		// shows that character and then "3".
		this.countLabel.text = DZFonts.MULTIPLY_X_CHAR + this.count.ToString();
	}
}
