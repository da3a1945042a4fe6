// The start: a fresh install opens the zoo, pausing saves, a second start loads, back asks to quit.
using System.IO;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FreshStartOpensZooScreen()
	{
		Boot();
		string screen = Screen();
		Assert.Contains("label \"MAP\"", screen);
		Assert.Contains("label \"MENU\"", screen);
		Assert.Contains("label \"START A DISCO PARTY!\"", screen);
		Assert.Contains("label \"" + DZUtils.Commafy(Core.playerData.coins.ToString()) + "\"", screen);
		Assert.IsType<ZooSection>(Core.sectionManager.currentSection);
	}

	[Fact]
	public void PauseSavesAndSecondStartLoads()
	{
		Boot();
		Core.playerData.coins = 4321;
		GameHost.Pause();
		Assert.True(File.Exists(Path.Combine(dataPath, "global.data")));
		Assert.True(File.Exists(Path.Combine(dataPath, "local.data")));

		Boot();
		Assert.Equal(4321, Core.playerData.coins);
	}

	[Fact]
	public void BackKeyAsksToQuitAndOkQuits()
	{
		Boot();
		Tap("Next!");
		Tap("Next!");
		Tap("Ok!");
		GameHost.PressBack();
		GameHost.RunFrames(60);
		Assert.Contains("label \"Quit game?\"", Screen());
		Tap("Ok!");
		Assert.True(GameHost.isQuit);
	}
}
