/*
 * Builds a garden lot in three layers. Paths, grass, walls and a walkway go on the shared
 * background stage. A fence, trees and one trophy or dirt pile per region animal go into the lot's
 * own entity area. Lamps, benches and a blocking rectangle go into the zoo-wide visitor area. The
 * lot to the right decides the layout: a non-garden neighbour drops the right-hand path and widens
 * the grass, and a holding pen adds a right wall. Everything placed in shared containers is
 * recorded so Destroy can remove it, and UpdateMode tints all scenery for disco or normal mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class GardenLot : Lot 
{
	public GardenLotData lotData;

	FContainer _backgroundContainer;
	FRepeatMeshSprite _grass;
    FRepeatMeshSprite _fence;
    FRepeatMeshSprite _leftPathTileMap;
    FRepeatMeshSprite _rightPathTileMap;
    FRepeatMeshSprite _leftPathWall;
    FRepeatMeshSprite _rightPathWall;
    RXRect _blockingRect;

    FSimpleTileMap _walkwayTileMap;

    VisitorGroup _visitorGroup;

    public float timeUntilNextBubble;
    /// <summary>
    /// grassWidth is the lot minus one full path width; fullGrassWidth adds half a path back when
    /// the right path is omitted, so the grass then runs from x = PATH/2 right to the lot's edge.
    /// </summary>
    public float grassWidth;
    public float fullGrassWidth;

    public EntityArea _entityArea;
    FRepeatMeshSprite _rightWall;
    public bool shouldMakeWallOnRight;
    public bool shouldMakePathOnRight = true;

    public GardenLot(GardenLotData lotData, int index) : base(lotData, index)
    {
        this.lotData = lotData;

        if (ZooSection.instance != null)
        {
            // index + 1 is the lot immediately to the right of this one.
            LotData nextLotData = ZooSection.instance.GetLotDataAtIndex(index + 1);
            // An "is" test is false for null too, so a missing next lot also removes the right
            // path.
            if (!(nextLotData is GardenLotData))
                shouldMakePathOnRight = false;
            if (nextLotData is HoldingPenLotData)
                shouldMakeWallOnRight = true;
        }

		AddChild(_entityArea = new EntityArea());
		_entityArea.x = Config.LOT_X;
		_entityArea.y = Config.LOT_Y;

        // Each walkway row is 12 units tall, matching the 16x12 walkway tiles. Entities are kept
        // below the walkway plus a 4-unit margin; with 3 rows, for example, the area starts at y
        // 40.
        float blockedRow = Config.WALKWAY_ROWS * 12;
        float extraRow = 4;
        float bottomExtra = 4;
        _entityArea.bounds.x = 11;
        // Insets the area by 11 units on both sides of the lot.
        _entityArea.bounds.width = Config.LOT_WIDTH - _entityArea.bounds.x * 2;
        _entityArea.bounds.y = blockedRow + extraRow;
        _entityArea.bounds.height = Config.LOT_VISIBLE_HEIGHT - 4 - _entityArea.bounds.y - bottomExtra;

        grassWidth = Config.LOT_WIDTH - Config.GARDEN_PATH_WIDTH;
        fullGrassWidth = grassWidth;
        if (!shouldMakePathOnRight) {
            fullGrassWidth = grassWidth + Config.GARDEN_PATH_WIDTH / 2;
        }

        timeUntilNextBubble = RXRandom.Range(1f, 10f);

        // The background container lives on the shared background stage at world coordinates, not
        // under this lot, so Destroy must detach it explicitly.
        Core.backgroundStage.AddChild(_backgroundContainer = new FContainer());
		_backgroundContainer.x = index * Config.LOT_WIDTH + Config.LOT_X;
		_backgroundContainer.y = 0 + Config.LOT_Y;

        // Starts half a path in from the left and sits on top of the walkway rows.
        _grass = new FRepeatMeshSprite("Region/Farm/bg/empty", fullGrassWidth, Config.LOT_HEIGHT + 5);
        _grass.SetAnchor(0, 0);
        _grass.x = Config.GARDEN_PATH_WIDTH / 2;
        _grass.y = Config.WALKWAY_ROWS * 12;
        _backgroundContainer.AddChild(_grass);

        // The left path strip begins 2 units left of the lot and is 4 units wider than half a
        // path, so it overlaps the neighbouring lot's seam.
        _leftPathTileMap = new FRepeatMeshSprite("Walls/concrete", Config.GARDEN_PATH_WIDTH / 2 + 4, Config.LOT_HEIGHT);
        _leftPathTileMap.SetAnchor(0, 0);
        _leftPathTileMap.x = -2;
        _leftPathTileMap.y = Config.WALKWAY_ROWS * 12;
        _backgroundContainer.AddChild(_leftPathTileMap);

        if (shouldMakePathOnRight)
        {
            _rightPathTileMap = new FRepeatMeshSprite("Walls/concrete", Config.GARDEN_PATH_WIDTH / 2 + 4, Config.LOT_HEIGHT);
            _rightPathTileMap.SetAnchor(0, 0);
            // Mirrors the left strip: it starts 2 units left of where the right half-path begins.
            _rightPathTileMap.x = Config.LOT_WIDTH - Config.GARDEN_PATH_WIDTH / 2 - 2;
            _rightPathTileMap.y = Config.WALKWAY_ROWS * 12;
            _backgroundContainer.AddChild(_rightPathTileMap);
        }

        // cols comes from the base Lot; the same concrete element is repeated for every walkway
        // tile.
        FAtlasElement[] walkwayElements = RXArrayUtil.CreateArrayFilledWithItem(Futile.atlasManager.GetElementWithName("Walls/concrete"), cols * Config.WALKWAY_ROWS);

        // Covers y 0 up to WALKWAY_ROWS * 12, exactly where grass, paths and walls begin.
        _backgroundContainer.AddChild(_walkwayTileMap = new FSimpleTileMap(walkwayElements, cols, Config.WALKWAY_ROWS, 16, 12));
        _walkwayTileMap.SetAnchor(0, 0);

        _leftPathWall = new FRepeatMeshSprite("Walls/comboWall", 16, Config.LOT_HEIGHT);
        _leftPathWall.SetAnchor(0, 0);
        // The 16-wide wall overlaps the inner 5 units of the left path strip.
        _leftPathWall.x = _leftPathTileMap.x + _leftPathTileMap.width - 5;
        _leftPathWall.y = Config.WALKWAY_ROWS * 12;
        _backgroundContainer.AddChild(_leftPathWall);
        
        if (shouldMakePathOnRight)
        {
            _rightPathWall = new FRepeatMeshSprite("Walls/comboWall", 16, Config.LOT_HEIGHT);
            _rightPathWall.SetAnchor(0, 0);
            // Placed 11 units left of the right path so that, being 16 wide, it overlaps that
            // strip by 5 units, mirroring the left wall.
            _rightPathWall.x = _rightPathTileMap.x - 11;
            _rightPathWall.y = Config.WALKWAY_ROWS * 12;
            _backgroundContainer.AddChild(_rightPathWall);
        }

        if (shouldMakeWallOnRight)
        {
            _backgroundContainer.AddChild(_rightWall = new FRepeatMeshSprite("Walls/wallR", Config.WALL_WIDTH, Config.LOT_VISIBLE_HEIGHT + 5));
            // Right anchor lines the wall's right edge up with the lot's right edge.
            _rightWall.SetAnchor(1, 0);
            _rightWall.x = Config.LOT_WIDTH;
            _rightWall.y = Config.WALKWAY_ROWS * 12;
        }

        _fence = new FRepeatMeshSprite("Garden/Fence", fullGrassWidth, 16);
        _fence.SetAnchor(0, 0);
        _fence.x = Config.GARDEN_PATH_WIDTH / 2;
        _fence.y = Config.WALKWAY_ROWS * 12;
        // The fence goes into the entity area's front container instead of the background
        // container; UpdateMode still tints it directly.
        _entityArea.frontContainer.AddChild(_fence);

        // World-space rectangle covering the grass plus 4 units on each side, which keeps visitors
        // out of the garden. Destroy removes this same object, so the field must not be
        // reassigned.
        _blockingRect = new RXRect(index * Config.LOT_WIDTH + Config.GARDEN_PATH_WIDTH/2 - 4, Config.WALKWAY_ROWS * 12, fullGrassWidth + 8, Config.LOT_HEIGHT);
        ZooSection.instance.visitorArea.AddBlockingRect(_blockingRect);

        // Both helpers depend on shouldMakePathOnRight, grassWidth and the entity area set above.
        CreateZooCollidables();
        CreateGardenCollidables();

		// The visitor group's size is drawn by RXRandom.Range(5, 10), and its area spans this
		// lot's full width in world coordinates, starting 5 units below zero.
		_visitorGroup = new VisitorGroup(RXRandom.Range(5, 10), new RXRect(index * Config.LOT_WIDTH, -5, Config.LOT_WIDTH, Config.LOT_VISIBLE_HEIGHT));
        ZooSection.instance.AddVisitorGroup(_visitorGroup);

        ListenForUpdate(HandleUpdate);

        // Initial mode comes from the accountant; UpdateMode with its default zero duration then
        // applies the matching tint.
        _zooMode = Core.accountant.IsDisco() ? ZooMode.Disco : ZooMode.Normal;
        UpdateMode();
	}

    public static CollidableData smallTreeCD = new CollidableData("Garden/Tree", new RXRect(-3, -1, 6, 3));
    /// <summary>
    /// A zero-size collision rect, drawn at the back and centred on its position.
    /// </summary>
    public static CollidableData dirtPileCD = new CollidableData("Garden/DirtPile", new RXRect(0, 0, 0, 0)).SetShouldBeAtBack(true).SetAnchor(0.5f, 0.5f);
    public static CollidableData coneCD = new CollidableData("Garden/Cone", new RXRect(-5, 0, 10, 6));
    public static CollidableData dirtLumpCD = new CollidableData("Garden/DirtLump", new RXRect(-10, 0, 20, 16));

    #region Setup
    /// <summary>
    /// Only entities added to the shared visitor area are recorded here; garden entities live in
    /// _entityArea, a child of this lot.
    /// </summary>
    public List<CollidableEntity> _visitorCollidables = new List<CollidableEntity>();
    void CreateZooCollidables()
    {
        // A negative amount pushes both the left and right items 4 units outward from the path's
        // inner edges.
        float leftXAmount = -4;
        float leftX = Config.GARDEN_PATH_WIDTH / 2 + leftXAmount;
        float rightX = Config.LOT_WIDTH - Config.GARDEN_PATH_WIDTH / 2 - leftXAmount;
        float topY = Config.WALKWAY_ROWS * 12;
        // bottomY is the span below the walkway, so the 0.1, 0.45 and 0.8 factors place objects at
        // fractions of the path's length.
        float bottomY = Config.LOT_VISIBLE_HEIGHT - topY;
        float startX = index * Config.LOT_WIDTH;
        EntityArea area = ZooSection.instance.visitorArea;

        // This overload adds the lot's world offset itself, while LampEntity below is given startX
        // + local x directly.
        AddZooCollidable(EntranceCD.benchRightCD, leftX, topY + bottomY * 0.45f);

        LampEntity lampEntity;
        lampEntity = new LampEntity(area, startX + leftX - 0.5f, topY + bottomY * 0.8f);
        AddZooCollidable(lampEntity);

        lampEntity = new LampEntity(area, startX + leftX - 0.5f, topY + bottomY * 0.1f);
        AddZooCollidable(lampEntity);

        if (shouldMakePathOnRight)
        {
            AddZooCollidable(EntranceCD.benchLeftCD, rightX, topY + bottomY * 0.45f);

            lampEntity = new LampEntity(area, startX + rightX + 0.5f, topY + bottomY * 0.8f);
            AddZooCollidable(lampEntity);

            lampEntity = new LampEntity(area, startX + rightX + 0.5f, topY + bottomY * 0.1f);
            AddZooCollidable(lampEntity);
        }

        {
            // A lamp at the centre of the lot on the walkway's top edge, placed whether or not
            // there is a right path.
            float y = Config.WALKWAY_ROWS * 12;
            lampEntity = new LampEntity(area, startX + Config.LOT_WIDTH / 2, y);
            AddZooCollidable(lampEntity);
        }
    }

    CollidableEntity AddZooCollidable(CollidableData collidableData, float startX, float startY)
    {
        // Converts lot-local x to world x; y is left unchanged.
        startX += index * Config.LOT_WIDTH;
        return AddZooCollidable(new CollidableEntity(collidableData, ZooSection.instance.visitorArea, startX, startY));
    }

    CollidableEntity AddZooCollidable(CollidableEntity entity)
    {
        ZooSection.instance.visitorArea.AddEntity(entity);
        _visitorCollidables.Add(entity);
        return entity;
    }

    void CreateGardenCollidables()
    {
        // Coordinates here are local to _entityArea.
        float xInset = Config.GARDEN_PATH_WIDTH / 2 ;
        
        float top = Config.WALKWAY_ROWS * 12;
        float width = Config.LOT_WIDTH;
        float height = Config.LOT_VISIBLE_HEIGHT - top;
        float leftX = xInset + 38;
        // leftX1 to leftX3 are used as y positions, at 75%, 47.5% and 20% of the height below the
        // walkway.
        float leftX1 = top + height * 0.75f;
        float leftX2 = top + height * 0.475f;
        float leftX3 = top + height * 0.20f;
        float rightX = xInset + grassWidth - 38;

        float treeXAmount = 6;
        float statueXAmount = 6;

        // Tree rows sit midway between statue rows; for example, with top 36 and height 100,
        // leftX1 is 111 and leftX2 is 83.5, so the row goes at 97.25.
        AddThreeTrees(leftX - treeXAmount, (leftX1 + leftX2) / 2);
        AddThreeTrees(leftX - treeXAmount, (leftX2 + leftX3) / 2 - 3);
        AddThreeTrees(leftX - treeXAmount, top + 7);

        AddThreeTrees(rightX + treeXAmount, (leftX1 + leftX2) / 2);
        AddThreeTrees(rightX + treeXAmount, (leftX2 + leftX3) / 2 - 3);
        AddThreeTrees(rightX + treeXAmount, top + 7);

        // Indices 0 to 5 read the region's first six animals, so the region must hold at least
        // six. The left column faces right and the right column faces left.
        AddStatue(0, leftX - statueXAmount, leftX1, true);
        AddStatue(1, leftX - statueXAmount, leftX2, true);
        AddStatue(2, leftX - statueXAmount, leftX3, true);
        AddStatue(3, rightX + statueXAmount, leftX1, false);
        AddStatue(4, rightX + statueXAmount, leftX2, false);
        AddStatue(5, rightX + statueXAmount, leftX3, false);
    }

    CollidableEntity AddGardenCollidable(CollidableData collidableData, float startX, float startY)
    {
        return AddGardenCollidable(new CollidableEntity(collidableData, _entityArea, startX, startY));
    }

    CollidableEntity AddGardenCollidable(CollidableEntity entity)
    {
        _entityArea.AddEntity(entity);
        return entity;
    }

    void AddStatue(int animalIndex, float startX, float startY, bool shouldFaceRight)
    {
        // Rounds to a whole unit, then raises the position by 6; the dirt-pile branch lowers it 3
        // again.
        startY = Mathf.Round(startY);
        startY -= 6;

        AnimalData animalData = lotData.region.animalDatas[animalIndex];

        int freedCount = animalData.GetFreedCount();
        PenData penData = Core.zooData.GetPenForAnimal(animalData);
        // An animal with no pen counts as having zero animals.
        int animalCount = penData == null ? 0 : penData.count;
        // A trophy shows once any animal has been freed or the pen is full; a full pen with zero
        // freed still passes freedCount 0 to the trophy lookup.
        if (freedCount > 0 || animalCount == Config.MAX_ANIMALS_PER_PEN)
        {
            TrophyType trophyType = TrophyType.GetTrophyTypeForFreedCount(freedCount);

            AddGardenCollidable(new TrophyEntity(animalData, trophyType, shouldFaceRight, _entityArea, startX, startY));
        }
        else
        {
            startY += 3;
            CollidableEntity dirtPileEntity = AddGardenCollidable(dirtPileCD, startX, startY);
            // The pile is mirrored half the time, and each cone roll below is independent, so a
            // pile gets zero, one or two cones.
            if (RXRandom.Float() < 0.5f)
                dirtPileEntity.holder.scaleX = -1;

            if (RXRandom.Float() < 0.4f)
                AddGardenCollidable(coneCD, startX + RXRandom.Range(-10f, 10f), startY + RXRandom.Range(-3f, 1f));
            if (RXRandom.Float() < 0.1f)
                AddGardenCollidable(coneCD, startX + RXRandom.Range(-10f, 10f), startY + RXRandom.Range(-3f, 1f));
        }
    }

    /// <summary>
    /// Three trees 12 units apart, centred on startX.
    /// </summary>
    void AddThreeTrees(float startX, float startY)
    {
        AddGardenCollidable(smallTreeCD, startX - 12, startY);
        AddGardenCollidable(smallTreeCD, startX, startY);
        AddGardenCollidable(smallTreeCD, startX + 12, startY);
    }
    #endregion

    void HandleUpdate()
	{
	}

	public override void UpdateMode(float duration = 0f)
	{
		Color color;
		if(_zooMode == ZooMode.Disco)
			color = DZColors.DISCO_TINT;
		else
			color = Color.white;

		DZUtils.GoToColor(_leftPathTileMap, duration, color);
        DZUtils.GoToColor(_grass, duration, color);
        DZUtils.GoToColor(_fence, duration, color);
        DZUtils.GoToColor(_leftPathWall, duration, color);

        DZUtils.GoToColor(_walkwayTileMap, duration, color);

		// The right-side sprites exist only for some neighbours, so each one is null-checked.
		if(_rightPathTileMap != null)
			DZUtils.GoToColor(_rightPathTileMap, duration, color);
        if(_rightPathWall != null)
            DZUtils.GoToColor(_rightPathWall, duration, color);
        if(_rightWall != null)
            DZUtils.GoToColor(_rightWall, duration, color);

        for(int i = 0; i < _colorableSprites.Count; i++)
        {
            DZUtils.GoToColor(_colorableSprites[i], duration, color);
        }

        // The entity area tints its own entities, including trophies and trees, for the same mode
        // and duration.
        _entityArea.GoToMode(_zooMode, duration);
    }

    List<FSprite> _colorableSprites = new List<FSprite>();

    public override string GetVisitorSaying()
    {
        return Config.GARDEN_VISITOR_SAYINGS.GetRandomItem();
    }

	public override void Destroy()
	{
	    // Every shared-area object added in the constructor is taken out here. The garden entities
	    // are not removed, because they belong to _entityArea, a child of this lot.
	    ZooSection.instance.RemoveVisitorGroup(_visitorGroup);
		_backgroundContainer.RemoveFromContainer();

        for (int i = 0; i < _visitorCollidables.Count; i++)
        {
            ZooSection.instance.visitorArea.RemoveEntity(_visitorCollidables[i]);
        }
		ZooSection.instance.visitorArea.RemoveBlockingRect(_blockingRect);
	}
}
