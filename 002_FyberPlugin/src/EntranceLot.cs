/*
 * Builds the entrance lot at position index: a concrete floor and two side walls in a background
 * container, three blocking rectangles in the shared visitor area, collidable decorations and a
 * toy stand, and a visitor group sized by the number of pens. Everything is placed in world space
 * shifted by index × LOT_WIDTH. UpdateMode tints the floor and walls for disco. Destroy removes
 * the rectangles, the group, every tracked entity, the background and the toy stand. The
 * constructor needs ZooSection.instance to exist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EntranceLot : Lot
{
	public EntranceLot(EntranceLotData lotData, int index) : base(lotData, index)
	{
		this.lotData = lotData;
		this.visitorArea = ZooSection.instance.visitorArea;
		Core.backgroundStage.AddChild(this._backgroundContainer = new FContainer());
		// The background lives on Core.backgroundStage rather than inside the lot, so it is
		// shifted by the lot index here.
		this._backgroundContainer.x = index * Config.LOT_WIDTH + Config.LOT_X;
		this._backgroundContainer.y = Config.LOT_Y;
		base.AddChild(this._backContainer = new FContainer());
		this._backContainer.SetPosition(Config.LOT_X, Config.LOT_Y);
		this._backgroundContainer.AddChild(this._floorTileMap = new FRepeatMeshSprite("Walls/concrete", Config.LOT_WIDTH, Config.LOT_HEIGHT + 5f));
		this._floorTileMap.SetAnchor(0f, 0f);
		// Runs after the floor is added so the stairs draw above it, and before the walls are
		// added so the walls draw above the stairs.
		this.CreateStuff();
		// Walls start above the walkway rows, 12 per row plus 1. With 2 rows they start at 25 and
		// are the visible height minus 27 tall.
		float wallY = 12f * Config.WALKWAY_ROWS + 1f;
		float height = Config.LOT_VISIBLE_HEIGHT - wallY - 2f;
		this._backgroundContainer.AddChild(this._leftWall = new FRepeatMeshSprite("Walls/wallL_entrance", Config.WALL_WIDTH, height));
		this._leftWall.SetAnchor(0f, 0f);
		this._leftWall.x = 0f;
		this._leftWall.y = wallY;
		wallY = 12f * Config.WALKWAY_ROWS + 1f;
		height = Config.LOT_VISIBLE_HEIGHT - wallY - 2f;
		this._backgroundContainer.AddChild(this._rightWall = new FRepeatMeshSprite("Walls/wallR_entrance", Config.WALL_WIDTH, height));
		// Anchored on its right edge so the wall sits inside the lot at LOT_WIDTH.
		this._rightWall.SetAnchor(1f, 0f);
		this._rightWall.x = Config.LOT_WIDTH;
		this._rightWall.y = wallY;
		int visitorCount;
		// The crowd grows with the zoo: 5 visitors with no pens, 10 with up to four pens, and a
		// random 20 to 30 after that.
		if (Core.zooData.penDatas.Count == 0)
		{
			visitorCount = 5;
		}
		else if (Core.zooData.penDatas.Count <= 4)
		{
			visitorCount = 10;
		}
		else
		{
			visitorCount = RXRandom.Range(20, 30);
		}
		// The group's bounds span this lot's width and stop short of the walkway rows.
		this._visitorGroup = new VisitorGroup(visitorCount, new RXRect(index * Config.LOT_WIDTH, 0f, Config.LOT_WIDTH, Config.LOT_HEIGHT - 12f * Config.WALKWAY_ROWS));
		ZooSection.instance.AddVisitorGroup(this._visitorGroup);
		// The starting mode comes from the accountant, and a zero-duration UpdateMode applies its
		// tint at once.
		this._zooMode = ((!Core.accountant.IsDisco()) ? ZooMode.Normal : ZooMode.Disco);
		this.UpdateMode(0f);
		this.ListenForUpdate(new Futile.FutileUpdateDelegate(this.HandleUpdate));
	}

	private void CreateStuff()
	{
		float width = Config.LOT_WIDTH;
		float visibleHeight = Config.LOT_VISIBLE_HEIGHT;
		// The middle band's reference height. With a visible height of 200, this is 115; the arch,
		// lower stairs, trees and lower benches are placed relative to it.
		float middleY = visibleHeight / 2f + 15f;
		float lotX = this.index * Config.LOT_WIDTH;
		float wallThickness = 10f;
		// Three blocking strips 10 units thick. The top one runs along the top edge. The side ones
		// are centred on the lot's left and right boundaries, half over the neighbour, and run
		// from the walkway top up to the visible height.
		this.visitorArea.AddBlockingRect(this._topWallRect = new RXRect(lotX, visibleHeight - wallThickness, width, wallThickness));
		this.visitorArea.AddBlockingRect(this._leftWallRect = new RXRect(lotX - wallThickness / 2f, 12f * Config.WALKWAY_ROWS, wallThickness, visibleHeight - 12f * Config.WALKWAY_ROWS));
		this.visitorArea.AddBlockingRect(this._rightWallRect = new RXRect(lotX + width - wallThickness / 2f, 12f * Config.WALKWAY_ROWS, wallThickness, visibleHeight - 12f * Config.WALKWAY_ROWS));
		CollidableEntity leftGarden = this.AddCollidable(EntranceCD.topGardenCD, 20f, visibleHeight - 4f);
		// Mirrored so the left garden faces the right one.
		leftGarden.holder.scaleX = -1f;
		this.AddCollidable(EntranceCD.topGardenCD, width - 20f, visibleHeight - 4f);
		FSprite stairs;
		this._backgroundContainer.AddChild(stairs = new FSprite(EntranceCD.path + "stairs"));
		stairs.SetPosition(width / 2f, visibleHeight - 22f);
		stairs.width = width;
		stairs.alpha = 0.2f;
		this._backgroundContainer.AddChild(stairs = new FSprite(EntranceCD.path + "stairs"));
		stairs.SetPosition(width / 2f, middleY - 16f);
		stairs.width = width;
		stairs.alpha = 0.2f;
		// The arch and fountain take world x with lotX added, because this overload does not add
		// the lot offset. The CollidableData placements pass lot-local x instead.
		this.AddCollidable(new ArchEntity(this.visitorArea, lotX + width / 2f, middleY - 5f));
		this.AddCollidable(EntranceCD.archShadowCD, width / 2f + 1f, middleY - 21f);
		this.AddCollidable(EntranceCD.garbageCanCD, 8f, visibleHeight - 37f);
		this.AddCollidable(EntranceCD.garbageCanCD, width - 8f, visibleHeight - 37f);
		this.AddCollidable(EntranceCD.smallTreeCD, 7f, middleY - 29f);
		this.AddCollidable(EntranceCD.smallTreeCD, width - 7f, middleY - 29f);
		this.AddCollidable(new FountainEntity(this.visitorArea, lotX + width / 2f, middleY / 2f));
		this.AddCollidable(EntranceCD.benchLeftCD, 6f, visibleHeight - 53f);
		this.AddCollidable(EntranceCD.benchLeftCD, 6f, middleY - 44f);
		this.AddCollidable(EntranceCD.benchRightCD, width - 6f, visibleHeight - 53f);
		this.AddCollidable(EntranceCD.benchRightCD, width - 6f, middleY - 44f);
		this.AddCollidable(EntranceCD.entryBuildingCD, width - 18f, 12f * Config.WALKWAY_ROWS + 27.5f);
		// The Ball Shop stand appears once toys are unlocked (then or later, in HandleUpdate).
		if (Core.playerData.areToysUnlocked)
		{
			this._toyStand = new ToyStandEntity(this.visitorArea, this.index * Config.LOT_WIDTH + 19f, 12f * Config.WALKWAY_ROWS);
			this.visitorArea.AddEntity(this._toyStand);
		}
	}

	private void HandleUpdate()
	{
		if (this._toyStand != null || !Core.playerData.areToysUnlocked) return;
		this._toyStand = new ToyStandEntity(this.visitorArea, this.index * Config.LOT_WIDTH + 19f, 12f * Config.WALKWAY_ROWS);
		this.visitorArea.AddEntity(this._toyStand);
	}

	private CollidableEntity AddCollidable(CollidableData collidableData, float startX, float startY)
	{
		// Turns lot-local x into world x; y is already shared by all lots.
		startX += this.index * Config.LOT_WIDTH;
		return this.AddCollidable(new CollidableEntity(collidableData, this.visitorArea, startX, startY));
	}

	private CollidableEntity AddCollidable(CollidableEntity entity)
	{
		// Tracked so Destroy can remove every placed collidable from the visitor area.
		this._collidableEntities.Add(entity);
		this.visitorArea.AddEntity(entity);
		return entity;
	}

	public override void UpdateMode(float duration)
	{
		Color to;
		if (this._zooMode == ZooMode.Disco)
		{
			to = DZColors.DISCO_TINT;
		}
		else
		{
			to = UnityEngine.Color.white;
		}
		DZUtils.GoToColor(this._floorTileMap, duration, to);
		DZUtils.GoToColor(this._rightWall, duration, to);
		DZUtils.GoToColor(this._leftWall, duration, to);
	}

	public override string GetVisitorSaying()
	{
		return Config.ENTRANCE_VISITOR_SAYINGS.GetRandomItem();
	}

	public override void Destroy()
	{
		// Undoes the constructor's registrations in the shared visitor area and zoo section.
		this.visitorArea.RemoveBlockingRect(this._topWallRect);
		this.visitorArea.RemoveBlockingRect(this._leftWallRect);
		this.visitorArea.RemoveBlockingRect(this._rightWallRect);
		ZooSection.instance.RemoveVisitorGroup(this._visitorGroup);
		for (int i = 0; i < this._collidableEntities.Count; i++)
		{
			this.visitorArea.RemoveEntity(this._collidableEntities[i]);
		}
		this._backgroundContainer.RemoveFromContainer();
		if (this._toyStand != null)
		{
			this.visitorArea.RemoveEntity(this._toyStand);
		}
	}

	public EntranceLotData lotData;

	public EntityArea visitorArea;

	private FRepeatMeshSprite _floorTileMap;

	private FContainer _backgroundContainer;

	private FContainer _backContainer;

	private FRepeatMeshSprite _rightWall;

	private FRepeatMeshSprite _leftWall;

	private RXRect _leftWallRect;

	private RXRect _rightWallRect;

	private RXRect _topWallRect;

	private VisitorGroup _visitorGroup;

	private ToyStandEntity _toyStand;

	private List<CollidableEntity> _collidableEntities = new List<CollidableEntity>();
}
