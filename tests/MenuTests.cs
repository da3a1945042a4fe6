// Menus, store, options, bus game, reviews, tutorials and tiers.
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	// Boots and closes the first tutorial (Next!, Next!, Ok!)
	private static void StartZoo()
	{
		Boot();
		Tap("Next!");
		Tap("Next!");
		Tap("Ok!");
	}

	private static bool Shows(string text)
	{
		return Screen().Contains("label \"" + text.Replace("\n", "\\n") + "\"");
	}

	// Taps the last visible label with that text (the topmost, where a popup repeats a label below it)
	private static void TapLast(string text)
	{
		string prefix = "label \"" + text + "\" at (";
		string found = null;
		foreach (string line in FScreenReport.Describe())
		{
			if (line.StartsWith(prefix)) found = line;
		}
		Assert.True(found != null, "no label \"" + text + "\" on the screen:\n" + Screen());
		string[] xy = found.Substring(prefix.Length).TrimEnd(')').Split(", ");
		GameHost.Tap(float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture));
		GameHost.RunFrames(60);
		AssertNoExceptions();
	}

	private static void AddFarmAnimals(int count)
	{
		AnimalData animal = Core.animalPedia.regions[0].animalDatas[0];
		for (int i = 0; i < count; i++) Core.zooData.AddAnimalToZoo(animal);
	}

	private static void TapNode(FNode node)
	{
		Vector2 pos = node.LocalToGlobal(Vector2.zero);
		GameHost.Tap(pos.x, pos.y);
		GameHost.RunFrames(60);
		AssertNoExceptions();
	}

	private static T FindNode<T>(FContainer parent) where T : FNode
	{
		for (int i = 0; i < parent.GetChildCount(); i++)
		{
			FNode child = parent.GetChildAt(i);
			if (child is T) return (T)child;
			T found = child is FContainer ? FindNode<T>((FContainer)child) : null;
			if (found != null) return found;
		}
		return null;
	}

	private static void GoToAdminLot()
	{
		ZooSection.instance.GoToLot(ZooSection.instance.adminIndex, true);
		GameHost.RunFrames(30);
	}

	[Fact]
	public void MenuOpensPanelsAndCloseOrBackKeyReturnsToZoo()
	{
		StartZoo();
		Tap("MENU");
		Assert.IsType<MainMenuPanel>(Core.panelManager.currentPanel);
		Tap("Options");
		Assert.IsType<OptionsPanel>(Core.panelManager.currentPanel);
		Tap("BACK");
		Assert.IsType<MainMenuPanel>(Core.panelManager.currentPanel);
		Tap("CLOSE");
		Assert.Null(Core.panelManager.currentPanel);
		Tap("MENU");
		Tap("Stats");
		Assert.IsType<StatsPanel>(Core.panelManager.currentPanel);
		GameHost.PressBack();
		GameHost.RunFrames(30);
		Assert.Null(Core.panelManager.currentPanel);
		Assert.True(Shows("MENU"));
		Assert.False(Shows("Quit game?"));
	}

	[Fact]
	public void OptionsTogglesAreSavedAndMuteTheAudio()
	{
		StartZoo();
		Tap("MENU");
		Tap("Options");
		Tap("On"); // sounds
		GameHost.Tap(28, 104); // music
		GameHost.Tap(28, 54); // first animal falls asleep
		GameHost.RunFrames(10);
		Assert.False(Core.settingsData.sfxOn);
		Assert.True(Core.audioManager.fxManager.isMuted);
		Assert.False(Core.settingsData.musicOn);
		Assert.True(Core.audioManager.musicManager.isMuted);
		Assert.False(Core.settingsData.shouldShowFirstAnimalSleepNotification);
		Assert.True(Core.settingsData.shouldShowAllAnimalsSleepNotification);
		GameHost.Pause();

		Boot();
		Assert.False(Core.settingsData.sfxOn);
		Assert.False(Core.settingsData.musicOn);
		Assert.True(Core.audioManager.fxManager.isMuted);
		Assert.True(Core.audioManager.musicManager.isMuted);
		Assert.False(Core.settingsData.shouldShowFirstAnimalSleepNotification);
	}

	[Fact]
	public void StoreOpensFromMenuAndBuyingFailsUnpaid()
	{
		StartZoo();
		int bux = Core.playerData.bux;
		Tap("MENU");
		Tap("Store");
		Assert.IsType<StorePopup>(Core.storePopupManager.currentPopup);
		Assert.True(Shows("25 ^"));
		Tap("$0.99");
		Assert.Equal(bux, Core.playerData.bux);
		Assert.IsType<StorePopup>(Core.storePopupManager.currentPopup);
	}

	// What a completed purchase would credit (the handler the billing listener calls)
	[Fact]
	public void CompletedPurchaseCreditsThePackAndSaves()
	{
		StartZoo();
		int bux = Core.playerData.bux;
		Purchaser purchaser = GameHost.gameObject.GetComponent<Purchaser>();
		StoreManager.onPurchaseComplete(purchaser.GetProductForId("dz.store.bux_small"));
		Assert.Equal(bux + 150, Core.playerData.bux);
		Assert.True(File.Exists(Path.Combine(dataPath, "global.data")));
	}

	[Fact]
	public void RestoreRestoresNothingAndToddlerModeBlocksTheStore()
	{
		StartZoo();
		Tap("MENU");
		Tap("Options");
		Tap("Advanced Options");
		Tap("Restore Purchases");
		Assert.False(StoreManager.ZoopediaPurchased);
		Assert.False(Shows("Store Problem"));

		TapLast("Off"); // toddler mode
		Assert.True(Core.settingsData.toddlerModeOn);
		Assert.True(Shows("Toddler Mode On"));
		Tap("Ok!");
		Tap("Close");
		Tap("BACK");
		Tap("CLOSE");
		Tap("MENU");
		Tap("Store");
		Assert.IsNotType<StorePopup>(Core.storePopupManager.currentPopup);
		Assert.True(Shows("Toddler Mode"));

		Tap("Ok!");
		Tap("Options");
		Tap("Advanced Options");
		TapLast("On"); // toddler mode: needs Confirm
		Assert.True(Shows("Disable Toddler Mode?"));
		Assert.True(Core.settingsData.toddlerModeOn);
		Tap("Confirm");
		Assert.False(Core.settingsData.toddlerModeOn);
	}

	[Fact]
	public void ResetGameDeletesAllDataAndLoadsDefaults()
	{
		StartZoo();
		int startCoins = Core.playerData.coins;
		Core.playerData.coins = 4321;
		Core.settingsData.sfxOn = false;
		GameHost.Pause();
		Tap("MENU");
		Tap("Options");
		Tap("Advanced Options");
		Tap("Reset Game");
		Tap("Ok!");
		Tap("DELETE ALL DATA");
		Assert.Equal(startCoins, Core.playerData.coins);
		Assert.True(Core.settingsData.sfxOn);
		Assert.Equal(0, Core.playerData.tutorialAccounts.Get("Intro"));
		Assert.False(File.Exists(Path.Combine(dataPath, "global.data")) && File.ReadAllText(Path.Combine(dataPath, "global.data")).Contains("4321"));
	}

	[Fact]
	public void CreditsMoreGamesAndTipsOpenUrlsAndAdvanceTips()
	{
		StartZoo();
		Tap("MENU");
		Tap("Tips & Help");
		int tip = PlayerPrefs.GetInt("TipIndex");
		Tap("Next!");
		Assert.Equal(tip + 1, PlayerPrefs.GetInt("TipIndex"));
		Tap("Close");
		Tap("More Games");
		Tap("Sam's Games");
		Assert.Single(Application.openedURLs);
		Tap("Close");
		Tap("Credits");
		Assert.IsType<CreditsPanel>(Core.panelManager.currentPanel);
		Tap("Rate the Game!");
		Assert.Equal(2, Application.openedURLs.Count);
	}

	[Fact]
	public void NewReviewArrivesAsANewspaperCard()
	{
		StartZoo();
		RegionData farm = Core.animalPedia.regions[0];
		Assert.Equal(ReviewScore.F, Core.paperboy.GetReviewScoreForRegion(farm));
		AddFarmAnimals(1);
		ReviewScore score = Core.paperboy.GetReviewScoreForRegion(farm);
		Assert.NotEqual(ReviewScore.F, score);
		GameHost.RunFrames(30);
		TapNode(Core.cardManager.cardStacksByType[CardType.Newspaper]);
		Assert.IsType<PaperReviewPopup>(Core.popupManager.currentPopup);
		Assert.True(Shows(farm.newspaperTitle + "\nreviewed your zoo!"));
	}

	[Fact]
	public void ZooReviewsListsRegionsAndOpensAReview()
	{
		StartZoo();
		AddFarmAnimals(3);
		GoToAdminLot();
		Tap("ZOO\nREVIEWS");
		Tap("Ok!"); // the newspapers tutorial
		Assert.Equal(1, Core.playerData.tutorialAccounts.Get("Newspapers"));
		Assert.IsType<PaperSelectPanel>(Core.panelManager.currentPanel);
		Tap("Outback Observer");
		Assert.True(Shows("No Review Yet"));
		Tap("Ok!");
		Tap("The Farm Times");
		Assert.IsType<PaperReviewPopup>(Core.popupManager.currentPopup);
		Assert.True(Screen().Contains("label \"Grade: "));
	}

	[Fact]
	public void TripleTapOnTheBusPlaysTheBusGameUntilGameOver()
	{
		StartZoo();
		GoToAdminLot();
		AdminBus bus = FindNode<AdminLot>(ZooSection.instance).adminBus;
		for (int i = 0; i < 3; i++)
		{
			Vector2 pos = bus.LocalToGlobal(Vector2.zero);
			GameHost.Tap(pos.x, pos.y);
		}
		GameHost.RunFrames(120);
		AssertNoExceptions();
		Assert.IsType<BusSection>(Core.sectionManager.currentSection);
		Tap("Next!");
		Tap("Next!");
		Tap("Ok!");
		GameHost.Tap(0, 0); // starts; left alone, the bus falls and crashes
		for (int i = 0; i < 60 && !(BusGame.instance != null && BusGame.instance.isGameOver); i++) GameHost.RunFrames(60);
		AssertNoExceptions();
		Assert.True(BusGame.instance.isGameOver);
		GameHost.RunFrames(60);
		Assert.True(Shows("GAME OVER!"));
		Tap("TO ZOO?");
		Tap("Ok!");
		GameHost.RunFrames(60);
		Assert.IsType<ZooSection>(Core.sectionManager.currentSection);
	}

	[Fact]
	public void RateMeCardAfterLongPlayOpensTheStorePage()
	{
		StartZoo();
		Core.playerData.totalInGameTicks = 36L * 600000000L;
		Core.infoManager.secondsUntilCheckInfo = 0;
		GameHost.RunFrames(10);
		TapNode(Core.cardManager.cardStacksByType[CardType.Info]);
		Tap("Rate It!");
		Assert.Contains(Config.RATE_ME_URL, Application.openedURLs);
		Assert.Equal(1, PlayerPrefs.GetInt("hasAskedForRating"));
	}

	[Fact]
	public void FiveAnimalTutorialGivesTenBux()
	{
		StartZoo();
		Core.playerData.tutorialAccounts.Set("OneAnimal", 1);
		AddFarmAnimals(5);
		int bux = Core.playerData.bux;
		Core.sectionManager.ForceShowSection(SectionType.Zoo);
		GameHost.RunFrames(90);
		Tap("Next!");
		Tap("Ok!");
		Assert.Equal(bux + 10, Core.playerData.bux);
		Assert.Equal(1, Core.playerData.tutorialAccounts.Get("FiveAnimal"));
	}

	[Fact]
	public void TierFollowsAnimalCountAndRisingShowsATierCard()
	{
		StartZoo();
		Assert.Equal("Tiny", Core.tierManager.currentTier.name);
		AddFarmAnimals(10);
		Assert.Equal("Small", Core.tierManager.currentTier.name);
		Assert.Contains(Core.cardManager.cardStacksByType[CardType.Star].cards, c => c is TierCard);
		Core.zooData.RemoveAnimalFromPen(Core.zooData.GetPenForAnimal(Core.animalPedia.regions[0].animalDatas[0]), 1);
		Assert.Equal("Tiny", Core.tierManager.currentTier.name);
	}
}
