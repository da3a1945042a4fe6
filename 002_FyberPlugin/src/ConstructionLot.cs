/*
 * Builds the view of a pen lot while it is being built. A dirt floor, concrete walkway, walls and
 * a front fence go on the background stage, and construction props and wandering workers go into
 * an EntityArea. Props are rolled from a DZRandom state keyed to the lot index, and workers are
 * placed afterwards so they avoid the props. Each frame a timer makes a random worker speak in a
 * bubble, and once the pen's build timer reaches zero the lot asks ZooSection to replace it.
 * Destroy removes the blocking rect and visitor group that the constructor registers with
 * ZooSection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConstructionLot : Lot
{
    public PenLotData lotData;
    
    /// <summary>
    /// Lives on Core.backgroundStage, not under this lot, so it is offset by the lot index by hand
    /// and must be detached explicitly in Destroy.
    /// </summary>
    private FContainer _backgroundContainer;
    private FRepeatMeshSprite _dirtTileMap;
    private FSimpleTileMap _walkwayTileMap;
    /// <summary>
    /// Holds props and workers; its bounds limit where entities roam, and its CheckPointHit is used
    /// to reject spawn points.
    /// </summary>
    private EntityArea _entityArea;
    private FSimpleTileMap _topWall;
    private FRepeatMeshSprite _leftWall;
    private FRepeatMeshSprite _rightWall;
    private FSimpleTileMap _bottomWall;
    private VisitorGroup _visitorGroup;
    
    public int walkwayCols;
    public int walkwayRows;
    
    private List<WorkerEntity> _workerEntities = new List<WorkerEntity>();
    /// <summary>
    /// Seconds until the next worker speech bubble; starts at 1–10 s and is reset to 3–12 s after
    /// each bubble.
    /// </summary>
    public float timeUntilNextBubble;
    
    private List<FSprite> _colorableSprites = new List<FSprite>();
    /// <summary>
    /// Kept so Destroy can remove the exact rect it registered with the visitor area.
    /// </summary>
    private RXRect _bottomWallRect;

    public ConstructionLot(PenLotData lotData, int index) : base(lotData, index)
    {
        this.lotData = lotData;
        
        walkwayCols = 5;
        walkwayRows = Config.WALKWAY_ROWS;
        
        timeUntilNextBubble = RXRandom.Range(1f, 10f);
        
        Core.backgroundStage.AddChild(_backgroundContainer = new FContainer());
        // Lot index times LOT_WIDTH places lots side by side, e.g. index 2 starts two lot widths
        // right of LOT_X.
        _backgroundContainer.x = index * Config.LOT_WIDTH + Config.LOT_X;
        _backgroundContainer.y = 0 + Config.LOT_Y;
        
        AddChild(_entityArea = new EntityArea());
        _entityArea.x = Config.LOT_X;
        _entityArea.y = Config.LOT_Y;
            
        // Bounds keep entities 11 px in from each side and 4 px clear of the walkway (12 px per
        // row) and of the top. For example, with 3 walkway rows bounds.y is 12*3+4 = 40 and the
        // height is LOT_VISIBLE_HEIGHT - 4 - 40 - 4 = LOT_VISIBLE_HEIGHT - 48.
        float walkwayBounds = 11;
        float edgeWalkwayBounds = 4;
        _entityArea.bounds.x = (walkwayBounds);
        _entityArea.bounds.width = (Config.LOT_WIDTH - walkwayBounds * 2);
        _entityArea.bounds.y = (12 * walkwayRows + edgeWalkwayBounds);
        _entityArea.bounds.height = (Config.LOT_VISIBLE_HEIGHT - 4 - _entityArea.bounds.y - edgeWalkwayBounds);
        
        // Dirt starts where the walkway ends and is 5 px taller than the remaining lot height.
        _dirtTileMap = new FRepeatMeshSprite("Region/Construction/dirtfloor", Config.LOT_WIDTH, Config.LOT_HEIGHT - (walkwayRows * 12) + 5);
        _dirtTileMap.SetAnchor(0, 0);
        _dirtTileMap.y = (walkwayRows * 12);
        _backgroundContainer.AddChild(_dirtTileMap);
        
        FAtlasElement[] atlasElements = RXArrayUtil.CreateArrayFilledWithItem<FAtlasElement>(Futile.atlasManager.GetElementWithName("Walls/concrete"), cols * walkwayRows);
        _backgroundContainer.AddChild(_walkwayTileMap = new FSimpleTileMap(atlasElements, cols, walkwayRows, 16, 12));
        _walkwayTileMap.SetAnchor(0, 0);
        
        atlasElements = RXArrayUtil.CreateArrayFilledWithItem<FAtlasElement>(Futile.atlasManager.GetElementWithName("Walls/wallT"), cols);
        _backgroundContainer.AddChild(_topWall = new FSimpleTileMap(atlasElements, cols, 1, 16, 7));
        // Anchored at its top-left, so it hangs down from one pixel below the visible height.
        _topWall.SetAnchor(0, 1);
        _topWall.x = 0;
        _topWall.y = Config.LOT_VISIBLE_HEIGHT - 1;
        
        // Side walls run from the walkway's top edge up to 3 px below the visible height; the
        // right one is anchored at its right edge so it sits flush with LOT_WIDTH.
        float sidewallY = walkwayRows * 12;
        float sidewallHeight = Config.LOT_VISIBLE_HEIGHT - sidewallY - 3;
        _backgroundContainer.AddChild(_leftWall = new FRepeatMeshSprite("Walls/wallL", Config.WALL_WIDTH, sidewallHeight));
        _leftWall.SetAnchor(0, 0);
        _leftWall.x = 0;
        _leftWall.y = sidewallY;
        
        _backgroundContainer.AddChild(_rightWall = new FRepeatMeshSprite("Walls/wallR", Config.WALL_WIDTH, sidewallHeight));
        _rightWall.SetAnchor(1, 0);
        _rightWall.x = Config.LOT_WIDTH;
        _rightWall.y = sidewallY;
        
        atlasElements = RXArrayUtil.CreateArrayFilledWithItem<FAtlasElement>(Futile.atlasManager.GetElementWithName("Walls/fence"), cols);
        // Put in the entity area's front container so the fence draws over entities instead of
        // behind them on the background stage.
        _entityArea.frontContainer.AddChild(_bottomWall = new FSimpleTileMap(atlasElements, cols, 1, 16, 14));
        _bottomWall.SetAnchor(0, 0);
        _bottomWall.x = 0;
        _bottomWall.y = walkwayRows * 12;
        
        // The fence strip in world coordinates (offset by index * LOT_WIDTH), 20 px tall,
        // registered so visitors can't walk through it.
        _bottomWallRect = new RXRect(index * Config.LOT_WIDTH, walkwayRows * 12, Config.LOT_WIDTH, 20);
        ZooSection.instance.visitorArea.AddBlockingRect(_bottomWallRect);
        
        // Visitors are confined to this lot's walkway strip, starting 5 px below zero and stopping
        // 10 px short of the walkway's width.
        _visitorGroup = new VisitorGroup(RXRandom.Range(2, 5), new RXRect(index * Config.LOT_WIDTH, -5, walkwayCols * 16 - 10, walkwayRows * 12));
        ZooSection.instance.AddVisitorGroup(_visitorGroup);
        
        // Props must exist before workers are placed, because CreateWorkers rejects points that
        // CheckPointHit reports as occupied.
        CreateConstructionCollidables();
        CreateWorkers();
        
        ListenForUpdate(HandleUpdate);
        
        // Starts in the current mode and applies its colours with a duration of 0.
        _zooMode = Core.accountant.IsDisco() ? ZooMode.Disco : ZooMode.Normal;
        UpdateMode(0);
    }
    
    /// <summary>
    /// Places props after first blocking the walkway corner so random cones can't land on it. Every
    /// DZRandom draw is made between PushState(2000 + index, 0) and PopState, with the state
    /// depending only on the lot index. There are no early returns, so the pop always runs.
    /// </summary>
    private void CreateConstructionCollidables()
    {
        float width = Config.LOT_WIDTH;
        float height = Config.LOT_VISIBLE_HEIGHT;
        
        string folder = "Region/Construction/";
        
        // Covers the walkway plus one column and a 10 px margin: with 5 columns this is 16*6+10 =
        // 106 px wide.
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
        
        DZRandom.PushState(2000 + index, 0);
        
        // Centre plus four diagonal slots a fifth of the lot's size away; the offsets are added to
        // the lot centre below.
        Vector2[] positions = {
            new Vector2(0, 0),
            new Vector2(width/5, height/5),
            new Vector2(-width/5, height/5),
            new Vector2(-width/5, -height/5),
            new Vector2(width/5, -height/5)
        };
        
        // The rejection loop ensures the digger and bulldozer use different slots.
        int ind1 = DZRandom.Range(0, positions.Length);
        int ind2;
        do {
            ind2 = DZRandom.Range(0, positions.Length);
        } while (ind2 == ind1);
        
        // Each machine appears with a 70% chance and is mirrored half the time by flipping its
        // holder's scaleX.
        if (DZRandom.Float() < 0.7f) {
            var coll = AddCollidable(digger, width/2 + positions[ind1].x, height/2 + positions[ind1].y);
            if (DZRandom.Float() < 0.5f) {
                coll.holder.scaleX = -1;
            }
        }
        if (DZRandom.Float() < 0.7f) {
            var coll = AddCollidable(bulldozer, width/2 + positions[ind2].x, height/2 + positions[ind2].y);
            if (DZRandom.Float() < 0.5f) {
                coll.holder.scaleX = -1;
            }
        }
        
        // Three independent 50% rolls, so zero to three potty sprites in a row near the top-left.
        if (DZRandom.Float() < 0.5f) {
            AddCollidable(potty, 20, height - 25);
        }
        if (DZRandom.Float() < 0.5f) {
            AddCollidable(potty, 30, height - 25);
        }
        if (DZRandom.Float() < 0.5f) {
            AddCollidable(potty, 40, height - 25);
        }
        
        // Rare prop: 10% chance.
        if (DZRandom.Float() < 0.1f) {
            AddCollidable(fallenSign, width/2 + 30, height/2 - 30);
        }
        
        // At most 100 attempts in total, so fewer than numCones cones are placed if too many
        // random points hit something already there.
        int loopLimit = 0;
        int numCones = DZRandom.Range(1, 6 + 1);
        int numConesPlaced = 0;
        while (numConesPlaced < numCones && (loopLimit++) < 100) {
            float conePadding = 5;
            // x runs from 5 to LOT_WIDTH - 10, because the padding is subtracted twice on the far
            // side; y uses the full LOT_HEIGHT.
            float xx = DZRandom.Range(0 + conePadding, Config.LOT_WIDTH - conePadding * 2);
            float yy = DZRandom.Range(0 + conePadding, Config.LOT_HEIGHT - conePadding * 2);
            if (!_entityArea.CheckPointHit(xx, yy)) {
                numConesPlaced++;
                AddCollidable(cone, xx, yy);
            }
        }
        
        DZRandom.PopState();
    }
    
    /// <summary>
    /// Wraps the data in an entity at the given position and returns it so callers can adjust its
    /// holder.
    /// </summary>
    private CollidableEntity AddCollidable(CollidableData collidableData, float startX, float startY)
    {
        return AddCollidable(new CollidableEntity(collidableData, _entityArea, startX, startY));
    }
    
    private CollidableEntity AddCollidable(CollidableEntity entity)
    {
        _entityArea.AddEntity(entity);
        return entity;
    }
    
    /// <summary>
    /// Aims for RXRandom.Range(7, 15) workers with up to 300 random tries. Points that hit a prop
    /// or blocking rect are skipped, so the final count can be lower.
    /// </summary>
    private void CreateWorkers()
    {
        int loopLimit = 0;
        
        float padding = 10;
        
        int numWorkers = RXRandom.Range(7, 15);
        while (_workerEntities.Count < numWorkers && (loopLimit++) < 300) {
            float xx = RXRandom.Range(0 + padding, Config.LOT_WIDTH - padding);
            float yy = RXRandom.Range(0 + padding, Config.LOT_HEIGHT - padding);
            if (!_entityArea.CheckPointHit(xx, yy)) {
                WorkerEntity workerEntity = new WorkerEntity(_entityArea, xx, yy, WorkerEntity.WorkerType.Construction);
                _entityArea.AddEntity(workerEntity);
                // HandleUpdate picks speakers from this list.
                _workerEntities.Add(workerEntity);
            }
        }
    }
    
    private void HandleUpdate()
    {
        // After firing, the timer is reset to a positive value, so this branch keeps running for
        // the lot's lifetime.
        if(timeUntilNextBubble > 0) {
            timeUntilNextBubble -= Time.deltaTime;
            if(timeUntilNextBubble <= 0) {
                WorkerEntity randomEntity = RXRandom.GetRandomItem(_workerEntities);
                string randomText = Config.CONSTRUCTION_WORKER_SAYINGS.GetRandomItem();
                if (_zooMode == ZooMode.Disco)
                {
                    randomText += "!!";
                }
                // The flag passed is whether the worker stands in the left half of the lot.
                MooBubble bubble = new MooBubble(randomEntity, randomEntity.x < Config.LOT_WIDTH / 2, randomText, MooBubbleType.Animal);
                ZooSection.instance.bubbleContainer.AddChild(bubble);
                timeUntilNextBubble = RXRandom.Range(3f, 12f);
            }
        }
        
        // Checked every frame; when the pen's build finishes, the lot asks ZooSection to swap it
        // out.
        if(lotData.penData.buildTimer.ticksLeft == 0) {
            ZooSection.instance.RemoveAndReplaceLot(this, true);
        }
        
    }
    
    /// <summary>
    /// Tints every background piece toward the disco tint or white over duration seconds, and
    /// switches the entity area to the same mode.
    /// </summary>
    public override void UpdateMode(float duration)
    {
        Color color;
        if(_zooMode == ZooMode.Disco) {
            color = DZColors.DISCO_TINT;
        } else {
            color = Color.white;
        }
        
        DZUtils.GoToColor(_dirtTileMap, duration, color);
        DZUtils.GoToColor(_walkwayTileMap, duration, color);
        DZUtils.GoToColor(_leftWall, duration, color);
        DZUtils.GoToColor(_rightWall, duration, color);
        DZUtils.GoToColor(_bottomWall, duration, color);
        DZUtils.GoToColor(_topWall, duration, color);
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
    /// Undoes the constructor's ZooSection registrations and detaches the background container,
    /// which isn't a child of this lot.
    /// </summary>
    public override void Destroy()
    {
        ZooSection.instance.visitorArea.RemoveBlockingRect(_bottomWallRect);
        ZooSection.instance.RemoveVisitorGroup(_visitorGroup);
        _backgroundContainer.RemoveFromContainer();
    }
    
}
