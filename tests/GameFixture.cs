// Boots the game in-process through the host, each test in a fresh data folder (the cloud's file in
// it too) and with RANDOM_SEED 12345, so runs repeat.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string dataPath;

	protected GameTest()
	{
		dataPath = Path.Combine(Path.GetTempPath(), "zoo-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
		Environment.SetEnvironmentVariable("WWW_BASE_URL", null);
		Environment.SetEnvironmentVariable("CLOUD_DATA_PATH", null);
		Environment.SetEnvironmentVariable("RANDOM_SEED", "12345");
	}

	protected static void Boot()
	{
		GameHost.Boot();
		GameHost.RunFrames(120);
		AssertNoExceptions();
	}

	protected static void AssertNoExceptions()
	{
		Assert.True(GameHost.exceptions.Count == 0, GameHost.exceptions.Count == 0 ? "" : GameHost.exceptions[0].ToString());
	}

	protected static string Screen()
	{
		return string.Join("\n", FScreenReport.Describe());
	}

	protected static void Tap(string text)
	{
		Assert.True(GameHost.TapLabel(text), "no label \"" + text + "\" on the screen:\n" + Screen());
		GameHost.RunFrames(60);
		AssertNoExceptions();
	}

	public void Dispose()
	{
		UnityEngine.EngineLoop.Reset();
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}
}
