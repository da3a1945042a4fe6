// The zoo screen and its lots: swiping, the minimap, tips, waking, discos, pen info,
// stats, the lot layout, building pens, hurrying them, the empty lot and the gardens.
using System;
using UnityEngine;
using Xunit;

public class ZooTests : GameTest
{
	// The guide's popups that would otherwise cover a zoo set up with animals
	static readonly string[] SeenTutorials = { "Intro", "Balloon", "OneAnimal", "FiveAnimal", "SecondRegion", "FreeSantaHats", "TenAsleep", "FirstExplore", "GardenCardIntro" };

	// Boots, lets setup change the state through the game's classes, saves (pause) and starts again on that save
	static void BootWith(Action setup)
	{
		Boot();
		foreach (string tutorial in SeenTutorials) Core.playerData.tutorialAccounts.Set(tutorial, 1);
		setup();
		GameHost.Pause();
		Boot();
	}

	static PenData AddAnimals(string slug, int count)
	{
		AnimalData animal = Core.animalPedia.GetAnimalWithSlug(slug);
		for (int i = 0; i < count; i++) Core.zooData.AddAnimalToZoo(animal);
		return Core.zooData.GetPenForAnimal(animal);
	}

	static void SkipIntro()
	{
		Tap("Next!");
		Tap("Next!");
		Tap("Ok!");
	}

	// A finger pressed at (fromX, y), dragged to (toX, y) and lifted (Futile points)
	static void Swipe(float fromX, float toX, float y)
	{
		GameHost.Drag(fromX, y, toX, y);
		GameHost.RunFrames(30);
		AssertNoExceptions();
	}

	static void TapNode(FNode node, Vector2 local)
	{
		Vector2 pos = node.LocalToGlobal(local);
		GameHost.Tap(pos.x, pos.y);
		GameHost.RunFrames(60);
		AssertNoExceptions();
	}

	// Swiping the footer strip and the world moves lot by lot; reaching the helipad starts the balloon guide
	[Fact]
	public void SwipeBrowsesLotByLot()
	{
		Boot();
		SkipIntro();
		ZooSection zoo = ZooSection.instance;
		Assert.Equal(zoo.entranceIndex, zoo.activeLotIndex);

		Swipe(40, -40, Config.FOOTER_Y);
		Assert.Equal(zoo.endIndex, zoo.activeLotIndex);
		Assert.Contains("label \"GO RESCUE ANIMALS!\"", Screen());

		Swipe(-40, 40, 0);
		Swipe(-40, 40, 0);
		Assert.Equal(zoo.helipadIndex, zoo.activeLotIndex);
		Assert.Contains("rescue some animals.", Screen());
	}

	// MAP opens the minimap; its END button moves the zoo to the last lot and closes the map
	[Fact]
	public void MinimapButtonJumpsToLot()
	{
		Boot();
		SkipIntro();
		Tap("MAP");
		Assert.Contains("label \"HELIPAD\"", Screen());
		Tap("END");
		Assert.Equal(ZooSection.instance.endIndex, ZooSection.instance.activeLotIndex);
		Assert.Null(Core.panelManager.currentPanel);
		Assert.Contains("label \"GO RESCUE ANIMALS!\"", Screen());
	}

	// After the first rescue trip visitors throw tips; tapping one sends its coins to the wallet
	[Fact]
	public void VisitorTipIsTappedAndCredited()
	{
		Boot();
		SkipIntro();
		Core.playerData.tutorialAccounts.Set("FirstExplore", 1);
		Core.tipper.tipOrMessageStockpile.GetItem(false).weight = 0;
		Core.tipper.tipOrMessageStockpile.ResetLiveWeights();
		Core.tipper.coinStockpile.GetItem(CoinType.Bux1).weight = 0;
		Core.tipper.coinStockpile.ResetLiveWeights();
		ZooSection zoo = ZooSection.instance;
		zoo.timeUntilNextBubble = 0.01f;
		GameHost.RunFrames(60);
		TipCoinEntity tip = (TipCoinEntity)zoo.visitorArea.entities.Find(entity => entity is TipCoinEntity);
		Assert.NotNull(tip);

		TapNode(tip.coinSprite, new Vector2(0, 2));
		GameHost.RunFrames(120);
		Assert.Equal(tip.coinType.coins, Core.playerData.coins);
		Assert.Equal(tip.coinType.coins, Core.statsData.GetCoinStat("zooTipCoins"));
		Assert.DoesNotContain(tip, zoo.visitorArea.entities);
	}

