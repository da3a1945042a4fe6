/*
 * Runs one play session of the scratch screen. The constructor sets the region paths and the
 * starting scratch count. Show builds the chip grid, a shuffled row of animal and bux tabs, a
 * hidden blocker and the top bar. Revealed tokens then arrive through HandleFoundToken, and
 * CollectToken pulls them off the board. UpdateAnimalTokens recounts the revealed animals to
 * decide which chips can be collected and how many dots each tab lights, and UpdateCollected
 * decides when the round ends. Popups are layered by reordering child containers, so the order of
 * AddChild calls sets what draws above what.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScratchPage : ExplorePage
{
    public RegionData region;
    public RegionTheme theme;
    public String basePath;

    public ChipGrid grid;
    public ScratchData scratchData;
    public ScratchTopBar topBar;

    /// <summary>
    /// Holds every revealed token that has not been collected yet; revealedAnimalTokens is the
    /// animal subset used for set matching, and collection removes tokens from both lists.
    /// </summary>
    public List<Token> revealedTokens = new List<Token>();
    public List<AnimalToken> revealedAnimalTokens = new List<AnimalToken>();
    public List<Token> collectedTokens = new List<Token>();
    public List<AnimalData> animalsFound = new List<AnimalData>();
    public List<ScratchTab> scratchTabs = new List<ScratchTab>();
    
    /// <summary>
    /// Change this through the scratchCount property so the top bar and the reminder label stay in
    /// step with it.
    /// </summary>
    int _scratchCount = 0;
    public int coinsCollected = 0;
    public int buxCollected = 0;

    public FContainer tokenContainer, tabContainer, blockerContainer;
    public FButton blocker;
    /// <summary>
    /// Set when an animal set is collected and closed only in HandleRewardClose, so the finished
    /// tab stays visible while the reward popup is up.
    /// </summary>
    public ScratchTab tabToClose;

    public RewardPopup rewardPopup;
    public GameOverPopup gameOverPopup;
    public OutOfAttemptsPopup ooaPopup;
    /// <summary>
    /// Counts every UseScratch call, including those from extra attempts; UpdateCollected compares
    /// it with Config.SCRATCHES_MAX to stop offering more attempts.
    /// </summary>
    public int totalScratchesUsed = 0;
    public int extraAttemptsBought = 0;
    public int videoViews = 0;
    
    /// <summary>
    /// While this is above zero LayoutTabs does nothing, and HandleRewardClose subtracts it from
    /// the tab count to tell whether any tab remains.
    /// </summary>
    public int numTabsThatAreClosing = 0;

    public ScratchPage(RegionData region)
    {
        this.region = region;
        theme = region.theme;
        basePath = "Explore/" + region.slug + "/";
        _scratchCount = Config.SCRATCHES_NORMAL;

        // Grants one XP each time a page is constructed, before anything is shown.
        Core.playerData.IncreaseXP(1);
    }

    public override void Show(float delay)
    {
        if (Config.FLURRY_ENABLED)
        {
        }

        // Stops any camera colour tween still running, such as a fade from Close, so it cannot
        // fight the fade to the theme colour.
        Go.killAllTweensWithTarget(Futile.instance.camera);
        Go.to(Futile.instance.camera, 0.3f, new TweenConfig().setDelay(delay).colorProp("backgroundColor", theme.bgColor));

        // Built before the grid and tabs, because the tab row below reads its animals and
        // buxTokens lists.
        scratchData = new ScratchData(this);

        // The grid fills the space left under the top bar and tab strip, and the next lines pin
        // its bottom edge to the page bottom. For example, with height 480 and bars of 40 and 60,
        // gridHeight is 380 and y = -240 + 190 = -50.
        float gridHeight = height - Config.SCRATCH_TOPBAR_HEIGHT - Config.SCRATCH_TAB_HEIGHT;

        AddChild(grid = new ChipGrid(this));
        grid.y = -height / 2f + gridHeight / 2f;
        grid.Show(delay);

        AddChild(tabContainer = new FContainer());
        
        List<AnimalData> animalPool = scratchData.animals;
        List<object> tabInfo = new List<object>();

        for (int i = 0; i < animalPool.Count; i++)
        {
            tabInfo.Add(animalPool[i]);
        }
        for (int i = 0; i < scratchData.buxTokens.Count; i++)
        {
            tabInfo.Add(scratchData.buxTokens[i]);
        }

        // Mixes animal and bux entries so tab positions vary from session to session.
        RXRandom.Shuffle(tabInfo);

        float gap = 3f;
        // The row is n tab widths plus n-1 gaps, centred on zero. For example, 4 tabs of width 50
        // give 53*4 - 3 = 209, so the first tab's left edge sits at -104.5.
        float tabGroupWidth = (Config.SCRATCH_TAB_WIDTH + gap) * tabInfo.Count - gap;
        float tabX = -tabGroupWidth / 2f;

        int animalCount = 0;
        for (int i = 0; i < tabInfo.Count; i++)
        {
            // animalCount rises in step with i, so every shuffled entry is read in order; it also
            // staggers each tab's entrance by 0.2s.
            object info = tabInfo[animalCount];
            ScratchTab tab;
            if (info is AnimalData)
            {
                tab = new AnimalScratchTab(this, info as AnimalData);
            }
            else
            {
                tab = new BuxScratchTab(this);
            }
            tabContainer.AddChild(tab);
            tab.x = tabX + tab.width / 2f;
            tabX += tab.width + gap;
            tab.y = height / 2 - Config.SCRATCH_TOPBAR_HEIGHT;
            // The third tab (index 2) appears at 0.3 + 0.4 = 0.7s, and its sound is played at the
            // same moment.
            tab.Show(0.3f + animalCount * 0.2f);
            FXPlayer.ShowRescueTab(0.3f + animalCount * 0.2f);
            scratchTabs.Add(tab);

            animalCount++;
        }

        // The blocker is created here but not attached; it joins blockerContainer only when a
        // popup or the end-of-round reveal must cover the board.
        AddChild(blockerContainer = new FContainer());
        blocker = new FButton("Box");
        blocker.sprite.width = width;
        blocker.sprite.height = height;
        blocker.sprite.color = theme.bgColor;

        // must be above tab
        AddChild(tokenContainer = new FContainer());

        AddChild(topBar = new ScratchTopBar(region, _scratchCount));
        // Starts one bar height above the top edge and slides down to height/2.
        topBar.y = height / 2 + Config.SCRATCH_TOPBAR_HEIGHT;
        Go.to(topBar, 0.3f, new TweenConfig().floatProp("y", height / 2).setEaseType(EaseType.CircOut).setDelay(delay));
    }

    public DualLabel remindCoinsLabel;

    public override void Close()
    {
        if (Config.FLURRY_ENABLED)
        {
        }

        // The page is detached at once, but the camera and top bar tweens started below still run.
        RemoveFromContainer();

        Go.killAllTweensWithTarget(Futile.instance.camera);
        Go.to(Futile.instance.camera, 0.3f, new TweenConfig().colorProp("backgroundColor", Futile.instance.futileParams.backgroundColor));

        Go.killAllTweensWithTarget(topBar);
        Go.to(topBar, 0.3f, new TweenConfig().floatProp("y", height / 2 + Config.SCRATCH_TOPBAR_HEIGHT).setEaseType(EaseType.CircIn));

        grid.Close();
    }

    public int scratchCount
    {
        get { return _scratchCount; }
        set
        {
            // Assigning the current value is ignored, so the top bar refreshes only on real
            // changes.
            if (_scratchCount != value)
            {
                _scratchCount = value;
                UpdateScratchCount();
            }
        }
    }

    public void UseScratch()
    {
        // Goes through the property so the top bar and the reminder label react.
        scratchCount -= 1;
        totalScratchesUsed++;
    }

    public void ShowScratchNumber(Chip chip)
    {
        topBar.PulseAttemptsNumber();
    }

    void UpdateScratchCount()
    {
        topBar.scratchCount = _scratchCount;

        // The "keep exploring" reminder loses its point once no scratches are left, so it is
        // removed at zero.
        if (remindCoinsLabel != null && _scratchCount == 0)
        {
            remindCoinsLabel.RemoveFromContainer();
            remindCoinsLabel = null;
        }
    }

    public void HandleOutOfScratchesTap()
    {
        FXPlayer.OutOfScratches();
    }

    /// <summary>
    /// Works in three passes. The first counts revealed tokens per animal. The second makes every
    /// revealed token of an animal collectable once its count reaches tokenPattern.count, all or
    /// none. The third shares the counts across that animal's tabs: with two tabs, 4 revealed and a
    /// pattern of 3, the first tab gets 3 dots and the second gets 1.
    /// </summary>
    private void UpdateAnimalTokens()
    {
        Dictionary<AnimalData, int> tracker = new Dictionary<AnimalData, int>();

        for (int i = 0; i < revealedAnimalTokens.Count; i++)
        {
            AnimalData animal = revealedAnimalTokens[i].animal;
            if (tracker.ContainsKey(animal))
            {
                tracker[animal]++;
            }
            else
            {
                tracker.Add(animal, 1);
            }
        }

        for (int i = 0; i < revealedAnimalTokens.Count; i++)
        {
            var t = revealedAnimalTokens[i];
            AnimalData animal = t.animal;
            int animalCount = tracker[animal];
            if (animalCount >= animal.tokenPattern.count)
            {
                t.chip.canBeCollected = true;
            }
            else
            {
                t.chip.canBeCollected = false;
            }
        }

        for (int i = 0; i < scratchTabs.Count; i++)
        {
            if (scratchTabs[i] is AnimalScratchTab)
            {
                AnimalScratchTab tab = scratchTabs[i] as AnimalScratchTab;
                if (tracker.ContainsKey(tab.animal))
                {
                    int liveCount = Math.Min(tab.animal.tokenPattern.count, tracker[tab.animal]);
                    tab.liveDotCount = liveCount;
                    tracker[tab.animal] -= liveCount;
                }
                else if (!tab.hasBeenCompleted)
                {
                    // Only unfinished tabs are reset; a completed tab with no revealed tokens
                    // keeps the dots it showed.
                    tab.liveDotCount = 0;
                }
            }
        }
    }
    
    public void LayoutTabs()
    {
        // Uses the same spacing formula as Show, but over the remaining tabs and tweened, and is
        // skipped while any tab is still closing.
        if (numTabsThatAreClosing > 0) return;
        
        
        float gap = 3f;
        float tabGroupWidth = (Config.SCRATCH_TAB_WIDTH + gap) * scratchTabs.Count - gap;
        float tabX = -tabGroupWidth / 2f;
        
        for (int i = 0; i < scratchTabs.Count; i++)
        {
            ScratchTab tab = scratchTabs[i];
            // Clears earlier x tweens so quick successive layouts do not stack.
            Go.killAllTweensWithTarget(tab);
            Go.to(tab, 0.3f, new TweenConfig().floatProp("x", tabX + tab.width / 2f).setEaseType(EaseType.QuintOut));
            tabX += tab.width + gap;
        }
    }

    public void HandleFoundToken(Token token)
    {
        // A null token still runs UpdateCollected below, so a reveal with no token can still end
        // the round.
        if (token != null)
        {
            revealedTokens.Add(token);
        }

        if (token is AnimalToken)
        {
            AnimalToken animalToken = token as AnimalToken;
            FXPlayer.RescueRevealAnimal(animalToken.animal);
            revealedAnimalTokens.Add(animalToken);
            UpdateAnimalTokens();
        }
        else if (token is CoinToken)
        {
            FXPlayer.RescueRevealCoin(((token as CoinToken).coinType));
            // Coins are collectable as soon as they appear; animals wait for a full set in
            // UpdateAnimalTokens.
            token.chip.canBeCollected = true;
        }

        UpdateCollected();

        // Auto-collect runs only for collectable tokens, and each kind can be turned off by its
        // Config flag.
        if (token != null && token.chip.canBeCollected)
        {
            if (token is AnimalToken && !Config.SHOULD_ANIMALS_AUTO_COLLECT)
            {
                return;
            }
            if (token is CoinToken && !Config.SHOULD_COINS_AUTO_COLLECT)
            {
                return;
            }
            // A Bux1 coin lights one dot on the first bux tab that has none.
            if (token is CoinToken && (token as CoinToken).coinType == CoinType.Bux1)
            {
                for (int i = 0; i < scratchTabs.Count; i++)
                {
                    if (scratchTabs[i] is BuxScratchTab && (scratchTabs[i] as BuxScratchTab).liveDotCount == 0)
                    {
                        (scratchTabs[i] as BuxScratchTab).liveDotCount = 1;
                        break;
                    }
                }
            }
            if (token is AnimalToken)
            {
                FXPlayer.CollectAnimalToken();
            }

            // dt serves only as a timer. completeAction re-arms itself every AUTO_COLLECT_DELAY
            // while a reward popup is open, so collection waits until it closes. It then checks
            // canBeCollected again, because the token may meanwhile have been taken as part of
            // another set.
            RXTweenable dt = new RXTweenable(0);
            Action completeAction = null;
            // Declared as null first so the lambda can refer to itself when re-arming.
            completeAction = () =>
            {
                if (rewardPopup == null)
                {
                    if (token.chip.canBeCollected)
                    {
                        CollectToken(token);
                    }
                }
                else
                {
                    dt.To(1, Config.AUTO_COLLECT_DELAY, new TweenConfig().onComplete(completeAction));
                }
            };
            dt.To(1, Config.AUTO_COLLECT_DELAY, new TweenConfig().onComplete(completeAction));
        }
    }

    private void UpdateCollected()
    {
        // Acts only at the true end of the round: no reward popup open, no scratches left, and,
        // below, no revealed token still collectable.
        if (rewardPopup == null && _scratchCount == 0)
        {
            bool hasRevealedToken = false;
            for (int i = 0; i < revealedTokens.Count; i++)
            {
                if (revealedTokens[i].chip.canBeCollected)
                {
                    hasRevealedToken = true;
                    break;
                }
            }
            if (!hasRevealedToken)
            {
                // True only when every BuxScratchTab is completed; animal tabs are not checked in
                // this loop.
                bool hasRevealedAllAnimals = true;
                for (int i = 0; i < scratchTabs.Count; i++)
                {
                    if (scratchTabs[i] is BuxScratchTab && !(scratchTabs[i] as BuxScratchTab).hasBeenCompleted)
                    {
                        hasRevealedAllAnimals = false;
                        break;
                    }
                }
                bool hasFoundAllAnimals = animalsFound.Count == scratchData.animals.Count;
                bool hasMoreAttempts = Core.tutor.CanShowMoreAttemptsPopup();
                bool usedAllAttempts = totalScratchesUsed == Config.SCRATCHES_MAX;
                bool isToddlerMode = Core.settingsData.toddlerModeOn;
                // The extra-attempts popup needs the tutor's permission, fewer total scratches
                // than SCRATCHES_MAX, animals still missing, and toddler mode off; otherwise the
                // round ends.
                if (hasMoreAttempts && !usedAllAttempts && !hasFoundAllAnimals && !isToddlerMode)
                {
                    ShowOOA();
                }
                else
                {
                    // A full clear goes straight to game over after 0.65s.
                    if (hasRevealedAllAnimals && hasFoundAllAnimals)
                    {
                        ShowGameOver(0.65f);
                    }
                    else
                    {
                        // Moves blockerContainer to the tab container's place in the child order
                        // and attaches the blocker invisibly; ShowGameOver fades it in later.
                        AddChildAtIndex(blockerContainer, GetChildIndex(tabContainer));
                        blockerContainer.AddChild(blocker);
                        blocker.alpha = 0;

                        RXTweenable.DelayAction(0.3f, () =>
                        {
                            // The grid reveals what was missed first, and the game over popup
                            // waits ANIMAL_REVEAL_DURATION so that reveal can be seen.
                            grid.Reveal();
                            ShowGameOver(Config.ANIMAL_REVEAL_DURATION);
                        });
                        if (!hasFoundAllAnimals || !hasRevealedAllAnimals)
                        {
                            if (!hasMoreAttempts)
                            {
                                // When the tutor allows no more attempts, a badge pops in, drifts
                                // up 10 over 2s and fades after 1.5s.
                                FSprite outOfAttempts = new FSprite("Explore/OutOfAttempts");
                                blockerContainer.AddChild(outOfAttempts);
                                outOfAttempts.scale = 0f;
                                Go.to(outOfAttempts, 0.5f, new TweenConfig().scaleXY(1f).backOut());
                                Go.to(outOfAttempts, 0.5f, new TweenConfig().setDelay(1.5f).alpha(0).removeWhenComplete());
                                Go.to(outOfAttempts, 2, new TweenConfig().y(10f));
                            }
                        }
                    }
                }
                
            }
        }
    }
    
    public void ShowGameOver(float delay)
    {
    	// The guard keeps repeated end-of-round checks from stacking popups; the blocker fades to
    	// 0.95 with the same delay as the popup.
    	if (gameOverPopup != null) return;
    	
        AddChildAtIndex(blockerContainer, GetChildIndex(tabContainer));
        blockerContainer.AddChild(blocker);
        blocker.alpha = 0;
        Go.killAllTweensWithTarget(blocker);
        Go.to(blocker, 0.3f, new TweenConfig().floatProp("alpha", 0.95f).setDelay(delay));

        gameOverPopup = new GameOverPopup(this);
        gameOverPopup.Show(delay);
        AddChild(gameOverPopup);

        topBar.shouldBlink = false;
    }
    
    public void ShowOOA()
    {
    	// Uses the same layering as ShowGameOver with a fixed 0.65s delay, and the guard allows
    	// only one out-of-attempts popup per page.
    	if (ooaPopup != null) return;
    	float delay = 0.65f;
    	
    	AddChildAtIndex(blockerContainer, GetChildIndex(tabContainer));
    	blockerContainer.AddChild(blocker);
    	blocker.alpha = 0;
    	Go.killAllTweensWithTarget(blocker);
    	Go.to(blocker, 0.3f, new TweenConfig().floatProp("alpha", 0.95f).setDelay(delay));
    	
    	ooaPopup = new OutOfAttemptsPopup(this);
    	ooaPopup.Show(delay);
    	AddChild(ooaPopup);
    }

    public void HandleOOAClose()
    {
        // Moves the tab container back to the blocker container's place in the child order,
        // returning the tabs to their earlier layer.
        AddChildAtIndex(tabContainer, GetChildIndex(blockerContainer));
    }

    public void CollectToken(Token token)
    {
        if (token is AnimalToken)
        {
            CollectAnimalToken(token as AnimalToken);
        }
        else if (token is CoinToken)
        {
            CollectCoinToken(token as CoinToken);
        }

        // Runs afterwards because collecting the last collectable token may end the round.
        UpdateCollected();
    }

    /// <summary>
    /// Gathers up to tokenPattern.count tokens: the tapped one, then its collectable connected
    /// tokens, then other revealed collectable tokens of the same animal. For example, with a
    /// pattern of 3 and one collectable neighbour, one more comes from revealedAnimalTokens.
    /// </summary>
    void CollectAnimalToken(AnimalToken token)
    {
        List<AnimalToken> tokensToCollect = new List<AnimalToken>();
        tokensToCollect.Add(token);

        AnimalData animal = token.animal;
        for (int i = 0; i < token.connectedTokens.Count; i++)
        {
            if (tokensToCollect.Count >= animal.tokenPattern.count)
            {
                break;
            }
            AnimalToken connectedToken = token.connectedTokens[i];
            if (connectedToken != token && connectedToken.chip != null && connectedToken.chip.canBeCollected)
            {
                connectedToken.chip.canBeCollected = false;
                tokensToCollect.Add(connectedToken);
            }
        }

        for (int i = 0; i < revealedAnimalTokens.Count; i++)
        {
            if (tokensToCollect.Count >= animal.tokenPattern.count)
            {
                break;
            }
            AnimalToken revealedToken = revealedAnimalTokens[i];
            if (revealedToken.animal == animal && revealedToken != token && revealedToken.chip.canBeCollected)
            {
                tokensToCollect.Add(revealedToken);
            }
        }

        // The point in page coordinates where collected tokens fly to.
        Vector2 dest = new Vector2(0, 7);

        for (int i = 0; i < tokensToCollect.Count; i++)
        {
            AnimalToken animalToken = tokensToCollect[i];
            animalToken.chip.hasBeenCollected = true;
            animalToken.chip.canBeCollected = false;
            animalToken.MarkChip();
            // Once removed from the revealed lists, these tokens no longer count in
            // UpdateAnimalTokens or in the end-of-round check.
            revealedAnimalTokens.Remove(animalToken);
            revealedTokens.Remove(animalToken);
            collectedTokens.Add(animalToken);

            Go.to(animalToken.bgSprite, 0.6f, new TweenConfig().setDelay(0f).floatProp("alpha", 0).removeWhenComplete());
            // Only the tapped token keeps its animal image, growing to scale 2 for the reward; the
            // others fade out fully by 0.9s.
            if (animalToken != token)
            {
                Go.to(animalToken.tokenAnimal, 0.6f, new TweenConfig().setDelay(0f).floatProp("alpha", 0).removeWhenComplete());
                Go.to(animalToken, 0.3f, new TweenConfig().setDelay(0.6f).floatProp("alpha", 0).removeWhenComplete());
            }

            // Converts the position before reparenting into tokenContainer so the token does not
            // jump on screen.
            Vector2 p = OtherToLocal(animalToken, Vector2.zero);
            tokenContainer.AddChild(animalToken);
            animalToken.SetPosition(p);

            Go.to(animalToken, 0.6f, new TweenConfig().floatProp("x", dest.x).floatProp("y", dest.y).setEaseType(EaseType.QuintOut));
            Go.to(animalToken, 0.7f, new TweenConfig().floatProp("scale", 2f).setDelay(0.2f).setEaseType(EaseType.CircOut));
        }

        // Only the first unfinished tab for this animal is completed, one tab per collected set.
        for (int i = 0; i < scratchTabs.Count; i++)
        {
            if (scratchTabs[i] is AnimalScratchTab)
            {
                AnimalScratchTab tab = scratchTabs[i] as AnimalScratchTab;
                if (!tab.hasBeenCompleted && tab.animal == animal)
                {
                    tab.hasBeenCompleted = true;
                    tabToClose = tab;
                    break;
                }
            }
        }

        animalsFound.Add(animal);
        // The recount after removal can make leftovers uncollectable: with 4 revealed and a
        // pattern of 3, the remaining one drops below the pattern.
        UpdateAnimalTokens();

        // show popup!
        blockerContainer.AddChild(blocker);
        blocker.alpha = 0f;
        Go.to(blocker, 0.3f, new TweenConfig().floatProp("alpha", 0.9f).setDelay(0.0f));

        // While rewardPopup is non-null, auto-collect waits and UpdateCollected does nothing.
        rewardPopup = new RewardPopup(this, token, tokensToCollect);
        AddChild(rewardPopup);

        //hack, ensure tokenContainer above blocker
        AddChild(tokenContainer);
    }

    void CollectCoinToken(CoinToken token)
    {
        token.chip.hasBeenCollected = true;
        token.chip.canBeCollected = false;
        token.MarkChip();
        revealedTokens.Remove(token);
        collectedTokens.Add(token);

        CoinType coinType = token.coinType;
        // A negative coins value marks bux, so -1 adds 1 to buxCollected.
        if (coinType.coins < 0)
        {
            FXPlayer.CollectRescueTip(coinType);
            buxCollected += -coinType.coins;

            Vector2 p = Core.sectionEffectManager.OtherToLocal(token, Vector2.zero);
            Core.sectionEffectManager.ShowParticleBurst(
                p.x,
                p.y,
                30,
                "Collectibles/Bux1",
                coinType.particleColors);
            Core.popupEffectManager.DoCoinBurst(
                p,
                coinType.coins,
                "exTipBux");

            // Completes the first unfinished bux tab and calls HandleRewardClose right away, since
            // this path creates no reward popup.
            for (int i = 0; i < scratchTabs.Count; i++)
            {
                if (scratchTabs[i] is BuxScratchTab
                    && !(scratchTabs[i] as BuxScratchTab).hasBeenCompleted)
                {
                    (scratchTabs[i] as BuxScratchTab).hasBeenCompleted = true;
                    (scratchTabs[i] as BuxScratchTab).Close(0f);
                    HandleRewardClose();
                    break;
                }
            }
        }
        else
        {
            coinsCollected += coinType.coins;
            FXPlayer.CollectRescueTip(coinType);

            Vector2 p = Core.sectionEffectManager.OtherToLocal(token, Vector2.zero);
            // The particle count is 10 plus the coin value, capped at 50: 25 coins give 35
            // particles and 60 give 50.
            Core.sectionEffectManager.ShowParticleBurst(
                p.x,
                p.y,
                Mathf.Min(50, 10 + coinType.coins),
                "Collectibles/TipCoin1",
                coinType.particleColors);
            Core.popupEffectManager.DoCoinBurst(
                p,
                coinType.coins,
                "exTipCoins");
        }

        // Removed only after both bursts have read the token's position.
        token.RemoveFromContainer();
    }

    public void HandleRewardClose()
    {
        if (tabToClose != null)
        {
            tabToClose.Close(0f);
            tabToClose = null;
        }

        // When every tab is closing or gone, for example 5 tabs with 5 closing, the all-rescued
        // message appears.
        if (scratchTabs.Count - numTabsThatAreClosing <= 0)
        {
            DualLabel foundAllLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "You rescued all the animals!");
            foundAllLabel.y = height / 2 - topBar.height - Config.SCRATCH_TAB_HEIGHT/2 + 4;
            tabContainer.AddChild(foundAllLabel);
            foundAllLabel.alpha = 0;
            Go.to(foundAllLabel, 0.5f, new TweenConfig().floatProp("alpha", 1).setDelay(0.5f));

            // The reminder appears only while scratches remain; UpdateScratchCount removes it when
            // they run out.
            if (_scratchCount != 0)
            {
                remindCoinsLabel = new DualLabel(DZFonts.MEDIUM, "(keep exploring for coins!)");
                remindCoinsLabel.y = foundAllLabel.y - 13;
                tabContainer.AddChild(remindCoinsLabel);
                remindCoinsLabel.alpha = 0;
                Go.to(remindCoinsLabel, 0.5f, new TweenConfig().floatProp("alpha", 1).setDelay(0.6f));

                remindCoinsLabel.ListenForUpdate(delegate
                {
                    // Blinks every 0.3s: white for the first half and pale yellow for the second.
                    if (Time.time % 0.3f < 0.15f)
                    {
                        remindCoinsLabel.mainLabel.color = new Color(1f, 1f, 1f);
                    }
                    else
                    {
                        remindCoinsLabel.mainLabel.color = new Color(1f, 1f, 0.7f);
                    }
                });
            }
        }

        // Checks for the end of the round again, since dismissing the reward may have been the
        // last thing pending.
        UpdateCollected();
    }
}
