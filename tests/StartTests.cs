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

	// Through the host's script: the balloon bought for 500 of the tutorial's 2,500 coins, then back
	// and Ok! on "Quit game?"; the app is paused as it closes, so the coins spent are saved
	[Fact]
	public void BackKeyAsksToQuitAndOkQuitsAfterSaving()
	{
		string script = string.Join("\n", "frames 60", "tap Next!", "tap Next!", "tap Ok!", "frames 60", "tap MAP", "frames 30",
			"tap HELIPAD", "frames 90", "tap Next!", "tap Next!", "tap Next!", "tap Ok!", "frames 60", "tap AIRCRAFT\\nHANGAR",
			"frames 60", "tap Buy Hot Air Balloon", "frames 60", "tap Buy!", "frames 60", "key escape", "frames 30", "tap Ok!", "frames 60");
		StringWriter output = new StringWriter();
		GameHost.Run(new StringReader(script), output);
		Assert.Equal("", output.ToString());
		Assert.True(GameHost.isQuit);
		Boot();
		Assert.Equal(2000, Core.playerData.coins);
	}
}
