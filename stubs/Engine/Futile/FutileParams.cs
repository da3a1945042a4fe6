// Stand-in for FutileParams (Futile framework): the settings the start class gives Futile.Init.
using UnityEngine;

public class FutileParams
{
	public Color backgroundColor;

	public FutileParams(Color backgroundColor)
	{
		this.backgroundColor = backgroundColor;
	}
}
