//
// AdminLot.cs
//
using System;
using UnityEngine;
using System.Collections.Generic;

public class AdminLot : Lot
{
	public AdminLotData lotData;

	FContainer _backgroundContainer;
	FRepeatMeshSprite _floorTileMap;
	FRepeatMeshSprite _rightWall;
	FRepeatMeshSprite _pavementTileMap;

	VisitorGroup _visitorGroup;

	FContainer _parkingLineContainer;
	CollidableEntity adminBuildingCollidable;

	/// <summary>
	/// Tier the building sprite was last drawn for; HandleUpdate compares it to the live tier.
	/// </summary>
	Tier currentTier;
	public float timeUntilNextBubble;

	/// <summary>
	/// The lot's left edge is this far into the lot (10 by default). The floor starts here, and the
	/// parking strip sits to its left.
	/// </summary>
	public float lotInsetX;

	public AdminBus adminBus;
	public CrossyCar crossyCar;

	List<FSprite> _colorableSprites = new List<FSprite>();
	/// <summary>
	/// Every collidable this lot adds to the shared visitor area, kept so Destroy can remove them.
	/// </summary>
	public List<CollidableEntity> _visitorCollidables = new List<CollidableEntity>();

	/// <summary>
	/// True when the next lot is a garden. Then the right wall, fence, lamp post, bench and bins
	/// are skipped, and the small trees span the full width.
	/// </summary>
	public bool isGardenToTheRight;

	//---------------------------------------------------------
	public AdminLot(AdminLotData lotData, int index) : base (lotData, index)
	{
		this.lotData = lotData;
		if (ZooSection.instance != null) {
			// Looks at index+1, the lot to the right, not this one.
			var r = ZooSection.instance.GetLotDataAtIndex(index+1);
			if (r is GardenLotData) {
				isGardenToTheRight = true;
			}
		}

		lotInsetX = 10;
		timeUntilNextBubble = RXRandom.Range(1f, 10f);

		Core.backgroundStage.AddChild (_backgroundContainer = new FContainer ());
		// The background container is placed in world space by lot index. Collidables go into the
		// shared visitor area instead, so AddCollidable offsets their x itself.
		_backgroundContainer.x = index * Config.LOT_WIDTH + Config.LOT_X;
		_backgroundContainer.y = 0 + Config.LOT_Y;

		_floorTileMap = new FRepeatMeshSprite("Walls/concrete", Config.LOT_WIDTH - lotInsetX, Config.LOT_HEIGHT + 5);
		_floorTileMap.SetAnchor (0, 0);
		_floorTileMap.x = lotInsetX;
		_floorTileMap.y = 0;
		_backgroundContainer.AddChild(_floorTileMap);

		if (!isGardenToTheRight) {
			// The right wall starts above the walkway rows (12 units per row) and fills the rest
			// of the visible height, less 3.
			float rightWallBottom = Config.WALKWAY_ROWS * 12;
			float rightWallH = Config.LOT_VISIBLE_HEIGHT - rightWallBottom - 3;
			_backgroundContainer.AddChild (_rightWall = new FRepeatMeshSprite ("Walls/wallR", Config.WALL_WIDTH, rightWallH + 5));
			_rightWall.SetAnchor (1, 0);
			_rightWall.x = Config.LOT_WIDTH;
			_rightWall.y = rightWallBottom;
		}

		CreateAdminCollidables();
		CreateParkingLot();

		_visitorGroup = new VisitorGroup(RXRandom.Range (5, 10), new RXRect (index * Config.LOT_WIDTH + lotInsetX, -5, Config.LOT_WIDTH - lotInsetX, Config.LOT_VISIBLE_HEIGHT));
		ZooSection.instance.AddVisitorGroup(_visitorGroup);

		ListenForUpdate (HandleUpdate);

		// Mode is set before the first UpdateMode call, which uses duration 0 so the starting tint
		// is applied at once.
		_zooMode = Core.accountant.IsDisco() ? ZooMode.Disco : ZooMode.Normal;
		UpdateMode (0);
	}

