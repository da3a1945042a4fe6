/// <summary>
/// Draws a fixed entity as a bottom-anchored main sprite with an optional shadow. When the entity
/// is added, the main sprite joins the area's Y-sorted container and the shadow joins the shadow
/// container. The shadow is 110% as wide as the main sprite. Passing an empty shadow name means no
/// shadow, which is why every shadow use checks for null. Update copies the entity's x and y to
/// both sprites.
/// </summary>
public class SpriteEntity : Entity
{
	public SpriteEntity(string elementName, EntityArea entityArea, float startX, float startY) : this(elementName, string.Empty, entityArea, startX, startY)
	{
	}

	public SpriteEntity(string elementName, string shadowElementName, EntityArea entityArea, float startX, float startY) : base(entityArea, startX, startY)
	{
		this.mainSprite = new FSprite(elementName);
		this.mainSprite.anchorY = 0f;
		if (shadowElementName != string.Empty)
		{
			this.shadowSprite = new FSprite(shadowElementName);
			this.shadowSprite.width = this.mainSprite.localRect.width * 1.1f;
		}
	}

	public override void HandleAdded()
	{
		base.HandleAdded();
		this.entityArea.sortYContainer.AddChild(this.mainSprite);
		if (this.shadowSprite != null)
		{
			this.entityArea.shadowContainer.AddChild(this.shadowSprite);
		}
	}

	public override void Update()
	{
		this.mainSprite.SetPosition(this.x, this.y);
		if (this.shadowSprite != null)
		{
			this.shadowSprite.SetPosition(this.x, this.y);
		}
	}

	public override void HandleRemoved()
	{
		base.HandleRemoved();
		this.mainSprite.RemoveFromContainer();
		if (this.shadowSprite != null)
		{
			this.shadowSprite.RemoveFromContainer();
		}
	}

	public FSprite mainSprite;

	public FSprite shadowSprite;
}