	// Leaving the zoo collects a bux tip left lying; a coin left until it expires pays nothing
	[Fact]
	public void LeavingZooCollectsTipsAndExpiredTipsVanish()
	{
		Boot();
		SkipIntro();
		ZooSection zoo = ZooSection.instance;
		float x = zoo.entranceIndex * Config.LOT_WIDTH + Config.LOT_WIDTH / 2;
		TipCoinEntity expiring = new TipCoinEntity(CoinType.Coin100, zoo.visitorArea, x, 20, x, 20);
		zoo.visitorArea.AddEntity(expiring);
		GameHost.RunFrames((int)(Config.TIP_COIN_DURATION * 60) + 5);
		Assert.DoesNotContain(expiring, zoo.visitorArea.entities);

		zoo.visitorArea.AddEntity(new TipCoinEntity(CoinType.Bux1, zoo.visitorArea, x, 20, x + 10, 20));
		Core.sectionManager.ShowSection(SectionType.Bus);
		GameHost.RunFrames(150);
		AssertNoExceptions();
		Assert.Equal(1, Core.playerData.bux);
		Assert.Equal(0, Core.playerData.coins);
	}

	// A sleeping pen raises a sleep card; the card leads to the pen and WAKE UP! wakes it
	[Fact]
	public void SleepCardLeadsToPenAndWakeUpWakesIt()
	{
		BootWith(() =>
		{
			PenData sheep = AddAnimals("sheep", 2);
			sheep.buildTimer.ticksLeft = 0;
			sheep.awakeTimer.ticksLeft = 0;
		});
		PenData pen = Core.zooData.penDatas[0];
		Assert.Equal(PenMode.Sleeping, pen.penMode);
		int xp = Core.playerData.xp;

		CardStack sleepCards = Core.cardManager.cardStacksByType[CardType.Sleep];
		TapNode(sleepCards, new Vector2(-Card.WIDTH / 2, -sleepCards.height / 2));
		Assert.Equal(ZooSection.instance.GetIndexOfPen(pen), ZooSection.instance.activeLotIndex);

		Tap("WAKE UP!");
		Assert.NotEqual(PenMode.Sleeping, pen.penMode);
		Assert.True(pen.awakeTimer.ticksLeft > pen.levelMaxAwakeTicks - TimeSpan.TicksPerSecond * 5);
		Assert.Equal(xp + 1, Core.playerData.xp);
		Assert.Empty(sleepCards.cards);
		Assert.DoesNotContain("label \"WAKE UP!\"", Screen());
		Assert.Contains("label \"(AWAKE)\"", Screen());
	}

	// Ten pens, all asleep, and the given bux
	static void TenSleepingPens(int bux)
	{
		for (int i = 0; i < 10; i++)
		{
			PenData pen = AddAnimals(Core.animalPedia.allAnimals[i].slug, 1);
			pen.buildTimer.ticksLeft = 0;
			pen.awakeTimer.ticksLeft = 0;
		}
		Core.accountant.ModifyBux(bux, "test");
	}

	static void TapDiscoWakeCard()
	{
		CardStack discoCards = Core.cardManager.cardStacksByType[CardType.DiscoWake];
		Assert.Single(discoCards.cards);
		TapNode(discoCards, new Vector2(-Card.WIDTH / 2, -discoCards.height / 2));
		Assert.Contains("Wake up all animals?", Screen());
	}

