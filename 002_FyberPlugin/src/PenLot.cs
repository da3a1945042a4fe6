/*
 * Builds and runs one animal pen lot. The constructor lays out, in order, the field, paths, any
 * diamond trophy, scenery collidables, walkway, walls, fence, animals, toy and walkway furniture.
 * Scenery and trophy go into the entity area before the animals and toy, so their random placement
 * can avoid them through CheckPointHit. Each frame, HandleUpdate counts down to the next speech
 * bubble and watches the pen mode; SetZooMode and UpdateMode turn the current zoo and pen modes
 * into tints. Things added to the shared visitor area and the background stage live outside this
 * lot, so Destroy has to remove them itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PenLot : Lot {
	public PenLotData lotData;

	/// <summary>
	/// Theme and animal data are read once in the constructor from lotData.penData; later changes
	/// to the pen's animal type are not picked up.
	/// </summary>
	private RegionData _regionData;
	private RegionTheme _theme;
	private AnimalData _animalData;
	/// <summary>
	/// Lives on Core.backgroundStage rather than under this lot, so it is offset by the lot's index
	/// here and removed explicitly in Destroy.
	/// </summary>
	private FContainer _backgroundContainer;
	private EntityArea _entityArea;
	private FRepeatMeshSprite _fieldTileMap;
	private FSimpleTileMap _walkwayTileMap;
	private FSimpleTileMap _topWall;
	private FRepeatMeshSprite _rightWall;
	private FSimpleTileMap _bottomWall;
	private FRepeatMeshSprite _leftWall;
	private SceneryLotData _sceneryLotData;

	private List<FSprite> _pathSprites = new List<FSprite>();
	private List<AnimalEntity> _animalEntities = new List<AnimalEntity>();
	private List<CollidableEntity> _collidableEntities = new List<CollidableEntity>();
	/// <summary>
	/// Entities added to the zoo-wide visitor area, kept only so Destroy can remove them again.
	/// </summary>
	private List<CollidableEntity> _visitorCollidables = new List<CollidableEntity>();
	private VisitorGroup _visitorGroup;

	/// <summary>
	/// Blocks visitors from walking through the fence; registered with the shared visitor area and
	/// removed in Destroy.
	/// </summary>
	private RXRect _bottomWallRect;

	private PenMode _penMode = PenMode.Normal;
	/// <summary>
	/// Seconds until the next animal speech bubble; a value of zero or less stops further bubbles
	/// until something sets it again.
	/// </summary>
	public float timeUntilNextBubble = 0f;

	private FRepeatMeshSprite _iceWallMesh;

	public PenBall ball;

	public PenLot(PenLotData lotData, int index) : base(lotData, index) {
		this.lotData = lotData;

		_animalData = lotData.penData.animalData;
		_regionData = _animalData.region;
		_theme = _animalData.region.theme;

		timeUntilNextBubble = RXRandom.Range(1f, 10f);

		Core.backgroundStage.AddChild(_backgroundContainer = new FContainer());
		_backgroundContainer.x = index * Config.LOT_WIDTH + Config.LOT_X;
		_backgroundContainer.y = 0 + Config.LOT_Y;

		AddChild(_entityArea = new EntityArea());
		_entityArea.x = Config.LOT_X;
		_entityArea.y = Config.LOT_Y;

		int walkwayRows = Config.WALKWAY_ROWS;
		int penRows = rows - walkwayRows;

		float wallWidth = 11;
		float borderWidth = 4;

		// Bounds keep entities 11 inside each side wall and 4 above the walkway; the height leaves
		// a further 4 below the visible top, i.e. visible height minus walkway height minus 8.
		_entityArea.bounds.x = wallWidth;
		_entityArea.bounds.width = Config.LOT_WIDTH - wallWidth * 2;
		_entityArea.bounds.y = Config.TILE_HEIGHT * walkwayRows + borderWidth;
		_entityArea.bounds.height = Config.LOT_VISIBLE_HEIGHT - _entityArea.bounds.y - borderWidth;


		// Set up first - field and background scenery elements

		// Create SceneryLotData
		_sceneryLotData = lotData.penData.sceneryLotData;
		// Stored scenery is reused only when its size still matches this pen; otherwise it is
		// dropped from the global store and regenerated, and the new data is saved on penData so
		// the next build of this pen reuses it.
		if (_sceneryLotData != null) {
			if (_sceneryLotData.cols != cols || _sceneryLotData.rows != penRows) {
				Core.sceneryData.RemoveSceneryData(_sceneryLotData);
				_sceneryLotData = null;
			}
		}

		if (_sceneryLotData == null) {
			_sceneryLotData = SceneryLotData.Generate(cols, penRows, lotData.penData);
			Core.sceneryData.AddSceneryData(_sceneryLotData);
			lotData.penData.sceneryLotData = _sceneryLotData;
		}

		// the straw colored field
		_backgroundContainer.AddChild(_fieldTileMap = new FRepeatMeshSprite(_theme.empty, cols * Config.TILE_WIDTH, penRows * Config.TILE_HEIGHT + 5));
		_fieldTileMap.SetAnchor(0, 0);
		// Scenery rows count from the bottom of the pen, so the field and every path sprite are
		// shifted up by the walkway height.
		_fieldTileMap.y = walkwayRows * Config.TILE_HEIGHT;

		// the little walking path at the top (just below the fence - doesn't include the tiles near the fence at all)
		List<PathCell> pathCells = _sceneryLotData.pathCells;
		for (int i = 0; i < pathCells.Count; i++) {
			PathCell pathCell = pathCells[i];
			FSprite pathSprite = new FSprite(pathCell.GetElementForTheme(_theme));
			pathSprite.x = pathCell.col * Config.TILE_WIDTH;
			pathSprite.y = (pathCell.row + walkwayRows) * Config.TILE_HEIGHT;
			pathSprite.SetAnchor(0, 0);
			pathSprite.alpha = 0.75f;
			_pathSprites.Add(pathSprite);
			_backgroundContainer.AddChild(pathSprite);
		}

		float pennedWidth = cols * Config.TILE_WIDTH;

		//HACK
		bool shouldHaveTrophy = false;
		RXRect trophyRect = null;

		int freedCount = _animalData.GetFreedCount();
		int penAnimalCount = lotData.penData == null ? 0 : lotData.penData.count;

		// Only a Diamond trophy is placed here; any other trophy type leaves shouldHaveTrophy
		// false and the scenery untouched.
		if (freedCount > 0 || penAnimalCount == Config.MAX_ANIMALS_PER_PEN) {
			TrophyType trophyType = TrophyType.GetTrophyTypeForFreedCount(freedCount);
			if (trophyType == TrophyType.Diamond) {
				shouldHaveTrophy = true;
				float x = pennedWidth / 2;
				float y = Config.LOT_VISIBLE_HEIGHT / 2;
				TrophyEntity trophyEntity = new TrophyEntity(_animalData, trophyType, false, _entityArea, x, y, true);
				_entityArea.AddEntity(trophyEntity);
				// The trophy's collision rect is moved to its position and shrunk by 4 on each
				// side horizontally and 2 vertically, so scenery that only grazes it is still
				// kept.
				trophyRect = trophyEntity.collidableData.rect.Clone();
				trophyRect.x += x + 4;
				trophyRect.y += y + 2;
				trophyRect.width -= 8;
				trophyRect.height -= 4;
			}
		}

		AniLevel aniLevel = AniLevel.GetLevelForPenCount(lotData.penData.count);
		// The share of scenery shown grows with the pen's level. For example, level index 1 out of
		// 4 levels gives 0.5, so 10 collidable cells yield CeilToInt(5) = 5 active cells, always
		// taken from the start of the list.
		float ratio = (aniLevel.index + 1f) / AniLevel.allLevels.Length;

		// the little collidables
		List<CollidableCell> collidableCells = _sceneryLotData.collidableCells;


		int numActiveCells = Mathf.CeilToInt(collidableCells.Count * ratio);
		for (int i = 0; i < numActiveCells; i++) {
			CollidableCell collidableCell = collidableCells[i];
			CollidableData collidableData = collidableCell.GetCollidableDataForTheme(_theme);	
			bool okCell = true;
			float x = collidableCell.col * Config.TILE_WIDTH + Config.TILE_WIDTH / 2;
			// Centred on the tile horizontally and lifted 6 above the tile's bottom row line.
			float y = walkwayRows * Config.TILE_HEIGHT + collidableCell.row * Config.TILE_HEIGHT + 6;

			//HACK - is this colliding with a diamond trophy?
			if (shouldHaveTrophy && trophyRect != null) {
				RXRect scenerRect = collidableData.rect.Clone();
				scenerRect.x += x;
				scenerRect.y += y;
				if (scenerRect.CheckIntersect(trophyRect)) {
					okCell = false;//skip it!
				}
			}


			if (okCell) {
				CollidableEntity collidableEntity;
				// Stop lights and street lamps get their own entity classes; every other
				// collidable type uses the plain entity.
				if (collidableData.type == CollidableDataType.StopLight) {
					collidableEntity = new CityStopLightEntity(collidableData, _entityArea, x, y);	
				} else if (collidableData.type == CollidableDataType.StreetLamp) {
					collidableEntity = new CityLightEntity(collidableData, _entityArea, x, y);	
				} else {
					collidableEntity = new CollidableEntity(collidableData, _entityArea, x, y);	
				}
				
				_entityArea.AddEntity(collidableEntity);
			}
		}

		FAtlasElement[] fAtlasElements;

		fAtlasElements = RXArrayUtil.CreateArrayFilledWithItem<FAtlasElement>(Futile.atlasManager.GetElementWithName("Walls/concrete"), cols * walkwayRows);
		_backgroundContainer.AddChild(_walkwayTileMap = new FSimpleTileMap(fAtlasElements, cols, walkwayRows, Config.TILE_WIDTH, Config.TILE_HEIGHT));
		_walkwayTileMap.SetAnchor(0, 0);

		// the wood siding 
		fAtlasElements = RXArrayUtil.CreateArrayFilledWithItem<FAtlasElement>(Futile.atlasManager.GetElementWithName("Walls/wallT"), cols);
		// Anchored at its top edge and placed 1 below the visible height, so the 7-high strip
		// hangs down from the top of the lot.
		_backgroundContainer.AddChild(_topWall = new FSimpleTileMap(fAtlasElements, cols, 1, Config.TILE_WIDTH, 7));
		_topWall.SetAnchor(0, 1);
		_topWall.x = 0;
		_topWall.y = Config.LOT_VISIBLE_HEIGHT - 1;

		// Only the IceAge region adds the ice wall; _iceWallMesh stays null elsewhere, which
		// UpdateMode checks.
		if (_regionData.slug == "IceAge") {
			// the ice wall on the top
			float iceWallX = 0;
			float iceWallY = Config.LOT_VISIBLE_HEIGHT - 5;
			float iceWallHeight = 16;//HARDCODE
			_iceWallMesh = new FRepeatMeshSprite("Region/IceAge/colls/icewall", pennedWidth, iceWallHeight);	
			_iceWallMesh.SetAnchor(0, 1);
			_iceWallMesh.SetPosition(iceWallX, iceWallY);
			_backgroundContainer.AddChild(_iceWallMesh);

			//block above it
			_entityArea.AddBlockingRect(new RXRect(iceWallX, iceWallY - iceWallHeight, pennedWidth, iceWallHeight));
		}

		float collidableY = walkwayRows * Config.TILE_HEIGHT;
		// Side walls run from the top of the walkway to 3 below the visible height.
		float collidableHeight = Config.LOT_VISIBLE_HEIGHT - collidableY - 3;
		_backgroundContainer.AddChild(_leftWall = new FRepeatMeshSprite("Walls/wallL", Config.WALL_WIDTH, collidableHeight));
		_leftWall.SetAnchor(0, 0);
		_leftWall.x = 0;
		_leftWall.y = collidableY;

		_backgroundContainer.AddChild(_rightWall = new FRepeatMeshSprite("Walls/wallR", Config.WALL_WIDTH, collidableHeight));
		_rightWall.SetAnchor(1, 0);
		_rightWall.x = Config.LOT_WIDTH;
		_rightWall.y = collidableY; 

		// the fence on the bottom
		fAtlasElements =  RXArrayUtil.CreateArrayFilledWithItem<FAtlasElement>(Futile.atlasManager.GetElementWithName("Walls/fence"), cols);
		// Added to the entity area's front container rather than the background, so the fence
		// draws over the pen's entities.
		_entityArea.frontContainer.AddChild(_bottomWall = new FSimpleTileMap(fAtlasElements, cols, 1, Config.TILE_WIDTH, 14));
		_bottomWall.SetAnchor(0, 0);
		_bottomWall.x = 0;
		_bottomWall.y = walkwayRows * Config.TILE_HEIGHT;

		// Visitor-area coordinates span the whole zoo, so the rect is offset by index * LOT_WIDTH;
		// it is 20 high from the top of the walkway.
		_bottomWallRect = new RXRect(index * Config.LOT_WIDTH, walkwayRows * Config.TILE_HEIGHT, Config.LOT_WIDTH, 20);
		ZooSection.instance.visitorArea.AddBlockingRect(_bottomWallRect);

		// Animals are created before the toy because CreateToy hands the ball to every animal in
		// _animalEntities.
		CreateAnimals();
		CreateToy();
		CreateVisitorCollidables();

		// Scales from 3 visitors for an empty pen to 11 for a full one. For example, with a
		// maximum of 10 and 5 animals, 8 * 0.5 = 4 gives 7 visitors.
		int visitorCount = 3 + (int)(8 * ((float)lotData.penData.count / Config.MAX_ANIMALS_PER_PEN));

		_visitorGroup = new VisitorGroup(visitorCount, new RXRect(index * Config.LOT_WIDTH, 0, Config.LOT_WIDTH, walkwayRows * Config.TILE_HEIGHT));
		ZooSection.instance.AddVisitorGroup(_visitorGroup);

		ListenForUpdate(HandleUpdate);
		_zooMode = Core.accountant.IsDisco() ? ZooMode.Disco : ZooMode.Normal;		
		_penMode = lotData.penData.penMode;
		// Applied with zero duration so the pen appears already tinted for the current mode.
		UpdateMode(0);
	}

	/// <summary>
	/// Places walkway furniture in lot-local x, then AddVisitorCollidable shifts it into zoo-wide
	/// visitor-area coordinates.
	/// </summary>
	private void CreateVisitorCollidables() {		
		float lotWidth = Config.LOT_WIDTH;
		float walkwayHeight = Config.TILE_HEIGHT * Config.WALKWAY_ROWS;

		float xOffset;

		// Each garbage can sits within a sixth of the lot width around the quarter and
		// three-quarter points of the walkway top.
		xOffset = DZRandom.Range(111, index, -lotWidth / 6, lotWidth / 6);
		AddVisitorCollidable(EntranceCD.garbageCanCD, lotWidth / 4 + xOffset, walkwayHeight - 4);

		xOffset = DZRandom.Range(222, index, -lotWidth / 6, lotWidth / 6);
		AddVisitorCollidable(EntranceCD.garbageCanCD, lotWidth / 4 + lotWidth / 2 + xOffset, walkwayHeight - 4);

		// Only even-index lots get a bench at the bottom centre; its can sits 12 to the left when
		// the index is a multiple of 4, otherwise 12 to the right.
		if (index % 2 == 0) {
			AddVisitorCollidable(EntranceCD.benchBottomCD, lotWidth / 2, 4);
			
			if (index % 4 == 0) {
				AddVisitorCollidable(EntranceCD.garbageCanCD, lotWidth / 2 - 12, 4);
			} else {
				AddVisitorCollidable(EntranceCD.garbageCanCD, lotWidth / 2 + 12, 4);
			}
		}

		LampEntity lampEntity;

		float lotX = index * Config.LOT_WIDTH;
		// Lamps are built directly in zoo-wide coordinates, 10 in from each lot edge, so they
		// bypass the offsetting overload.
		lampEntity = new LampEntity(ZooSection.instance.visitorArea, lotX + 10, walkwayHeight);
		AddVisitorCollidable(lampEntity);

		lampEntity = new LampEntity(ZooSection.instance.visitorArea, lotX + lotWidth - 10, walkwayHeight);
		AddVisitorCollidable(lampEntity);
	}

	private CollidableEntity AddVisitorCollidable(CollidableData collidableData, float startX, float startY) {
		startX += index * Config.LOT_WIDTH;
		return AddVisitorCollidable(new CollidableEntity(collidableData, ZooSection.instance.visitorArea, startX, startY));		
	}

	private CollidableEntity AddVisitorCollidable(CollidableEntity entity) {
		_visitorCollidables.Add(entity);
		ZooSection.instance.visitorArea.AddEntity(entity);
		return entity;
	}
	
	private void HandleUpdate() {
		if (timeUntilNextBubble > 0) {
			
			// With fewer than 5 animals the timer runs at half speed, so a 4-second wait lasts 8
			// seconds.
			float decrease = _animalEntities.Count < 5 ? 0.5f : 1f;
			timeUntilNextBubble -= Time.deltaTime * decrease;
			
			if (timeUntilNextBubble <= 0 && _animalEntities.Count == 0) {
				timeUntilNextBubble = RXRandom.Range(3f, 12f);
			} else if (timeUntilNextBubble <= 0) {
				AnimalEntity animalEntity = RXRandom.GetRandomItem<AnimalEntity>(_animalEntities);				
				string text;
				if (_penMode == PenMode.Sleeping) {
					text = Config.SLEEPING_ANIMAL_SAYINGS.GetRandomItem();
				} else {
					text = animalEntity.animalData.sayings.GetRandomItem();
					if (_zooMode == ZooMode.Disco) {
						text += "!!";
					}
				}
				// The second argument is true when the animal is in the left half of the lot.
				MooBubble mooBubble = new MooBubble(animalEntity, animalEntity.x < Config.LOT_WIDTH / 2, text, MooBubbleType.Animal);
				ZooSection.instance.bubbleContainer.AddChild(mooBubble);
				timeUntilNextBubble = RXRandom.Range(3f, 12f);
			}
		}	

		// The pen mode is re-derived every frame so a change to penData.penMode, or the disco zoo
		// mode, starts a timed transition without any explicit call.
		PenMode penMode;
		if (_zooMode == ZooMode.Disco) {
			penMode = PenMode.Discoing;
		} else {
			penMode = lotData.penData.penMode;
		}

		if (_penMode != penMode) {
			_penMode = penMode;
			UpdateMode(Config.PEN_MODE_TRANSITION_DURATION);
		}
	}

	public override void SetZooMode(ZooMode zooMode, float duration) {
		// Returns early when the mode is unchanged, so repeated calls don't restart the colour
		// transitions.
		if (_zooMode == zooMode) return;		
		_zooMode = zooMode;
		if (_zooMode == ZooMode.Disco) {
			_penMode = PenMode.Discoing;
		} else {
			_penMode = lotData.penData.penMode;
		}
		UpdateMode(duration);
	}

	public override void UpdateMode(float duration) {
		// Disco zoo mode always overrides the pen's own mode.
		if (_zooMode == ZooMode.Disco) {
			_penMode = PenMode.Discoing;
		}
		UnityEngine.Color color;

		if (_penMode == PenMode.Sleeping) {
			color = DZColors.SLEEP_TINT;
		} else if (_penMode == PenMode.Discoing) {
			color = DZColors.DISCO_TINT;
		} else {
			color = UnityEngine.Color.white;			
		}

		DZUtils.GoToColor(_fieldTileMap, duration, color);
		DZUtils.GoToColor(_topWall, duration, color);
		DZUtils.GoToColor(_rightWall, duration, color);
		DZUtils.GoToColor(_leftWall, duration, color);

		if (_iceWallMesh != null) {
			DZUtils.GoToColor(_iceWallMesh, duration, color);
		}

		for (int i = 0, length = _pathSprites.Count; i < length; i++) {
			DZUtils.GoToColor(_pathSprites[i], duration, color);			
		}

		// In sleep mode the fence and walkway are left at whatever colour they last had, so the
		// tint stays on the pen's own area.
		if (_penMode != PenMode.Sleeping) {
			DZUtils.GoToColor(_bottomWall, duration, color);
			DZUtils.GoToColor(_walkwayTileMap, duration, color);
		}

		_entityArea.GoToMode(_zooMode, _penMode, duration);	
	}

	private void CreateToy() {
		// Makes at most 99 random attempts at a free point; if all hit something, or the pen has
		// no toy, ball is left unchanged and that value is still passed to the animals.
		if (lotData.penData.toy != null) {
			float padding = 20;
			int tries = 0;
			
			while (true) {
				if (++tries >= 100) break;
				float x = RXRandom.Range(0 + padding, Config.LOT_WIDTH - padding);
				float y = RXRandom.Range(0 + padding + Config.TILE_HEIGHT, Config.LOT_HEIGHT - padding - Config.TILE_HEIGHT);

				bool hit = _entityArea.CheckPointHit(x, y);
				if (!hit) {
					ball = new PenBall(lotData.penData.toy, this, _entityArea, x, y);
					_entityArea.AddEntity(ball);
					break;
				}
			}			
		}
		
		for (int i = 0; i < _animalEntities.Count; i++) {
			_animalEntities[i].ball = ball;
		}		
	}

	private void CreateAnimals() {
		//HATS
		HatData extraHat = null; 
		// A lost-hat incident aimed at this pen gives one extra hat to the first animal placed.
		LostHatIncident lostHatIncident = Core.incidentManager.currentIncident as LostHatIncident;
		if (lostHatIncident != null) {
			if (lostHatIncident.targetPen == lotData.penData) {
				extraHat = lostHatIncident.hatData;
			}
		}

		List<HatData> hatDataList = lotData.penData.hatSet.GetHatDataList();

		//MISSING
		int missingCount = 0;		
		MissingAnimalIncident missingAnimalIncident = Core.incidentManager.currentIncident as MissingAnimalIncident;
		if (missingAnimalIncident != null) {
			// The start pen of a missing-animal incident loses one animal per end pen, and each
			// matching end-pen entry gets one start-pen animal marked missing.
			if (missingAnimalIncident.startPen == lotData.penData) {
				missingCount = missingAnimalIncident.endPens.Count;
			} else {
				for (int i = 0; i < missingAnimalIncident.endPens.Count; i++) {
					if (missingAnimalIncident.endPens[i] == lotData.penData) {
						AnimalEntity animalEntity = AddAnimal(missingAnimalIncident.startPen.animalData, 25);
						animalEntity.MarkMissing(lotData.penData);
					}
				}
			}
		}

		//NORMAL CREATION
		int tries = 0;
		// Capped at 1000 attempts, so a crowded pen can end up with fewer than numToCreate animals.
		int numToCreate = lotData.penData.count - missingCount;
		int created = 0;
		while (created < numToCreate && ++tries < 1000) {
			float padding;
			if (extraHat != null) {
				// The wider padding applies only until the lost-hat animal has been placed,
				// keeping it further from the edges.
				padding = 25;
			} else {
				padding = 10;
			}

			float x = RXRandom.Range(0 + padding, Config.LOT_WIDTH - padding);
			float y = RXRandom.Range(0 + padding + Config.TILE_HEIGHT, Config.LOT_HEIGHT - padding - Config.TILE_HEIGHT);
			
			bool hit = _entityArea.CheckPointHit(x, y);
			if (!hit) {
				AnimalEntity animalEntity = new AnimalEntity(lotData.penData.animalData, _entityArea, x, y);
				if (extraHat != null) {
					animalEntity.SetHat(extraHat);
					animalEntity.MarkLostHat();
					extraHat = null;
				} else {
					if (hatDataList.Count > 0) {
						//if there's still a hatDataList left AND the last hat didn't get used 
						//on the lost hat animal, add it to this animal
						animalEntity.SetHat(hatDataList.Pop());
					}
				}

				_entityArea.AddEntity(animalEntity);
				_animalEntities.Add(animalEntity);				
				created++;
			}
		}
	}

	//used by missing animal incident to add in the animal
	public AnimalEntity AddAnimal(AnimalData animalData, float padding) {
		int tries = 0;
		while (true) {
			if (++tries >= 100) break;

			float x = RXRandom.Range(0 + padding, Config.LOT_WIDTH - padding);
			float y = RXRandom.Range(0 + padding + Config.TILE_HEIGHT, Config.LOT_HEIGHT - padding - Config.TILE_HEIGHT);
			
			bool hit = _entityArea.CheckPointHit(x, y);
			if (!hit || tries == 99) {
				AnimalEntity animalEntity = new AnimalEntity(animalData, _entityArea, x, y);
				_entityArea.AddEntity(animalEntity);
				_animalEntities.Add(animalEntity);
				return animalEntity;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Deals hats out again from a fresh list. Missing animals and lost-hat wearers keep what they
	/// have, and the rest lose their hat once the list runs out.
	/// </summary>
	public void UpdateHats() {
		List<HatData> hatDataList = lotData.penData.hatSet.GetHatDataList();
		for (int i = 0, length = _animalEntities.Count; i < length; i++) {
			AnimalEntity animalEntity = _animalEntities[i];

			if (!animalEntity.isMissing && !animalEntity.isWearingLostHat) {
				if (hatDataList.Count > 0) {
					animalEntity.SetHat(hatDataList.Pop());
				} else {
					animalEntity.RemoveHat();
				}
			}
		}
	}

	public override string GetVisitorSaying() {
		// Gives a common saying 20% of the time (the disco set in disco mode) and an
		// animal-specific saying otherwise.
		if (RXRandom.Float() < 0.2f) {
			if (_zooMode == ZooMode.Disco) {
				return Config.PEN_COMMON_VISITOR_DISCO_SAYINGS.GetRandomItem();
			} else {
				return Config.PEN_COMMON_VISITOR_SAYINGS.GetRandomItem();				
			}
		} else {
			return lotData.penData.animalData.visitorSayings.GetRandomItem();
		}
	}

	public override void Destroy() {
		base.Destroy();
		
		// Visitor-area entities, the fence blocking rect, the visitor group and the background
		// container all live outside this lot, so each must be removed here or it would remain
		// after the lot is gone.
		for (int i = 0; i < _visitorCollidables.Count; i++) {
			ZooSection.instance.visitorArea.RemoveEntity(_visitorCollidables[i]);
		}

		ZooSection.instance.visitorArea.RemoveBlockingRect(_bottomWallRect);

		ZooSection.instance.RemoveVisitorGroup(_visitorGroup);
		_backgroundContainer.RemoveFromContainer();
	}

	public PenMode penMode {
		get {return _penMode;}
	}
}
