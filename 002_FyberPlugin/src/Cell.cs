/// <summary>
/// A plain column and row pair; the empty constructor leaves both at zero.
/// </summary>
public class Cell
{
	public int col;
	public int row;

	public Cell ()
	{
	}

	public Cell (int col, int row)
	{
		this.col = col;
		this.row = row;
	}
}
