// Stand-in for the Unity player (Unity engine host): `Host [SCRIPT]` runs the game, reading commands
// from SCRIPT or standard input.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		TextReader script = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		GameHost.Run(script, Console.Out);
		return 0;
	}
}
