/*
 * Builds and runs the helipad lot. The constructor draws floor, walkway, walls and fence into a
 * background container on Core.backgroundStage and puts scenery, the pad and workers into a
 * lot-local EntityArea. It also registers a fence block, a lamp and a visitor group in the shared
 * zoo-wide visitor area. On each update HandleUpdate counts down to the next worker speech bubble
 * and swaps the parked aircraft whenever the player's current region changes. The pad centre found
 * while building the scenery positions the aircraft, rescue button and fly tweens, and Destroy
 * undoes the visitor-area registrations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HelipadLot : Lot
{
	/// <summary>
	/// Width kept clear for the control tower on the lot's right edge; the fence is shortened by it
	/// and the tower is centred inside it.
	/// </summary>
	private const float TOWER_WIDTH = 69.0f;
	
	public HelipadLotData lotData;

	private FContainer _backgroundContainer;
	private FRepeatMeshSprite _floorTileMap;
	private FSimpleTileMap _walkwayTileMap;
	private EntityArea _entityArea;
	private FRepeatMeshSprite _leftWall;
	private FRepeatMeshSprite _rightWall;
	private FRepeatMeshSprite _bottomWall;
	private VisitorGroup _visitorGroup;

	public int walkwayCols;
	public int walkwayRows;

	private List<WorkerEntity> _workerEntities = new List<WorkerEntity>();

	private List<FSprite> _colorableSprites = new List<FSprite>();
	private List<FMeshNode> _colorableMeshNodes = new List<FMeshNode>();
	
	/// <summary>
	/// Entities this lot adds to the zoo-wide visitor area rather than its own EntityArea, kept so
	/// Destroy can remove them again.
	/// </summary>
	public List<CollidableEntity> _visitorCollidables = new List<CollidableEntity>();
	
	/// <summary>
	/// Seconds until a random worker shows a speech bubble; HandleUpdate counts it down and re-arms
	/// it.
	/// </summary>
	public float timeUntilNextBubble;
	
	private RXRect _bottomWallRect;

	/// <summary>
	/// Pad centre in background-container space, set in CreateHelipadCollidables; the aircraft and
	/// rescue button are placed relative to it.
	/// </summary>
	private Vector2 _padCenter;

	/// <summary>
	/// Region whose aircraft is on the pad, compared with the player's current region on each
	/// update to detect a change.
	/// </summary>
	private RegionData _region;
	private AircraftEntity _aircraftEntity;
	
	private SimpleButton _rescueButton;

	private bool shouldMakeWallOnLeft;

	public HelipadLot(HelipadLotData lotData, int index) : base(lotData, index)
	{
		this.lotData = lotData;
		
		// A left entrance wall is drawn only when the lot just before this one is a launch pad.
		if(ZooSection.instance != null)
		{
			LotData lastData = ZooSection.instance.GetLotDataAtIndex(index - 1);
			
			if(lastData is LaunchPadLotData)
			{
				shouldMakeWallOnLeft = true;
			}
		}
		
		walkwayCols = 5;
		// Each walkway row is 12 units tall, so walkwayRows * 12 below is the y where the walkway
		// ends and the lot floor, walls and fence begin.
		walkwayRows = Config.WALKWAY_ROWS;
		
		timeUntilNextBubble = RXRandom.Range (1.0f, 10.0f);
		
		// The background sits on a separate stage, so its x carries the lot's own offset of index
		// * LOT_WIDTH; it is removed explicitly in Destroy.
		Core.backgroundStage.AddChild(_backgroundContainer = new FContainer());
		_backgroundContainer.x = index * Config.LOT_WIDTH + Config.LOT_X;
		_backgroundContainer.y = 0 + Config.LOT_Y;

		AddChild(_entityArea = new EntityArea());
		_entityArea.x = Config.LOT_X;
		_entityArea.y = Config.LOT_Y;
		
		// Entity bounds are inset 11 units from each side (x from 11 to LOT_WIDTH - 11) and start
		// 4 units below the walkway, keeping workers off the walls and walkway.
		float boundsXDif = 11.0f;
		float heightDif = 4.0f;
		
		_entityArea.bounds.x = boundsXDif;
		_entityArea.bounds.width = Config.LOT_WIDTH - boundsXDif * 2;
		_entityArea.bounds.y = walkwayRows * 12.0f + heightDif;
		_entityArea.bounds.height = Config.LOT_VISIBLE_HEIGHT - 4.0f - _entityArea.bounds.y - heightDif;
		
		_floorTileMap = new FRepeatMeshSprite("Region/Farm/bg/empty", Config.LOT_WIDTH, Config.LOT_HEIGHT - walkwayRows * 12.0f + 5.0f);
		_floorTileMap.SetAnchor(0, 0);
		_floorTileMap.y = walkwayRows * 12.0f;
		_backgroundContainer.AddChild(_floorTileMap);
		
		// Walkway grid of 16×12 concrete tiles, one atlas element per cell of cols × walkwayRows.
		FAtlasElement[] atlasElements = RXArrayUtil.CreateArrayFilledWithItem<FAtlasElement>(Futile.atlasManager.GetElementWithName("Walls/concrete"), cols * walkwayRows);
		_backgroundContainer.AddChild(_walkwayTileMap = new FSimpleTileMap(atlasElements, cols, walkwayRows, 16, 12));
		_walkwayTileMap.SetAnchor(0, 0);
		
		float wallStartY = (walkwayRows * 12.0f);
		
		// Walls run from the walkway edge to 3 units short of the visible lot height; each is
		// drawn 5 units taller than that.
		float wallHeight = Config.LOT_VISIBLE_HEIGHT - wallStartY - 3.0f;
		
		if(shouldMakeWallOnLeft)
		{
			_backgroundContainer.AddChild(_leftWall = new FRepeatMeshSprite("Walls/wallL_entrance", Config.WALL_WIDTH, wallHeight + 5f));
			_leftWall.SetAnchor(0f, 0f);
			_leftWall.x = 0f;
			_leftWall.y = wallStartY;
		}
		
		_backgroundContainer.AddChild(_rightWall = new FRepeatMeshSprite("Walls/wallR", Config.WALL_WIDTH, wallHeight + 5f));
		_rightWall.SetAnchor(1f, 0f);
		_rightWall.x = Config.LOT_WIDTH;
		_rightWall.y = wallStartY;
		
		atlasElements = RXArrayUtil.CreateArrayFilledWithItem<FAtlasElement>(Futile.atlasManager.GetElementWithName("Walls/fence"), cols);
		// The fence stops TOWER_WIDTH short of the lot's right edge, leaving that span to the
		// tower.
		_entityArea.frontContainer.AddChild(_bottomWall = new FRepeatMeshSprite("Walls/fence", Config.LOT_WIDTH - TOWER_WIDTH, 16));
		_bottomWall.SetAnchor(0, 0);
		_bottomWall.x = 0;
		_bottomWall.y = (walkwayRows * 12.0f);
		
		//add a block to the visitor area
		_bottomWallRect = new RXRect(index*Config.LOT_WIDTH, (walkwayRows * 12.0f), Config.LOT_WIDTH, 20.0f);
		ZooSection.instance.visitorArea.AddBlockingRect(_bottomWallRect);
		
		// Visitors roam only the walkway band of this lot, from y 0 to walkwayRows * 12.
		_visitorGroup = new VisitorGroup(RXRandom.Range(5, 10), new RXRect(index*Config.LOT_WIDTH, 0, Config.LOT_WIDTH, (walkwayRows * 12.0f)));
		ZooSection.instance.AddVisitorGroup(_visitorGroup);
		
		// Must run before the rescue button and HandleUpdate, because it sets _padCenter, which
		// both use.
		CreateHelipadCollidables();
		
		CreateWorkers();
		
		ListenForUpdate(HandleUpdate);
		
		// The mode is set directly and UpdateMode(0) applies the tint instantly; SetZooMode would
		// return early when the mode already matched.
		_zooMode = Core.accountant.IsDisco() ? ZooMode.Disco : ZooMode.Regular;
		
		UpdateMode(0);
		
		// Run once now so the current region's aircraft is parked before the first frame; with no
		// prior region it lands without the fly-down effect.
		HandleUpdate();
		
		// Invisible tap target over the pad, shifted by LOT_X/LOT_Y to turn pad coordinates into
		// this lot's own space.
		_rescueButton = new SimpleButton(string.Empty, 50, 70, SimpleButtonColor.Cyan);
		_rescueButton.SetPosition(_padCenter.x + Config.LOT_X, _padCenter.y + Config.LOT_Y + 25);
		
		AddChild(_rescueButton);
		
		_rescueButton.alpha = 0;
		
		_rescueButton.SetEnableCheck(delegate() { return Core.playerData.currentRegion != null; });
		
		_rescueButton.SignalTap += delegate(SimpleButton resB) 
		{
			// The region is read again at tap time, because it may have changed since the enable
			// check last ran.
			RegionData region = Core.playerData.currentRegion;
			
			//error check again
			if(region == null) return;
			
			AlertPopup popup = new AlertPopup("Go on a rescue?", "Spend " + DZUtils.Commafy(region.GetExploreCost().ToString()) + " coins to rescue\n from the " + region.title + " region?", 90, true);
			popup.needsCoinsLabel = true;
			
			// Tapping OK without enough coins still fires SignalDisabledTap, which shows the
			// needs-coins prompt instead of doing nothing.
			popup.okButton.canTapWhileDisabled = true;
			popup.okButton.SetEnableCheck(delegate() { return Core.playerData.coins >= region.GetExploreCost(); });
			popup.okButton.SignalDisabledTap += delegate(SimpleButton b) { DZUtils.ShowNeedsCoins(); };
			popup.okButton.SignalTap += delegate(SimpleButton b) 
			{ 
				region.PurchaseRescueTrip(); 
				Core.sectionManager.ShowSection(SectionType.Explore, region, 1f);
				
				FlyAircraftUp();
			};
			
			Core.popupManager.ShowPopup(popup);
		};
	}
	
	/// <summary>
	/// Places the tower, hangar, truck, trees and cones as collidables, an invisible build button
	/// over the hangar, and a chain of asphalt pieces ending in the pad. It also adds eight pad
	/// lights, a blocking rect over the pad and a lamp in the visitor area.
	/// </summary>
	private void CreateHelipadCollidables()
	{
		float lotWidth = Config.LOT_WIDTH;
		float lotVisibleHeight = Config.LOT_VISIBLE_HEIGHT;
		
		string basePath = "Region/Helipad/";
		
		float ySpot = 44;
		
		float yCenter = lotVisibleHeight/2.0f - 15;
		
		// xOrigin = 44 / 2 + 2 = 24, the column of the hangar and start of the asphalt; the truck
		// sits at 46, trees at 8, 40 and 72, cones at 58 and 13.
		float xOrigin = ySpot/2.0f + 2.0f;
		
		CollidableData towerData = new CollidableData(basePath+"tower", new RXRect(-40, -35, 80, 35)).SetAnchor(0.5f, 0.5f);
		// Tower centre x is LOT_WIDTH - 69 / 2 + 1, i.e. LOT_WIDTH - 33.5, the middle of the tower
		// strip.
		AddCollidable(towerData, lotWidth - TOWER_WIDTH / 2.0f + 1, 54);
		
		CollidableData hangerData = new CollidableData(basePath+"hangar", new RXRect(-27, -66, 54, 75)).SetAnchor(0.5f, 0.8f);
		AddCollidable(hangerData, xOrigin, yCenter + 75);
		
		CollidableData truckData = new CollidableData(basePath+"vehicles/truck", new RXRect(-11, -9, 22, 10)).SetAnchor(0.5f, 0.5f);
		AddCollidable(truckData, xOrigin + 22, yCenter + 10);
		
		CollidableData treeData = new CollidableData("Region/Entrance/objects/tree", new RXRect(-3, -1, 6, 3));
		
		AddCollidable(treeData, xOrigin - 16, yCenter - 12);
		AddCollidable(treeData, xOrigin - 16 + 32, yCenter - 12);
		AddCollidable(treeData, xOrigin - 16 + 32 + 32, yCenter - 12);
		
		CollidableData coneData = new CollidableData("Region/Construction/cone", new RXRect(-5, 0, 10, 6));
		AddCollidable(coneData, xOrigin + 22 + 12, yCenter + 7);
		
		AddCollidable(coneData, xOrigin - 11, yCenter - 4);
		
		// Transparent button over the hangar that opens region selection.
		SimpleButton buildButton = new SimpleButton(string.Empty, 54, 80, SimpleButtonColor.Blue);
		AddChild(buildButton);
		buildButton.alpha = 0;
		buildButton.SetPosition(Config.LOT_X + xOrigin, Config.LOT_Y + yCenter + 50);
		buildButton.SignalTap += delegate(SimpleButton b)
		{
			Core.panelManager.ShowPanel(PanelType.RegionSelect);
		};
		
		// Equals (LOT_WIDTH - 74) / 2, the length of the repeating asphalt strip between the first
		// piece and the bend.
		float asphaltBWidth = (27.0f + Config.LOT_WIDTH - 101.0f) / 2.0f;
		
		FSprite asphaltS = new FSprite(basePath+"asphalt0");
		asphaltS.SetPosition(xOrigin, yCenter + 4f);
		_colorableSprites.Add(asphaltS);
		_backgroundContainer.AddChild(asphaltS);
		
		FRepeatMeshSprite asphaltRM = new FRepeatMeshSprite(basePath+"asphalt1", asphaltBWidth, 20f);
		asphaltRM.SetAnchor(0, 0.5f);
		// Each asphalt piece starts at the right edge of the one before; asphaltS is
		// centre-anchored, so its right edge is x + width / 2.
		asphaltRM.SetPosition(asphaltS.x + asphaltS.width/2.0f, asphaltS.y - 0.5f);
		_colorableMeshNodes.Add(asphaltRM);
		_backgroundContainer.AddChild(asphaltRM);
		
		FSprite asphaltS2 = new FSprite(basePath+"asphalt2");
		asphaltS2.SetPosition(asphaltRM.x + asphaltRM.width, asphaltRM.y + 2f);
		asphaltS2.SetAnchor(0, 0.5f);
		_colorableSprites.Add(asphaltS2);
		_backgroundContainer.AddChild(asphaltS2);
		
		FSprite asphaltS3 = new FSprite(basePath+"asphalt3");
		asphaltS3.SetPosition(asphaltS2.x + asphaltS2.width, asphaltS2.y - 2f);
		asphaltS3.SetAnchor(0, 0.5f);
		_colorableSprites.Add(asphaltS3);
		_backgroundContainer.AddChild(asphaltS3);
		
		// Vertical strip hanging down from asphaltS3 (top anchor), yCenter - 45 units long.
		FRepeatMeshSprite asphaltRM2 = new FRepeatMeshSprite(basePath+"asphalt4", 13f, yCenter-45);
		asphaltRM2.SetAnchor(0, 1);
		asphaltRM2.SetPosition(asphaltS3.x + 4, asphaltS3.y - asphaltS3.height/2.0f);
		_colorableMeshNodes.Add(asphaltRM2);
		_backgroundContainer.AddChild(asphaltRM2);
		
		
		FSprite asphaltPadBG = new FSprite(basePath+"asphalt_pad");
		asphaltPadBG.SetPosition(asphaltS2.x + asphaltS2.width/2.0f, asphaltS2.y + asphaltS2.height/2.0f + 28);
		asphaltPadBG.SetAnchor(0.5f, 0.5f);
		_colorableSprites.Add(asphaltPadBG);
		_backgroundContainer.AddChild(asphaltPadBG);
		
		// The pad centre sits 5 units below the pad sprite's middle; the aircraft offsets and
		// light positions are measured from it.
		_padCenter = new Vector2(asphaltPadBG.x, asphaltPadBG.y - 5);
		
		FSprite lightS = new FSprite(basePath+"light_on");
		lightS.SetPosition(_padCenter.x - 36, _padCenter.y + 4);
		_backgroundContainer.AddChild(lightS);
		
		lightS = new FSprite(basePath+"light_on");
		lightS.SetPosition(_padCenter.x - 36, _padCenter.y + 10);
		_backgroundContainer.AddChild(lightS);
		
		lightS = new FSprite(basePath+"light_on");
		lightS.SetPosition(_padCenter.x + 36, _padCenter.y + 4);
		_backgroundContainer.AddChild(lightS);
		
		lightS = new FSprite(basePath+"light_on");
		lightS.SetPosition(_padCenter.x + 36, _padCenter.y + 10);
		_backgroundContainer.AddChild(lightS);
		
		lightS = new FSprite(basePath+"light_on");
		lightS.SetPosition(_padCenter.x - 6, _padCenter.y - 20);
		_backgroundContainer.AddChild(lightS);
		
		lightS = new FSprite(basePath+"light_on");
		lightS.SetPosition(_padCenter.x + 6, _padCenter.y - 20);
		_backgroundContainer.AddChild(lightS);
		
		lightS = new FSprite(basePath+"light_on");
		lightS.SetPosition(_padCenter.x - 6, _padCenter.y + 34);
		_backgroundContainer.AddChild(lightS);
		
		lightS = new FSprite(basePath+"light_on");
		lightS.SetPosition(_padCenter.x + 6, _padCenter.y + 34);
		_backgroundContainer.AddChild(lightS);
		
		// Keeps entities out of a 50×20 area centred on the pad sprite.
		RXRect rect = new RXRect(asphaltPadBG.x - 25.0f, asphaltPadBG.y - 10.0f, 50, 20);
		_entityArea.AddBlockingRect(rect);
		
		// The lamp uses zoo-wide visitor-area coordinates: 5 units in from this lot's left edge,
		// at the walkway's lower edge.
		float xPos = index * Config.LOT_WIDTH;
		float yPos = Config.WALKWAY_ROWS * 12;
		
		LampEntity lampEntity = new LampEntity(ZooSection.instance.visitorArea, xPos + 5, yPos);
		
		ZooSection.instance.visitorArea.AddEntity(lampEntity);
		_visitorCollidables.Add(lampEntity);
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
	
	/// <summary>
	/// Tries random points inside a 10-unit margin and places a worker only where nothing in the
	/// entity area is hit. The safety counter ends the loop after 299 attempts, so fewer than the
	/// target count can result.
	/// </summary>
	private void CreateWorkers()
	{
		int safety = 0;
		float hitMarginSide = 10.0f;
		int numWorkers = RXRandom.Range(3, 7);
		while(_workerEntities.Count < numWorkers && ++safety < 300)
		{
			float xPos = RXRandom.Range(0 + hitMarginSide, Config.LOT_WIDTH - hitMarginSide);
			float yPos = RXRandom.Range(0 + hitMarginSide, Config.LOT_HEIGHT - hitMarginSide);
			
			if(!_entityArea.CheckPointHit(xPos, yPos))
			{
				WorkerEntity foodWorkerEntity = new WorkerEntity(_entityArea, xPos, yPos, WorkerEntity.WorkerType.Helipad);
				_entityArea.AddEntity(foodWorkerEntity);
				_workerEntities.Add(foodWorkerEntity);
			}
		}
	}
	
	private void HandleUpdate()
	{
		if(timeUntilNextBubble > 0)
		{
			timeUntilNextBubble -= Time.deltaTime;

			if(timeUntilNextBubble <= 0)
			{
				// The bubble is shown on the left-or-right side according to whether the worker
				// stands in the left half of the lot.
				WorkerEntity workerEntity = RXRandom.GetRandomItem(_workerEntities);
				
				string saying = Config.HELIPAD_WORKER_SAYINGS.GetRandomItem();
				
				if(_zooMode == ZooMode.Disco) saying += "!!";
				
				MooBubble bubble = new MooBubble(workerEntity, workerEntity.x < Config.LOT_WIDTH / 2.0f, saying, MooBubbleType.Animal);
				
				ZooSection.instance.bubbleContainer.AddChild(bubble);
				
				// After the first bubble, the gap between bubbles is 3–12 seconds.
				timeUntilNextBubble = RXRandom.Range(3.0f, 12.0f);
			}
		}
		
		if(_region != Core.playerData.currentRegion)
		{
			// True only when no region was set before, as on the constructor's first call; in that
			// case the new aircraft appears without the fly-down effect.
			bool first = _region == null;
			
			_region = Core.playerData.currentRegion;
			
			if(_aircraftEntity != null)
			{
				// The outgoing aircraft disappears in a particle burst at its on-screen position
				// before its entity is removed.
				Vector2 pos = Core.sectionEffectManager.OtherToLocal(_aircraftEntity.aircraft, Vector2.zero);
				Core.sectionEffectManager.ShowParticleBurst(pos.x, pos.y, 25, "Extra/Particle_Lumpy", new Color[] { Color.white, Color.yellow } );
				
				_entityArea.RemoveEntity(_aircraftEntity);
				_aircraftEntity = null;
			}
			
			if(_region != null)
			{
				// The new aircraft is placed at the pad centre plus that aircraft's own offset.
				_aircraftEntity = new AircraftEntity(_region.aircraft, _entityArea, _padCenter.x + _region.aircraft.xOffset, _padCenter.y + _region.aircraft.yOffset);
				_entityArea.AddEntity(_aircraftEntity);
				
				if(!first)
				{
					FXPlayer.FlyAircraftDown(_region.aircraft);
				}
			}
		}
	}
	
	public void FlyAircraftDown()
	{
		if(_aircraftEntity == null) return;
		
		// Existing tweens are stopped so a running fly-up cannot fight this one.
		Go.killAllTweensWithTarget(_aircraftEntity.aircraft);
		
		// The aircraft's y is relative to its resting spot, so it starts at LOT_HEIGHT - pad y and
		// eases to 0; e.g. LOT_HEIGHT 200, pad y 60 starts it 140 above the pad.
		_aircraftEntity.aircraft.y = Config.LOT_HEIGHT - _padCenter.y;
		
		Go.to(_aircraftEntity.aircraft, 2.4f, new TweenConfig().y(0).setEaseType(EaseType.QuadOut));
		
		FXPlayer.FlyAircraftDown(_aircraftEntity.aircraft.data);
	}
	
	public void FlyAircraftUp()
	{
		if(_aircraftEntity == null) return;
		
		Go.killAllTweensWithTarget(_aircraftEntity.aircraft);
		
		// Reverse of FlyAircraftDown: faster (1.2 s) and easing in, ending at the same height the
		// descent starts from.
		Go.to(_aircraftEntity.aircraft, 1.2f, new TweenConfig().y(Config.LOT_HEIGHT - _padCenter.y).setEaseType(EaseType.QuadIn));
		
		FXPlayer.FlyAircraftUp(_aircraftEntity.aircraft.data);
	}
	
	/// <summary>
	/// Tints every background piece and colourable sprite toward the disco tint or back to white
	/// over the given duration, and passes the mode on to the entity area.
	/// </summary>
	public override void UpdateMode(float duration)
	{
		Color color;
		
		if(_zooMode == ZooMode.Disco)
		{
			color = DZColors.DISCO_TINT;
		}
		else
		{
			color = Color.white;
		}
		
		DZUtils.GoToColor(_floorTileMap, duration, color);
		DZUtils.GoToColor(_walkwayTileMap, duration, color);
		DZUtils.GoToColor(_rightWall, duration, color);
		DZUtils.GoToColor(_bottomWall, duration, color);
		
		// The left wall exists only next to a launch pad, so it is null otherwise.
		if(_leftWall != null) DZUtils.GoToColor(_leftWall, duration, color);
		
		_entityArea.GoToMode(_zooMode, duration);

		for(int i = 0; i < _colorableSprites.Count; i++)
		{
			DZUtils.GoToColor(_colorableSprites[i], duration, color);
		}
		
		for(int i = 0; i < _colorableMeshNodes.Count; i++)
		{
			DZUtils.GoToColor(_colorableMeshNodes[i], duration, color);
		}
	}
	
	public override string GetVisitorSaying()
	{
		return Config.HELIPAD_VISITOR_SAYINGS.GetRandomItem();
	}
	
	/// <summary>
	/// Removes what this lot put outside its own display tree: visitor-area entities, the fence
	/// block, the visitor group and the background container on the background stage.
	/// </summary>
	public override void Destroy()
	{
		for(int i = 0; i < _visitorCollidables.Count; i++)
		{
			ZooSection.instance.visitorArea.RemoveEntity(_visitorCollidables[i]);
		}
		
		ZooSection.instance.visitorArea.RemoveBlockingRect(_bottomWallRect);
		
		ZooSection.instance.RemoveVisitorGroup(_visitorGroup);
		
		_backgroundContainer.RemoveFromContainer();
	}
}
