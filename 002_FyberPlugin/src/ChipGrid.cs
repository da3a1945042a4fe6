/*
 * Builds and drives the scratch grid of a ScratchPage. The constructor only copies page settings
 * and derives sizes. Show must run before HandleChipTap or Reveal, because Show creates the chips
 * array, places one Chip per cell with staggered pop-in tweens, scatters decorative collidable
 * sprites over about half the chips, and assigns each token from the page's scratch data to its
 * cell. Each Chip reports taps back through HandleChipTap, which either spends a scratch to
 * uncover the chip or asks the page to collect a token that is already collectable. Reveal then
 * uncovers the remaining animals and Bux1 coins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class ChipGrid : FContainer
{
	public RegionData region;
	public RegionTheme theme;
	public string basePath;
	public ScratchPage scratchPage;
	
	public int cols;
	public int rows;
	public int chipCount;
	public float chipSize;
	public float width;
	public float height;
	
	public FSliceSprite border;
	public float chipPadding = 1;
	public Chip[] chips;
	
	/// <summary>
	/// Sizes come from Config; for example, 5 cols by 4 rows at chip size 30 gives 20 chips in a
	/// 150 by 120 area.
	/// </summary>
	public ChipGrid (ScratchPage scratchPage):base ()
	{
		
		this.scratchPage = scratchPage;
		this.region = scratchPage.region;
		this.theme = scratchPage.theme;
		this.basePath = scratchPage.basePath;
		
		cols = Config.CHIP_GRID_COLS;
		rows = Config.CHIP_GRID_ROWS;
		chipCount = cols * rows;
		chipSize = Config.CHIP_SIZE;
		width = cols * chipSize;
		height = rows * chipSize;
	}
	
	public void Show (float delay)
	{
		scale = 0.3f;
		alpha = 0;
		
		Go.to(this, 0.3f, new TweenConfig().floatProp("alpha", 1).setDelay(delay).setEaseType(EaseType.Linear));
		Go.to(this, 0.5f, new TweenConfig().floatProp("scale", 1).setDelay(delay).setEaseType(EaseType.BackOut));
		
		// The border is 3 larger than the chip area in each dimension, and its center slice is
		// removed so only the outline is drawn.
		AddChild(border = new FSliceSprite(basePath + "OuterGridLine", width + 3, height + 3, 1, 1, 1, 1));
		border.shouldRemoveCenterSlice = true;
		border.SetPosition(-0.5f, 0.5f);
		border.alpha = 0;
		
		Go.to(border, 0.5f, new TweenConfig().floatProp("alpha", 1).setDelay(delay + 0.5f));
		
		FXPlayer.RescueStart(scratchPage.region, delay);

		chips = new Chip[cols * rows];
		
		// chipIndex equals row * cols + col, the same formula used for the lookups in the
		// collidable and token loops below.
		int chipIndex = 0;
		for (int rowIndex = 0; rowIndex < rows; rowIndex++){
			for (int colIndex = 0; colIndex < cols; colIndex++){
				
				// Grid
				Chip chip = new Chip(this, colIndex, rowIndex, chipIndex);
				chip.SetPosition(GetChipPosition(colIndex, rowIndex));
				AddChild(chip);
				
				// Rows are counted from the bottom so the bottom row pops in first; with 4 rows
				// and 5 cols, the chip at row 3, col 2 gets (4-1-3)*5+2 = 2, which is a 0.08 s
				// extra delay.
				int revealIndex = (rows - 1 - rowIndex) * cols + colIndex;
				
				chip.scale = 0.5f;
				chip.alpha = 0;
				
				Go.to(chip, 0.05f, new TweenConfig().floatProp("alpha", 1).setDelay(delay + revealIndex * 0.04f).setEaseType(EaseType.Linear));
				Go.to(chip, 0.25f, new TweenConfig().floatProp("scale", 1).setDelay(delay + revealIndex * 0.04f).setEaseType(EaseType.BackOut));
				
				chips[chipIndex] = chip;
				chipIndex++;
			}
		}
		
		// Add Collidables
		int collidableCount = Mathf.RoundToInt(chipCount * 0.5f);
		int safeguard = 0;
		// safeguard caps the random draws at 100, and repeated picks still count toward it, so the
		// loop can finish with fewer collidables than the target.
		while (collidableCount > 0 && safeguard++ < 100){
			int col = RXRandom.Range(0, cols);
			int row = RXRandom.Range(0, rows);
			Chip chip = chips[row * cols + col];
			if (chip.doesHaveCollidable){
				continue;
			}
			chip.doesHaveCollidable = true;
			CollidableData data = RXRandom.GetRandomItem(theme.collidables);
			FSprite sprite = new FSprite(data.spritePath);
			// The sprite is a child of frontButton, so it goes away when the front is removed on
			// reveal.
			chip.frontButton.AddChild(sprite);
			collidableCount--;
		}
		
		List<Token> tokens = scratchPage.scratchData.tokens;
		for (int i = 0, i_max = tokens.Count; i < i_max; i++){
			Token token = tokens[i];
			// Each token's row and col must lie inside the grid; a later token placed on the same
			// cell replaces the earlier one.
			chips[token.row * cols + token.col].token = token;
		}
		
		ListenForUpdate(HandleUpdate);
	}
	
	public Vector2 GetChipPosition (int col, int row)
	{
		return new Vector2(-height * 0.5f + col * chipSize + chipSize * 0.5f,
							-width * 0.5f + row * chipSize + chipSize * 0.5f);
	}
	
	private void HandleUpdate ()
	{
	}
	
	public void HandleChipTap (Chip chip)
	{
		// A collectable chip hands over its token only when Config allows manual collection;
		// otherwise the tap does nothing.
		if (chip.canBeCollected){
			if (Config.CAN_MANUALLY_COLLECT_TOKENS){
				scratchPage.CollectToken(chip.token);
			}
		}else{
			// An uncovered chip may have no token; ShowToken then returns early, and
			// HandleFoundToken receives null.
			if (scratchPage.scratchCount > 0){
				FXPlayer.RescueTileTap();
				chip.hasBeenRevealed = true;
				
				scratchPage.UseScratch();
				chip.ShowToken();
				// Removing the front button stops its taps; later taps arrive only through a
				// highlight.
				chip.frontButton.RemoveFromContainer();
				
				Vector2 sp = chip.LocalToOther(Vector2.zero, Core.sectionEffectManager);
				Core.sectionEffectManager.ShowParticleBurst(sp.x, sp.y, 10, basePath + "ChipFrontHighlight", new Color[]{Color.white});
				
				scratchPage.HandleFoundToken(chip.token);
			}else{
				scratchPage.HandleOutOfScratchesTap();
			}
			// The scratch number is shown both after an uncover and after a tap with no scratches
			// left.
			scratchPage.ShowScratchNumber(chip);
		}
	}
	
	public void Reveal ()
	{
		FXPlayer.RescueRevealGrid();
		int chipCount = chips.Length;
		for (int i = 0; i < chipCount; i++){
			Chip chip = chips[i];
			// Only chips the player never uncovered are handled. Animal tokens are shown with
			// their background at half alpha; coins are shown at 0.6 alpha only when they are
			// Bux1. Every other chip keeps its front.
			if (!chip.hasBeenRevealed && chip.token is AnimalToken){
				chip.ShowToken();
				chip.frontButton.RemoveFromContainer();
				
				AnimalToken token = chip.token as AnimalToken;
				token.bgSprite.alpha = 0.5f;
				
				Vector2 sp = chip.LocalToOther(Vector2.zero, Core.sectionEffectManager);
				Core.sectionEffectManager.ShowParticleBurst(sp.x, sp.y, 10, basePath + "ChipFrontHighlight", new Color[]{Color.white});
			}else if (!chip.hasBeenRevealed && chip.token is CoinToken){
				CoinToken token = chip.token as CoinToken;
				if (token.coinType == CoinType.Bux1){
					chip.ShowToken();
					chip.frontButton.RemoveFromContainer();
					token.alpha = 0.6f;
					
					Vector2 sp = chip.LocalToOther(Vector2.zero, Core.sectionEffectManager);
					Core.sectionEffectManager.ShowParticleBurst(sp.x, sp.y, 10, basePath + "ChipFrontHighlight", new Color[]{Color.white});
				}
			}
		}
	}
	
	public void Close ()
	{
		
	}
}
