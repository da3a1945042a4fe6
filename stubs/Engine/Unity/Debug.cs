// Stand-in for UnityEngine.Debug (Unity engine): log lines go to standard error.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