	//---------------------------------------------------------
	void CreateParkingLot()
	{
		var date = DateTime.Now;
		// DateTime ticks are 100 ns, so dividing by 600,000,000 gives whole minutes. Lots built
		// within the same minute get the same parked cars and bus spot.
		int rand = (int)(date.Ticks / 600000000) % 100000;
		// RXRandom calls from here to PopSeed at the end of this method run under the pushed seed.
		RXRandom.PushSeed(rand);

		var bg = new FContainer();
		var fg = new FSortYContainer();

		float pavementW = 100;
		_pavementTileMap = new FRepeatMeshSprite ("Region/AdminLot/pavement", pavementW, Config.LOT_HEIGHT + 5);
		_pavementTileMap.SetAnchor (0, 0);
		_pavementTileMap.x = lotInsetX - pavementW;
		_pavementTileMap.y = 0;
		bg.AddChild (_pavementTileMap);

		bg.AddChild (_parkingLineContainer = new FContainer());

		var lengthSpot = 18f;
		var lengthBetween = 9f;
		// One line every 9 units down the lot height, plus one.
		int numTrails = (int)(Config.LOT_HEIGHT / lengthBetween) + 1;
		float startX = lengthBetween;

		var trailPositions = new List<float> ();


		// Loop index whose slot gets the wheelchair sprite instead of a painted line.
		int wheelChairSpot = 4;

		for (int i = 0; i < numTrails; i++) {

			// Line i lies at y = 9 + 9i. The wheelchair sprite at i = 4 sits at 9 + 36 + 1 = 46,
			// and its trail position is 44.
			if (i == wheelChairSpot) {
				var disabledPark = new FSprite ("Region/AdminLot/wheelchairparking");
				disabledPark.SetPosition (lotInsetX - lengthSpot / 2f, startX + i * lengthBetween + 1);
				bg.AddChild (disabledPark);

				trailPositions.Add (disabledPark.y - 2);

				_colorableSprites.Add (disabledPark);

			} else {
				var parkingSpot = new FSprite ("Box");
				parkingSpot.color = new Color (1, 1, 0, 0.5f);
				parkingSpot.SetAnchor (1, 0);
				parkingSpot.SetPosition (lotInsetX, startX + i * lengthBetween);
				parkingSpot.width = lengthSpot;
				parkingSpot.height = 1;
				_parkingLineContainer.AddChild (parkingSpot);

				// The slot just before the wheelchair spot is not offered for parking.
				if (i != wheelChairSpot - 1) {
					// Free slot position: 4 below the line. For i = 0 this is 13, and a car there
					// is drawn at 17.
					trailPositions.Add (parkingSpot.y + 4);
				}
			}
		}


		//-----------------
		// Pavement/Parking spot divider line
		var dividerSprite = new FSprite ("Box");
		dividerSprite.color = new Color (0, 0, 0, 0.2f);
		dividerSprite.SetAnchor (0, 0);
		dividerSprite.width = 2;
		dividerSprite.height = Config.LOT_HEIGHT + 5;
		dividerSprite.SetPosition (lotInsetX - 1, 0);
		bg.AddChild (dividerSprite);

		_backgroundContainer.AddChild(bg);

		//------------------

		for (int i = trailPositions.Count-1; i >= 0; i--) {
			if (RXRandom.Float () < 0.5f) {
				var s = GetRandomCarSprite();
				s.SetPosition (lotInsetX - s.width/2f - RXRandom.Range(1, 4), trailPositions [i] + 4);
				fg.AddChild (s);

				_colorableSprites.Add(s);
				trailPositions.RemoveAt (i);
			}
		}

		bool isFunky = Core.zooData.CheckIfFunky();

		int numTries = 0;
		// Tries random free slots, skipping the first entry, until one gives a y from 20 to 140.
		// After 100 failed tries adminBus stays null, which UpdateMode allows for.
		while (adminBus == null && numTries++ < 100) {
			int index = RXRandom.Range(1, trailPositions.Count - 2);
			var y = trailPositions[index] + 4;
			if (y < 20 || y > 140) {
				continue;
			}
			adminBus = new AdminBus(isFunky);
			adminBus.SetPosition(lotInsetX - 12, y);
			fg.AddChild(adminBus);
			// Removes the slot the bus took.
			trailPositions.RemoveAt(index);
		}
			

		// The foreground is added last, so cars and the bus draw over the lines and pavement.
		bg.AddChild(fg);

		RXRandom.PopSeed();
	}

