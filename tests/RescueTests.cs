// Rescues: aircraft and regions, starting a rescue, the scratch board, rewards,
// extra attempts, the end of a round and animal patterns.
using System;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class RescueTests : GameTest
{
	private static RegionData Farm { get { return Core.animalPedia.GetRegionWithSlug("Farm"); } }

	// Boots, passes the intro tutorial and sets the given tutorials as done.
	private static void BootPastIntro(params string[] doneTutorials)
	{
		Boot();
		Tap("Next!");
		Tap("Next!");
		Tap("Ok!");
		foreach (string t in doneTutorials) Core.playerData.tutorialAccounts.Set(t, 1);
	}

	private static void GoToLot(string minimapButton)
	{
		Tap("MAP");
		Tap(minimapButton);
	}

	private static void Unlock(RegionData region)
	{
		Core.playerData.unlockedRegionAccounts.Set(region.slug);
	}

	// From the helipad with the farm as destination: START RESCUE! and the first explore tutorial
	// (which also keeps the zoo from throwing tip coins).
	private static ScratchPage StartFarmRescue(params string[] doneTutorials)
	{
		return StartRescue("Farm", doneTutorials);
	}

	private static ScratchPage StartRescue(string regionSlug, params string[] doneTutorials)
	{
		BootAtHelipad(regionSlug, 1000, doneTutorials);
		Tap("START RESCUE!");
		Tap("Next!");
		Tap("Next!");
		Tap("Ok!");
		return Page();
	}

	private static void BootAtHelipad(string regionSlug, int coins, params string[] doneTutorials)
	{
		BootPastIntro(doneTutorials);
		Core.playerData.tutorialAccounts.Set("Balloon", 1);
		RegionData region = Core.animalPedia.GetRegionWithSlug(regionSlug);
		Unlock(Farm);
		Unlock(region);
		Core.playerData.currentRegion = region;
		Core.playerData.coins = coins;
		GoToLot("HELIPAD");
	}

	private static ScratchPage Page()
	{
		for (int i = 0; i < ExploreSection.instance.GetChildCount(); i++)
		{
			ScratchPage page = ExploreSection.instance.GetChildAt(i) as ScratchPage;
			if (page != null) return page;
		}
		return null;
	}

	private static void TapNode(FNode node)
	{
		TapNode(node, Vector2.zero);
	}

	private static void TapNode(FNode node, Vector2 offset)
	{
		Vector2 p = node.LocalToGlobal(offset);
		GameHost.Tap(p.x, p.y);
		GameHost.RunFrames(60);
		AssertNoExceptions();
	}

	private static Chip ChipWhere(ScratchPage page, Func<Chip, bool> match)
	{
		foreach (Chip chip in page.grid.chips)
		{
			if (!chip.hasBeenRevealed && match(chip)) return chip;
		}
		return null;
	}

	// Uses up the page's attempts on a tile with no animal, which ends the round.
	private static void UseLastAttempt(ScratchPage page)
	{
		page.scratchCount = 1;
		TapNode(ChipWhere(page, c => c.token == null));
		GameHost.RunFrames(60);
	}

	[Fact]
	public void BalloonTutorialPaysForTheFirstAircraft()
	{
		BootPastIntro();
		GoToLot("HELIPAD");
		Tap("Next!");
		Tap("Next!");
		Tap("Next!");
		Tap("Ok!");
		Assert.Equal(2500, Core.playerData.coins);

		Tap("AIRCRAFT\nHANGAR");
		Tap("Buy Hot Air Balloon");
		Tap("Buy!");
		Assert.Equal(2000, Core.playerData.coins);
		Assert.True(Farm.HasBeenUnlocked());
		Assert.Same(Farm, Core.playerData.currentRegion);
		Assert.Contains("label \"FARM\"", Screen());
	}

	[Fact]
	public void HangarSetsTheDestination()
	{
		BootPastIntro("Balloon");
		RegionData outback = Core.animalPedia.GetRegionWithSlug("Outback");
		Unlock(Farm);
		Unlock(outback);
		Core.playerData.currentRegion = Farm;
		GoToLot("HELIPAD");
		Tap("AIRCRAFT\nHANGAR");
		Tap("Outback");
		Assert.Same(outback, Core.playerData.currentRegion);
		Assert.Contains("label \"OUTBACK\"", Screen());
	}

	[Fact]
	public void AircraftNeedsTheTierOrBuxPricedByProgress()
	{
		BootPastIntro("Balloon");
		RegionData outback = Core.animalPedia.GetRegionWithSlug("Outback");
		Unlock(Farm);
		Core.playerData.coins = 5000;
		Core.playerData.bux = 200;
		GoToLot("HELIPAD");
		Tap("AIRCRAFT\nHANGAR");
		Tap("Buy OutHopper");
		Tap("Buy!");
		Assert.Contains("label \"You need to rescue\\n10 more animals\\nbefore you can buy\\nthe OutHopper!\"", Screen());
		Tap("Ok!");
		Assert.False(outback.HasBeenUnlocked());
		Assert.Equal(5000, Core.playerData.coins);
		Tap("Nope");

		// Half of the tier's animals take a quarter off the bux price of 100.
		for (int i = 0; i < 5; i++) Core.zooData.AddAnimalToZoo(Farm.animalDatas[0]);
		Tap("AIRCRAFT\nHANGAR");
		Tap("Buy OutHopper");
		Tap("WANT IT NOW? 75x^");
		Tap("Ok!");
		Assert.Equal(125, Core.playerData.bux);
		Assert.Equal(5000, Core.playerData.coins);
		Assert.True(outback.HasBeenUnlocked());
		Assert.Same(outback, Core.playerData.currentRegion);
	}

	private static RegionData BootAtLaunchPad()
	{
		BootPastIntro("Balloon", "SpaceUnlock", "LaunchpadLot");
		for (int i = 0; i < Config.MAXED_PENS_NEEDED_TO_ENABLE_QUESTING; i++)
		{
			Core.questManager.AddPotentialAnimal(Core.animalPedia.standardRegions[i / 5].animalDatas[i % 5]);
		}
		Core.Refresh();
		GameHost.RunFrames(60);
		GoToLot("LAUNCHPAD");
		return Core.animalPedia.GetRegionWithSlug("Moon");
	}

	[Fact]
	public void SpacecraftCostsSpaceCoins()
	{
		RegionData moon = BootAtLaunchPad();
		int price = moon.aircraftCost / Config.COINS_PER_SPACECOIN;
		Core.playerData.spaceCoins = price + 3;
		Tap("SPACE\nHANGAR");
		Tap("Buy " + moon.aircraft.title);
		Tap("Buy!");
		Assert.Equal(3, Core.playerData.spaceCoins);
		Assert.True(moon.HasBeenUnlocked());
		Assert.Same(moon, Core.playerData.currentSpaceRegion);
	}

	[Fact]
	public void StartRescuePaysAndOpensTheBoard()
	{
		ScratchPage page = StartFarmRescue();
		Assert.Equal(900, Core.playerData.coins);
		Assert.IsType<ExploreSection>(Core.sectionManager.currentSection);
		Assert.Same(Farm, page.region);
		Assert.Equal(1, Core.statsData.GetStat("exCount_Farm"));
		Assert.Contains("label \"ATTEMPTS LEFT\"", Screen());
	}

	[Fact]
	public void StartRescueWithoutEnoughCoinsOffersTheStore()
	{
		BootAtHelipad("Farm", 99);
		Tap("START RESCUE!");
		Assert.Contains("Need more coins!", Screen());
		Assert.Equal(99, Core.playerData.coins);
		Assert.Equal(0, Core.statsData.GetStat("exCount_Farm"));
		Assert.IsType<ZooSection>(Core.sectionManager.currentSection);
	}

	[Fact]
	public void SpaceRescuePaysSpaceCoins()
	{
		RegionData moon = BootAtLaunchPad();
		Unlock(moon);
		Core.playerData.currentSpaceRegion = moon;
		Core.playerData.spaceCoins = 10;
		int cost = moon.GetExploreCost();
		GameHost.RunFrames(1);
		Tap("START RESCUE!");
		GameHost.RunFrames(60);
		Assert.Equal(10 - cost, Core.playerData.spaceCoins);
		Assert.Same(moon, Page().region);
	}

	[Fact]
	public void TappingTilesUsesAttemptsAndCreditsCoins()
	{
		ScratchPage page = StartFarmRescue();
		Chip coinChip = ChipWhere(page, c => c.token is CoinToken && ((CoinToken)c.token).coinType.coins > 0);
		int coins = Core.playerData.coins;
		TapNode(coinChip);
		Assert.True(coinChip.hasBeenRevealed);
		Assert.Equal(9, page.scratchCount);
		GameHost.RunFrames(120);
		Assert.Equal(coins + ((CoinToken)coinChip.token).coinType.coins, Core.playerData.coins);
		Assert.Equal(((CoinToken)coinChip.token).coinType.coins, page.coinsCollected);
	}

	private static AnimalData RevealAnimal(ScratchPage page)
	{
		AnimalData animal = page.scratchData.animals[0];
		Chip chip;
		while ((chip = ChipWhere(page, c => c.token is AnimalToken && ((AnimalToken)c.token).animal == animal)) != null)
		{
			TapNode(chip);
		}
		GameHost.RunFrames(60);
		return animal;
	}

	[Fact]
	public void RescuedAnimalIsAddedToItsPen()
	{
		ScratchPage page = StartFarmRescue();
		AnimalData animal = RevealAnimal(page);
		Assert.Contains("label \"ADD TO ZOO\"", Screen());
		Assert.Equal(1, Core.zooData.GetPenForAnimal(animal).count);
		Tap("ADD TO ZOO");
		Assert.Null(page.rewardPopup);
		Assert.Contains(animal, page.animalsFound);
	}

	private static void FillPen(AnimalData animal)
	{
		while (Core.zooData.GetPenForAnimal(animal) == null || Core.zooData.GetPenForAnimal(animal).count < Config.MAX_ANIMALS_PER_PEN)
		{
			Core.zooData.AddAnimalToZoo(animal);
		}
	}

	[Fact]
	public void RescueIntoAFullPenReleasesForCoins()
	{
		ScratchPage page = StartFarmRescue();
		AnimalData animal = page.scratchData.animals[0];
		FillPen(animal);
		RevealAnimal(page);
		Assert.Equal(1, animal.GetFreedCount());
		int coins = Core.playerData.coins;
		int freedomCoins = page.rewardPopup.freedomCoins;
		Assert.True(freedomCoins > 0);
		Tap("RELEASE");
		Assert.Equal(coins + freedomCoins, Core.playerData.coins);
		Assert.Equal(Config.MAX_ANIMALS_PER_PEN, Core.zooData.GetPenForAnimal(animal).count);
	}

	[Fact]
	public void RescueCanBePreppedForSpaceWhenQuesting()
	{
		ScratchPage page = StartFarmRescue();
		AnimalData animal = page.scratchData.animals[0];
		FillPen(animal);
		for (int i = 0; !Core.questManager.canQuest; i++)
		{
			Core.questManager.AddPotentialAnimal(Core.animalPedia.standardRegions[1 + i / 5].animalDatas[i % 5]);
		}
		RevealAnimal(page);
		Tap("PREP FOR\nSPACE");
		Assert.Equal(1, Core.questManager.heldAnimals[animal]);
		Assert.Equal(0, animal.GetFreedCount());
		Assert.Null(page.rewardPopup);
	}

	[Fact]
	public void OutOfAttemptsBuysMoreWithBux()
	{
		ScratchPage page = StartFarmRescue("FiveAnimal");
		Core.playerData.bux = 5;
		UseLastAttempt(page);
		Assert.Contains("You're out of", Screen());
		Tap("Buy 5 more\nattempts");
		Assert.Equal(4, Core.playerData.bux);
		Assert.Equal(5, page.scratchCount);
		Assert.DoesNotContain("You're out of", Screen());
	}

	[Fact]
	public void OutOfAttemptsGivesFreeAttemptsForAVideo()
	{
		ScratchPage page = StartFarmRescue("FiveAnimal");
		Core.playerData.bux = 5;
		UseLastAttempt(page);
		Tap("Get 5 free\nattempts");
		Tap("Ok!");
		Assert.Single(Chartboost.rewardedVideosShown);
		Assert.Contains("Thanks For Watching", Screen());
		Tap("Ok!");
		Assert.Equal(5, page.scratchCount);
		Assert.Equal(5, Core.playerData.bux);
	}

	[Fact]
	public void EmptyRoundEndsAndGoesBackToTheHelipad()
	{
		ScratchPage page = StartFarmRescue();
		UseLastAttempt(page);
		GameHost.RunFrames(180);
		// Without the five-animal tutorial no attempts are offered; a trip finding nothing does
		// not raise the next trip's cost.
		Assert.DoesNotContain("You're out of", Screen());
		Assert.Equal(0, Core.statsData.GetStat("exCount_Farm"));
		Tap("Back to\nthe zoo");
		GameHost.RunFrames(60);
		Assert.IsType<ZooSection>(Core.sectionManager.currentSection);
		Assert.Equal(ZooSection.instance.helipadIndex, ZooSection.instance.activeLotIndex);
	}

	[Fact]
	public void RescueAgainChargesTheRisenCost()
	{
		ScratchPage page = StartFarmRescue();
		RevealAnimal(page);
		Tap("ADD TO ZOO");
		UseLastAttempt(page);
		GameHost.RunFrames(180);
		Tap("Rescue again?");
		Assert.Equal(900 - 110, Core.playerData.coins);
		Assert.Equal(2, Core.statsData.GetStat("exCount_Farm"));
		Assert.NotSame(page, Page());
		Assert.Equal(Config.SCRATCHES_NORMAL, Page().scratchCount);
	}

	private static void TapFirstAnimalTab(ScratchPage page)
	{
		foreach (ScratchTab tab in page.scratchTabs)
		{
			if (tab is AnimalScratchTab)
			{
				// The tab's background is anchored at its bottom edge.
				TapNode(tab.background, new Vector2(0, tab.background.sprite.height / 2));
				return;
			}
		}
	}

	[Fact]
	public void FarmAnimalTabShowsItsPattern()
	{
		ScratchPage page = StartFarmRescue();
		TapFirstAnimalTab(page);
		Tap("Ok!");
		Assert.Contains(" Pattern\"", Screen());
		Assert.Contains("free for farm animals!", Screen());
	}

	[Fact]
	public void ZoopediaStaysLockedWhenThePurchaseIsNotPaid()
	{
		ScratchPage page = StartRescue("Outback", "Animalpedia");
		TapFirstAnimalTab(page);
		Tap("Buy ZooPedia!");
		Assert.False(StoreManager.ZoopediaPurchased);
		Tap("Close");
		TapFirstAnimalTab(page);
		Assert.Contains("want to buy", Screen());
		Assert.DoesNotContain(" Pattern\"", Screen());
	}
}