	// Coming back to ten sleeping pens offers a disco card; Paaarty! costs a bux and wakes them all
	[Fact]
	public void DiscoWakeCardStartsDisco()
	{
		BootWith(() => TenSleepingPens(1));
		int xp = Core.playerData.xp;
		TapDiscoWakeCard();
		Tap("Paaarty!");
		Assert.True(Core.accountant.IsDisco());
		Assert.Equal(0, Core.playerData.bux);
		Assert.Equal(xp + 5, Core.playerData.xp);
		Assert.DoesNotContain(Core.zooData.penDatas, pen => pen.penMode == PenMode.Sleeping);
	}

	// Without a bux the party asks for bux and starts nothing
	[Fact]
	public void DiscoWakeWithoutBuxAsksForBux()
	{
		BootWith(() => TenSleepingPens(0));
		TapDiscoWakeCard();
		Tap("Paaarty!");
		Assert.False(Core.accountant.IsDisco());
		Assert.Contains("Need more DiscoBux!", Screen());
	}

	// The animal button on a pen's footer opens the pen's info
	[Fact]
	public void PenFooterOpensPenInfo()
	{
		BootWith(() => AddAnimals("sheep", 3).buildTimer.ticksLeft = 0);
		PenData pen = Core.zooData.penDatas[0];
		ZooSection.instance.GoToPen(pen);
		GameHost.RunFrames(40);

		TapNode(ZooSection.instance.GetLotDataAtIndex(ZooSection.instance.activeLotIndex).footer, new Vector2(-51, 0));
		Assert.IsType<PenInfoPopup>(Core.popupManager.currentPopup);
		string screen = Screen();
		Assert.Contains("label \"Sheep Info\"", screen);
		Assert.Contains("label \"IN ZOO\"", screen);
		Tap("Ok!");
		Assert.Null(Core.popupManager.currentPopup);
	}

	// The header's coins/min opens the stats; sleeping pens count as animals but earn nothing
	[Fact]
	public void CoinsPerMinOpensStats()
	{
		BootWith(() =>
		{
			AddAnimals("sheep", 3).buildTimer.ticksLeft = 0;
			PenData pigs = AddAnimals("pig", 2);
			pigs.buildTimer.ticksLeft = 0;
			pigs.awakeTimer.ticksLeft = 0;
		});
		Tap("COINS/MIN");
		Assert.IsType<StatsPanel>(Core.panelManager.currentPanel);
		string screen = Screen();
		Assert.Contains("label \"Disco Zoo Stats\"", screen);
		Assert.Contains("label \"5\"", screen);
		PenData sheep = Core.zooData.GetPenForAnimal(Core.animalPedia.GetAnimalWithSlug("sheep"));
		Assert.Contains("label \"" + sheep.levelCoinsPerMinute.ToString("0.0") + DZFonts.COIN_WITH_SPACE + "\"", screen);
	}

	// Lots run office, gardens, helipad, entrance, the pens by species, then the empty lot
	[Fact]
	public void LotsAreLaidOutInOrder()
	{
		BootWith(() =>
		{
			AddAnimals("cow", 1);
			AddAnimals("sheep", Config.MAX_ANIMALS_PER_PEN);
			AddAnimals("pig", 1);
		});
		ZooSection zoo = ZooSection.instance;
		Type[] expected = { typeof(AdminLotData), typeof(GardenLotData), typeof(HelipadLotData), typeof(EntranceLotData), typeof(PenLotData), typeof(PenLotData), typeof(PenLotData), typeof(EmptyLotData) };
		Assert.Equal(expected, zoo.GetLotDatas().ConvertAll(lotData => lotData.GetType()).ToArray());
		Assert.Equal(new[] { "sheep", "pig", "cow" }, Core.zooData.penDatas.ConvertAll(pen => pen.animalData.slug).ToArray());
		Assert.Equal(1, Core.animalPedia.GetRegionWithSlug("Farm").gardenIndex);
		Assert.Equal(3, zoo.entranceIndex);
		Assert.Equal(zoo.entranceIndex, zoo.activeLotIndex);
		Assert.Equal(7, zoo.endIndex);
	}

