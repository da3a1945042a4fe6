/*
 * Builds one holding-pen lot of the zoo strip. It has a background layer on Core.backgroundStage,
 * an entity area holding decorations and the animals the quest manager reports as held, a fence
 * along the walkway, and a visitor group on the walkway in front. The constructor lays out
 * sprites, fills the pen, then applies the current normal or disco tint with no animation. Refresh
 * and RemoveOneAnimal keep the pen's animals in step with the held list. Destroy undoes the
 * constructor's registrations on the shared ZooSection objects.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class HoldingPenLot : Lot
{

    public HoldingPenLotData lotData;
    public EntityArea visitorArea;

    private FRepeatMeshSprite _floorTileMap;
    private FContainer _backgroundContainer;
    private FContainer _backContainer;
    private FRepeatMeshSprite _rightWall;
    private FRepeatMeshSprite _leftWall;
    private FSimpleTileMap _walkwayTileMap;
    private VisitorGroup _visitorGroup;
    private EntityArea _entityArea;
    private FRepeatMeshSprite _bottomWall;
    private RXRect _bottomWallRect;
    public int walkwayCols;
    public int walkwayRows;
    private List<AnimalEntity> _animalEntities;
    /// <summary>
    /// Decorations registered in the shared visitor area, kept so Destroy can remove them again.
    /// </summary>
    private List<CollidableEntity> _collidableEntities = new List<CollidableEntity>();

    public HoldingPenLot(HoldingPenLotData lotData, int index) : base(lotData, index)
    {
        this.lotData = lotData;

        walkwayCols = 5;
        walkwayRows = Config.WALKWAY_ROWS;	

        visitorArea = ZooSection.instance.visitorArea;

        // The background layer lives on the global background stage, not under this lot. It is
        // therefore placed by lot index in world x and must be detached explicitly in Destroy.
        Core.backgroundStage.AddChild(_backgroundContainer = new FContainer());
        _backgroundContainer.x = (index * Config.LOT_WIDTH) + Config.LOT_X;
        _backgroundContainer.y = 0 + Config.LOT_Y;

        AddChild(_backContainer = new FContainer());
        _backContainer.SetPosition (Config.LOT_X, Config.LOT_Y);

        AddChild(_entityArea = new EntityArea());
        _entityArea.x = Config.LOT_X;
        _entityArea.y = Config.LOT_Y;
        // Walkable bounds sit 11 units in from each side and start 4 units above the walkway rows,
        // which are 12 units each; for example, with 3 walkway rows bounds.y is 36 + 4 = 40. The
        // height runs up to 4 below the visible top, less another 4-unit band.
        float areaXInset = 11;
        float areaYInset = 4;
        _entityArea.bounds.x = areaXInset;
        _entityArea.bounds.width = Config.LOT_WIDTH - areaXInset * 2;
        _entityArea.bounds.y = (12 * walkwayRows) + areaYInset;
        _entityArea.bounds.height = Config.LOT_VISIBLE_HEIGHT - 4 - _entityArea.bounds.y - areaYInset;

        _backgroundContainer.AddChild(_floorTileMap = new FRepeatMeshSprite ("Region/Farm/bg/empty", Config.LOT_WIDTH, Config.LOT_HEIGHT + 5));
        _floorTileMap.y = walkwayRows * 12;
        _floorTileMap.SetAnchor (0, 0);

        _animalEntities = new List<AnimalEntity>();
        CreateStuff();
        CreateAnimals();

        float wallXInset = 0;
        // Both walls start one unit above the walkway strip and stop 2 units short of the visible
        // height.
        float leftWallY = 12 * Config.WALKWAY_ROWS + 1;
        float leftWallHeight = Config.LOT_VISIBLE_HEIGHT - leftWallY - 2;
        _backgroundContainer.AddChild(_leftWall = new FRepeatMeshSprite ("Walls/wallL", Config.WALL_WIDTH, leftWallHeight));
        _leftWall.SetAnchor (0, 0);
        _leftWall.x = 0 + wallXInset;
        _leftWall.y = leftWallY;
        float rightWallY = 12 * Config.WALKWAY_ROWS + 1;
        float rightWallHeight = Config.LOT_VISIBLE_HEIGHT - rightWallY - 2;
        _backgroundContainer.AddChild(_rightWall = new FRepeatMeshSprite ("Walls/wallR", Config.WALL_WIDTH, rightWallHeight));
        _rightWall.SetAnchor (1, 0);
        _rightWall.x = Config.LOT_WIDTH - wallXInset;
        _rightWall.y = rightWallY;

        var tileElements = RXArrayUtil.CreateArrayFilledWithItem<FAtlasElement>(Futile.atlasManager.GetElementWithName("Walls/fence"), cols);
        _entityArea.frontContainer.AddChild(_bottomWall = new FRepeatMeshSprite ("Walls/fence", Config.LOT_WIDTH, 16));
        _bottomWall.SetAnchor (0, 0);
        _bottomWall.x = 0;
        _bottomWall.y = walkwayRows * 12;
        // The fence's blocking rectangle is in the visitor area's space, where this lot starts at
        // index * LOT_WIDTH. It is 20 units tall against the 16-unit fence sprite.
        _bottomWallRect = new RXRect (index * Config.LOT_WIDTH, walkwayRows * 12, Config.LOT_WIDTH, 20);

        tileElements = RXArrayUtil.CreateArrayFilledWithItem<FAtlasElement>(Futile.atlasManager.GetElementWithName("Walls/concrete"), cols * walkwayRows);
        _backgroundContainer.AddChild(_walkwayTileMap = new FSimpleTileMap(tileElements, cols, walkwayRows, 16, 12));
        _walkwayTileMap.SetAnchor(0, 0);

        ZooSection.instance.visitorArea.AddBlockingRect (_bottomWallRect);

        // Visitors for this lot wander the walkway strip below the fence, from y 0 to the top of
        // the walkway rows.
        _visitorGroup = new VisitorGroup(RXRandom.Range(5, 10), new RXRect(index * Config.LOT_WIDTH, 0, Config.LOT_WIDTH, walkwayRows * 12));
        ZooSection.instance.AddVisitorGroup(_visitorGroup);

        ZooSection.instance.AddVisitorGroup(_visitorGroup);

        // The starting mode comes from the accountant and is applied with zero duration, so the
        // colors are set at once.
        _zooMode = Core.accountant.IsDisco() ? ZooMode.Disco : ZooMode.Normal;

        UpdateMode(0);
    }

    /// <summary>
    /// Places held animals at random points until the held list runs out,
    /// MAX_ANIMALS_VISUALLY_IN_HOLDING_PEN are shown, or 999 attempts pass. The list is shuffled
    /// first so that a capped pen shows a random subset. A point where _entityArea.CheckPointHit
    /// reports a hit is retried without using up an animal, and every placed animal wears the space
    /// helmet.
    /// </summary>
    public void CreateAnimals()
    {
        int iterations = 0;

        var availableAnimals = Core.questManager.GetHeldAnimalDataList();
        RXRandom.Shuffle<AnimalData>(availableAnimals);

        int tries = 0;
        while(availableAnimals.Count > 0 && _animalEntities.Count < Config.MAX_ANIMALS_VISUALLY_IN_HOLDING_PEN && ++tries < 1000)
        {
            var margin = 10f;
            float x = RXRandom.Range(0 + margin, Config.LOT_WIDTH - margin);
            // The y range keeps 12 more units of distance from both ends than the 10-unit margin
            // used for x.
            float y = RXRandom.Range(0 + margin + 12, Config.LOT_HEIGHT - margin - 12);

            if (_entityArea.CheckPointHit(x, y))
            {
                continue;
            }

            var data = availableAnimals.Pop();
            var animalEntity = new AnimalEntity(data, _entityArea, x, y);

            animalEntity.SetHat(Core.hatter.spaceHelmet);

            _entityArea.AddEntity(animalEntity);
            _animalEntities.Add(animalEntity);

            iterations++;
        }
    }

    /// <summary>
    /// Removes only the first entity whose animalData matches and adds no replacement; if none
    /// matches, nothing changes.
    /// </summary>
    public void RemoveOneAnimal(AnimalData animalData)
    {
        var length = _animalEntities.Count;
        for (int i = 0; i < length; i++)
        {
            var animalEntity = _animalEntities[i];
            if (animalEntity.animalData == animalData)
            {
                _entityArea.RemoveEntity(animalEntity);
                _animalEntities.RemoveAt(i);
                break;
            }
        }

    }

    /// <summary>
    /// Rebuilds the pen from scratch: every current animal entity is removed, then a fresh random
    /// placement is made from the current held list.
    /// </summary>
    public void Refresh()
    {
        for (int i = 0; i < _animalEntities.Count; i++)
        {
            _entityArea.RemoveEntity(_animalEntities[i]);
        }

        _animalEntities.Clear();

        CreateAnimals();
    }

    /// <summary>
    /// Places the barn and its sign near the right wall and a skyway piece at the right edge. exitY
    /// works out to walkwayHeight + 62, and the sign sits 42 units left of the barn and one unit
    /// lower.
    /// </summary>
    void CreateStuff()
    {
        float width = Config.LOT_WIDTH;
        float height = Config.LOT_VISIBLE_HEIGHT;

        float walkwayHeight = (walkwayRows * 12);

        // Create barn
        var collidableData = new CollidableData("Region/HoldingPen/barn", new RXRect(-27, -10, 54, 62)).SetAnchor(0.5f, 0.1f);
        // Create sign
        var sign = new CollidableData("Region/HoldingPen/sign", new RXRect(-19, -5, 38, 22));

        float exitX = width - 26;
        float exitY = walkwayHeight + 12 + 66 - 12 - 4;

        AddCollidable(collidableData, exitX, exitY);
        AddCollidable(sign, exitX - 42, exitY - 1);
        AddCollidable(new SpaceSkywayEntity(_entityArea, width - 16, walkwayHeight + 78, 16));
    }

    CollidableEntity AddCollidable(CollidableData collidableData, float startX, float startY)
    {
        return AddCollidable(new CollidableEntity(collidableData, _entityArea, startX, startY));
    }

    /// <summary>
    /// These decorations go into the shared visitor area, not the pen's entity area, and are
    /// recorded so Destroy can take them out.
    /// </summary>
    CollidableEntity AddCollidable(CollidableEntity entity)
    {
        _collidableEntities.Add(entity);
        visitorArea.AddEntity(entity);
        return entity;
    }

    /// <summary>
    /// Tints the floor, walls, fence and walkway toward the disco tint or white over duration, then
    /// passes the mode on to the entity area.
    /// </summary>
    public override void UpdateMode (float duration)
    {
        Color color;
        if (_zooMode == ZooMode.Disco)
        {
            color = DZColors.DISCO_TINT;
        }
        else 
        {
            color = Color.white;
        }

        DZUtils.GoToColor(_floorTileMap, duration, color);
        DZUtils.GoToColor(_rightWall, duration, color);
        DZUtils.GoToColor(_leftWall, duration, color);
        DZUtils.GoToColor(_bottomWall, duration, color);
        DZUtils.GoToColor(_walkwayTileMap, duration, color);

        _entityArea.GoToMode(_zooMode, duration);
    }

    public override string GetVisitorSaying ()
    {
        return Config.HOLDINGPAD_VISITOR_SAYINGS.GetRandomItem();
    }

    /// <summary>
    /// Removes the fence blocking rect, the visitor group and the registered decorations from the
    /// shared objects, then detaches the background layer from the background stage.
    /// </summary>
    public override void Destroy ()
    {
        visitorArea.RemoveBlockingRect (_bottomWallRect);

        ZooSection.instance.RemoveVisitorGroup (_visitorGroup);

        for (int i = 0; i < _collidableEntities.Count; i++) 
        {
            visitorArea.RemoveEntity(_collidableEntities[i]);
        }

        _backgroundContainer.RemoveFromContainer ();
    }
		
}
