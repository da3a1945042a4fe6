/*
 * Draws an animal's token pattern as tokens laid over region chip backgrounds, sized and centred
 * from the pattern's bounds. The first pass places a token in each pattern cell and tracks both
 * the pixel extent and the column/row range. The second pass fills every cell of that bounding
 * rectangle, gaps included, with a background and a front chip sprite. Popup height follows the
 * grid height. Farm animals get extra room and a note while the Zoopedia is unpurchased. Ok and a
 * blocker tap close the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimalPatternPopup : Popup
{
	public DualLabel titleLabel;
	public SimpleButton okButton;
	public AnimalData animal;
	public FContainer gridContainer;
	public FContainer tokenContainer;
	public FContainer bgContainer;
	
	public AnimalPatternPopup (AnimalData animal)
	{
		gridContainer = new FContainer();
		
		List<ColRow> colRows = animal.tokenPattern.colRows;
		gridContainer.AddChild(bgContainer = new FContainer());
		gridContainer.AddChild(tokenContainer = new FContainer());
		
		// These extremes are replaced by the first cell's values.
		float minX = float.MaxValue;
		float maxX = float.MinValue;
		float minY = float.MaxValue;
		float maxY = float.MinValue;
		
		int minCol = int.MaxValue;
		int maxCol = int.MinValue;
		int minRow = int.MaxValue;
		int maxRow = int.MinValue;
		
		float halfChip = Config.CHIP_SIZE / 2;
		
		for (int i = 0; i < colRows.Count; i++)
		{
			ColRow colRow = colRows[i];
			AnimalToken token = new AnimalToken(animal, 0, 0);
			// Cells map to pixels by CHIP_SIZE. For example, with size 20, cell (2,1) lands at
			// (40,20) and spans x 30..50.
			Vector2 tokenPos = new Vector2(colRow.col * Config.CHIP_SIZE, colRow.row * Config.CHIP_SIZE);
			token.SetPosition(tokenPos);
			float tokenMinX = tokenPos.x - halfChip;
			float tokenMaxX = tokenPos.x + halfChip;
			float tokenMinY = tokenPos.y - halfChip;
			float tokenMaxY = tokenPos.y + halfChip;
			if (tokenMinX < minX) minX = tokenMinX;
			if (tokenMaxX > maxX) maxX = tokenMaxX;
			if (tokenMinY < minY) minY = tokenMinY;
			if (tokenMaxY > maxY) maxY = tokenMaxY;
			
			if (colRow.col < minCol) minCol = colRow.col;
			if (colRow.col > maxCol) maxCol = colRow.col;
			if (colRow.row < minRow) minRow = colRow.row;
			if (colRow.row > maxRow) maxRow = colRow.row;
			
			tokenContainer.AddChild(token);
			token.ShowOnChip(null);
		}
		
		int bgCols = maxCol - minCol + 1;
		int bgRows = maxRow - minRow + 1;
		int bgNum = bgCols * bgRows;
		// Walks the rectangle row by row. With columns 0..2 and rows 0..1 there are 6 cells, and k
		// = 4 gives column 1, row 1.
		for (int k = 0; k < bgNum; k++)
		{
			int col = minCol + k % bgCols;
			int row = minRow + k / bgCols;
			
			Vector2 pos = new Vector2(col * Config.CHIP_SIZE, row * Config.CHIP_SIZE);
			FSprite chipSprite = new FSprite("Explore/" + animal.region.slug + "/ChipBG");
			bgContainer.AddChild(chipSprite);
			chipSprite.SetPosition(pos.x-0.5f, pos.y + 1);
			
			chipSprite = new FSprite("Explore/" + animal.region.slug + "/ChipFront");
			bgContainer.AddChild(chipSprite);
			chipSprite.SetPosition(pos);
		}
		
		
		// Shifts the grid so its pixel centre sits at the origin, then raises it 7.
		float midx = (minX + maxX) / 2;
		float midy = (minY + maxY) / 2;
		gridContainer.x = -midx;
		gridContainer.y = -midy + 7;
		
		// This local shadows the height field, so the field is read as this.height once Setup has
		// run.
		float height = maxY - minY;
		bool shouldSpearAd = animal.region.slug == "Farm" && !StoreManager.ZoopediaPurchased;
		float extraHeight = shouldSpearAd ? 20 : 0;
		Setup(Config.POPUP_WIDTH, 80 + height + extraHeight);
		
		this.animal = animal;
		// The border box is 6 larger than the grid's pixel extent.
		PopupBorderBox border = AddBorderBox(minX + Config.CHIP_SIZE / 2 - 0.5f, minY + 7.5f + Config.CHIP_SIZE / 2, maxX - minX + 6, maxY - minY + 6);
		titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, animal.GetAnimalTitle() + " Pattern", DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
		contentContainer.AddChild(titleLabel);
		titleLabel.y = this.height / 2 - 14f;
		
		contentContainer.AddChild(gridContainer);
		
		okButton = new SimpleButton("Ok!", 62, 30, SimpleButtonColor.Green);
		contentContainer.AddChild(okButton);
		okButton.effectManager = Core.popupEffectManager;
		okButton.y = -this.height / 2 + 22f;
		okButton.SignalTap += delegate(SimpleButton b)
		{
			Core.popupManager.CloseCurrentPopup();
		};
		
		if (shouldSpearAd)
		{
			// Raising the border and grid 8 frees space for the note, placed 28 above Ok.
			border.y += 8;
			gridContainer.y += 8;
			DualLabel farmLabel = new DualLabel(DZFonts.SMALL, "Note: Animal patterns are\nfree for farm animals!", DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
			farmLabel.alpha = 0.8f;
			contentContainer.AddChild(farmLabel);
			farmLabel.y = okButton.y + 28f;
		}
	}
	
	public override void HandleBlockerTap ()
	{
		if (okButton.SignalTap != null) okButton.SignalTap(okButton);
	}
}
