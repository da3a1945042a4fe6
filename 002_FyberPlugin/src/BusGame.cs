/*
 * Runs one round of a one-button scrolling road game. The constructor builds the layered road
 * scene, the lanes, an invisible full-screen tap button, the bus, the score labels and the start
 * screen, then hooks HandleUpdate so Advance runs every frame. Taps go through HandleTap, which
 * waits for a mode choice, starts the round on the first tap and kicks the bus upward. Advance
 * scrolls the road, moves which pair of lanes is open, advances the lanes and the bus, and tests
 * collisions; a crash goes through Explode to DoGameOver, which builds the end panel. isFunky
 * decides which best score and leaderboard are used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BusGame : FContainer
{
	/// <summary>
	/// Set by the constructor and cleared by Destroy; Advance itself reads speed through it.
	/// </summary>
	public static BusGame instance;

	public FContainer bgContainer;
	public FRepeatMeshSprite wrongRoadBG;
	public FRepeatMeshSprite median;
	public FRepeatMeshSprite liveRoadBG;
	public FRepeatMeshSprite bottomShoulder;
	public FRepeatMeshSprite grassBottom;
	public FSprite shoulderLineBottom;
	public FSprite shoulderLineTop;
	public FSprite wrongShoulderLineBottom;
	public FRepeatMeshSprite bottomRail;
	public FContainer liveContainer;
	public FContainer wrongCarContainer;
	public FContainer gameOverContainer;
	public FSprite logo;

	public List<LiveLane> lanes = new List<LiveLane>();
	public List<WrongLane> wrongLanes = new List<WrongLane>();
	public List<FRepeatMeshSprite> dottedLines = new List<FRepeatMeshSprite>();
	/// <summary>
	/// Advance reads this list for bus collisions; this class never adds to it.
	/// </summary>
	public List<LiveCar> liveCars = new List<LiveCar>();

	public int laneCount;
	/// <summary>
	/// Shared scroll offset for the solid background strips; it grows by speed * fullDeltaTime each
	/// frame.
	/// </summary>
	public float scrollX;
	public bool isFunky;
	public bool canBeFunky;
	public FButton tapButton;
	public LiveBus liveBus;
	/// <summary>
	/// Scroll units per 60 Hz frame. It is 2.2 during play, and Explode sets it to 0, which freezes
	/// all scrolling.
	/// </summary>
	public float speed;
	public bool hasStarted;
	public bool hasExploded;
	/// <summary>
	/// This lane and the one below it form the open pair; the value is picked from 1 upward so the
	/// index minus one is never negative.
	/// </summary>
	public int openLaneIndex;
	/// <summary>
	/// Starts at 0, so the first Advance picks an open pair at once.
	/// </summary>
	public float timeUntilOpenLaneChange;
	public SimpleButton restartButton;
	public SimpleButton leaderboardButton;
	public MultiDualLabel scoreLabel;
	public MultiDualLabel bestScoreLabel;
	public int score;
	public FContainer startScreen;
	/// <summary>
	/// HandleUpdate pulses this sprite only while the field is non-null; StartGame nulls it to stop
	/// the pulse.
	/// </summary>
	public FSprite finger;

	public bool hasBeatenScoreThisGame;
	public bool hasChosenMode;
	public FContainer playButtonContainer;
	public SimpleButton playNormal;
	public SimpleButton playFunky;
	/// <summary>
	/// Static, so the choice carries over to later BusGame instances in the same run; the mode
	/// buttons appear only while it is still None.
	/// </summary>
	public static SelectedMode selectedMode;

	public FAtlasElement[] carElements;
	public FAtlasElement[] truckElements;
	public FAtlasElement[] vanElements;

	public bool isGameOver;

	public enum SelectedMode
	{
		None,
		Normal,
		Funky,
	}

	public BusGame()
	{
		instance = this;
		laneCount = 10;
		// Funky becomes available if the zoo check passes or the player has been funky before;
		// once hasBeenFunky is set below, it stays available.
		canBeFunky = Core.zooData.CheckIfFunky();

		if (Core.playerData.hasBeenFunky)
			canBeFunky = true;

		SetupElements();

		// Starts equal to canBeFunky; the selectedMode branch below may switch it back off.
		isFunky = canBeFunky;
		speed = 2.2f;

		// Bottom-left corner of the scene, which is centred on this container's origin.
		float minX = -BusConfig.WIDTH/2;
		float minY = -BusConfig.HEIGHT/2;

		// Background
		AddChild(bgContainer = new FContainer());

		// Strips stack from the bottom up: grass, then the live road, the median, and the
		// wrong-way road above it.
		grassBottom = new FRepeatMeshSprite("Bus/grass", BusConfig.WIDTH, BusConfig.BOTTOM_HEIGHT);
		grassBottom.SetAnchor(0, 0);
		grassBottom.SetPosition(minX, minY);
		bgContainer.AddChild(grassBottom);

		liveRoadBG = new FRepeatMeshSprite("Bus/pavement", BusConfig.WIDTH, BusConfig.LIVE_ROAD_HEIGHT);
		liveRoadBG.SetAnchor(0, 0);
		liveRoadBG.SetPosition(minX, grassBottom.y + grassBottom.height);
		bgContainer.AddChild(liveRoadBG);

		bottomShoulder = new FRepeatMeshSprite("Bus/shoulder_top", BusConfig.WIDTH, 2);
		bottomShoulder.SetAnchor(0, 0);
		// Starts one unit below the top of the grass, so it overlaps the seam with the road.
		bottomShoulder.SetPosition(minX, grassBottom.y + grassBottom.height - 1);
		bgContainer.AddChild(bottomShoulder);

		median = new FRepeatMeshSprite("Bus/median", BusConfig.WIDTH, 11);
		median.SetAnchor(0, 0);
		median.SetPosition(minX, liveRoadBG.y + liveRoadBG.height);
		bgContainer.AddChild(median);

		// The wrong-way road takes whatever height is left between the top of the median and the
		// top edge.
		float wrongRoadBGHeight = minY + BusConfig.HEIGHT - (median.y + median.height);
		wrongRoadBG = new FRepeatMeshSprite("Bus/pavement", BusConfig.WIDTH, wrongRoadBGHeight);
		wrongRoadBG.SetAnchor(0, 0);
		wrongRoadBG.SetPosition(minX, median.y + median.height);
		bgContainer.AddChild(wrongRoadBG);

		wrongShoulderLineBottom = new FSprite("Box");
		wrongShoulderLineBottom.width = Config.WIDTH;
		wrongShoulderLineBottom.height = 1;
		wrongShoulderLineBottom.SetAnchor(0, 0);
		// Sits one unit lower than the matching line on the live road (+5 instead of +6), the same
		// one-unit shift used by that road's dotted lines.
		wrongShoulderLineBottom.SetPosition(minX, wrongRoadBG.y + 6 - 1);
		wrongShoulderLineBottom.color = new Color(1f, 0.9f, 0.3f);
		wrongShoulderLineBottom.alpha = 0.7f;
		bgContainer.AddChild(wrongShoulderLineBottom);

		shoulderLineBottom = new FSprite("Box");
		shoulderLineBottom.width = Config.WIDTH;
		shoulderLineBottom.height = 1;
		shoulderLineBottom.SetAnchor(0, 0);
		shoulderLineBottom.SetPosition(minX, liveRoadBG.y + 6);
		shoulderLineBottom.alpha = 0.8f;
		bgContainer.AddChild(shoulderLineBottom);

		shoulderLineTop = new FSprite("Box");
		shoulderLineTop.width = Config.WIDTH;
		shoulderLineTop.height = 1;
		shoulderLineTop.SetAnchor(0, 0);
		shoulderLineTop.SetPosition(minX, liveRoadBG.y + liveRoadBG.height - 6);
		shoulderLineTop.color = new Color(1f, 0.9f, 0.3f);
		shoulderLineTop.alpha = 0.7f;
		bgContainer.AddChild(shoulderLineTop);

		// Car layers
		// Funky wrong container
		AddChild(wrongCarContainer = new FSortYContainer());
		// Both car containers are shifted by minX, so their children use x from 0 at the left edge
		// to WIDTH at the right edge.
		wrongCarContainer.SetPosition(minX, 0);

		// Lanes
		AddChild(liveContainer = new FSortYContainer());
		liveContainer.SetPosition(minX, 0);

		bottomRail = new FRepeatMeshSprite("Bus/bottom_guardrail", BusConfig.WIDTH, 7);
		bottomRail.SetAnchor(0, 0);
		bottomRail.SetPosition(0, -liveRoadBG.height / 2 - 4 );
		liveContainer.AddChild(bottomRail);

		for (int i=0;i<laneCount;++i)
		{
			// Lane
			float laneY = liveRoadBG.y + 12 + 12 * i;
			LiveLane lane = new LiveLane(i, laneY, liveContainer);
			lanes.Add(lane);

			// Dotted lines
			if (i > 0)
			{
				FRepeatMeshSprite line = new FRepeatMeshSprite("Bus/dotted_lines", BusConfig.WIDTH, 1);
				line.SetAnchor(0, 0);
				line.SetPosition(minX, lane.posY - 6);
				line.alpha = 0.6f;
				bgContainer.AddChild(line);
				line.scrollX = RXRandom.Range(0, 100);
				dottedLines.Add(line);
			}
		}

		// Wrong-flow lanes
		for (int i=0;i<BusConfig.NUM_WRONG_LANES;++i)
		{
			// Lane
			float laneY = wrongRoadBG.y + 12 + 12 * i;
			WrongLane lane = new WrongLane(i, laneY, wrongCarContainer);
			wrongLanes.Add(lane);

			// Funky speeds
			lane.speedMultiplier = Mathf.Max(0.8f, 1.5f - i*0.5f);

			// Dotted lines
			if (i > 0)
			{
				FRepeatMeshSprite line = new FRepeatMeshSprite("Bus/dotted_lines", BusConfig.WIDTH, 1);
				line.SetAnchor(0, 0);
				line.SetPosition(minX, lane.posY - 6 - 1);
				line.alpha = 0.6f;
				bgContainer.AddChild(line);
				line.scrollX = RXRandom.Range(0, 100);
				dottedLines.Add(line);
			}
		}

		// Tap layer
		tapButton = new FButton("Box");
		// A 3-unit margin is left on each side. Alpha 0 hides the button, and its press handler is
		// the only route for gameplay taps.
		tapButton.hitRect = new Rect(3, 3, BusConfig.WIDTH-6, BusConfig.HEIGHT-6);
		tapButton.SetPosition(minX, minY);
		tapButton.alpha = 0;
		tapButton.SignalPress += HandleTap;
		AddChild(tapButton);

		// Bus!
		liveBus = new LiveBus(isFunky);
		liveContainer.AddChild(liveBus);
		// Inside liveContainer, which is shifted by minX, WIDTH/2 puts the bus at screen centre;
		// StartGame later slides it to BUS_LEFT_X.
		liveBus.SetPosition(BusConfig.WIDTH/2, 0);

		// Score
		scoreLabel = new MultiDualLabel();
		scoreLabel.AddLabel(new DualLabel(DZFonts.MEDIUM, "CARS PASSED: ", new Color(1f, 1f, 1f, 0.9f), DZColors.TEXT_SHADOW));
		scoreLabel.AddLabel(new DualLabel(DZFonts.MEDIUM_BOLD, string.Empty, Color.white, DZColors.TEXT_SHADOW));
		AddChild(scoreLabel);
		scoreLabel.y = -BusConfig.HEIGHT/2 + BusConfig.BOTTOM_HEIGHT/2 + 6;
		// Both score labels start at scale 0 and are popped in by StartGame.
		scoreLabel.scale = 0;
		scoreLabel.labels[0].scale = 1.5f;
		scoreLabel.labels[1].y += 2;
		scoreLabel.labels[1].scale = 2f;

		bestScoreLabel = new MultiDualLabel();
		bestScoreLabel.AddLabel(new DualLabel(DZFonts.MEDIUM, "BEST SCORE: ", new Color(0.83f, 0.95f, 1f, 0.9f), DZColors.TEXT_SHADOW));
		bestScoreLabel.AddLabel(new DualLabel(DZFonts.MEDIUM_BOLD, string.Empty, new Color(0.93f, 0.97f, 1f, 0.9f), DZColors.TEXT_SHADOW));
		AddChild(bestScoreLabel);
		bestScoreLabel.y = scoreLabel.y - 14;
		bestScoreLabel.scale = 0;
		bestScoreLabel.labels[0].scale = 1;
		bestScoreLabel.labels[1].scale = 1;

		// Start screen
		AddChild(startScreen = new FContainer());
		logo = new FSprite(isFunky ? "Bus/funky_bus_logo_rainbow" : "Bus/funky_bus_logo");
		logo.SetPosition(0, 35);
		startScreen.AddChild(logo);

		finger = new FSprite("Bus/finger");
		finger.SetPosition(0, -20);

		startScreen.scale = 0;
		Go.to(startScreen, 0.5f, new TweenConfig().scaleXY(1).backOut().setDelay(0.3f));

		if (isFunky)
		{
			// This is the first funky session, so the player is asked to choose a mode and taps
			// are ignored until ChooseFunky runs.
			if (selectedMode == SelectedMode.None)
			{
				// 1st time with funky has spawned, so we set
				// the flag and offer the mode choices
				Core.playerData.hasBeenFunky = true;

				hasChosenMode = false;
				playButtonContainer = new FContainer();
				startScreen.AddChild(playButtonContainer);

				SimpleButtonColor color = new SimpleButtonColor("Bus/play_button_normal");
				playNormal = new SimpleButton("", 62, 30, color);
				playButtonContainer.AddChild(playNormal);
				color = new SimpleButtonColor("Bus/play_button_funky");
				playFunky = new SimpleButton("", 62, 30, color);
				playButtonContainer.y = -30;
				playButtonContainer.AddChild(playFunky);

				// The two buttons sit 34 units either side of centre.
				float playX = 34;
				playNormal.x = -playX;
				playFunky.x = playX;

				playNormal.SignalTap += (b) => ChooseFunky(false);
				playFunky.SignalTap += (b) => ChooseFunky(true);

				startScreen.AddChild(playButtonContainer);
			}
			else if (selectedMode == SelectedMode.Normal)
			{
				// Start in normal mode without prompting
				hasChosenMode = true;
				// Clearing isFunky makes the best score and leaderboard use normal mode. The logo
				// and bus were built funky, so both are swapped here.
				isFunky = false;
				startScreen.AddChild(finger);

				// Show default logo and bus
				logo.element = Futile.atlasManager.GetElementWithName("Bus/funky_bus_logo");
				liveBus.SetFunky(false);
			}
			else if (selectedMode == SelectedMode.Funky)
			{
				// Start in funky mode without prompting
				hasChosenMode = true;
				// isFunky is already true here, so the funky logo and bus stay.
				startScreen.AddChild(finger);
			}
		}

		else
		{
			// Start in normal mode without prompting
			hasChosenMode = true;
			// The finger is shown only once a mode is settled, because that is when a tap can
			// start the round.
			startScreen.AddChild(finger);
		}

		ListenForUpdate(HandleUpdate);
		// Shows the best score for the mode known at this point.
		UpdateScore();
	}

	/// <summary>
	/// Each slot gets a randomly chosen variant name, so one game may hold the same variant twice
	/// and leave another out. GetRandomCarElement draws only from these arrays.
	/// </summary>
	void SetupElements()
	{
		FAtlasManager man = Futile.atlasManager;

		// Car elements
		int numCars = 6;
		carElements = new FAtlasElement[numCars];
		for (int i=0;i<numCars;++i)
			carElements[i] = man.GetElementWithName("Region/AdminLot/vehicles/car" + RXRandom.Range(0, numCars));

		int numTrucks = 4;
		truckElements = new FAtlasElement[numTrucks];
		for (int i=0;i<numTrucks;++i)
			truckElements[i] = man.GetElementWithName("Region/AdminLot/vehicles/truck" + RXRandom.Range(0, numTrucks));

		int numVans = 4;
		vanElements = new FAtlasElement[numVans];
		for (int i=0;i<numVans;++i)
			vanElements[i] = man.GetElementWithName("Region/AdminLot/vehicles/van" + RXRandom.Range(0, numVans));
	}

	/// <summary>
	/// The first valid tap both starts the round and flaps. After game over, taps do nothing and
	/// the panel buttons take over.
	/// </summary>
	void HandleTap(FButton button)
	{
		// just bail if we haven;t pressed a mode play button yet
		if (!hasChosenMode)
			return;

		if (!hasStarted)
		{
			hasStarted = true;
			StartGame();
		}

		if (!isGameOver)
		{
			// The vertical speed is replaced rather than added to, so rapid taps don't stack into
			// a bigger jump.
			liveBus.speedY = 1.7f;
			FXPlayer.BusFlap();
		}
	}

	/// <summary>
	/// Stores the choice statically so later rounds skip the buttons. Only the normal choice swaps
	/// visuals, because the scene was built funky. Setting hasChosenMode last lets the next tap
	/// start play.
	/// </summary>
	void ChooseFunky(bool shouldStartFunky)
	{
		FXPlayer.BusPickMode();

		isFunky = shouldStartFunky;
		if (isFunky)
			selectedMode = SelectedMode.Funky;
		else
			selectedMode = SelectedMode.Normal;

		if (!isFunky)
		{
			logo.element = Futile.atlasManager.GetElementWithName("Bus/funky_bus_logo");
			liveBus.SetFunky(isFunky);
		}

		playButtonContainer.RemoveFromContainer();
		startScreen.AddChild(finger);
		hasChosenMode = true;
	}

	void StartGame()
	{
		FXPlayer.BusStart();
		// Nulling the field stops the pulse in HandleUpdate; the sprite itself leaves with the
		// start screen, which fades out and is removed.
		finger = null;
		Go.to(scoreLabel, 0.5f, new TweenConfig().scaleXY(1).backOut());
		Go.to(bestScoreLabel, 0.5f, new TweenConfig().scaleXY(1).backOut());
		Go.to(startScreen, 0.5f, new TweenConfig().alpha(0).removeWhenComplete());

		// Refreshed here because ChooseFunky may have changed isFunky after the constructor filled
		// this label.
		bestScoreLabel.labels[1].text = GetBestScore().ToString();
		bestScoreLabel.Align(0.5f);

		for (int i=0;i<laneCount;++i)
		{
			LiveLane lane = lanes[i];
			lane.Start();
		}

		// The bus slides over 3 s at constant speed; Explode kills this tween if a crash comes
		// first.
		Go.to(liveBus, 3, new TweenConfig().x(BusConfig.BUS_LEFT_X).setEaseType(EaseType.Linear));
	}

	/// <summary>
	/// Frame time scaled so that 1.0 means one 60 Hz frame, for example about 2.0 at 30 fps, so
	/// per-frame steps keep real-time pace. It is static so LiveBus can read it; 0.1 applies only
	/// until the first Advance.
	/// </summary>
	public static float fullDeltaTime = 0.1f;
	void HandleUpdate()
	{
		if (finger != null)
			finger.scale = 0.98f + Mathf.Sin(Time.time*14) * 0.04f;
		Advance();
	}

	void Advance()
	{
		if (!hasStarted)
		{
			// Idle bob before the start: plus or minus 2 units of height with at most 1 degree of
			// tilt.
			liveBus.y = Mathf.Sin(Time.time * 4.5f) * 2;
			liveBus.rotation = liveBus.y * 0.5f;
		}

		fullDeltaTime = Time.smoothDeltaTime * 60;
		scrollX += speed * fullDeltaTime;
		grassBottom.scrollX = scrollX;
		liveRoadBG.scrollX = scrollX;
		median.scrollX = scrollX;
		wrongRoadBG.scrollX = scrollX;
		bottomRail.scrollX = scrollX;
		for (int i=0;i<dottedLines.Count;++i)
		{
			// Each dotted line adds to its own offset instead of copying scrollX, which keeps its
			// random start.
			dottedLines[i].scrollX += BusGame.instance.speed * fullDeltaTime;
		}

		// Change open lane index
		timeUntilOpenLaneChange -= Time.deltaTime;
		if (timeUntilOpenLaneChange < 0)
		{
			timeUntilOpenLaneChange = RXRandom.Range(1.1f, 1.6f);
			// The open pair is lanes openLaneIndex-1 and openLaneIndex; for example, 4 opens lanes
			// 3 and 4.
			openLaneIndex = RXRandom.Range(1, lanes.Count);
		}

		// Update lanes
		for (int i=0;i<laneCount;++i)
		{
			LiveLane lane = lanes[i];
			lane.isOpen = i == openLaneIndex || i == openLaneIndex - 1;
			lane.Advance();
		}

		for (int i=0;i<wrongLanes.Count;++i)
		{
			wrongLanes[i].Advance();
		}

		// Update bus and collisions
		if (!hasExploded && hasStarted)
		{
			liveBus.Advance();

			// Edge collisions, duh
			float topEdge = BusConfig.LIVE_ROAD_HEIGHT/2;
			float bottomEdge = -BusConfig.LIVE_ROAD_HEIGHT/2 + 1;
			if (liveBus.y > topEdge)
			{
				liveBus.y = topEdge;
				Explode(null);
				return;
			}
			else if (liveBus.y < bottomEdge)
			{
				liveBus.y = bottomEdge;
				Explode(null);
				return;
			}

			// Bus/car collisions
			float busWidth = 30;
			float busHeight = 6;
			float busX = liveBus.x;
			float busY = liveBus.y;

			float minBusX = busX - busWidth/2;
			float maxBusX = busX + busWidth/2;
			// minBusY holds the upper bound and maxBusY the lower one. So with the bus at (40,
			// 10), a car hits when its x is between 25 and 55 and its y is between 7 and 13, both
			// exclusive.
			float minBusY = busY + busHeight/2;
			float maxBusY = busY - busHeight/2;

			// List of cars
			for (int i=0, numCars=liveCars.Count; i<numCars;++i)
			{
				LiveCar car = liveCars[i];
				float carX = car.x;
				float carY = car.y;

				if (carX > minBusX && carX < maxBusX) // bus width range check
				{
					if (carY < minBusY && carY > maxBusY)
					{
						// Beep beep! Collision!
						car.Explode();
						Explode(car);
						// Only the first car found in a hit is exploded.
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// The guard makes the panel get built once.
	/// </summary>
	void DoGameOver()
	{
		if (isGameOver)
			return;
		isGameOver = true;

		// Stop the lanes
		for (int i=0;i<laneCount;++i)
		{
			LiveLane lane = lanes[i];
			// Every lane is flagged as game over. Lanes within 12 units of the bus, which with
			// 12-unit spacing means the bus's lane and one lane either side, also stop making cars
			// near the wreck.
			float dist = Mathf.Abs(lane.posY - liveBus.y);
			lane.isGameOver = true;
			if (dist <= 12)
				lane.shouldMakeCars = false;
		}

		if (hasBeatenScoreThisGame)
			FXPlayer.BusFinishWithHighscore();

		// Background
		gameOverContainer = new FContainer();
		AddChild(gameOverContainer);

		// isTouchable is off, so the backing panel does not swallow taps.
		FSliceButton bg = new FSliceButton(140, 94, "UI/Rounded3", "UI/Rounded3");
		bg.isTouchable = false;
		bg.sprite.color = new Color(0, 0, 0, 0.7f);
		bg.y = 1;
		gameOverContainer.AddChild(bg);

		DualLabel gameOverLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "GAME OVER!", Color.white, Color.black);
		gameOverLabel.scale = 2;
		gameOverLabel.SetPosition(0, 38);
		gameOverContainer.AddChild(gameOverLabel);

		gameOverContainer.scale = 0;
		Go.to(gameOverContainer, 0.5f, new TweenConfig().scaleXY(1).backOut().setDelay(0.3f));

		// Submit to leaderboard
		if (isFunky)
			LeaderboardManager.SubmitFunkyCarsPassed(score);
		else
			LeaderboardManager.SubmitCarsPassed(score);

		// Play again
		float buttonX = 32.5f;
		// Layout: the leaderboard button is 56 wide at (-37.5, 8), the restart button is 76x50 at
		// (27.5, -4.5), and the zoo button copies the leaderboard button's size 24 below it at y
		// -16.
		float buttonY = -8;
		float buttonDX = 10;

		// Leaderboard button
		leaderboardButton = new SimpleButton("", 66 - buttonDX, 26, SimpleButtonColor.Blue);
		// A disabled button still raises SignalDisabledTap, so toddler mode can explain why the
		// button is off.
		leaderboardButton.canTapWhileDisabled = true;
		gameOverContainer.AddChild(leaderboardButton);
		FSprite lbSprite = new FSprite("UI/Misc/Leaderboards");
		lbSprite.SetPosition(0.5f, 1.5f);
		leaderboardButton.AddChild(lbSprite);
		leaderboardButton.isEnabled = !Core.settingsData.toddlerModeOn;
		leaderboardButton.SetPosition(-buttonX - buttonDX/2, buttonY + 16);
		leaderboardButton.SignalTap += (b) => {
			if (isFunky)
				LeaderboardManager.HandleLeaderboardButton(LeaderboardManager.funkyCarsPassedLB);
			else
				LeaderboardManager.HandleLeaderboardButton(LeaderboardManager.carsPassedLB);
		};

		leaderboardButton.SignalDisabledTap += (b) => {
			if (Core.settingsData.toddlerModeOn)
				DZUtils.ShowDisabledForToddler();
		};

		restartButton = new SimpleButton("PLAY\nAGAIN!", 76, 50, SimpleButtonColor.Green);
		gameOverContainer.AddChild(restartButton);
		restartButton.SetPosition(buttonX - buttonDX/2, buttonY + 3.5f);
		restartButton.SignalTap += (b) => Restart();

		SimpleButton zooButton = new SimpleButton("TO ZOO?", leaderboardButton.width, leaderboardButton.height, SimpleButtonColor.Orange);
		gameOverContainer.AddChild(zooButton);
		zooButton.SetPosition(leaderboardButton.x, leaderboardButton.y - 24);
		zooButton.SignalTap += (b) => {
			DZUtils.ShowQuitFunkyBus();
		};

		// This label is added to the game, not to gameOverContainer, so it pops in on its own
		// tween after 0.4 s.
		DualLabel asleepLabel = new DualLabel(DZFonts.SMALL, string.Empty, new Color(1, 0.9f, 0.9f, 1f), DZColors.TEXT_SHADOW_LIGHT);
		asleepLabel.SetPosition(0, zooButton.y - 16);
		AddChild(asleepLabel);

		asleepLabel.scale = 0;
		Go.to(asleepLabel, 0.3f, new TweenConfig().setDelay(0.4f).floatProp("scale", 1f, false).setEaseType(EaseType.BackOut));

		// Checked every frame, but the text is rebuilt only when the count changes; starting at -1
		// makes the first frame fill it in for any count of zero or more.
		int previousAsleepCount = -1;
		asleepLabel.ListenForUpdate(() => {
			int numAsleep = Core.accountant.GetSleepingAnimalCount();
			if (previousAsleepCount != numAsleep)
			{
				// Update text
				previousAsleepCount = numAsleep;
				// Reads "1 ANIMAL ASLEEP" or "3 ANIMALS ASLEEP"; a count of zero hides the label.
				asleepLabel.text = numAsleep + " ANIMAL" + (numAsleep != 1 ? "S" : "") + " ASLEEP";
				if (numAsleep > 0)
					asleepLabel.alpha = 1;
				else
					asleepLabel.alpha = 0;
			}
			if (numAsleep > 0)
			{
				// The colour flips every 0.15 s while any animal is asleep.
				if ((Time.time % 0.3f) < 0.15f)
					asleepLabel.mainLabel.color = new Color(1, 0.9f, 0.9f);
				else
					asleepLabel.mainLabel.color = new Color(1, 0.7f, 0.7f);
				zooButton.shouldBlink = true;
			}
		});
	}

	/// <summary>
	/// Disabling the button stops a second tap; the section manager is then asked to show the Bus
	/// section again.
	/// </summary>
	void Restart()
	{
		restartButton.button.isEnabled = false;
		Core.sectionManager.ForceShowSection(SectionType.Bus);
	}

	void Explode(LiveCar car)
	{
		if (hasExploded)
			return;
		hasExploded = true;

		// Zero speed freezes scrolling, while lanes keep advancing every frame.
		speed = 0;

		// Stops the slide-in tween from StartGame so it cannot keep moving the wreck.
		Go.killAllTweensWithTarget(liveBus);

		// On a car hit, the blast sits midway between the two: a bus at (40, 10) and a car at (50,
		// 12) give (45, 11).
		Vector2 pos = liveBus.GetPosition();
		if (car != null)
			pos = (pos + car.GetPosition()) * 0.5f;

		// The point is converted from liveContainer space into effect-manager space for the blast,
		// and into bus space for the smoke.
		Vector2 sectionPos = Core.sectionEffectManager.OtherToLocal(liveBus.container, pos);

		Core.sectionEffectManager.ExplodeBus(sectionPos.x, sectionPos.y);
		FXPlayer.BusExplode();
		liveBus.StartSmoke(liveBus.OtherToLocal(liveBus.container, pos));

		ShakeScreen();
		DoGameOver();
	}

	/// <summary>
	/// Only clears the static instance; BusGamePage.Close calls it.
	/// </summary>
	public void Destroy()
	{
		BusGame.instance = null;
	}

	/// <summary>
	/// For example, with a best of 5, the sixth car sets the flag and saves 6, and every later car
	/// saves the new score as well.
	/// </summary>
	public void HandleCarPassed()
	{
		score ++;
		if (!hasBeatenScoreThisGame && score > GetBestScore())
		{
			hasBeatenScoreThisGame = true;

			// The sound is skipped when the score is 1, which happens only when the previous best
			// was 0.
			if (score > 1)
				FXPlayer.BusBeatHighscore();

			scoreLabel.labels[1].Blink(Color.yellow);
			scoreLabel.labels[1].blinkRate = 0.2f;
			bestScoreLabel.labels[0].mainLabel.color = new Color(1f, 1f, 0.9f, 0.9f);
			bestScoreLabel.labels[1].mainLabel.color = new Color(1f, 1f, 1f, 0.9f);
			bestScoreLabel.labels[0].Blink(Color.yellow);
			bestScoreLabel.labels[1].Blink(Color.yellow);
			bestScoreLabel.labels[0].blinkRate = 0.2f;
			bestScoreLabel.labels[1].blinkRate = 0.2f;
		}
		if (hasBeatenScoreThisGame)
			SetBestScore(score);
		UpdateScore();
	}

	/// <summary>
	/// Reads the best score for the mode in isFunky at call time, so a mode change before the start
	/// switches which record is shown and saved.
	/// </summary>
	public int GetBestScore()
	{
		if (isFunky)
			return Core.playerData.bestFunkyCarsPassed;
		else
			return Core.playerData.bestCarsPassed;
	}

	public void SetBestScore(int bestScore)
	{
		if (isFunky)
			Core.playerData.bestFunkyCarsPassed = bestScore;
		else
			Core.playerData.bestCarsPassed = bestScore;
	}

	void UpdateScore()
	{
		scoreLabel.labels[1].text = score.ToString();
		scoreLabel.Align(0.5f);

		bestScoreLabel.labels[1].text = GetBestScore().ToString();
		bestScoreLabel.Align(0.5f);
	}

	/// <summary>
	/// Draws cars 70% of the time; the remaining 30% is split evenly, giving trucks and vans 15%
	/// each.
	/// </summary>
	public FAtlasElement GetRandomCarElement()
	{
		if (RXRandom.Float() < 0.7f)
			return RXRandom.GetRandomItem(carElements);
		if (RXRandom.Float() < 0.5f)
			return RXRandom.GetRandomItem(truckElements);
		return RXRandom.GetRandomItem(vanElements);
	}

	void ShakeScreen()
	{
		// The Shaker hooks its own update and unhooks itself when done, so no reference to it is
		// kept here.
		new Shaker(Core.sectionManager.currentSection);
	}
}
