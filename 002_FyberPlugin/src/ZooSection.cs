/*
 * Builds the horizontally scrolling zoo screen from an ordered list of lot data, where lot i sits
 * at x = i × LOT_WIDTH. Only lots within 1.5 widths of the scroll position get a live Lot and
 * Footer, and lots scrolled away are destroyed along with the visitors beyond them. Each frame the
 * single touch slot drives an RXScroller, and all layers are synced to its position. Visitor
 * bubbles, tips and disco mode are updated in the same frame. Drags and GoToLot end by tweening
 * the scrollX property, whose setter moves the scroller and refreshes the live lots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZooSection : Section
{
    /// <summary>
    /// Set by the constructor and cleared in Destroy. Bubble creation adds to bubbleContainer
    /// through it.
    /// </summary>
    public static ZooSection instance;

    public FContainer worldContainer;
    public FContainer footerContainer;
    
    private List<LotData> _lotDatas = new List<LotData>();
    private List<Lot> _lots = new List<Lot>();

    private float _maxScroll;

    private Rect _zooTouchRect;
    private Rect _footerTouchRect;

    /// <summary>
    /// Last active index for which HandleActiveLotChange has fired. Starting at -1 makes the first
    /// settle fire it.
    /// </summary>
    public int previousActiveLotIndex = -1;

    private Vector2 _touchStartPos = Vector2.zero;
    private RXScroller _scroller;
    /// <summary>
    /// Multiplier from touch x to scroll distance. It is 1 in the zoo area and LOT_WIDTH/WIDTH in
    /// the footer strip, because footers are spaced WIDTH apart while lots are spaced LOT_WIDTH
    /// apart.
    /// </summary>
    private float _currentTouchRatio;

    private List<Footer> _footers = new List<Footer>();

    public EntityArea visitorArea;
    public List<VisitorEntity> visitors = new List<VisitorEntity>();
    /// <summary>
    /// Sum of the counts of all registered groups. AddVisitorGroup spawns visitors until
    /// visitors.Count reaches it, and RemoveVisitorGroup only lowers it.
    /// </summary>
    public int totalVisitorsNeeded;
    public List<VisitorGroup> visitorGroups = new List<VisitorGroup>();
    /// <summary>
    /// Seconds until UpdateMooBubbles tries to show the next visitor bubble.
    /// </summary>
    public float timeUntilNextBubble;

    public int activeLotIndex;

    public AudioSource ambianceAudioSource;

    private ZooMode _zooMode;
    public FContainer bubbleContainer;

    public FContainer discoContainer;
    public FContainer discoWorldContainer;
    public DiscoLayer discoLayer;

    /// <summary>
    /// Indices into _lotDatas assigned by SetupData. launchPadIndex and holdingPenIndex are only
    /// assigned when questing is possible.
    /// </summary>
    public int entranceIndex;
    public int helipadIndex;
    public int adminIndex;
    public int endIndex;
    public int launchPadIndex;
    public int holdingPenIndex;

    public bool isClosing = false;

    /// <summary>
    /// springX follows worldContainer.x as a damped spring that is also pushed by device tilt.
    /// </summary>
    public bool hasInitedSpring;
    public float springSpeedX;
    public float springX;

    /// <summary>
    /// Touch-priority marker. A new touch starts a zoo drag only when nothing claimed it or its
    /// claimer's priority is below this node's.
    /// </summary>
    public FNode touchTop;

    public ZooSection(object sectionData) : base(SectionType.Zoo)
    {
        instance = this;

        // Only the first touch slot is tracked, so scrolling is single-finger.
        _touchSlot = Futile.touchManager.GetTouchSlot(0);

        timeUntilNextBubble = RXRandom.Range(Config.TIME_BETWEEN_VISITOR_TIPS_MIN, Config.TIME_BETWEEN_VISITOR_TIPS_MAX);

        AddChild(worldContainer = new FContainer());
        AddChild(discoContainer = new FContainer());
        AddChild(bubbleContainer = new FContainer());
        AddChild(footerContainer = new FContainer());
        bubbleContainer.shouldSortByZ = true;

        footerContainer.alpha = 1f;

        scale = 1f;

        Core.backgroundStage.scale = scale;

        worldContainer.AddChild(visitorArea = new EntityArea());

        visitorArea.SetPosition(Config.LOT_X, Config.LOT_Y);
        visitorArea.worldX = Config.LOT_X;
        visitorArea.bounds.y = 3;
        visitorArea.bounds.height = Config.LOT_VISIBLE_HEIGHT;
        visitorArea.debugRectColor = Color.blue;

        discoContainer.y = Config.LOT_Y;
        discoContainer.AddChild(discoWorldContainer = new FContainer());

        SetupData();

        // Rects are in centred coordinates. The footer strip sits directly above the navbar, and
        // the zoo area starts above the footer strip.
        _zooTouchRect = new Rect(-Config.WIDTH / 2, -Config.HEIGHT / 2 + Config.NAVBAR_HEIGHT + Config.FOOTER_HEIGHT, Config.WIDTH, Config.ZOO_HEIGHT);
        _footerTouchRect = new Rect(-Config.WIDTH / 2, -Config.HEIGHT / 2 + Config.NAVBAR_HEIGHT, Config.WIDTH, Config.FOOTER_HEIGHT);

        _scroller = new RXScroller(0, 0, 0);
        _scrollX = 0;

        // The starting mode follows the accountant's disco state. UpdateZooMode then tracks later
        // changes.
        _zooMode = Core.accountant.IsDisco() ? ZooMode.Disco : ZooMode.Normal;
        PenMode penMode = _zooMode == ZooMode.Disco ? PenMode.PartyTime : PenMode.Awake;
        visitorArea.GoToMode(_zooMode, penMode, 0);

        // The ambience loop lives on the FXPlayer manager's GameObject. Destroy fades it out and
        // destroys it.
        ambianceAudioSource = FXPlayer.manager.gameObject.AddComponent<AudioSource>();
        ambianceAudioSource.clip = Resources.Load("Audio/FX/InZoo/CrowdLoop") as AudioClip;
        ambianceAudioSource.volume = 0.35f;
        ambianceAudioSource.loop = true;
        ambianceAudioSource.Play();
        FXPlayer.manager.AddExtraAudioSource(ambianceAudioSource);

        AddChild(touchTop = new FNode());
        
        // The shared toast and card managers are reparented into this section. Destroy detaches
        // and deactivates them.
        AddChild(Core.toastManager);
        Core.toastManager.Activate();

        Core.toastManager.header.cardContainer.AddChild(Core.cardManager);
        Core.cardManager.Activate();

        if (_zooMode == ZooMode.Disco)
        {
            discoContainer.AddChild(discoLayer = new DiscoLayer());
        }

        _scrollX = entranceIndex * Config.LOT_WIDTH;
        _scroller.SetPos(_scrollX);

        int startIndex = entranceIndex;
        // The start index comes from an optional ZooSectionCommand and defaults to the entrance.
        // The callback runs after SetupData, so the lot indices it may read are already assigned.
        ZooSectionCommand command = sectionData as ZooSectionCommand;
        if (command != null)
        {
            startIndex = command.startIndexFunc();
        }

        // Set before GoToLot, so indexDiff is 0. The instant jump also creates the lots near the
        // start.
        activeLotIndex = startIndex;
        GoToLot(startIndex, true);
        ListenForUpdate(HandleUpdate);

        // The start lot exists by now because GoToLot ran instantly. The as-casts still give null
        // when that index holds another lot type.
        if (startIndex == helipadIndex)
        {
            HelipadLot helipad = GetHelipadLot();
            if (helipad != null)
            {
                helipad.FlyAircraftDown();
            }
        }
        if (startIndex == launchPadIndex)
        {
            LaunchPadLot launchPad = GetLaunchPadLot();
            if (launchPad != null)
            {
                launchPad.FlyAircraftDown();
            }
        }

        Core.tutor.HandleZooSectionStart();
    }

    /// <summary>
    /// Order fixes the scroll layout. With two garden regions and questing: admin 0, gardens 1–2,
    /// holding pen 3, launch pad 4, helipad 5, entrance 6, pens from 7, then an empty lot at
    /// endIndex.
    /// </summary>
    private void SetupData()
    {
        _lotDatas.Clear();

        adminIndex = _lotDatas.Count;
        _lotDatas.Add(new AdminLotData());

        List<RegionData> gardenRegions = Core.gardener.gardenRegions;
        for (int i = 0; i < gardenRegions.Count; i++)
        {
            // Each region learns its own lot index.
            gardenRegions[i].gardenIndex = _lotDatas.Count;
            _lotDatas.Add(new GardenLotData(gardenRegions[i]));
        }

        if (Core.questManager.canQuest)
        {
            holdingPenIndex = _lotDatas.Count;
            _lotDatas.Add(new HoldingPenLotData());

            launchPadIndex = _lotDatas.Count;
            _lotDatas.Add(new LaunchPadLotData());
        }

        helipadIndex = _lotDatas.Count;
        _lotDatas.Add(new HelipadLotData());

        entranceIndex = _lotDatas.Count;
        _lotDatas.Add(new EntranceLotData());

        ZooData zooData = Core.zooData;
        int count = zooData.penDatas.Count;
        for (int i = 0; i < count; i++)
        {
            _lotDatas.Add(new PenLotData(zooData.penDatas[i]));

            // Debug switch that keeps only the first pen.
            if (Config.SHOULD_MAKE_ONLY_ONE_HABITAT && i == 0) break;
        }

        endIndex = _lotDatas.Count;
        _lotDatas.Add(new EmptyLotData());
    }

    /// <summary>
    /// Rebuilds the whole zoo at the current scroll. It destroys every live lot and footer and all
    /// visitors, recreates the lot data, and lets UpdateLots recreate nearby lots. HandleUpdate
    /// then runs one frame.
    /// </summary>
    public void Refresh()
    {
        int count = _lotDatas.Count;
        for (int i = 0; i < count; i++)
        {
            LotData lotData = _lotDatas[i];
            if (lotData.lot != null)
            {
                lotData.lot.RemoveFromContainer();
                _lots.Remove(lotData.lot);
                lotData.lot.Destroy();
                lotData.lot = null;

                lotData.footer.RemoveFromContainer();
                _footers.Remove(lotData.footer);
                lotData.footer.Destroy();
                lotData.footer = null;
            }
        }

        // Walks backwards over the list while removing each visitor from the area; the list is
        // cleared afterwards.
        for (int i = visitors.Count - 1; i >= 0; i--) visitorArea.RemoveEntity(visitors[i]);
        visitors.Clear();
        totalVisitorsNeeded = 0;

        SetupData();
        UpdateLots();
        HandleUpdate();
    }

    /// <summary>
    /// Slides to the pen's lot. Does nothing when the pen is not in the list.
    /// </summary>
    public void GoToPen(PenData penData)
    {
        int index = GetIndexOfPen(penData);
        if (index != -1)
        {
            GoToLot(index, false);
        }
    }

    public void GoToLot(int lotIndex, bool shouldGoInstantly = false)
    {
        // Lot distance, used to scale the slide's duration and sound.
        int indexDiff = activeLotIndex - lotIndex;
        
        activeLotIndex = lotIndex;

        // Stops any momentum so it does not fight the jump or the tween.
        _scroller.SetSpeed(0);

        if (shouldGoInstantly)
        {
            Go.killAllTweensWithTarget(this);
            _scrollX = lotIndex * Config.LOT_WIDTH;
            _scroller.SetPos(_scrollX);
            UpdateScrolling();
            UpdateLots();
        }
        else
        {
            int absIndexDiff = Mathf.Abs(indexDiff);
            
            // Duration grows 0.05 s per lot and, past 0.5 s, grows only 1.5% as fast. 1 lot gives
            // 0.30 s, 5 lots 0.50 s, and 10 lots 0.50375 s.
            float duration = 0.25f + absIndexDiff * 0.05f;
            if (duration > 0.5f) duration = 0.5f + (duration - 0.5f) * 0.015f;

            FXPlayer.SlideZoo(absIndexDiff);

            Go.killAllTweensWithTarget(this);
            // The tween writes the scrollX property, whose setter moves the scroller and updates
            // live lots at each step. Renaming the property breaks this string.
            Go.to(this, duration, new TweenConfig().floatProp("scrollX", lotIndex * Config.LOT_WIDTH).setEaseType(EaseType.ExpoInOut));

            UpdateLots();
        }
    }

    /// <summary>
    /// Picks the sleeping pen closest by index to the active lot. Because of &lt;=, ties go to the
    /// later index. With the active lot at 5 and sleeping pens at 3 and 7, it picks 7.
    /// </summary>
    public void GoToNearestSleepingPen()
    {
        int bestDist = int.MaxValue;
        PenData bestPenData = null;
        for (int i = 0; i < _lotDatas.Count; i++)
        {
            PenLotData penLotData = _lotDatas[i] as PenLotData;
            if (penLotData != null)
            {
                if (penLotData.penData.penMode == PenMode.Sleeping)
                {
                    int dist = Math.Abs(activeLotIndex - i);

                    if (dist <= bestDist)
                    {
                        bestDist = dist;
                        bestPenData = penLotData.penData;
                    }
                }
            }
        }

        if (bestPenData != null)
        {
            GoToPen(bestPenData);
        }
    }

    /// <summary>
    /// Matches pens by reference. Returns -1 when the pen has no lot.
    /// </summary>
    public int GetIndexOfPen(PenData penData)
    {
        for (int i = 0; i < _lotDatas.Count; i++)
        {
            PenLotData penLotData = _lotDatas[i] as PenLotData;
            if (penLotData != null)
            {
                if (penLotData.penData == penData)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    public bool CheckIfPenIsActiveLot(PenData penData)
    {
        // A pen with no lot gives -1, which matches only if activeLotIndex is -1.
        return GetIndexOfPen(penData) == activeLotIndex;
    }

    private void UpdateScrolling()
    {
        // The last lot's left edge is the furthest scroll. With one lot or none, the scroll range
        // is pinned to 0.
        _maxScroll = Mathf.Max(0, Config.LOT_WIDTH * (_lotDatas.Count - 1));
        _scroller.SetBounds(0, _maxScroll);
        bool didScroll = _scroller.Update();
        // Footers move WIDTH per lot while the world moves LOT_WIDTH, so the footer layer is
        // scaled by this ratio.
        float footerWorldRatio = Config.WIDTH / Config.LOT_WIDTH;
        worldContainer.x = -_scroller.GetPos();

        Core.backgroundStage.x = worldContainer.x * scale;
        footerContainer.x = worldContainer.x * footerWorldRatio;
        bubbleContainer.x = worldContainer.x;
        discoWorldContainer.x = worldContainer.x;

        // Keeps footerContainer.x between -_maxScroll × ratio and 0.
        footerContainer.x = -Mathf.Max(0, Mathf.Min(_maxScroll * footerWorldRatio, -footerContainer.x));

        // While the scroller reports movement, its position becomes _scrollX and lots are
        // refreshed. Otherwise the scroller is pinned back to _scrollX, so scrollX tweens drive
        // the view.
        if (didScroll)
        {
            _scrollX = _scroller.GetPos();
            UpdateLots();
        }
        else
        {
            _scroller.SetPos(_scrollX);
        }
    }

    void HandleActiveLotChange()
    {
        Core.tutor.HandleActiveLotChange();
    }

    private void HandleUpdate()
    {
        // Touches are read first so this frame's drag is applied by UpdateScrolling.
        UpdateTouches();
        UpdateScrolling();
        UpdateMooBubbles();
        UpdateZooMode();

        Core.infoManager.Update();
        Core.incidentManager.Update();

        //SPRING MOTION
        if (!hasInitedSpring)
        {
            hasInitedSpring = true;
            springX = worldContainer.x;
            springSpeedX = 0;
        }
        else
        {
            // Each frame the speed gains 1.2% of the gap, is damped to 91%, and then takes the
            // negated tilt x. A gap of 100 adds 1.2 before damping.
            springSpeedX += (worldContainer.x - springX) * 0.012f;
            springX += springSpeedX;
            springSpeedX *= 0.91f;

            springSpeedX += -Input.acceleration.x;
        }

        //ACTIVE LOT
        if (previousActiveLotIndex != activeLotIndex)
        {
            // The change fires only once the scroll position rounds to the new active index. A
            // slide fires it near its end, not when it starts.
            int roundedIndex = Mathf.RoundToInt(_scrollX / Config.LOT_WIDTH);

            if (roundedIndex == activeLotIndex)
            {
                previousActiveLotIndex = activeLotIndex;
                HandleActiveLotChange();
            }
        }
    }
    
    private void UpdateZooMode()
    {
        bool changed = false;

        // Handles switches both into and out of disco. The disco layer is created on entry and
        // closed on exit.
        bool isDisco = Core.accountant.IsDisco();
        if (isDisco && _zooMode != ZooMode.Disco)
        {
            _zooMode = ZooMode.Disco;
            changed = true;

            discoContainer.AddChild(discoLayer = new DiscoLayer());
        }

        if (!isDisco && _zooMode == ZooMode.Disco)
        {
            _zooMode = ZooMode.Normal;
            changed = true;

            discoLayer.Close();
        }

        // Only the lots that are live now and the visitor area get the transition.
        if (changed)
        {
            PenMode penMode = _zooMode == ZooMode.Disco ? PenMode.PartyTime : PenMode.Awake;

            for (int i = 0; i < _lots.Count; i++)
            {
                _lots[i].SetZooMode(_zooMode, Config.PEN_MODE_TRANSITION_DURATION);
            }
            visitorArea.GoToMode(_zooMode, penMode, Config.PEN_MODE_TRANSITION_DURATION);
        }
    }

    private void UpdateMooBubbles()
    {
        // The countdown stops at zero until it is reset below.
        if (timeUntilNextBubble > 0)
        {
            timeUntilNextBubble -= Time.deltaTime;
            if (timeUntilNextBubble <= 0)
            {
                VisitorEntity visitor = null;
                // Clamped in case activeLotIndex lies outside the list.
                Lot lot = _lotDatas[Mathf.Clamp(activeLotIndex, 0, _lotDatas.Count - 1)].lot;
                bool faceRight = false;
                if (lot != null)
                {
                    int tries = 0;

                    // The x range begins 15 in from the lot's left edge and ends at its right
                    // edge. At index 2 with a width of 100, that is (215, 300).
                    float minX = lot.index * Config.LOT_WIDTH + 15f;
                    float maxX = minX + Config.LOT_WIDTH - 15f;

                    // Up to 25 random picks for a visitor inside that range and in the lower half
                    // of the lot height. No bubble appears if all fail.
                    while (tries++ < 25)
                    {
                        VisitorEntity visitorTry = RXRandom.GetRandomItem<VisitorEntity>(visitors);
                        
                        if (visitorTry != null && visitorTry.x > minX && visitorTry.x < maxX && visitorTry.y < Config.LOT_HEIGHT * 0.5f)
                        {
                            visitor = visitorTry;
                            break;
                        }
                    }
                    
                    if (visitor != null)
                    {
                        // Visitors left of minX plus half a lot width face right.
                        faceRight = visitor.x < minX + Config.LOT_WIDTH * 0.5f;
                    }
                }

                if (visitor != null)
                {
                    bool isSleepingPen = false;
                    if (lot is PenLot)
                    {
                        PenLot penLot = lot as PenLot;
                        if (penLot.lotData.penData.penMode == PenMode.Sleeping)
                        {
                            isSleepingPen = true;
                        }
                    }

                    // A sleeping pen always gets a sleeping saying and never a tip.
                    if (isSleepingPen)
                    {
                        string saying = Config.SLEEPING_VISITOR_SAYINGS.GetRandomItem();
                        MooBubble mooBubble = new MooBubble(visitor, faceRight, saying, MooBubbleType.Visitor);

                        instance.bubbleContainer.AddChild(mooBubble);
                    }
                    else
                    {
                        bool shouldGiveTip = false;
                        if (Core.tutor.CanGiveTips())
                        {
                            shouldGiveTip = Core.tipper.GetRandomIsTip();
                        }

                        // Tips are suppressed while the section is closing, so PrepareToClose's
                        // coin collection is not followed by new coins.
                        if (isClosing)
                        {
                            shouldGiveTip = false;
                        }
                    
                        if (shouldGiveTip)
                        {
                            string saying = Config.TIP_VISITOR_SAYINGS.GetRandomItem();
                            if (Core.accountant.IsDisco())
                            {
                                saying += "!!";
                            }

                            MooBubble mooBubble = new MooBubble(visitor, faceRight, saying, MooBubbleType.Tip);
                            instance.bubbleContainer.AddChild(mooBubble);

                            CreateTip(visitor);
                        }
                        else
                        {
                            string saying = lot.GetVisitorSaying();
                            if (Core.accountant.IsDisco())
                            {
                                saying += "!!";
                            }

                            MooBubble mooBubble = new MooBubble(visitor, faceRight, saying, MooBubbleType.Visitor);
                            instance.bubbleContainer.AddChild(mooBubble);
                        }
                    }
                }
                
                // The timer restarts whether or not a bubble was shown.
                timeUntilNextBubble = RXRandom.Range(Config.TIME_BETWEEN_VISITOR_TIPS_MIN, Config.TIME_BETWEEN_VISITOR_TIPS_MAX);
            }
        }
    }

    /// <summary>
    /// Throws a tip coin from the visitor to a random point 1 to 20 units away. The angle lies in
    /// [π, 2π), so sin is at most 0 and the point is never above the visitor. After 1000 failed
    /// CheckPointHit tries, no coin is made and no sound plays.
    /// </summary>
    private void CreateTip(VisitorEntity visitor)
    {
        int tries = 0;

        while (tries++ < 1000)
        {
            float dist = RXRandom.Range(1f, 20f);
            float angle = RXRandom.Float() * Mathf.PI + Mathf.PI;

            float tipX = visitor.x + Mathf.Cos(angle) * dist;
            float tipY = visitor.y + Mathf.Sin(angle) * dist;
            if (!visitorArea.CheckPointHit(tipX, tipY))
            {
                CoinType tipCoinType = Core.tipper.GetRandomCoinType();
                FXPlayer.Tip_Throw(tipCoinType);

                TipCoinEntity tip = new TipCoinEntity(tipCoinType, visitorArea, visitor.x, visitor.y, tipX, tipY);
                visitorArea.AddEntity(tip);
                break;
            }
        }
    }

    /// <summary>
    /// Spawns visitors at random free points in the group's rect until the total count reaches
    /// totalVisitorsNeeded. Visitors from other groups count toward the total. The 1000-try cap can
    /// leave fewer visitors than needed.
    /// </summary>
    public void AddVisitorGroup(VisitorGroup group)
    {
        int tries = 0;

        visitorGroups.Add(group);
        totalVisitorsNeeded += group.count;

        RXRect rect = group.rect;

        while (visitors.Count < totalVisitorsNeeded && tries++ < 1000)
        {
            float worldX = RXRandom.Range(rect.x, rect.x + rect.width);
            float worldY = RXRandom.Range(rect.y, rect.y + rect.height);
            
            if (!visitorArea.CheckPointHit(worldX, worldY))
            {
                VisitorEntity visitor = new VisitorEntity(visitorArea, worldX, worldY);
                visitorArea.AddEntity(visitor);
                visitors.Add(visitor);
            }
        }
    }

    /// <summary>
    /// Existing visitors stay. Only the target drops, so later spawns add fewer.
    /// </summary>
    public void RemoveVisitorGroup(VisitorGroup group)
    {
        visitorGroups.Remove(group);
        totalVisitorsNeeded -= group.count;
    }

    /// <summary>
    /// "Visible" here means the pen lots live within 1.5 lot widths of the scroll position.
    /// </summary>
    public List<PenLot> GetVisiblePenLots()
    {
        List<PenLot> penLots = new List<PenLot>();
        for (int i = 0; i < _lots.Count; i++)
        {
            PenLot penLot = _lots[i] as PenLot;
            if (penLot != null)
            {
                penLots.Add(penLot);
            }
        }

        return penLots;
    }

    public List<PenData> GetVisiblePenDatas()
    {
        List<PenData> penDatas = new List<PenData>();
        for (int i = 0; i < _lots.Count; i++)
        {
            PenLot penLot = _lots[i] as PenLot;
            if (penLot != null)
            {
                penDatas.Add(penLot.lotData.penData);
            }
        }

        return penDatas;
    }

    /// <summary>
    /// Drag state set in UpdateTouches when a drag starts and read by SnapToLot.
    /// </summary>
    private float _dragStartX;
    private float _dragStartTime;
    private int _startNearestIndex;
    private float _scrollX;
    private FTouchSlot _touchSlot;
    private bool _hasStartedDragging;
    private bool _isTouchValid;

    /// <summary>
    /// Settles a finished drag on a lot and sets activeLotIndex at once. previousActiveLotIndex
    /// waits for the scroll to arrive.
    /// </summary>
    private void SnapToLot()
    {
        UpdateScrolling();
        
        _scroller.SetSpeed(0);

        int roundedIndex = Mathf.RoundToInt(_scrollX / Config.LOT_WIDTH);

        // A drag that ends nearest its starting lot still moves one lot if flicked faster than 100
        // units per second. Elapsed game time is divided by timeScale to get that speed. Going
        // from 600 to 570 in 0.2 s gives 150, so the index drops by one.
        if (roundedIndex == _startNearestIndex)
        {
            float dragDistance = _dragStartX - _scroller.GetPos();
            float swipeVelocity = dragDistance / ((Time.time - _dragStartTime)/Time.timeScale);
            float swipeMin = 100f;
            if (swipeVelocity > swipeMin)
            {
                roundedIndex -= 1;
            }
            else if (swipeVelocity < -swipeMin)
            {
                roundedIndex += 1;
            }
        }

        // Clamping keeps a flick at either end inside the list.
        roundedIndex = Mathf.RoundToInt(Mathf.Clamp(roundedIndex, 0, _lotDatas.Count - 1));

        float snapScroll = roundedIndex * Config.LOT_WIDTH;

        Go.killAllTweensWithTarget(this);

        // The tween time is scaled by timeScale, so under a changed timeScale it still takes 0.25
        // s of game time.
        Go.to(this, 0.25f * Time.timeScale,
            new TweenConfig()
                .floatProp("scrollX", snapScroll)
                .setEaseType(EaseType.ExpoOut));

        activeLotIndex = roundedIndex;
    }

    /// <summary>
    /// The tween target for every slide. The setter keeps the scroller and live lots in step.
    /// </summary>
    public float scrollX
    {
        get { return _scrollX; }
        set
        {
            _scrollX = value;
            _scroller.SetPos(_scrollX);
            UpdateLots();
        }
    }

    public void UpdateTouches()
    {
        FTouch touch = _touchSlot.touch;
        
        if (_touchSlot.didJustBegin)
        {
            // Ignores a touch already claimed by something at or above touchTop's priority, such
            // as the toast layer added after it.
            if (_touchSlot.touchable == null || _touchSlot.touchable.touchPriority < touchTop.touchPriority)
            {
                Vector2 localTouchPos = GetLocalTouchPosition(touch);

                // The zoo area is tested before the footer strip. Touches outside both are ignored
                // until the next touch begins.
                if (_zooTouchRect.Contains(localTouchPos))
                {
                    _currentTouchRatio = 1;
                    _isTouchValid = true;
                }
                else if (_footerTouchRect.Contains(localTouchPos))
                {
                    _currentTouchRatio = Config.LOT_WIDTH/Config.WIDTH;
                    _isTouchValid = true;
                }
                else
                {
                    _isTouchValid = false;
                }

                if (_isTouchValid)
                {
                    _touchStartPos = localTouchPos;
                }
            }
        }
        else if (_isTouchValid)
        {
            if (_touchSlot.didJustMove)
            {
                Vector2 pos = GetLocalTouchPosition(touch);

                if (_hasStartedDragging)
                {
                    _scroller.UpdateDrag(pos.x * _currentTouchRatio);
                }
                else
                {
                    // A drag starts only after the touch moves more than 3 units from where it
                    // began, so taps still reach other touchables.
                    const float DRAG_DIST_MIN = 3.0f;

                    float delta = (pos - _touchStartPos).magnitude;
                    if (delta > DRAG_DIST_MIN)
                    {
                        _hasStartedDragging = true;
                        // Cancels the slot so other touchables drop this touch, and stops any
                        // slide so the drag takes over.
                        _touchSlot.Cancel();

                        Go.killAllTweensWithTarget(this);
                        _scroller.BeginDrag(pos.x * _currentTouchRatio);

                        _dragStartTime = Time.time;
                        _dragStartX = _scroller.GetPos();
                        _startNearestIndex = Mathf.RoundToInt(_dragStartX / Config.LOT_WIDTH);
                        // The starting lot is clamped so SnapToLot compares against a real index.
                        _startNearestIndex = Mathf.RoundToInt(Mathf.Clamp(_startNearestIndex, 0, _lotDatas.Count - 1));
                    }
                }
            }
            else if (_touchSlot.didJustEnd)
            {
                // A tap that never dragged only resets the touch state.
                if (_hasStartedDragging)
                {
                    _scroller.EndDrag(GetLocalTouchPosition(touch).x * _currentTouchRatio);
                    SnapToLot();
                }
                _hasStartedDragging = false;
                _isTouchValid = false;
            }
            else if (_touchSlot.didJustCancel && !_touchSlot.wasArtificiallyCanceled)
            {
                if (_hasStartedDragging)
                {
                    _scroller.CancelDrag();
                }
                _hasStartedDragging = false;
                _isTouchValid = false;
            }
        }
    }

    private void UpdateLots()
    {
        float lotWidth = Config.LOT_WIDTH;
        float footerWidth = Config.WIDTH;

        // Lots whose left edge is within 1.5 widths of the scroll position stay live. At scroll
        // 600 with a width of 100, lots 5, 6 and 7 are live and lot 4 at -200 is not.
        float extraPadding = lotWidth * 1.5f;
        float scrollX = _scroller.GetPos();
        LotData activeLotData = null;
        float activeDiff = float.MaxValue;

        int count = _lotDatas.Count;

        // Bounds are opened wide while lots are created and removed, then narrowed to the live
        // lots at the end.
        visitorArea.bounds.x = -100000;
        visitorArea.bounds.width = 200000;

        for (int i = 0; i < count; i++)
        {
            LotData lotData = _lotDatas[i];

            float xOffset = i * lotWidth - scrollX;
            float diff = Mathf.Abs(xOffset);
            if (diff < activeDiff)
            {
                activeDiff = diff;
                activeLotData = lotData;
            }

            if (diff < extraPadding)
            {
                if (lotData.lot == null)
                {
                    float x = i * lotWidth;

                    Lot newLot = lotData.CreateLot(i);
                    newLot.x = x;
                    lotData.lot = newLot;
                    _lots.Add(newLot);
                    // Added at the back, so new lots draw behind existing children.
                    worldContainer.AddChildAtBack(newLot);

                    Footer footer = lotData.CreateFooter();
                    lotData.footer = footer;
                    footer.x = i * footerWidth;
                    footer.y = Config.FOOTER_Y;
                    _footers.Add(footer);
                    footerContainer.AddChildAtBack(footer);
                }
            }
            else
            {
                if (lotData.lot != null)
                {
                    // A lot leaving to the left takes the visitors at or left of its right edge.
                    // One leaving to the right takes those at or right of its left edge.
                    if (xOffset < 0)
                    {
                        RemoveVisitors(i * lotWidth + lotWidth, true);
                    }
                    else if (xOffset > 0)
                    {
                        RemoveVisitors(i * lotWidth, false);
                    }

                    lotData.lot.RemoveFromContainer();
                    _lots.Remove(lotData.lot);
                    lotData.lot.Destroy();

                    lotData.lot = null;

                    lotData.footer.RemoveFromContainer();
                    _footers.Remove(lotData.footer);
                    lotData.footer.Destroy();
                    lotData.footer = null;
                }
            }
        }

        // The visitor area is bounded by the leftmost live lot's left edge and the rightmost live
        // lot's right edge.
        float minLotX = float.MaxValue;
        float maxLotX = float.MinValue;

        for (int i = 0; i < _lots.Count; i++)
        {
            float x = _lots[i].x;
            if (x < minLotX)
            {
                minLotX = x;
            }

            x += Config.LOT_WIDTH;

            if (x > maxLotX)
            {
                maxLotX = x;
            }

        }

        visitorArea.bounds.x = minLotX;
        visitorArea.bounds.width = maxLotX - minLotX;
    }

    /// <summary>
    /// Loops backwards so RemoveAt does not skip the next visitor.
    /// </summary>
    private void RemoveVisitors(float removeX, bool shouldRemoveOnLeft)
    {
        if (shouldRemoveOnLeft)
        {
            for (int i = visitors.Count - 1; i >= 0; i--)
            {
                if (visitors[i].x <= removeX)
                {
                    visitorArea.RemoveEntity(visitors[i]);
                    visitors.RemoveAt(i);
                }
            }
        }
        else
        {
            for (int i = visitors.Count - 1; i >= 0; i--)
            {
                if (visitors[i].x >= removeX)
                {
                    visitorArea.RemoveEntity(visitors[i]);
                    visitors.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds one lot in place at the same index, and its footer is left alone. The optional
    /// particle box covers the lot inset 16 on each side, starting above the walkway rows.
    /// </summary>
    public void RemoveAndReplaceLot(Lot lot, bool shouldDoParticles)
    {
        LotData lotData = lot.lotData;

        lot.RemoveFromContainer();
        _lots.Remove(lot);
        lot.Destroy();

        int index = _lotDatas.IndexOf(lotData);
        lot = lotData.CreateLot(index);
        lot.x = index * Config.LOT_WIDTH;
        lotData.lot = lot;
        _lots.Add(lot);
        worldContainer.AddChildAtBack(lot);

        if (shouldDoParticles)
        {
            Rect doorRect;
            doorRect = new Rect();

            doorRect.x = Config.LOT_X + 16;
            doorRect.y = Config.LOT_Y + 12 * (Config.WALKWAY_ROWS + 1);
            doorRect.width = Config.LOT_WIDTH - 32;
            doorRect.height = Config.LOT_VISIBLE_HEIGHT - 12 * (Config.WALKWAY_ROWS + 2);

            FXPlayer.PenFinishedConstruction();
            Core.sectionEffectManager.ShowParticleBox(lot, doorRect);
        }
    }

    public override void UpdateWithData(object sectionData)
    {
    }

    /// <summary>
    /// Stops new tips and collects every tip coin on the ground. The coins are gathered into a
    /// separate list first, so Collect never runs while visitorArea.entities is being walked.
    /// </summary>
    public override void PrepareToClose()
    {
        isClosing = true;

        List<Entity> entities = visitorArea.entities;
        int count = entities.Count;
        List<TipCoinEntity> tipCoins = new List<TipCoinEntity>();
        for (int i = 0; i < count; i++)
        {
            TipCoinEntity tip = entities[i] as TipCoinEntity;

            if (tip != null)
            {
                tipCoins.Add(tip);
            }
        }

        for (int i = 0; i < tipCoins.Count; i ++)
        {
            tipCoins[i].Collect();
        }
    }

    public override void Start()
    {
    }

    public override void Destroy()
    {
        base.Destroy();
        
        for (int i = 0; i < _lots.Count; i++)
        {
            _lots[i].Destroy();
        }

        instance = null;

        // Fades the ambience out over 1 s. Only after the fade does it stop, unregister and
        // destroy the audio source.
        Go.to(ambianceAudioSource, 1, new TweenConfig().floatProp("volume", 0).onComplete(
                (t) => {
                    FXPlayer.manager.RemoveExtraAudioSource(ambianceAudioSource);
                    ambianceAudioSource.Stop();
                    GameObject.Destroy(ambianceAudioSource);
                    ambianceAudioSource = null;
                }));

        // Detaching and deactivating the shared managers stops their updates once the section is
        // gone.
        Core.toastManager.RemoveFromContainer();
        Core.toastManager.Deactivate();

        Core.cardManager.RemoveFromContainer();
        Core.cardManager.Deactivate();
    }

    /// <summary>
    /// Returns null when the lot is not live or that index holds another lot type.
    /// </summary>
    public HelipadLot GetHelipadLot()
    {
        return _lotDatas[helipadIndex].lot as HelipadLot;
    }

    public LaunchPadLot GetLaunchPadLot()
    {
        return _lotDatas[launchPadIndex].lot as LaunchPadLot;
    }

    public HoldingPenLot GetHoldingPenLot()
    {
        return _lotDatas[holdingPenIndex].lot as HoldingPenLot;
    }

    public List<LotData> GetLotDatas()
    {
        // Returns the live list, so callers see changes from Refresh.
        return _lotDatas;
    }

    public PenLot GetPenLot(PenData penData)
    {
        for (int i = 0; i < _lotDatas.Count; i++)
        {
            PenLotData penLotData = _lotDatas[i] as PenLotData;
            if (penLotData != null && penLotData.penData == penData)
            {
                return penLotData.lot as PenLot;
            }
        }
        return null;
    }

    public int GetActiveLotIndex()
    {
        return activeLotIndex;
    }

    public LotData GetLotDataAtIndex(int index)
    {
        // Returns null instead of throwing for an out-of-range index.
        if (index < 0 || index >= _lotDatas.Count)
        {
            return null;
        }

        return _lotDatas[index];
    }
}
