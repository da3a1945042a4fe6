/// <summary>
/// One tile of a pen's walking path. shape names the two sides the path joins: "LR" across,
/// "TB" up and down, and the corners "TL", "TR", "BL", "BR" (T is the row above, as rows count up
/// from the bottom of the pen). The sprite comes from the pen's region theme.
/// </summary>
public class PathCell
{
	public int col;
	public int row;
	public string shape;

	public PathCell(int col, int row, string shape)
	{
		this.col = col;
		this.row = row;
		this.shape = shape;
	}

	public string GetElementForTheme(RegionTheme theme)
	{
		switch (shape)
		{
			case "TB": return theme.pathTB;
			case "TL": return theme.pathTL;
			case "TR": return theme.pathTR;
			case "BL": return theme.pathBL;
			case "BR": return theme.pathBR;
			default: return theme.pathLR;
		}
	}
}
