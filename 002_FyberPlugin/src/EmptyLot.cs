/*
 * Builds the placeholder lot shown where no pen exists yet. It has a dirt floor, a walkway with an
 * extra broken end, a left wall, a fence, construction props, a few workers and a rotated credits
 * label in the margin. Unlike the construction lot, it has no right or top wall, its entity bounds
 * extend past the right edge, and its props sit at fixed spots instead of being rolled. A timer
 * makes random workers speak, and Destroy removes the two blocking rects and the visitor group
 * registered in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using UnityEngine;

public class EmptyLot : Lot
{
    public EmptyLotData lotData;
    
    private FContainer _backgroundContainer;
    private FRepeatMeshSprite _dirtTileMap;
    private FSimpleTileMap _walkwayTileMap;
    private EntityArea _entityArea;
    private FRepeatMeshSprite _leftWall;
    private FSimpleTileMap _bottomWall;
    private RXRect _bottomWallRect;
    private RXRect _endOfWalkwayRect;
    private VisitorGroup _visitorGroup;
    
    public int walkwayCols;
    public int walkwayRows;
    
    private List<WorkerEntity> _workerEntities = new List<WorkerEntity>();
    public float timeUntilNextBubble;
    
    private List<FSprite> _colorableSprites = new List<FSprite>();
    private DualLabel _creditsLabel;

    public EmptyLot(EmptyLotData lotData, int index) : base(lotData, index)
    {
        this.lotData = lotData;
        
        walkwayCols = 5;
        walkwayRows = Config.WALKWAY_ROWS;
        
        timeUntilNextBubble = RXRandom.Range(1f, 10f);
        
        Core.backgroundStage.AddChild(_backgroundContainer = new FContainer());
        _backgroundContainer.x = index * Config.LOT_WIDTH + Config.LOT_X;
        _backgroundContainer.y = 0 + Config.LOT_Y;
        
        AddChild(_entityArea = new EntityArea());
        _entityArea.x = Config.LOT_X;
        _entityArea.y = Config.LOT_Y;
            
        // Bounds start 12 px in and reach 80 px past the right edge so entities can roam the
        // margin. edgeWalkwayBounds already includes the walkway and is subtracted again from the
        // height, e.g. with 3 rows bounds.y = 40 and the height is LOT_VISIBLE_HEIGHT - 84.
        float walkwayBounds = 12;
        float edgeWalkwayBounds = 4 + Config.WALKWAY_ROWS * 12;
        _entityArea.bounds.x = (walkwayBounds);
        _entityArea.bounds.width = (Config.LOT_WIDTH - walkwayBounds * 2 + 80);
        _entityArea.bounds.y = (edgeWalkwayBounds);
        _entityArea.bounds.height = (Config.LOT_VISIBLE_HEIGHT - 4 - _entityArea.bounds.y - edgeWalkwayBounds);
        
        // The dirt is 100 px wider than the lot and starts at y 0, so it also lies under the
        // walkway and the extended right area.
        _dirtTileMap = new FRepeatMeshSprite("Region/Construction/dirtfloor", Config.LOT_WIDTH + 100, Config.LOT_HEIGHT + 5);
        _dirtTileMap.SetAnchor(0, 0);
        _backgroundContainer.AddChild(_dirtTileMap);
        
        FAtlasElement[] atlasElements = RXArrayUtil.CreateArrayFilledWithItem<FAtlasElement>(Futile.atlasManager.GetElementWithName("Walls/concrete"), walkwayCols * walkwayRows);
        _backgroundContainer.AddChild(_walkwayTileMap = new FSimpleTileMap(atlasElements, walkwayCols, walkwayRows, 16, 12));
        _walkwayTileMap.SetAnchor(0, 0);
        
        // Extends the walkway past walkwayCols: each row gets two extra tiles except the last,
        // which gets one, and the last tile in a row is concrete_part. With 3 rows, the rows at y
        // 0 and 12 get concrete at x 80 and concrete_part at x 96, and the row at y 24 gets only
        // concrete_part at x 80.
        for(int rowNum = 0; rowNum < walkwayRows; rowNum++) {
            
            int numColsForRow = rowNum == walkwayRows - 1 ? 1 : 2;
            
            float yy = rowNum * 12;
            
            for(int i=0; i<numColsForRow; i++) {
                
                float xx = i * 16 + walkwayCols * 16;
                
                FSprite myConcrete;
                if(i == numColsForRow - 1) {
                    myConcrete = new FSprite("Region/Construction/concrete_part");
                } else {
                    myConcrete = new FSprite("Walls/concrete");
                }
                // Added to _colorableSprites so UpdateMode tints these loose sprites along with
                // the tilemaps.
                _colorableSprites.Add(myConcrete);
                myConcrete.SetAnchor(0, 0);
                myConcrete.SetPosition(xx, yy);
                _backgroundContainer.AddChild(myConcrete);
            }
        }
        
        float sidewallY = walkwayRows * 12;
        // Only a left wall is drawn; its height stops 2 px below the visible top.
        float sidewallHeight = Config.LOT_VISIBLE_HEIGHT - sidewallY - 2;
        _backgroundContainer.AddChild(_leftWall = new FRepeatMeshSprite("Walls/wallL", Config.WALL_WIDTH, sidewallHeight));
        _leftWall.SetAnchor(0, 0);
        _leftWall.x = 0;
        _leftWall.y = sidewallY;
        
        atlasElements = RXArrayUtil.CreateArrayFilledWithItem<FAtlasElement>(Futile.atlasManager.GetElementWithName("Walls/fence"), walkwayCols);
        _entityArea.frontContainer.AddChild(_bottomWall = new FSimpleTileMap(atlasElements, walkwayCols, 1, 16, 16));
        _bottomWall.SetAnchor(0, 0);
        _bottomWall.x = 0;
        _bottomWall.y = walkwayRows * 12;
        
        // Fence end piece placed right after the fence tiles (x = walkwayCols * 16) and, like
        // them, in the front container.
        FSprite myFence = new FSprite("Region/Construction/fence_part");
        myFence.SetAnchor(0, 0);
        myFence.SetPosition(walkwayCols * 16, walkwayRows * 12);
        _colorableSprites.Add(myFence);
        _entityArea.frontContainer.AddChild(myFence);
        
        // One column wider than the fence tiles so it also covers fence_part: (5 + 1) * 16 = 96 px
        // with 5 columns.
        _bottomWallRect = new RXRect(index * Config.LOT_WIDTH, walkwayRows * 12, (walkwayCols + 1) * 16, 20);
        ZooSection.instance.visitorArea.AddBlockingRect(_bottomWallRect);
        
        // A 20 px column starting 6 px before the walkway's end (x 74 within the lot for 5
        // columns) and spanning every walkway row, so visitors stop at the end of the walkway.
        _endOfWalkwayRect = new RXRect(index * Config.LOT_WIDTH + walkwayCols * 16 - 6, 0, 20, walkwayRows * 12);
        ZooSection.instance.visitorArea.AddBlockingRect(_endOfWalkwayRect);
        
        // The visitor count range starts at 0 here, so the group may be empty.
        _visitorGroup = new VisitorGroup(RXRandom.Range(0, 3), new RXRect(index * Config.LOT_WIDTH, -5, walkwayCols * 16 - 10, walkwayRows * 12));
        ZooSection.instance.AddVisitorGroup(_visitorGroup);
        
        CreateConstructionCollidables();
        CreateWorkers();
        
        // Rotated to read vertically and placed in the margin right of the lot, 25 px past its
        // midpoint and halfway up the visible height; UpdateMode dims it in disco mode.
        _creditsLabel = new DualLabel(DZFonts.MEDIUM, "Made by @JaneSample and @JohnExample");
        _creditsLabel.rotation = -90;
        _creditsLabel.SetAnchor(0.5f, 0);
        _creditsLabel.x = Config.LOT_WIDTH + (Config.WIDTH - Config.LOT_WIDTH)/2 + 25;
        _creditsLabel.y = Config.LOT_VISIBLE_HEIGHT/2;
        _creditsLabel.alpha = 0.7f;
        _backgroundContainer.AddChild(_creditsLabel);
        
        ListenForUpdate(HandleUpdate);
        
        _zooMode = Core.accountant.IsDisco() ? ZooMode.Disco : ZooMode.Normal;
        UpdateMode(0);
    }
    
    /// <summary>
    /// Fixed layout: no DZRandom state is pushed, and only the cone jitter is random. Positions
    /// derive from walkwayCols, e.g. with 5 columns the fence posts sit at x 104, concrete_flat at
    /// 117, wall_flat at 127 and the benches at 104 and 88.
    /// </summary>
    private void CreateConstructionCollidables()
    {
        float width = Config.LOT_WIDTH;
        float height = Config.LOT_VISIBLE_HEIGHT;
        
        string folder = "Region/Construction/";
        
        _entityArea.AddBlockingRect(new RXRect(0, 0, 16 * (walkwayCols + 1) + 10, walkwayRows * 12 + 10));

        CollidableData cone = new CollidableData(folder + "cone", new RXRect(-5, 0, 10, 6));
        
        CollidableData digger = new CollidableData(folder + "digger", new RXRect(-30, -20, 60, 30)).SetAnchor(0.5f, 0.5f);
        CollidableData bulldozer = new CollidableData(folder + "bulldozer", new RXRect(-20, -5, 40, 20));
        
        CollidableData fallenSign = new CollidableData(folder + "fallensign", new RXRect(-6, 0, 12, 12)).SetShouldBeAtBack(true);
        CollidableData dirtPile = new CollidableData(folder + "dirt_pile", new RXRect(-10, 0, 20, 16));
        
        CollidableData potty = new CollidableData(folder + "potty", new RXRect(-8, 0, 16, 8));
        
        CollidableData fencePosts = new CollidableData(folder + "fence_posts", new RXRect(-10, 0, 20, 12));
        CollidableData concreteFlat = new CollidableData(folder + "concrete_flat", new RXRect(-10, 0, 20, 12));
        CollidableData wallFlat = new CollidableData(folder + "wall_flat", new RXRect(-10, 0, 20, 12));
        
        AddCollidable(potty, 20, height - 25);
        AddCollidable(potty, 30, height - 25);
        AddCollidable(potty, 40, height - 25);
        
        AddCollidable(fallenSign, width/2 + 30, height/2 - 30);
        
        AddCollidable(fencePosts, 16 * (walkwayCols + 1) + 8, walkwayRows * 12);
        
        AddCollidable(concreteFlat, 16 * (walkwayCols + 2) + 5, (walkwayRows - 1) * 12 - 3);
        
        AddCollidable(wallFlat, 16 * (walkwayCols + 2) + 15, walkwayRows * 12 + 4);
        
        float benchX = 16 * (walkwayCols + 1) + 8;
        float benchY = walkwayRows * 12 + 11;
        AddCollidable(EntranceCD.benchBottomCD, benchX, benchY);
        AddCollidable(EntranceCD.benchBottomCD, benchX - 16, benchY);
        
        AddCollidable(EntranceCD.garbageCanCD, width/2 + 20, 6);
        
        // A line of cones at x = 16 * walkwayCols - 5 (75 for 5 columns), stepping down 6 px from
        // the walkway top. With 3 rows yy runs 31, 25, 19, 13, 7, 1, giving six cones, each
        // jittered ±2 px in x.
        float doordX = 16 * walkwayCols - 5;
        for(float yy = walkwayRows * 12 - 5; yy >= 1; yy -= 6) {
            AddCollidable(cone, doordX + RXRandom.Range(-2f, 2f), yy);
        }
    }
    
    private CollidableEntity AddCollidable(CollidableData collidableData, float startX, float startY)
    {
        return AddCollidable(new CollidableEntity(collidableData, _entityArea, startX, startY));
    }
    
    private CollidableEntity AddCollidable(CollidableEntity entity)
    {
        _entityArea.AddEntity(entity);
        return entity;
    }
    
    private void CreateWorkers()
    {
        int loopLimit = 0;
        
        float padding = 10;
        
        // Only RXRandom.Range(2, 5) workers are sought, and x may reach LOT_WIDTH + 50, into the
        // bounds extended to the right.
        int numWorkers = RXRandom.Range(2, 5);
        while (_workerEntities.Count < numWorkers && (loopLimit++) < 300) {
            float xx = RXRandom.Range(0 + padding, Config.LOT_WIDTH + 50);
            float yy = RXRandom.Range(0 + padding, Config.LOT_HEIGHT - padding);
            if (!_entityArea.CheckPointHit(xx, yy)) {
                WorkerEntity workerEntity = new WorkerEntity(_entityArea, xx, yy, WorkerEntity.WorkerType.Construction);
                _entityArea.AddEntity(workerEntity);
                _workerEntities.Add(workerEntity);
            }
        }
    }
    
    /// <summary>
    /// Same bubble timer as the construction lot, but there is no build timer to watch here.
    /// </summary>
    private void HandleUpdate()
    {
        if(timeUntilNextBubble > 0) {
            timeUntilNextBubble -= Time.deltaTime;
            if(timeUntilNextBubble <= 0) {
                WorkerEntity randomEntity = RXRandom.GetRandomItem(_workerEntities);
                string randomText = Config.CONSTRUCTION_WORKER_SAYINGS.GetRandomItem();
                if (_zooMode == ZooMode.Disco)
                {
                    randomText += "!!";
                }
                MooBubble bubble = new MooBubble(randomEntity, randomEntity.x < Config.LOT_WIDTH / 2, randomText, MooBubbleType.Animal);
                ZooSection.instance.bubbleContainer.AddChild(bubble);
                timeUntilNextBubble = RXRandom.Range(3f, 12f);
            }
        }
        
    }
    
    public override void UpdateMode(float duration)
    {
        Color color;
        if(_zooMode == ZooMode.Disco) {
            color = DZColors.DISCO_TINT;
            // The credits label is dimmed to 0.3 in disco mode and restored to 0.7 otherwise.
            _creditsLabel.alpha = 0.3f;
        } else {
            color = Color.white;
            _creditsLabel.alpha = 0.7f;
        }
        
        DZUtils.GoToColor(_dirtTileMap, duration, color);
        DZUtils.GoToColor(_walkwayTileMap, duration, color);
        DZUtils.GoToColor(_leftWall, duration, color);
        DZUtils.GoToColor(_bottomWall, duration, color);
        _entityArea.GoToMode(_zooMode, duration);
        for(int i=0; i<_colorableSprites.Count; i++) {
            DZUtils.GoToColor(_colorableSprites[i], duration, color);
        }
    }
    
    public override string GetVisitorSaying()
    {
        return Config.CONSTRUCTION_VISITOR_SAYINGS.GetRandomItem();
    }
    
    /// <summary>
    /// Both visitor-area rects must be removed, along with the visitor group and the background
    /// container that lives on the background stage.
    /// </summary>
    public override void Destroy()
    {
        ZooSection.instance.visitorArea.RemoveBlockingRect(_bottomWallRect);
        ZooSection.instance.visitorArea.RemoveBlockingRect(_endOfWalkwayRect);
        ZooSection.instance.RemoveVisitorGroup(_visitorGroup);
        _backgroundContainer.RemoveFromContainer();
    }
}
