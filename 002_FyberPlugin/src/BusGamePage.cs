/*
 * Hosts one BusGame: Show creates a fresh game and ignores the delay, and Close destroys it before
 * the page is removed.
 */
using UnityEngine;

public class BusGamePage : BusPage
{
	public BusGame busGame;

	public BusGamePage() : base()
	{
	}

	public override void Show (float delay)
	{
		AddChild(busGame = new BusGame());
	}

	public override void Close ()
	{
		busGame.Destroy();
		base.Close();
	}
}
