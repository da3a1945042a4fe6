/*
 * Speech bubble that follows an entity in the world. The constructor picks a lifetime and a sound
 * by bubble type, builds a MooBubbleInner, remembers its base Y positions and pops the bubble in
 * by tweening scale from 0 to 1. After each update it removes itself at once if the entity is
 * gone. Otherwise it bobs with a hopping entity's jump, tracks the entity's position and counts
 * down. When the count reaches zero it shrinks out and is removed when the tween completes.
 */
using UnityEngine;

public class MooBubble : FContainer
{
	public Entity entity;

	public string message;
	public float timeUntilRemove;

	public bool isOnRight;
	public float baseMessageY;
	public float baseBGY;
	public MooBubbleType bubbleType;

	/// <summary>
	/// Set only for an animal that was asleep when the bubble appeared; the bubble is cut short
	/// once that animal wakes.
	/// </summary>
	public bool wasSleepingBubble;
	public AnimalEntity animalEntity;

	public MooBubbleInner inner;
	
	public MooBubble (Entity entity, bool isOnRight, string message, MooBubbleType bubbleType)
	{
		this.entity = entity;
		this.isOnRight = isOnRight;
		this.message = message;
		this.bubbleType = bubbleType;
		
		var animalEntity = entity as AnimalEntity;

		if (animalEntity != null)
		{
			this.animalEntity = animalEntity;

			if (this.animalEntity.penMode == PenMode.Sleeping)
			{
				wasSleepingBubble = true;
			}
		}

		if (bubbleType == MooBubbleType.Animal)
		{
			// Animal and Visitor bubbles last 3 to 5 seconds; any other type lasts 2 to 3.
			timeUntilRemove = RXRandom.Range(3f, 5f);
			
			if (wasSleepingBubble)
			{
				FXPlayer.MooBubble_Sleep(entity as AnimalEntity);
			}
			else
			{
				FXPlayer.MooBubble_Animal(entity as AnimalEntity);
			}
		}
		else if (bubbleType == MooBubbleType.Visitor) {
			timeUntilRemove = RXRandom.Range(3f, 5f);

			FXPlayer.MooBubble_Visitor(entity as VisitorEntity);
		} else {
			timeUntilRemove = RXRandom.Range(2f, 3f);

			FXPlayer.MooBubble_Visitor(entity as VisitorEntity);
		}

		inner = new MooBubbleInner(isOnRight, message, bubbleType);

		AddChild(inner);

		baseMessageY = inner.messageLabel.y;
		baseBGY = inner.bg.y;

		ListenForAfterUpdate(HandleUpdate);

		scale = 0f;
		Go.to(this, 0.3f, new TweenConfig().floatProp("scale", 1).setEaseType(EaseType.BackOut));
	}

	void HandleUpdate()
	{
		if (entity.isAdded == false)
		{
			Go.killAllTweensWithTarget(this);
			
			RemoveFromContainer();

			return;
		}

		if (wasSleepingBubble)
		{
			if (animalEntity.penMode != PenMode.Sleeping)
			{
				wasSleepingBubble = false;
				// A tiny remaining time lets the countdown below cross zero on this pass or the
				// next, which starts the shrink-out tween.
				timeUntilRemove = 0.01f;
			}
		}
		
		// Animate with entity jump

		var hoppingEntity = entity as IHoppingEntity;
		
		if (hoppingEntity != null)
		{
			var hopper = hoppingEntity.GetHopper();

			// Both parts sit 6 units below their built positions and move together with the
			// hopper's jumpY.
			inner.bg.y = baseBGY + 6 + hopper.jumpY;
			inner.messageLabel.y = baseMessageY + 6 + hopper.jumpY;
		}
		
		if (container != null)
		{
			if (entity.entityArea.sortYContainer.isOnStage)
			{
				var entityPos = entity.entityArea.sortYContainer.GetPositionRelativeToAncestor(ZooSection.instance.worldContainer);
				
				// The sort container's position in the world container plus the entity's local x
				// and y gives the entity's position in that same space.
				entityPos += new Vector2(entity.x, entity.y);

				if (isOnRight)
				{
					SetPosition(entityPos.x + 4, entityPos.y);
				} else
				{
					SetPosition(entityPos.x - 4, entityPos.y);
				}
			}
		}
		
		// Timer

		if (timeUntilRemove > 0)
		{
			timeUntilRemove -= Time.deltaTime;
			
			// The tween starts once, because afterwards timeUntilRemove is no longer above zero
			// and this block is skipped.
			if (timeUntilRemove <= 0)
			{
				Go.to(this, 0.3f, new TweenConfig().floatProp("scale", 0).setEaseType(EaseType.BackIn).removeWhenComplete());
			}
		}
	}
}
