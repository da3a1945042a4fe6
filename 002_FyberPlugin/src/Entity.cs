/*
 * Base of everything that lives in an EntityArea: a position in the area's coordinates, the area
 * itself, whether it is added, and the zoo and pen modes it last went to. Subclasses put their
 * nodes into the area's layers in HandleAdded and take them out in HandleRemoved; Update is called
 * each frame only for entities that put themselves in the area's entitiesToUpdate.
 */
public class Entity
{
	public EntityArea entityArea;

	public float x;
	public float y;

	public bool isAdded;

	// Starts as Normal and None, so the first real GoToMode always differs and gets applied.
	protected ZooMode _zooMode = ZooMode.Normal;
	protected PenMode _penMode = PenMode.None;

	public Entity(EntityArea entityArea, float startX, float startY)
	{
		this.entityArea = entityArea;
		this.x = startX;
		this.y = startY;
	}

	public PenMode penMode
	{
		get { return this._penMode; }
	}

	public virtual void HandleAdded()
	{
		this.isAdded = true;
	}

	public virtual void HandleRemoved()
	{
		this.isAdded = false;
	}

	public virtual void Update()
	{
	}

	public virtual void GoToMode(ZooMode zooMode, PenMode penMode, float duration)
	{
		this._zooMode = zooMode;
		this._penMode = penMode;
	}
}
