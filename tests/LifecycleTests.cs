// Start-up and load, saving, resume, passive earning, the back key, reload and music.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LifecycleTests : GameTest
{
	static void SkipIntro()
	{
		Tap("Next!");
		Tap("Next!");
		Tap("Ok!");
	}

	// A pen of sheep that is built and awake
	static PenData AddSheepPen(int count)
	{
		AnimalData sheep = Core.animalPedia.GetAnimalWithSlug("sheep");
		for (int i = 0; i < count; i++) Core.zooData.AddAnimalToZoo(sheep);
		PenData pen = Core.zooData.GetPenForAnimal(sheep);
		pen.buildTimer.ticksLeft = 0;
		pen.awakeTimer.ticksLeft = pen.levelMaxAwakeTicks;
		return pen;
	}

	// Time away, as the accountant sees it on its next update (every 10th frame)
	static int CoinsAfterAway(long ticks)
	{
		int coins = Core.playerData.coins;
		Core.playerData.ticks -= ticks;
		GameHost.RunFrames(10);
		return Core.playerData.coins - coins;
	}

	[Fact]
	public void CorruptSaveFilesFallBackToAltBackups()
	{
		Boot();
		Core.playerData.coins = 777;
		Core.settingsData.musicOn = false;
		AddSheepPen(3).awakeTimer.ticksLeft = 0;
		GameHost.Pause();
		Boot();
		Assert.Equal(File.ReadAllText(Path.Combine(dataPath, "global.data")), File.ReadAllText(Path.Combine(dataPath, "global_alt.data")));
		Assert.Equal(File.ReadAllText(Path.Combine(dataPath, "local.data")), File.ReadAllText(Path.Combine(dataPath, "local_alt.data")));
		Assert.Equal(6, PlayerPrefs.GetInt("DZVersion"));
		Assert.NotEqual(string.Empty, PlayerPrefs.GetString("DeviceSlug"));

		File.WriteAllText(Path.Combine(dataPath, "global.data"), "{\"PlayerData\":");
		File.WriteAllText(Path.Combine(dataPath, "local.data"), string.Empty);
		Boot();
		Assert.Equal(777, Core.playerData.coins);
		Assert.False(Core.settingsData.musicOn);
		Assert.Single(Core.cardManager.cardStacksByType[CardType.Sleep].cards);
	}

	[Fact]
	public void AutosavesEveryThirtySecondsAndPauseSchedulesWakeUp()
	{
		Boot();
		AddSheepPen(5);
		Core.playerData.coins = 4242;
		int saves = Core.globalDataManager.saveCount;
		Time.timeScale = 30f; // 30 s of play in 60 frames
		GameHost.RunFrames(60);
		Assert.Equal(saves + 1, Core.globalDataManager.saveCount);
		Assert.Contains("4242", File.ReadAllText(Path.Combine(dataPath, "global.data")));

		GameHost.Pause();
		Assert.Contains(AlarmManager.notifications, n => n.text == "All of your animals are asleep!");
		Assert.True(Core.audioManager.musicManager.isPaused);
	}

	[Fact]
	public void ResumeAfterTimeAwayShowsEarningsAndGivesXp()
	{
		Boot();
		SkipIntro();
		PenData pen = AddSheepPen(20);
		int earned = (int)(pen.levelCoinsPerMinute * 15);
		Assert.True(earned > 50);
		int xp = Core.playerData.xp;
		int coins = Core.playerData.coins;
		GameHost.Pause();
		Core.playerData.ticks -= TimeSpan.TicksPerMinute * 15;
		GameHost.Resume();
		GameHost.RunFrames(30);
		AssertNoExceptions();
		Assert.Equal(xp + 1, Core.playerData.xp);
		Assert.InRange(Core.playerData.coins - coins, earned, earned + 1);
		Assert.IsType<WhileYouWereAwayPopup>(Core.popupManager.currentPopup);
		Assert.Contains("label \"While you were away...\"", Screen());
		Assert.False(Core.audioManager.musicManager.isPaused);
	}

	[Fact]
	public void ReturnToTenSleepingPensOffersDiscoWake()
	{
		Boot();
		Core.playerData.tutorialAccounts.Set("FiveAnimal", 1);
		for (int i = 0; i < 10; i++)
		{
			Core.zooData.AddAnimalToZoo(Core.animalPedia.allAnimals[i]);
		}
		foreach (PenData pen in Core.zooData.penDatas)
		{
			pen.buildTimer.ticksLeft = 0;
			pen.awakeTimer.ticksLeft = 0;
		}
		GameHost.Pause();
		GameHost.Resume();
		GameHost.RunFrames(10);
		Assert.Single(Core.cardManager.cardStacksByType[CardType.DiscoWake].cards);
	}

	[Fact]
	public void PensEarnFallAsleepAndEarnDoubleInDisco()
	{
		Boot();
		PenData pen = AddSheepPen(10);
		Assert.InRange(CoinsAfterAway(TimeSpan.TicksPerMinute * 10), 38, 39);

		pen.awakeTimer.ticksLeft = TimeSpan.TicksPerMinute * 5;
		Assert.InRange(CoinsAfterAway(TimeSpan.TicksPerMinute * 10), 19, 20);
		Assert.Equal(PenMode.Sleeping, pen.penMode);
		Assert.Equal(0, pen.bilcoins);
		Assert.Single(Core.cardManager.cardStacksByType[CardType.Sleep].cards);

		Core.accountant.StartDisco(TimeSpan.TicksPerHour);
		Assert.InRange(CoinsAfterAway(TimeSpan.TicksPerMinute * 10), 76, 77);
		Assert.Equal(PenMode.Disco, pen.penMode);
	}

	[Fact]
	public void SecondClockRollbackLosesTenAnimals()
	{
		Boot();
		SkipIntro();
		PenData pen = AddSheepPen(20);
		Core.playerData.ticks += TimeSpan.TicksPerMinute * 10;
		GameHost.RunFrames(10);
		Assert.Equal(20, pen.count);

		Core.playerData.ticks += TimeSpan.TicksPerMinute * 10;
		GameHost.RunFrames(30);
		Assert.Equal(10, pen.count);
		Assert.Contains("label \"Oh no!\"", Screen());
	}

	[Fact]
	public void BackKeyClosesStorePopupAndPanelBeforeAskingToQuit()
	{
		Boot();
		SkipIntro();
		Tap("MENU");
		Tap("Tips & Help");
		DZUtils.ShowStore();
		GameHost.RunFrames(30);
		Assert.NotNull(Core.storePopupManager.currentPopup);
		Assert.NotNull(Core.popupManager.currentPopup);

		GameHost.PressBack();
		GameHost.RunFrames(30);
		Assert.Null(Core.storePopupManager.currentPopup);
		Assert.NotNull(Core.popupManager.currentPopup);

		GameHost.PressBack();
		GameHost.RunFrames(30);
		Assert.Null(Core.popupManager.currentPopup);
		Assert.IsType<MainMenuPanel>(Core.panelManager.currentPanel);

		GameHost.PressBack();
		GameHost.RunFrames(30);
		Assert.Null(Core.panelManager.currentPanel);
		Assert.Null(Core.popupManager.currentPopup);
		AssertNoExceptions();
	}

	[Fact]
	public void BackKeyWhileRescuingOffersTheWayBackToTheZoo()
	{
		Boot();
		SkipIntro();
		Core.playerData.tutorialAccounts.Set("FirstExplore", 1);
		Core.sectionManager.ShowSection(SectionType.Explore, Core.animalPedia.standardRegions[0], 0f);
		GameHost.RunFrames(60);
		Assert.IsType<ExploreSection>(Core.sectionManager.currentSection);

		GameHost.PressBack();
		GameHost.RunFrames(30);
		Assert.Contains("label \"Back to the zoo?\"", Screen());
		Tap("Ok!");
		GameHost.RunFrames(60);
		Assert.IsType<ZooSection>(Core.sectionManager.currentSection);
		Assert.False(GameHost.isQuit);
	}

	[Fact]
	public void ReloadAndRefreshRebuildsTheZooFromTheSavedFiles()
	{
		Boot();
		Core.playerData.coins = 500;
		GameHost.Pause();
		AddSheepPen(5);
		Core.playerData.coins = 9999;
		Core.cardManager.AddCard(new DZNewsCard(new System.Collections.Generic.Dictionary<string, object> { { "v", 1L } }), true);
		Core.sectionManager.ShowSection(SectionType.Explore, Core.animalPedia.standardRegions[0], 0f);
		GameHost.RunFrames(30);

		Core.ReloadAndRefresh();
		GameHost.RunFrames(60);
		AssertNoExceptions();
		Assert.Equal(500, Core.playerData.coins);
		Assert.Empty(Core.zooData.penDatas);
		Assert.False(Core.cardManager.IsShowing());
		Assert.IsType<ZooSection>(Core.sectionManager.currentSection);
		Assert.Contains("label \"START A DISCO PARTY!\"", Screen());
	}

	[Fact]
	public void MusicFollowsZooDiscoStoreRescueAndTheMusicSetting()
	{
		MusicPlayer.currentSong = null; // the game makes its Core once per process; the tests boot many
		Boot();
		Assert.Same(MusicPlayer.IN_ZOO, Core.audioManager.musicManager.currentSong);

		Core.accountant.StartDisco(TimeSpan.TicksPerHour);
		GameHost.RunFrames(2);
		Assert.Same(MusicPlayer.DISCO, Core.audioManager.musicManager.currentSong);

		DZUtils.ShowStore();
		GameHost.RunFrames(2);
		Assert.Same(MusicPlayer.STORE, Core.audioManager.musicManager.currentSong);
		Core.storePopupManager.CloseCurrentPopup();

		RegionData region = Core.animalPedia.standardRegions[0];
		Core.playerData.tutorialAccounts.Set("FirstExplore", 1);
		Core.sectionManager.ShowSection(SectionType.Explore, region, 0f);
		GameHost.RunFrames(60);
		Assert.Same(region.song, Core.audioManager.musicManager.currentSong);

		Core.settingsData.musicOn = false;
		GameHost.RunFrames(2);
		Assert.Null(Core.audioManager.musicManager.currentSong);

		Core.settingsData.sfxOn = false;
		Core.settingsData.Init();
		AudioSource tap = Core.audioManager.fxManager.PlaySound("UI/ButtonTap");
		Assert.True(tap.mute);
		AssertNoExceptions();
	}
}
