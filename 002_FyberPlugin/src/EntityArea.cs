/*
 * The part of a lot (or of the whole zoo, for visitors) where entities live. Four layers are drawn
 * back to front: backContainer, shadowContainer, sortYContainer (nearer entities in front) and
 * frontContainer. While on stage it calls Update on every entity in entitiesToUpdate each frame.
 * Walkers and placement code ask CheckPointHit, which is true outside bounds or inside any
 * blocking rect. The last mode it was sent is passed on to entities added later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EntityArea : FContainer
{
	public FContainer backContainer;
	public FContainer shadowContainer;
	public FSortYContainer sortYContainer;
	public FContainer frontContainer;

	public List<Entity> entities = new List<Entity>();
	public List<Entity> entitiesToUpdate = new List<Entity>();

	// Where entities may be, in the area's own coordinates. Lots set its fields after creating
	// the area.
	public RXRect bounds;

	// The area's offset in the zoo's world, for things placed outside it (like lamp glows).
	public float worldX;
	public float worldY;

	// Tint of the blocking rects when Config.SHOULD_DEBUG_BLOCKING_RECTS is on.
	public Color debugRectColor = Color.red;

	private List<RXRect> _blockingRects = new List<RXRect>();
	private List<FSprite> _debugSprites = new List<FSprite>();

	// A copy of entitiesToUpdate, so an entity may remove itself (or others) during its Update.
	private List<Entity> _updatingEntities = new List<Entity>();

	private bool _hasMode;
	private ZooMode _zooMode = ZooMode.Normal;
	private PenMode _penMode = PenMode.Normal;

	public EntityArea()
	{
		this.AddChild(this.backContainer = new FContainer());
		this.AddChild(this.shadowContainer = new FContainer());
		this.AddChild(this.sortYContainer = new FSortYContainer());
		this.AddChild(this.frontContainer = new FContainer());

		this.bounds = new RXRect(0f, 0f, Config.LOT_WIDTH, Config.LOT_HEIGHT);

		this.ListenForUpdate(this.HandleUpdate);
	}

	// ---------------------------------------------------------------------------
	public void AddEntity(Entity entity)
	{
		if (this.entities.Contains(entity))
		{
			return;
		}
		this.entities.Add(entity);
		entity.HandleAdded();
		// An entity added after a mode change joins that mode at once.
		if (this._hasMode)
		{
			entity.GoToMode(this._zooMode, this._penMode, 0f);
		}
	}

	public void RemoveEntity(Entity entity)
	{
		if (!this.entities.Remove(entity))
		{
			return;
		}
		entity.HandleRemoved();
		this.entitiesToUpdate.Remove(entity);
	}

	// ---------------------------------------------------------------------------
	public void GoToMode(ZooMode zooMode, float duration)
	{
		this.GoToMode(zooMode, this._penMode, duration);
	}

	public void GoToMode(ZooMode zooMode, PenMode penMode, float duration)
	{
		this._hasMode = true;
		this._zooMode = zooMode;
		this._penMode = penMode;

		List<Entity> modeEntities = new List<Entity>(this.entities);
		for (int i = 0; i < modeEntities.Count; i++)
		{
			modeEntities[i].GoToMode(zooMode, penMode, duration);
		}
	}

	// ---------------------------------------------------------------------------
	public void AddBlockingRect(RXRect rect)
	{
		this._blockingRects.Add(rect);
		if (Config.SHOULD_DEBUG_BLOCKING_RECTS)
		{
			FSprite debugSprite = new FSprite("Futile_White");
			debugSprite.SetAnchor(0f, 0f);
			this.frontContainer.AddChild(debugSprite);
			this._debugSprites.Add(debugSprite);
			this.UpdateDebugSprites();
		}
	}

	public void RemoveBlockingRect(RXRect rect)
	{
		int index = this._blockingRects.IndexOf(rect);
		if (index < 0)
		{
			return;
		}
		this._blockingRects.RemoveAt(index);
		if (index < this._debugSprites.Count)
		{
			this._debugSprites[index].RemoveFromContainer();
			this._debugSprites.RemoveAt(index);
		}
	}

	// True when the point is outside bounds or inside any blocking rect.
	public bool CheckPointHit(float x, float y)
	{
		if (!IsInRect(this.bounds, x, y))
		{
			return true;
		}
		for (int i = 0; i < this._blockingRects.Count; i++)
		{
			if (IsInRect(this._blockingRects[i], x, y))
			{
				return true;
			}
		}
		return false;
	}

	private static bool IsInRect(RXRect rect, float x, float y)
	{
		return x >= rect.x && x <= rect.x + rect.width && y >= rect.y && y <= rect.y + rect.height;
	}

	// ---------------------------------------------------------------------------
	private void HandleUpdate()
	{
		this._updatingEntities.Clear();
		this._updatingEntities.AddRange(this.entitiesToUpdate);
		for (int i = 0; i < this._updatingEntities.Count; i++)
		{
			Entity entity = this._updatingEntities[i];
			if (entity.isAdded)
			{
				entity.Update();
			}
		}

		if (this._debugSprites.Count > 0)
		{
			this.UpdateDebugSprites();
		}
	}

	// Blocking rects can move (collidables keep theirs at their position), so the debug sprites
	// follow them every frame.
	private void UpdateDebugSprites()
	{
		Color color = new Color(this.debugRectColor.r, this.debugRectColor.g, this.debugRectColor.b, 0.4f);
		for (int i = 0; i < this._debugSprites.Count && i < this._blockingRects.Count; i++)
		{
			RXRect rect = this._blockingRects[i];
			FSprite debugSprite = this._debugSprites[i];
			debugSprite.SetPosition(rect.x, rect.y);
			debugSprite.width = rect.width;
			debugSprite.height = rect.height;
			debugSprite.color = color;
		}
	}
}
