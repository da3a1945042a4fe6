/// <summary>
/// Fountain prop with a fixed 30-by-15 blocking rect that cycles three atlas frames, one step every
/// sixth frame, while it is in the area's update list.
/// </summary>
public class FountainEntity : CollidableEntity {
	
	public int frame;
	public FAtlasElement[] frameElements;
	
	public FountainEntity (EntityArea entityArea, float startX, float startY) : base(new CollidableData("Region/Entrance/fountain/fountain_0", new RXRect(-15.0f, -3.0f, 30.0f, 15.0f)), entityArea, startX, startY) {
		this.frame = 0; 
		// The first element is the same one the base constructor drew, so the cycle starts from
		// the frame already on screen.
		this.frameElements = new FAtlasElement[3] {
			Futile.atlasManager.GetElementWithName("Region/Entrance/fountain/fountain_0"),
			Futile.atlasManager.GetElementWithName("Region/Entrance/fountain/fountain_1"),
			Futile.atlasManager.GetElementWithName("Region/Entrance/fountain/fountain_2")
		};
	}
	
	public override void Update() {
		base.Update();
		
		// The null check is needed because the base constructor calls Update before frameElements
		// is assigned.
		if (this.frameElements != null && UnityEngine.Time.frameCount%6 == 0) {
			this.frame = (this.frame+1)%this.frameElements.Length;
			this.mainSprite.element = this.frameElements[this.frame];
		}
	}
	
	public override void HandleAdded () {
		base.HandleAdded();
		this.entityArea.entitiesToUpdate.Add(this);
	}
	
	public override void HandleRemoved () {
		base.HandleRemoved();
		this.entityArea.entitiesToUpdate.Remove(this);
	} 
}
