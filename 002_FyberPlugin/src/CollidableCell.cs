/// <summary>
/// One scenery object in a pen: its tile and which of the region theme's collidables it shows
/// (an index, wrapped to the theme's count, so a layout never points past the list).
/// </summary>
public class CollidableCell
{
	public int col;
	public int row;
	public int index;

	public CollidableCell(int col, int row, int index)
	{
		this.col = col;
		this.row = row;
		this.index = index;
	}

	public CollidableData GetCollidableDataForTheme(RegionTheme theme)
	{
		int count = theme.collidables.Count;
		if (count == 0)
		{
			return null;
		}
		return theme.collidables[index % count];
	}
}
