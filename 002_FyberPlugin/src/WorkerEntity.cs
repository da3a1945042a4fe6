/*
 * A worker is a visitor whose constructor calls Init a second time with a region-specific sprite.
 * This replaces the people sprite, shadow and hopper the base constructor made, which is harmless
 * because the entity has not been added yet. Each update, the worker steers toward the first touch
 * while it is held inside the area bounds.
 */
using System;
using UnityEngine;

public class WorkerEntity : VisitorEntity
{
	public WorkerEntity(EntityArea entityArea, float startX, float startY, WorkerEntity.WorkerType workerType) : base(entityArea, startX, startY)
	{
		string elementName;
		if (workerType == WorkerEntity.WorkerType.Construction)
		{
			// Construction workers use the higher-numbered sprites 20% of the time and the lower
			// range otherwise.
			if (RXRandom.Float() < 0.2f)
			{
				elementName = "Region/Construction/workers/" + RXRandom.Range(12, 20);
			}
			else
			{
				elementName = "Region/Construction/workers/" + RXRandom.Range(1, 11);
			}
		}
		else if (workerType == WorkerEntity.WorkerType.Helipad)
		{
			if (RXRandom.Float() < 0.5f)
			{
				elementName = "Region/Helipad/workers/AirportPeopleF" + RXRandom.Range(0, 8);
			}
			else
			{
				elementName = "Region/Helipad/workers/AirportPeopleM" + RXRandom.Range(0, 8);
			}
		}
		else if (RXRandom.Float() < 0.5f)
		{
			elementName = "Region/LaunchPad/workers/SpacePeopleF" + RXRandom.Range(0, 6);
		}
		else
		{
			elementName = "Region/LaunchPad/workers/SpacePeopleM" + RXRandom.Range(0, 6);
		}
		FAtlasElement elementWithName = Futile.atlasManager.GetElementWithName(elementName);
		// Uses trimmed bounds so Init's width, height and shadow size come from the visible
		// pixels.
		elementWithName.UseTrimmedSizeAsBounds();
		this.Init(elementWithName);
	}

	public override void Update()
	{
		FTouchSlot touchSlot = Futile.touchManager.GetTouchSlot(0);
		// Reset every frame so the worker only chases a touch while it is held within bounds.
		this.hopper.shouldGoToTarget = false;
		if (touchSlot.doesHaveTouch)
		{
			Vector2 localTouchPosition = this.entityArea.frontContainer.GetLocalTouchPosition(touchSlot.touch);
			if (this.entityArea.bounds.Contains(localTouchPosition))
			{
				this.hopper.shouldGoToTarget = true;
				this.hopper.targetX = localTouchPosition.x;
				this.hopper.targetY = localTouchPosition.y;
			}
		}
		base.Update();
	}

	public enum WorkerType
	{
		Construction,
		Helipad,
		LaunchPad
	}
}