	//---------------------------------------------------------
	FSprite GetRandomCarSprite()
	{
		string spriteName;
		if (RXRandom.Float() < 0.7f) { spriteName = "car" + RXRandom.Range(0, 6); }
		else if (RXRandom.Float() < 0.5f) { spriteName = "truck" + RXRandom.Range(0, 4); }
		else { spriteName = "van" + RXRandom.Range(0, 4); }

		return new FSprite("Region/AdminLot/vehicles/" + spriteName);
	}

	//---------------------------------------------------------
	void CreateAdminCollidables()
	{
		float w = Config.LOT_WIDTH;
		float h = Config.LOT_VISIBLE_HEIGHT;

		float cx = w/2 + 2;
		// Vertical centre of the building: (104 + h - 70) / 2, which is (h + 34) / 2.
		float cy = (104 + (h - 70)) / 2;

		string adminDir = "Region/AdminLot/";

		currentTier = Core.tierManager.currentTier;

		string buildingElement;
		// Tiers above the highest one with its own building art reuse that top building.
		if (currentTier.index > Core.tierManager.maxAdminBuildingTier.index) {
			buildingElement = "admin_building_" + Core.tierManager.maxAdminBuildingTier.name;
		}
		else {
			buildingElement = "admin_building_" + currentTier.name;
		}

		var buildingCD = new CollidableData(adminDir + buildingElement, new RXRect(-51, -41, 102, 50))
				.SetAnchor (0.5f, 0.4f);

		var topGardenCD = new CollidableData(adminDir + "top_garden", new RXRect(-16, -16, 32, 16)).SetAnchor(0.5f, 0.9f);
		var bottomGardenCD = new CollidableData(adminDir + "bottom_garden", new RXRect(-16, -16, 32, 16)).SetAnchor(0.5f, 0.9f);

		var leftWall = new CollidableData(new RXRect(0, 0, 50, Config.LOT_HEIGHT + 10));
		var topWall = new CollidableData(new RXRect(0, 0, Config.LOT_WIDTH*2, 50));

		var backFence = new CollidableData("Walls/fence", new RXRect(-9, -2, 18, 4)).SetAnchor(0.5f, 0.1f);
		var fenceToper = new CollidableData(adminDir + "objects/fencepost", new RXRect(-4, -2, 8, 4)).SetAnchor(0.5f, 0.1f);
		var lightPoleCD = new CollidableData(adminDir + "objects/light_on", new RXRect(0, 0, 0, 0)).SetAnchor(0.5f, 0.5f);

		if (!isGardenToTheRight) {
			AddCollidable(backFence, w - 8 + 8, Config.WALKWAY_ROWS * 12 + 1.5f);
			var lightTopCD = AddCollidable(fenceToper, w - 10, Config.WALKWAY_ROWS * 12 + 2);
			var lpCD = AddCollidable(lightPoleCD, lightTopCD.x, lightTopCD.y + 8);
		}

		adminBuildingCollidable = AddCollidable(buildingCD, cx, cy);

		float gardenOffsetX = 30;
		float gardenOffsetY = -46;

		AddCollidable(topGardenCD, cx - gardenOffsetX, cy + gardenOffsetY);
		// The second garden is the same art mirrored with scaleX = -1, placed symmetrically about
		// the building centre.
		AddCollidable(topGardenCD, cx + gardenOffsetX, cy + gardenOffsetY).holder.scaleX = -1;

		// Bottom gardens sit 18 lower than the top ones, at an offset of -64 from the centre.
		gardenOffsetY -= 18;
		AddCollidable(bottomGardenCD, cx - gardenOffsetX, cy + gardenOffsetY);
		AddCollidable(bottomGardenCD, cx + gardenOffsetX, cy + gardenOffsetY).holder.scaleX = -1;

		// The top of the topigarden base
		AddCollidable(EntranceCD.elphantTopiCD, cx, cy + gardenOffsetY - 1f);

		float smallTreesStart, smallTreesWidth;
		if (isGardenToTheRight) {
			smallTreesStart = 10;
			smallTreesWidth = w;

		} else {
			smallTreesStart = -5;
			smallTreesWidth = w - 22;

			AddCollidable(EntranceCD.garbageCanCD, w - 12, cy - 47);
			AddCollidable(EntranceCD.benchRightCD, w - 12, h - 16);
			AddCollidable(EntranceCD.garbageCanCD, w - 12, h - 25);
		}

		float smallTreeSpacing = 14;
		// Trees are 14 apart and the row is centred. For a width of 100 this gives 7 trees over
		// 84, starting at 42 left of w/2 plus smallTreesStart.
		int numTrees = (int)(smallTreesWidth / smallTreeSpacing);
		float treesLength = (numTrees - 1) * smallTreeSpacing;

		for (int i = 0; i < numTrees; i++) {
			AddCollidable(EntranceCD.smallTreeCD, smallTreesStart + w / 2 - treesLength / 2 + smallTreeSpacing * i, h - 20);
		}

		// The 50-wide wall ends at x = 3 + lotInsetX, which is 13 with the default inset. It
		// blocks visitors from walking onto the parking strip.
		AddCollidable(leftWall, -50+3 + lotInsetX, -1);
		// A second wall at the right edge, starting below the walkway rows.
		AddCollidable(leftWall, w-8, Config.WALKWAY_ROWS * 12);
		AddCollidable(topWall, -50, h-20);
	}

