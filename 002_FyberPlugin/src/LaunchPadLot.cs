/*
 * Builds the launch-pad lot. It has layered grass and tarmac backgrounds on the global background
 * stage, a launch pad with tower, a sign and trees, wandering workers, and the aircraft for the
 * player's current space region. A per-update handler drives the workers' speech bubbles and swaps
 * the aircraft whenever Core.playerData.currentSpaceRegion changes. The constructor calls that
 * handler last, after _padCenter has been set. Tapping the invisible button at the tube end opens
 * a rescue prompt that buys the trip, switches to the Explore section and flies the aircraft up.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


public class LaunchPadLot : Lot 
{
    /// <summary>
    /// Heights of the bottom grass and tarmac bands; the top grass takes whatever height remains.
    /// </summary>
    private const float TARMAC_HEIGHT = 50;
    private const float BOTTOM_GRASS_HEIGHT = 40;
    public const float SKYWAY_Y = 78;

    public LaunchPadLotData lotData;

    private FContainer _backgroundContainer;
    private FRepeatMeshSprite _bottomGrass;
    private FRepeatMeshSprite _topGrass;
    private FRepeatMeshSprite _tarmac;
    private FSimpleTileMap _walkwayTileMap;

    private EntityArea _entityArea;
    private FRepeatMeshSprite _leftWall;
    private FRepeatMeshSprite _rightWall;
    private FRepeatMeshSprite _bottomWall;
    private VisitorGroup _visitorGroup;
    public int walkwayCols;
    public int walkwayRows;
    /// <summary>
    /// Seconds until a random worker next speaks; the bubble logic runs only while this is
    /// positive.
    /// </summary>
    public float timeUntilNextBubble;
    private List<WorkerEntity> _workerEntities = new List<WorkerEntity>();
    private RXRect _bottomWallRect;
    /// <summary>
    /// Reference point on the pad from which the aircraft is placed and from which fly heights are
    /// measured.
    /// </summary>
    Vector2 _padCenter;
    /// <summary>
    /// Last region seen by HandleUpdate; null until a current space region exists.
    /// </summary>
    private RegionData _region;
    private AircraftEntity _aircraftEntity;
    private SimpleButton _rescueButton;
    /// <summary>
    /// Extra sprites and mesh nodes that UpdateMode tints along with the fixed background pieces.
    /// </summary>
    private List<FSprite> _colorableSprites = new List<FSprite>();
    private List<FMeshNode> _colorableMeshNodes = new List<FMeshNode>();
    /// <summary>
    /// Entities placed in the shared visitor area rather than this lot's entity area; Destroy
    /// removes them.
    /// </summary>
    public List<CollidableEntity> _visitorCollidables = new List<CollidableEntity>();


    public LaunchPadLot(LaunchPadLotData lotData, int index) : base(lotData, index)
    {
        this.lotData = lotData;

        walkwayCols = 5;
        walkwayRows = Config.WALKWAY_ROWS;

        // The first bubble comes 1 to 10 seconds after the lot is built.
        timeUntilNextBubble = RXRandom.Range(1, 10f);

        Core.backgroundStage.AddChild(_backgroundContainer = new FContainer());
        _backgroundContainer.x = (index * Config.LOT_WIDTH) + Config.LOT_X;
        _backgroundContainer.y = 0 + Config.LOT_Y;

        AddChild(_entityArea = new EntityArea());
        _entityArea.x = Config.LOT_X;
        _entityArea.y = Config.LOT_Y;
        float areaXInset = 11;
        float areaYInset = 4;
        _entityArea.bounds.x = areaXInset;
        _entityArea.bounds.width = Config.LOT_WIDTH - areaXInset * 2;
        _entityArea.bounds.y = (12 * walkwayRows) + areaYInset;
        _entityArea.bounds.height = Config.LOT_VISIBLE_HEIGHT - 4 - _entityArea.bounds.y - areaYInset;

        // Backgrounds stack upward from the walkway: 40 of bottom grass, 50 of tarmac, then top
        // grass filling the rest of the lot height plus 5. For example, with a lot height of 300
        // and 3 walkway rows, bgHeight is 300 - 36 + 5 = 269 and topHeight is 269 - 90 = 179.
        float bgHeight = Config.LOT_HEIGHT - (walkwayRows * 12) + 5;
        float topHeight = bgHeight - BOTTOM_GRASS_HEIGHT - TARMAC_HEIGHT;
        _bottomGrass = new FRepeatMeshSprite ("Region/Farm/bg/empty", Config.LOT_WIDTH, BOTTOM_GRASS_HEIGHT);
        _bottomGrass.SetAnchor (0, 0);
        _bottomGrass.y = walkwayRows * 12;
        _backgroundContainer.AddChild(_bottomGrass);

        _tarmac = new FRepeatMeshSprite("Region/LaunchPad/pavement", Config.LOT_WIDTH, TARMAC_HEIGHT);
        _tarmac.SetAnchor(0, 0);
        _tarmac.y = _bottomGrass.y + _bottomGrass.height;
        _backgroundContainer.AddChild(_tarmac);


        _topGrass = new FRepeatMeshSprite ("Region/Farm/bg/empty", Config.LOT_WIDTH, topHeight);
        _topGrass.SetAnchor (0, 0);
        _topGrass.y = _tarmac.y + _tarmac.height;
        _backgroundContainer.AddChild(_topGrass);

        var tileElements = RXArrayUtil.CreateArrayFilledWithItem<FAtlasElement>(Futile.atlasManager.GetElementWithName("Walls/concrete"), cols * walkwayRows);
        _backgroundContainer.AddChild(_walkwayTileMap = new FSimpleTileMap(tileElements, cols, walkwayRows, 16, 12));
        _walkwayTileMap.SetAnchor(0, 0);

        float wallXInset = 0;
        // Walls start at the top of the walkway rows; each is 3 short of the visible height and
        // then extended by 5.
        float leftWallY = (walkwayRows * 12);
        float leftWallHeight = Config.LOT_VISIBLE_HEIGHT - leftWallY - 3;
        _backgroundContainer.AddChild(_leftWall = new FRepeatMeshSprite ("Walls/wallL", Config.WALL_WIDTH, leftWallHeight + 5));
        _leftWall.SetAnchor (0, 0);
        _leftWall.x = 0 + wallXInset;
        _leftWall.y = leftWallY;
        float rightWallY = (walkwayRows * 12);
        float rightWallHeight = Config.LOT_VISIBLE_HEIGHT - rightWallY - 3;
        _backgroundContainer.AddChild(_rightWall = new FRepeatMeshSprite ("Walls/wallR", Config.WALL_WIDTH, rightWallHeight + 5));
        _rightWall.SetAnchor (1, 0);
        _rightWall.x = Config.LOT_WIDTH - wallXInset;
        _rightWall.y = rightWallY;

        tileElements = RXArrayUtil.CreateArrayFilledWithItem<FAtlasElement>(Futile.atlasManager.GetElementWithName("Walls/fence"), cols);
        _entityArea.frontContainer.AddChild(_bottomWall = new FRepeatMeshSprite ("Walls/fence", Config.LOT_WIDTH, 16));
        _bottomWall.SetAnchor (0, 0);
        _bottomWall.x = 0;
        _bottomWall.y = walkwayRows * 12;
        // Blocking rectangle in the visitor area's space, where this lot starts at index *
        // LOT_WIDTH. It keeps visitors off the 16-unit fence strip using 20 units of height.
        _bottomWallRect = new RXRect(index * Config.LOT_WIDTH, walkwayRows * 12, Config.LOT_WIDTH, 20);

        ZooSection.instance.visitorArea.AddBlockingRect (_bottomWallRect);

        _visitorGroup = new VisitorGroup(RXRandom.Range(5, 10), new RXRect(index * Config.LOT_WIDTH, 0, Config.LOT_WIDTH, walkwayRows * 12));
        ZooSection.instance.AddVisitorGroup(_visitorGroup);

        // Must run before HandleUpdate, because aircraft placement reads the _padCenter set here.
        CreateLaunchPadCollidables();

        CreateWorkers();

        ListenForUpdate(HandleUpdate);

        _zooMode = Core.accountant.IsDisco() ? ZooMode.Disco : ZooMode.Normal;

        // Applies the starting mode instantly. HandleUpdate then runs once, so the current
        // region's aircraft appears without waiting for an update and without the fly-down effect.
        UpdateMode(0);

        HandleUpdate();
    }

    /// <summary>
    /// Positions relative to the lot: the coin sign is centred 20 above the walkway with a tree 30
    /// to either side. The pad is centred 65 above the walkway (40 of bottom grass plus 25), and
    /// the tower sits 29 left of centre and 5 higher.
    /// </summary>
    void CreateLaunchPadCollidables()
    {
        float width = Config.LOT_WIDTH;
        float height = Config.LOT_VISIBLE_HEIGHT;

        float walkwayHeight = (walkwayRows * 12);

        // Create skywaytree
        var skyway_treeData = new CollidableData("Region/Entrance/objects/tree", new RXRect(-3, -1, 6, 3));

        // Create launch pad
        var launchPad= new CollidableData("Region/LaunchPad/launch_pad", new RXRect(-24, -18, 48, 36)).SetAnchor(0.5f, 0.5f);

        // Create launch pad tower
        var launchPadTower = new CollidableData("Region/LaunchPad/launch_tower", new RXRect(-18, -12, 36, 24)).SetAnchor(0.5f, 0.3f);

        AddCollidable(new SpaceCoinSignEntity(_entityArea, width / 2, walkwayHeight + 20));
        AddCollidable(skyway_treeData, width / 2 - 30, walkwayHeight + 20);
        AddCollidable(skyway_treeData, width / 2 + 30, walkwayHeight + 20);

        float y = walkwayHeight + BOTTOM_GRASS_HEIGHT + 25;
        float launchPadTowerX = width / 2 - 29;

        AddCollidable(launchPad, width / 2, y);
        AddCollidable(launchPadTower, launchPadTowerX, y + 5);

        // Create button for end of tube
        var boardingButton = new SimpleButton (string.Empty, 46, 82, SimpleButtonColor.Blue, false);
        _entityArea.frontContainer.AddChild(boardingButton);
        boardingButton.SetPosition(width / 2 - 5, y + 35);
        // The button is drawn with zero alpha over the end of the tube; its tap opens the rescue
        // prompt.
        boardingButton.alpha = 0;
        boardingButton.SignalTap += (b) => 
        {
            AskToStartRescue();
        };


        // The bit in front of the skyway hole
        AddCollidable(new SpaceSkywayEntity(_entityArea, 0, walkwayHeight + SKYWAY_Y, launchPadTowerX - 12));

        // Aircraft sit 7 left of the pad's centre and 4 below its y, plus each aircraft's own
        // offset.
        _padCenter = new Vector2(width / 2 - 7, y - 4);

        // Create lamp in the visitor area
        LampEntity lamp;
        // The visitor area's x space spans all lots, so the lamp is placed 5 units in from this
        // lot's left edge using index * LOT_WIDTH.
        float lampX = index * Config.LOT_WIDTH;
        float lampY = Config.WALKWAY_ROWS * 12;
        EntityArea visitorArea = ZooSection.instance.visitorArea;
        lamp = new LampEntity(visitorArea, lampX + 5, lampY);
        visitorArea.AddEntity(lamp);
        _visitorCollidables.Add(lamp);
    }

    CollidableEntity AddCollidable(CollidableData collidableData, float startX, float startY)
    {
        return AddCollidable(new CollidableEntity(collidableData, _entityArea, startX, startY));
    }

    /// <summary>
    /// Adds to this lot's own entity area; only the lamp is routed to the visitor area.
    /// </summary>
    CollidableEntity AddCollidable(CollidableEntity entity)
    {
        _entityArea.AddEntity(entity);
        return entity;
    }

    /// <summary>
    /// Does nothing until a region is chosen. The OK button stays disabled while the player has
    /// fewer space coins than the cost read when the popup opened. canTapWhileDisabled lets a
    /// disabled tap show the needs-coins prompt instead of being ignored.
    /// </summary>
    void AskToStartRescue()
    {
        if (_region == null)
        {
            return;
        }

        int spaceCost = _region.GetExploreCost();
        string costString = DZUtils.Commafy(spaceCost.ToString());
        var alert = new AlertPopup("Go on a moon rescue?", "Spend " + costString + " space coins to\nrescue from the " + _region.title + " region?", 90, true);
        alert.needsCoinsLabel = true;
        alert.okButton.canTapWhileDisabled = true;
        alert.okButton.SetEnableCheck(() => {
            if(Core.playerData.spaceCoins < spaceCost) return false;
            return true;
        });

        alert.okButton.SignalDisabledTap += (b) => {
            DZUtils.ShowNeedsSpaceCoins();
        };

        // Confirming buys the trip, switches to the Explore section for the region and starts the
        // aircraft's take-off.
        alert.okButton.SignalTap += (b) => 
        {
            _region.PurchaseRescueTrip();

            Core.sectionManager.ShowSection(SectionType.Explore, _region, 1f);

            FlyAircraftUp();

        };

        Core.popupManager.ShowPopup(alert);
    }

    /// <summary>
    /// Spawns RXRandom.Range(3, 7) workers at random points that CheckPointHit does not report as
    /// hit. It gives up after 299 attempts, so fewer workers may appear.
    /// </summary>
    void CreateWorkers()
    {
        int iterations = 0;
        float margin = 10f;
        int numWorkers = RXRandom.Range(3, 7);

        while(_workerEntities.Count < numWorkers && ++iterations < 300)
        {
            float x = RXRandom.Range(0 + margin, Config.LOT_WIDTH - margin);
            float y = RXRandom.Range(0 + margin, Config.LOT_HEIGHT - margin);

            if (_entityArea.CheckPointHit(x, y))
            {
                continue;
            }

            var entity = new WorkerEntity(_entityArea, x, y, WorkerEntity.WorkerType.LaunchPad);

            _entityArea.AddEntity(entity);

            _workerEntities.Add(entity);
        }
    }

    void HandleUpdate()
    {
        // When the countdown crosses zero, a random worker gets a bubble facing by which half of
        // the lot it stands in, disco mode adds "!!", and the next bubble is set 3 to 12 seconds
        // away.
        if(timeUntilNextBubble > 0)
        {
            timeUntilNextBubble -= Time.deltaTime;
            if(timeUntilNextBubble <= 0)
            {
                var worker = RXRandom.GetRandomItem<WorkerEntity>(_workerEntities);

                string saying = Config.LAUNCHPAD_WORKER_SAYINGS.GetRandomItem();
                if (_zooMode == ZooMode.Disco)
                {
                    saying += "!!";
                }

                var bubble = new MooBubble(worker, worker.x < Config.LOT_WIDTH / 2, saying, MooBubbleType.Animal);
                ZooSection.instance.bubbleContainer.AddChild(bubble);

                timeUntilNextBubble = RXRandom.Range(3f, 12f);
            }
        }

        // firstLoad is true whenever the previous region was null, including the call from the
        // constructor, and it suppresses the fly-down effect. A replaced aircraft vanishes in a
        // particle burst at its position converted into the effect manager's space. If the new
        // region is null, no aircraft is added.
        if(_region != Core.playerData.currentSpaceRegion)
        {
            bool firstLoad = _region == null;
            _region = Core.playerData.currentSpaceRegion;

            // Get rid of old aircraft
            if(_aircraftEntity != null)
            {
                Vector2 p = Core.sectionEffectManager.OtherToLocal(_aircraftEntity.aircraft, Vector2.zero);

                Core.sectionEffectManager.ShowParticleBurst(p.x, p.y, 25, "Extra/Particle_Lumpy", new Color[]{ Color.white, Color.yellow });

                _entityArea.RemoveEntity(_aircraftEntity);
                _aircraftEntity = null;
            }

            // Add aircraft
            if (_region != null)
            {
                _aircraftEntity = new AircraftEntity(_region.aircraft, _entityArea, 
                    _padCenter.x + _region.aircraft.xOffset,
                    _padCenter.y + _region.aircraft.yOffset);

                _entityArea.AddEntity(_aircraftEntity);

                if (!firstLoad)
                {
                    FXPlayer.FlyAircraftDown(_region.aircraft);
                }
            }
        }
    }


    public void FlyAircraftDown()
    {
        if(_aircraftEntity == null)
            return;

        Go.killAllTweensWithTarget(_aircraftEntity.aircraft);

        // Killing tweens first stops a running take-off from fighting this one. The aircraft jumps
        // to LOT_HEIGHT - _padCenter.y with flyAmount 1, then eases down to y 0 and flyAmount 0
        // over 2.4.
        _aircraftEntity.aircraft.y = Config.LOT_HEIGHT - _padCenter.y;
        _aircraftEntity.aircraft.flyAmount = 1;

        Go.to(_aircraftEntity.aircraft, 2.4f, new TweenConfig()
            .floatProp("flyAmount", 0, false).y(0).setEaseType (EaseType.QuadOut));

        FXPlayer.FlyAircraftDown(_aircraftEntity.aircraft.data);
    }

    public void FlyAircraftUp()
    {
        if(_aircraftEntity == null)
            return;

        Go.killAllTweensWithTarget(_aircraftEntity.aircraft);

        // Tweens from the current state up to LOT_HEIGHT - _padCenter.y and flyAmount 1 over 1.2,
        // easing in; nothing happens if no aircraft exists.
        Go.to(_aircraftEntity.aircraft, 1.2f, new TweenConfig()
            .floatProp("flyAmount", 1, false).y(Config.LOT_HEIGHT - _padCenter.y).setEaseType (EaseType.QuadIn));

        FXPlayer.FlyAircraftUp(_aircraftEntity.aircraft.data);
    }

    /// <summary>
    /// Tints every background band, wall and fence, plus the registered extra sprites and mesh
    /// nodes, toward the disco tint or white over duration, then passes the mode to the entity
    /// area.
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

        DZUtils.GoToColor(_bottomGrass, duration, color);
        DZUtils.GoToColor(_walkwayTileMap, duration, color);
        DZUtils.GoToColor(_rightWall, duration, color);
        DZUtils.GoToColor(_bottomWall, duration, color);
        DZUtils.GoToColor(_tarmac, duration, color);
        DZUtils.GoToColor(_topGrass, duration, color);

        if(_leftWall != null)
        {
            DZUtils.GoToColor(_leftWall, duration, color);
        }

        _entityArea.GoToMode(_zooMode, duration);

        for (int i = 0; i < _colorableSprites.Count; i++) 
        {
            DZUtils.GoToColor(_colorableSprites[i], duration, color);
        }

        for (int i = 0; i < _colorableMeshNodes.Count; i++) 
        {
            DZUtils.GoToColor(_colorableMeshNodes[i], duration, color);
        }
    }

    public override string GetVisitorSaying ()
    {
        return Config.LAUNCHPAD_VISITOR_SAYINGS.GetRandomItem();
    }

    /// <summary>
    /// Removes the visitor-area entities, the fence's blocking rectangle and the visitor group from
    /// the shared ZooSection. It then detaches the background layer, which is not a child of this
    /// lot.
    /// </summary>
    public override void Destroy ()
    {
        for (int i = 0; i < _visitorCollidables.Count; i++) 
        {
            ZooSection.instance.visitorArea.RemoveEntity(_visitorCollidables[i]);
        }

        ZooSection.instance.visitorArea.RemoveBlockingRect (_bottomWallRect);

        ZooSection.instance.RemoveVisitorGroup (_visitorGroup);

        _backgroundContainer.RemoveFromContainer ();
    }
}
