/*
 * Toy stand entity: a sprite and an invisible button share a holder, and tapping the button opens
 * the toy configuration panel. HandleAdded and HandleRemoved attach and detach the holder, the
 * blocking rectangle and update registration as a pair, while GoToMode tints the sprite according
 * to the pen mode.
 */
using UnityEngine;

public class ToyStandEntity : Entity
{
	public FContainer holder;
	public FSprite mainSprite;
	public RXRect hitRect;

	public ToyStandEntity(EntityArea entityArea, float startX, float startY) : base(entityArea, startX, startY)
	{
		holder = new FContainer();

		mainSprite = new FSprite("Toys/ToyStand");
		mainSprite.SetAnchor(0.5f, 0);
		
		// A 48x48 button with alpha 0 acts as an invisible tap area centred 18 units above the
		// stand's base.
		SimpleButton button = new SimpleButton(string.Empty, 48, 48, SimpleButtonColor.Blue);
		holder.AddChild(button);
		button.SetPosition(0, 18);
		button.alpha = 0;
		
		button.SignalTap += (b) =>
		{
			Core.panelManager.ShowPanel(PanelType.ToyConfig);
		};

		holder.AddChild(mainSprite);

		// A 46-wide rectangle centred on the start position; it is fixed here and does not follow
		// later moves.
		hitRect = new RXRect(startX - 23, startY - 2, 46, 45);
	}

	public override void HandleAdded()
	{
		base.HandleAdded();

		entityArea.sortYContainer.AddChild(holder);
		entityArea.AddBlockingRect(hitRect);
		entityArea.entitiesToUpdate.Add(this);
	}

	public override void Update()
	{
		holder.SetPosition(x, y);
	}

	public override void HandleRemoved()
	{
		base.HandleRemoved();

		holder.RemoveFromContainer();
		entityArea.RemoveBlockingRect(hitRect);
		entityArea.entitiesToUpdate.Remove(this);
	}

	public override void GoToMode(ZooMode zooMode, PenMode penMode, float duration)
	{
		// Returns early when nothing changed. Zoo mode is only stored, and the tint depends on pen
		// mode alone.
		if(_zooMode == zooMode && _penMode == penMode) return;
		_penMode = penMode;
		_zooMode = zooMode;

		Color color;
		if(_penMode == PenMode.Sleeping)
			color = DZColors.SLEEP_TINT;
		else if(_penMode == PenMode.Discoing)
			color = DZColors.DISCO_TINT;
		else
			color = Color.white;

		DZUtils.GoToColor(mainSprite, duration, color);
	}
}