	// Once enough pens are maxed the space pen and launch pad open left of the helipad
	[Fact]
	public void MaxedPensAddSpaceLots()
	{
		BootWith(() =>
		{
			Core.playerData.tutorialAccounts.Set("SpaceUnlock", 1);
			Core.playerData.tutorialAccounts.Set("ToyShopUnlock", 1);
			for (int i = 0; i < Config.MAXED_PENS_NEEDED_TO_ENABLE_QUESTING - 1; i++)
			{
				AddAnimals(Core.animalPedia.allAnimals[i].slug, Config.MAX_ANIMALS_PER_PEN);
			}
			Assert.False(Core.questManager.canQuest);
			AddAnimals(Core.animalPedia.allAnimals[Config.MAXED_PENS_NEEDED_TO_ENABLE_QUESTING - 1].slug, Config.MAX_ANIMALS_PER_PEN);
			Assert.True(Core.questManager.canQuest);
		});
		ZooSection zoo = ZooSection.instance;
		Assert.IsType<HoldingPenLotData>(zoo.GetLotDataAtIndex(zoo.holdingPenIndex));
		Assert.IsType<LaunchPadLotData>(zoo.GetLotDataAtIndex(zoo.launchPadIndex));
		Assert.Equal(zoo.holdingPenIndex + 1, zoo.launchPadIndex);
		Assert.Equal(zoo.launchPadIndex + 1, zoo.helipadIndex);
	}

	// The first animal of a species starts a pen under construction; when its time has passed the pen opens
	[Fact]
	public void NewSpeciesBuildsPenThatOpensInTime()
	{
		Boot();
		SkipIntro();
		Core.playerData.tutorialAccounts.Set("OneAnimal", 1);
		PenData pen = AddAnimals("sheep", 1);
		GameHost.RunFrames(90); // the first toast comes a second late
		Assert.Contains("BUILDING A SHEEP PEN!", Screen());
		Assert.True(pen.IsBuilding());

		ZooSection zoo = ZooSection.instance;
		zoo.Refresh();
		zoo.GoToPen(pen);
		GameHost.RunFrames(40);
		Assert.IsType<ConstructionLot>(zoo.GetLotDataAtIndex(zoo.GetIndexOfPen(pen)).lot);
		Assert.Contains("label \"(BUILDING)\"", Screen());

		Core.playerData.ticks -= pen.animalData.buildTicks;
		GameHost.RunFrames(30);
		AssertNoExceptions();
		Assert.False(pen.IsBuilding());
		Assert.Equal(PenMode.Awake, pen.penMode);
		Assert.IsType<PenLot>(zoo.GetLotDataAtIndex(zoo.GetIndexOfPen(pen)).lot);
		GameHost.RunFrames(150); // the first toast's 3 seconds
		Assert.Contains("THE SHEEP PEN IS READY!", Screen());
	}

	static PenData BootAtBuildingPen(string slug, int bux)
	{
		BootWith(() =>
		{
			AddAnimals(slug, 1);
			Core.accountant.ModifyBux(bux, "test");
		});
		PenData pen = Core.zooData.penDatas[0];
		ZooSection.instance.GoToPen(pen);
		GameHost.RunFrames(40);
		return pen;
	}

	// HURRY! on a building pen pays its bux and finishes the pen
	[Fact]
	public void HurryFinishesConstruction()
	{
		PenData pen = BootAtBuildingPen("sheep", 2);
		int xp = Core.playerData.xp;
		Tap("HURRY!");
		Assert.False(pen.IsBuilding());
		Assert.Equal(1, Core.playerData.bux);
		Assert.Equal(xp + 5, Core.playerData.xp);
		Assert.IsType<PenLot>(ZooSection.instance.GetLotDataAtIndex(ZooSection.instance.activeLotIndex).lot);
	}

