/*
 * Builds a side lot from a grass floor and right wall, placed in a container on the shared
 * background stage, plus a column of randomly placed trees added as children of the lot itself.
 * UpdateMode tints the floor, wall and trees together for disco or normal mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class SideLot : Lot 
{
	public SideLotData lotData;

	FSimpleTileMap _floorTileMap;
	FContainer _backgroundContainer;

	FRepeatMeshSprite _rightWall;
	List<FSprite> _treeSprites = new List<FSprite>();

	public SideLot(SideLotData lotData, int index) : base(lotData, index)
	{
		this.lotData = lotData;

		Core.backgroundStage.AddChild(_backgroundContainer = new FContainer());
		_backgroundContainer.x = index * Config.LOT_WIDTH + Config.LOT_X;
		_backgroundContainer.y = 0 + Config.LOT_Y;


		FAtlasElement floorElement = Futile.atlasManager.GetElementWithName("Region/Farm/bg/empty");
		// One array slot per tile, all filled with the same grass element.
		FAtlasElement[] elements = new FAtlasElement[cols * rows];
		int tileIndex = 0;
		for(int r = 0; r < rows; r++)
		{
			for(int c = 0; c < cols; c++)
			{
				elements[tileIndex] = floorElement;
				tileIndex++;
			}
		}

		_backgroundContainer.AddChild(_floorTileMap = new FSimpleTileMap(elements, cols, rows, 16, 12));
		_floorTileMap.SetAnchor(0,0);

		float downAmount = -0;
		// With downAmount at 0, the wall starts at y 0 and stops 2 units short of the visible
		// height.
		float wallHeight = Config.LOT_VISIBLE_HEIGHT - downAmount - 2;
		_backgroundContainer.AddChild(_rightWall = new FRepeatMeshSprite("Walls/wallR", Config.WALL_WIDTH, wallHeight));
		_rightWall.SetAnchor(1,0);
		_rightWall.x = Config.LOT_WIDTH;
		_rightWall.y = downAmount;

		// One tree per row from the top row down to row 1, so row 0 has none. For example, with 7
		// rows, rows 6 and 3 use the wider left offset.
		for(int r = rows - 1; r >= 1; r--)
		{
			FSprite sprite = new FSprite("Region/Farm/colls/tree");

			if(r % 3 == 0)
			{
				sprite.x = Config.LOT_WIDTH/2 + RXRandom.Range(-50f, -25f);
			}
			else
			{
				sprite.x = Config.LOT_WIDTH/2 + RXRandom.Range(-20f, -10f);
			}
			sprite.y = Config.LOT_Y + r * 12 + RXRandom.Range(-5f, 5f);
			// RXRandom.Bool mirrors about half the trees horizontally.
			if(RXRandom.Bool()) sprite.scaleX = -1;

			_treeSprites.Add(sprite);
			AddChild(sprite);

		}

		ListenForUpdate(HandleUpdate);

		_zooMode = Core.accountant.IsDisco() ? ZooMode.Disco : ZooMode.Normal;
		UpdateMode();
	}

	void HandleUpdate()
	{
	}

	public override void UpdateMode(float duration = 0f)
	{
		Color color;
		if(_zooMode == ZooMode.Disco)
			color = DZColors.DISCO_TINT;
		else
			color = Color.white;

		DZUtils.GoToColor(_rightWall, duration, color);
		DZUtils.GoToColor(_floorTileMap, duration, color);
		for(int i = 0; i < _treeSprites.Count; i++)
		{
			DZUtils.GoToColor(_treeSprites[i], duration, color);
		}
	}

	public override void Destroy()
	{
		// The trees are children of this lot and are not removed here.
		_backgroundContainer.RemoveFromContainer();
		_rightWall.RemoveFromContainer();
	}
}
