/*
 * The scenery layout of one pen: a walking path across the pen and the scenery objects around
 * it, on a grid of cols x rows tiles whose rows count up from the bottom of the pen. Generate
 * draws a new layout; PenLot shows the first part of collidableCells (more as the pen levels up),
 * so the list is kept in random order. It belongs to the pen with the slug penSlug, and saves as
 * "col,row,shape" / "col,row,index" entries joined by ';'.
 */
using System.Collections.Generic;
using System.Text;

public class SceneryLotData
{
	public string penSlug;
	public int cols;
	public int rows;
	public List<PathCell> pathCells = new List<PathCell>();
	public List<CollidableCell> collidableCells = new List<CollidableCell>();

	public SceneryLotData()
	{
	}

	/// <summary>
	/// The path enters at the left edge and leaves at the right, on a random row away from the
	/// top and bottom, stepping one row up or down now and then. Then 8 to 12 scenery objects are
	/// placed on free tiles off the path, off the side columns and the top rows (behind the top
	/// wall), with at least one free tile between any two of them; each shows a random collidable
	/// of the pen's region theme.
	/// </summary>
	public static SceneryLotData Generate(int cols, int rows, PenData penData)
	{
		SceneryLotData data = new SceneryLotData();
		data.penSlug = penData.slug;
		data.cols = cols;
		data.rows = rows;

		RegionTheme theme = penData.animalData.region.theme;

		bool[,] used = new bool[cols, rows];

		// PATH
		int minRow = 2;
		int maxRow = rows - 4;
		if (maxRow < minRow)
		{
			minRow = maxRow = rows / 2;
		}
		int row = minRow + RXRandom.Int(maxRow - minRow + 1);

		for (int col = 0; col < cols; col++)
		{
			int step = 0;
			// No step in the first and last columns, so the path meets the walls straight.
			if (col > 0 && col < cols - 1 && RXRandom.Float() < 0.3f)
			{
				step = RXRandom.Bool() ? 1 : -1;
				if (row + step > maxRow || row + step < minRow)
				{
					step = -step;
				}
				if (row + step > maxRow || row + step < minRow)
				{
					step = 0;
				}
			}

			if (step == 0)
			{
				data.AddPathCell(used, col, row, "LR");
			}
			else if (step > 0)
			{
				// Comes in from the left and turns up; the tile above comes in from below and
				// goes on to the right.
				data.AddPathCell(used, col, row, "TL");
				data.AddPathCell(used, col, row + 1, "BR");
				row++;
			}
			else
			{
				data.AddPathCell(used, col, row, "BL");
				data.AddPathCell(used, col, row - 1, "TR");
				row--;
			}
		}

		// SCENERY
		List<int> candidates = new List<int>();
		for (int c = 1; c < cols - 1; c++)
		{
			for (int r = 1; r < rows - 2; r++)
			{
				if (!used[c, r])
				{
					candidates.Add(r * cols + c);
				}
			}
		}
		RXRandom.Shuffle(candidates);

		int numCollidables = 8 + RXRandom.Int(5);
		int numThemeCollidables = theme.collidables.Count;

		for (int i = 0; i < candidates.Count && data.collidableCells.Count < numCollidables; i++)
		{
			int c = candidates[i] % cols;
			int r = candidates[i] / cols;

			if (data.HasCollidableNear(c, r))
			{
				continue;
			}

			int index = numThemeCollidables > 0 ? RXRandom.Int(numThemeCollidables) : 0;
			data.collidableCells.Add(new CollidableCell(c, r, index));
		}

		return data;
	}

	private void AddPathCell(bool[,] used, int col, int row, string shape)
	{
		pathCells.Add(new PathCell(col, row, shape));
		used[col, row] = true;
	}

	private bool HasCollidableNear(int col, int row)
	{
		for (int i = 0; i < collidableCells.Count; i++)
		{
			CollidableCell cell = collidableCells[i];
			if (System.Math.Abs(cell.col - col) <= 1 && System.Math.Abs(cell.row - row) <= 1)
			{
				return true;
			}
		}
		return false;
	}

	public void InitWithJSON(Dictionary<string, object> dict)
	{
		penSlug = dict.GetString("pen", string.Empty);
		cols = dict.GetInt("cols", 0);
		rows = dict.GetInt("rows", 0);

		// An entry that does not parse is skipped, so a damaged layout still loads what it can.
		pathCells = new List<PathCell>();
		string[] entries = dict.GetString("paths", string.Empty).Split(';');
		for (int i = 0; i < entries.Length; i++)
		{
			string[] parts = entries[i].Split(',');
			int col, row;
			if (parts.Length == 3 && int.TryParse(parts[0], out col) && int.TryParse(parts[1], out row))
			{
				pathCells.Add(new PathCell(col, row, parts[2]));
			}
		}

		collidableCells = new List<CollidableCell>();
		entries = dict.GetString("colls", string.Empty).Split(';');
		for (int i = 0; i < entries.Length; i++)
		{
			string[] parts = entries[i].Split(',');
			int col, row, index;
			if (parts.Length == 3 && int.TryParse(parts[0], out col) && int.TryParse(parts[1], out row) && int.TryParse(parts[2], out index))
			{
				collidableCells.Add(new CollidableCell(col, row, index));
			}
		}
	}

	public Dictionary<string, object> GetJSON()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["pen"] = penSlug;
		dict["cols"] = cols.ToString();
		dict["rows"] = rows.ToString();

		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < pathCells.Count; i++)
		{
			if (i > 0) sb.Append(';');
			sb.Append(pathCells[i].col).Append(',').Append(pathCells[i].row).Append(',').Append(pathCells[i].shape);
		}
		dict["paths"] = sb.ToString();

		sb.Length = 0;
		for (int i = 0; i < collidableCells.Count; i++)
		{
			if (i > 0) sb.Append(';');
			sb.Append(collidableCells[i].col).Append(',').Append(collidableCells[i].row).Append(',').Append(collidableCells[i].index);
		}
		dict["colls"] = sb.ToString();
		return dict;
	}
}