	// A long build costs 10 bux or more: short of bux it asks for bux, with enough it asks first
	[Fact]
	public void HurryLongBuildNeedsBuxAndConfirmation()
	{
		AnimalData slow = Core.animalPedia.allAnimals.Find(animal => animal.buildTicks >= TimeSpan.TicksPerHour * 4);
		PenData pen = BootAtBuildingPen(slow.slug, 0);
		int cost = DZUtils.GetBuxCostForTicks(pen.buildTimer.ticksLeft);
		Assert.True(cost >= 10);

		Tap("HURRY!");
		Assert.Contains("Need more DiscoBux!", Screen());
		Assert.True(pen.IsBuilding());
		Tap("Cancel");

		Core.accountant.ModifyBux(cost, "test");
		GameHost.RunFrames(2);
		Tap("HURRY!");
		Assert.Contains("Hurry construction?", Screen());
		Assert.True(pen.IsBuilding());
		Tap("Ok!");
		Assert.False(pen.IsBuilding());
		Assert.Equal(0, Core.playerData.bux);
	}

	// The empty lot at the end sends the player back to the helipad
	[Fact]
	public void EmptyLotGoesToHelipad()
	{
		Boot();
		SkipIntro();
		ZooSection zoo = ZooSection.instance;
		zoo.GoToLot(zoo.endIndex, true);
		GameHost.RunFrames(10);
		Tap("GO RESCUE ANIMALS!");
		Assert.Equal(zoo.helipadIndex, zoo.activeLotIndex);
		Assert.Contains("rescue some animals.", Screen());
	}

	// Maxing a pen announces the region's garden; the garden lot's FREEDOM PROGRESS opens its popup
	[Fact]
	public void MaxedPenOpensGarden()
	{
		BootWith(() =>
		{
			RegionData farm = Core.animalPedia.GetRegionWithSlug("Farm");
			AddAnimals("sheep", Config.MAX_ANIMALS_PER_PEN - 1);
			Assert.False(farm.HasGarden());
			AddAnimals("sheep", 1);
			Assert.True(farm.HasGarden());
			Assert.Contains(Core.cardManager.cardStacksByType[CardType.Star].cards, card => card is GardenTrophyCard);
		});
		ZooSection zoo = ZooSection.instance;
		int gardenIndex = Core.animalPedia.GetRegionWithSlug("Farm").gardenIndex;
		Assert.IsType<GardenLotData>(zoo.GetLotDataAtIndex(gardenIndex));
		zoo.GoToLot(gardenIndex, true);
		GameHost.RunFrames(10);
		Assert.Contains("label \" STATUE GARDEN\"", Screen());
		EntityArea gardenArea = ((GardenLot)zoo.GetLotDataAtIndex(gardenIndex).lot)._entityArea;
		Assert.Equal(18, gardenArea.entities.FindAll(entity => entity is CollidableEntity && ((CollidableEntity)entity).collidableData == GardenLot.smallTreeCD).Count);
		Tap("FREEDOM\nPROGRESS");
		Assert.Contains("label \" Freedom Progress\"", Screen());
	}

	// Bux tips come only once the five-animal tutorial has allowed bux
	[Fact]
	public void BuxTipsWaitForTheFiveAnimalTutorial()
	{
		Boot();
		Core.tipper.RecalculateTipWeights();
		for (int i = 0; i < 300; i++) Assert.NotEqual(CoinType.Bux1, Core.tipper.GetRandomCoinType());
		Core.playerData.tutorialAccounts.Set("FiveAnimal", 1);
		Core.tipper.RecalculateTipWeights();
		bool gaveBux = false;
		for (int i = 0; i < 300; i++) gaveBux |= Core.tipper.GetRandomCoinType() == CoinType.Bux1;
		Assert.True(gaveBux);
	}
}
