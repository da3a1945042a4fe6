using UnityEngine;

/// <summary>
/// One dash of a LevelBar: only its colour.
/// </summary>
public class DashData
{
	public Color color = Color.white;
}
