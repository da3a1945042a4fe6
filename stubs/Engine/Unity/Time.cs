// Stand-in for UnityEngine.Time (Unity engine): driven by EngineLoop.RunFrame at a fixed frame time.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float smoothDeltaTime;
		public static float time;
		public static int frameCount;
		public static float timeScale = 1f;

		// Unscaled time of the simulated frames (no wall clock)
		public static float realtimeSinceStartup;

		internal static void Reset()
		{
			deltaTime = 0f;
			smoothDeltaTime = 0f;
			time = 0f;
			frameCount = 0;
			timeScale = 1f;
			realtimeSinceStartup = 0f;
		}
	}
}