	//---------------------------------------------------------
	CollidableEntity AddCollidable(CollidableData collidableData, float startX, float startY)
	{
		// Turns lot-local x into visitor-area x; y is used as given.
		startX += index * Config.LOT_WIDTH;

		return AddCollidable(new CollidableEntity(collidableData, ZooSection.instance.visitorArea, startX, startY));
	}

	//---------------------------------------------------------
	CollidableEntity AddCollidable(CollidableEntity entity)
	{
		ZooSection.instance.visitorArea.AddEntity(entity);
		// Tracked here as well, so Destroy can remove it from the visitor area.
		_visitorCollidables.Add(entity);

		return entity;
	}

	//---------------------------------------------------------
	void HandleUpdate()
	{
		// Polls each frame and swaps the building art only when the tier changes. The same cap on
		// the building tier as at construction is used here.
		if (currentTier != Core.tierManager.currentTier) {
			currentTier = Core.tierManager.currentTier;
			Tier buildingTier = currentTier.index > Core.tierManager.maxAdminBuildingTier.index ? Core.tierManager.maxAdminBuildingTier : currentTier;
			string adminDir = "Region/AdminLot/";
			string buildingElement = "admin_building_" + buildingTier.name;
			adminBuildingCollidable.mainSprite.SetElementByName(adminDir + buildingElement);
		}
	}

	//--------------------------------------------------------
	public override void UpdateMode (float duration)
	{
		// Stops any tween still running on the parking lines before their alpha is set directly
		// below.
		Go.killAllTweensWithTarget(_parkingLineContainer);

		Color color;
		if (_zooMode == ZooMode.Disco) {
			color = DZColors.DISCO_TINT;
			// In disco mode the parking lines are also faded to half alpha, not just tinted.
			_parkingLineContainer.alpha = 0.5f;
		}
		else {
			color = Color.white;
			_parkingLineContainer.alpha = 1;
		}
		DZUtils.GoToColor (_floorTileMap, duration, color);

		DZUtils.GoToColor (_pavementTileMap, duration, color);

		if (_rightWall != null) {
			DZUtils.GoToColor (_rightWall, duration, color);
		}

		if (adminBus != null) {
			DZUtils.GoToColor (adminBus.sprite, duration, color);
		}

		if (crossyCar != null) {
			DZUtils.GoToColor (crossyCar.sprite, duration, color);
		}

		for (int i = 0; i < _colorableSprites.Count; i++) {
			var s = _colorableSprites [i];
			DZUtils.GoToColor (s, duration, color);
		}
	}

	public override string GetVisitorSaying ()
	{
		return Config.ADMIN_VISITOR_SAYINGS.GetRandomItem();
	}

	public override void Destroy ()
	{
		// Removes everything this lot put into shared containers: its visitor group, background
		// and collidables.
		ZooSection.instance.RemoveVisitorGroup(_visitorGroup);
		_backgroundContainer.RemoveFromContainer();

		for (int i = 0; i < _visitorCollidables.Count; i++) {
			ZooSection.instance.visitorArea.RemoveEntity(_visitorCollidables[i]);
		}
	}
}
