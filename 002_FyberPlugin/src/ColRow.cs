/// <summary>
/// Plain pair of integer grid coordinates, column and row, both defaulting to zero.
/// </summary>
public class ColRow
{
	public int col;
	public int row;
	
	public ColRow() 
	{
	}
	
	public ColRow(int col, int row) 
	{
		this.col = col;
		this.row = row;
	}
}
