/*
 * Generates the contents of one scratch card: a grid holding a few animals from the page's region,
 * possibly bux tokens, and random coins. Generate runs once from the constructor and fills the
 * public lists. A bool grid shared by all stages marks occupied cells, so animals are placed
 * first, then bux, then coins, without overlap. Animal selection reweights the region's stockpile
 * by how full the player's pens are.
 */
using System.Collections.Generic;

public class ScratchData
{
  public ScratchPage scratchPage;
  public List<Token> tokens;
  public Dictionary<AnimalData, int> countsPerAnimal;
  public List<AnimalData> animals;
  public List<CoinToken> buxTokens;
  /// <summary>
  /// Pool of target animal counts, 3, 2 or 1, drawn once per card.
  /// </summary>
  public static RXStockpile<int> animalCountStockpile = new RXStockpile<int>().Add(3, 100).Add(2, 500).Add(1, 80);

  public ScratchData(ScratchPage scratchPage)
  {
    this.scratchPage = scratchPage;
    Generate();
  }

  private void Generate()
  {
    tokens = new List<Token>();
    buxTokens = new List<CoinToken>();
    countsPerAnimal = new Dictionary<AnimalData, int>();
    animals = new List<AnimalData>();

    RegionData region = scratchPage.region;

    int cols = Config.CHIP_GRID_COLS;
    int rows = Config.CHIP_GRID_ROWS;

    // determine how many animals we will have in this scratch off
    int animalCount = animalCountStockpile.GetRandomItem();

    // keep track of cols/rows that have tokens already
    bool[] gridsUsedGrid = new bool[cols * rows];

    // track animals count we've generated so far for trying a few times to hit our animalCount target
    int animalsLoopedCount = 0;

    // Sums the animals owned per rarity across this region's pens; a species without a pen adds 0.
    int commonListLength = 0;
    int commonPossibleCount = 0;
    int rareListLength = 0;
    int rarePossibleCount = 0;
    int totalPossibleCount = 0;
    for (int a = 0; a < region.animalDatas.Count; a++)
    {
      AnimalData animalData = region.animalDatas[a];
      PenData penData = Core.zooData.GetPenForAnimal(animalData);

      if (animalData.rarity == AnimalRarity.Common)
      {
        commonListLength++;
        if (penData != null)
        {
          commonPossibleCount += penData.count;
        }
      }
      else if (animalData.rarity == AnimalRarity.Rare)
      {
        rareListLength++;
        if (penData != null)
        {
          rarePossibleCount += penData.count;
        }
      }

      if (penData != null)
      {
        totalPossibleCount += penData.count;
      }
    }

    int totalCount = (region.animalDatas.Count * Config.MAX_ANIMALS_PER_PEN);
    // totalPossibleCount reaching totalCount means every pen in the region is full; a one-animal
    // card is then raised to two half the time.
    if (totalPossibleCount >= totalCount && animalCount == 1 && RXRandom.Float() < 0.5f)
    {
      animalCount = 2;
    }

    // Bux are tied to small animal counts below, so when bux cannot be given a one-animal card
    // gets two animals instead.
    if (animalCount == 1 && !Core.tutor.CanGiveBux())
    {
      animalCount = 2;
    }

    int commonMaxCount = commonListLength * Config.MAX_ANIMALS_PER_PEN;
    int rareMaxCount = rareListLength * Config.MAX_ANIMALS_PER_PEN;

    // The weight factor shrinks as a rarity's pens fill: from 1 down to 0.15 for common, and down
    // to 0.3 for rare. Example: 4 common species, a pen cap of 10 and 30 owned give 0.15 + 0.85 *
    // (40 - 30) / 40 = 0.3625.
    float commonFinalWeight = (0.15f + 0.85f * UnityEngine.Mathf.Clamp01((float)(commonMaxCount - commonPossibleCount) / (float)commonMaxCount));
    float rareFinalWeight = (0.3f + 0.7f * UnityEngine.Mathf.Clamp01((float)(rareMaxCount - rarePossibleCount) / (float)rareMaxCount));

    for (int a = 0; a < region.animalDatas.Count; a++)
    {
      AnimalData animalData = region.animalDatas[a];
      if (animalData.rarity == AnimalRarity.Common)
      {
        region.stockpile.GetItem(animalData).weight = AnimalRarity.Common.weight * commonFinalWeight;
      }
      else if (animalData.rarity == AnimalRarity.Rare)
      {
        region.stockpile.GetItem(animalData).weight = AnimalRarity.Rare.weight * rareFinalWeight;
      }
    }

    // At most 20 draws while animals are still wanted, since the counter moves only while
    // animalCount > 0. Drawing never stops before one animal is placed.
    while ((animalCount > 0 && animalsLoopedCount++ < 20) || animals.Count == 0)
    {
      AnimalData animalData = region.stockpile.GetRandomItem(false);

      // A species drawn twice is skipped, so each species appears at most once per card, and the
      // draw still uses up an attempt.
      if (countsPerAnimal.ContainsKey(animalData))
      {
        continue;
      }

      TokenPattern tokenPatten = animalData.tokenPattern;
      List<ColRow> colRows = tokenPatten.colRows;
      int animalSize = colRows.Count;

      int findGridPosLooper = 0;
      // Tries up to 50 random start cells and adds the pattern's offsets to each; a spot fails if
      // any cell is off the grid or taken, and after 50 failures the species is not placed.
      while (findGridPosLooper++ < 50)
      {
        int startCol = RXRandom.Range(0, cols);
        int startRow = RXRandom.Range(0, rows);

        bool succeedPosFind = true;
        for (int b = 0; b < animalSize; b++)
        {
          int _col = startCol + colRows[b].col;
          int _row = startRow + colRows[b].row;
          if (_col < 0 || _col >= cols)
          {
            succeedPosFind = false;
            break;
          }
          if (_row < 0 || _row >= rows)
          {
            succeedPosFind = false;
            break;
          }

          // Cells are stored row-major: index = row * cols + col.
          if (gridsUsedGrid[_row * cols + _col])
          {
            succeedPosFind = false;
            break;
          }
        }

        if (succeedPosFind)
        {
          animalCount--;

          animals.Add(animalData);
          if (!countsPerAnimal.ContainsKey(animalData))
          {
            countsPerAnimal.Add(animalData, 1);
          }
          else
          {
            countsPerAnimal[animalData]++;
          }

          region.stockpile.ForceAdjustWeights(animalData);

          List<AnimalToken> animalTokens = new List<AnimalToken>();
          for (int b = 0; b < animalSize; b++)
          {
            int _col = startCol + colRows[b].col;
            int _row = startRow + colRows[b].row;
            AnimalToken animalToken = new AnimalToken(animalData, _col, _row);
            tokens.Add(animalToken);
            animalTokens.Add(animalToken);
            gridsUsedGrid[_row * cols + _col] = true;

            // All parts of one animal share the same list, so each token can reach every other
            // part of its animal.
            animalToken.connectedTokens = animalTokens;
          }

          break;
        }
      }
    }

    // Orders by allIndex ascending, independent of the draw order.
    animals.Sort(delegate (AnimalData a, AnimalData b)
    {
      return a.allIndex - b.allIndex;
    });

    int buxTokenCount = 0;
    // Bux only when the tutor allows: one animal gives 1 (2 at 5%), two animals give 1 at 2%, and
    // three give none.
    if (Core.tutor.CanGiveBux())
    {
      if (animals.Count == 1)
      {
        if (RXRandom.Float() < 0.05f)
        {
          buxTokenCount = 2;
        }
        else
        {
          buxTokenCount = 1;
        }
      }
      else if (animals.Count == 2)
      {
        if (RXRandom.Float() < 0.02f)
        {
          buxTokenCount = 1;
        }
      }
    }

    // a advances only when a free cell is hit, so random cells are drawn until buxTokenCount
    // tokens are placed.
    for (int a = 0; a < buxTokenCount;)
    {
      int col = RXRandom.Range(0, cols);
      int row = RXRandom.Range(0, rows);

      if (!gridsUsedGrid[row * cols + col])
      {
        gridsUsedGrid[row * cols + col] = true;
        DZDebug.Log("made bux at " + col + ", " + row);
        a++;
        CoinToken coinToken = new CoinToken(CoinType.Bux1, col, row);
        tokens.Add(coinToken);
        buxTokens.Add(coinToken);
      }
    }

    // Copies the weights of six coin types from the tipper's stockpile into a local pool, so draws
    // use only those types with their current weights.
    RXStockpile<CoinType> source = Core.tipper.coinStockpile;
    RXStockpile<CoinType> smallerStockpile = new RXStockpile<CoinType>();
    smallerStockpile.AddItem(CoinType.Coin1, source.GetItem(CoinType.Coin1).weight);
    smallerStockpile.AddItem(CoinType.Coin5, source.GetItem(CoinType.Coin5).weight);
    smallerStockpile.AddItem(CoinType.Coin10, source.GetItem(CoinType.Coin10).weight);
    smallerStockpile.AddItem(CoinType.Coin25, source.GetItem(CoinType.Coin25).weight);
    smallerStockpile.AddItem(CoinType.Coin100, source.GetItem(CoinType.Coin100).weight);
    smallerStockpile.AddItem(CoinType.Coin1000, source.GetItem(CoinType.Coin1000).weight);

    int gridsUsedGridLen = gridsUsedGrid.Length;
    // Each cell still free after animals and bux gets a coin at 50%; the index maps back as col =
    // a % cols, row = a / cols, so with 5 columns index 12 is col 2, row 2.
    for (int a = 0; a < gridsUsedGridLen; a++)
    {
      if (!gridsUsedGrid[a])
      {
        if (RXRandom.Float() < 0.5f)
        {
          CoinType coinType = smallerStockpile.GetRandomItem();

          CoinToken coinToken = new CoinToken(coinType, a % cols, a / cols);
          tokens.Add(coinToken);
        }
      }
    }
  }
}
