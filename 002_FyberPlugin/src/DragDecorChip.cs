// the DragDecorChip follows the touch while a decor is being dragged
// in the DecorConfigPanel, either out of a pen decor slot
// or out of the DecorScroller
public class DragDecorChip : FContainer
{
    public AnimalData animalData;
    public DecorData decorData;
    public FSprite bg;
    public FSprite decorSprite;
    public int penSlotIndex;


    public DragDecorChip(AnimalData animalData, DecorData decorData, int index)
    {
        this.animalData = animalData;
        this.decorData = decorData;
        this.penSlotIndex = index;
        this.bg = new FSprite("Explore/" + this.animalData.region.slug + "/HatChipBG");
        this.AddChild(this.bg);
        this.decorSprite = new FSprite(decorData.element);
        this.AddChild(this.decorSprite);
        this.scale = 1.5f;
    }
}
