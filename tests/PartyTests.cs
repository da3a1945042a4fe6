// Discos, toys, hats, space reQuests and incidents (the decor is unreachable).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PartyTests : GameTest
{
	static void BootPastIntro()
	{
		Boot();
		Tap("Next!");
		Tap("Next!");
		Tap("Ok!");
	}

	// Pens as rescues make them: one per standard species, each with `count` animals
	static List<PenData> AddPens(int pens, int count)
	{
		var result = new List<PenData>();
		foreach (RegionData region in Core.animalPedia.standardRegions)
		{
			foreach (AnimalData animal in region.animalDatas)
			{
				if (result.Count == pens) break;
				for (int i = 0; i < count; i++) Core.zooData.AddAnimalToZoo(animal);
				result.Add(Core.zooData.GetPenForAnimal(animal));
			}
		}
		ZooSection.instance.Refresh();
		GameHost.RunFrames(2);
		return result;
	}

	// A tap at a point given in a node's own coordinates
	static void TapNode(FNode node, float x = 0, float y = 0)
	{
		Vector2 p = node.LocalToGlobal(new Vector2(x, y));
		GameHost.Tap(p.x, p.y);
		GameHost.RunFrames(40);
		AssertNoExceptions();
	}

	static void TapIncidentCard()
	{
		CardStack stack = Core.cardManager.cardStacksByType[CardType.Incident];
		Assert.NotEmpty(stack.visibleCards);
		TapNode(stack, -Card.WIDTH / 2f, -stack.height / 2f);
	}

	// What the incident manager does when the player's incident timer has run out in the zoo
	static void RunOutIncidentTimer(IncidentType type)
	{
		Core.incidentManager.sp = new RXStockpile<IncidentType>();
		Core.incidentManager.sp.AddItem(type, 1f);
		Core.accountant.ForceAdvance(TimeSpan.TicksPerDay);
		Core.incidentManager.secondsUntilCheckIncident = 0;
		GameHost.RunFrames(2);
		AssertNoExceptions();
	}

	static List<AnimalEntity> AnimalsIn(PenLot lot)
	{
		return (List<AnimalEntity>)typeof(PenLot).GetField("_animalEntities", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lot);
	}

	static void TapAnimal(AnimalEntity animal)
	{
		Vector2 p = animal.mainHolder.LocalToGlobal(Vector2.zero);
		GameHost.Tap(p.x, p.y);
		GameHost.RunFrames(60);
		AssertNoExceptions();
	}

	// START A DISCO PARTY! > disco tutorial > 1 Minute: 1 bux, a minute of disco, pens earn double
	[Fact]
	public void StartDiscoPartyForOneMinute()
	{
		BootPastIntro();
		PenData pen = AddPens(1, 5)[0];
		Core.accountant.ForceAdvance(pen.buildTimer.ticksLeft);
		Core.playerData.tutorialAccounts.Set("FiveAnimal", 1);
		Core.accountant.ModifyBux(3, "test");
		int xp = Core.playerData.xp;

		Tap("START A DISCO PARTY!");
		Tap("Next!");
		Tap("Next!");
		Tap("Ok!");
		Assert.Contains("label \"Start a disco party?\"", Screen());
		Tap("1 Minute");

		Assert.Equal(2, Core.playerData.bux);
		Assert.Equal(xp + 5, Core.playerData.xp);
		Assert.True(Core.accountant.IsDisco());
		Assert.InRange(Core.playerData.discoTimer.ticksLeft, 55 * TimeSpan.TicksPerSecond, 60 * TimeSpan.TicksPerSecond);
		Assert.Equal(PenMode.Disco, pen.penMode);
		Assert.Contains("label \"RUSH THE PARTY!\"", Screen());

		pen.bilcoins = 0;
		int earned = 0;
		foreach (AccountantEvent e in Core.accountant.ForceAdvance(30 * TimeSpan.TicksPerSecond))
		{
			if (e is PenCoinsEarnedEvent) earned += ((PenCoinsEarnedEvent)e).numCoins;
		}
		int expected = (int)(pen.levelCoinsPerMinute * pen.GetMultiplier() / 2 * Config.DISCO_COIN_MULTIPLIER);
		Assert.InRange(earned, expected - 1, expected);
	}

	// No disco before the five-animal tutorial; too few bux spends nothing
	[Fact]
	public void DiscoRefusedBeforeFiveAnimalsAndWithoutBux()
	{
		BootPastIntro();
		Tap("START A DISCO PARTY!");
		Assert.Contains("Discos aren't available yet.", Screen());
		Assert.Null(Core.popupManager.currentPopup as BuyDiscoPopup);
		Tap("Ok!");

		Core.playerData.tutorialAccounts.Set("FiveAnimal", 1);
		Core.playerData.tutorialAccounts.Set("Discos", 1);
		Core.accountant.ModifyBux(9, "test");
		Tap("START A DISCO PARTY!");
		Tap("1 Hour");
		Assert.Contains("label \"Need more DiscoBux!\"", Screen());
		Assert.Equal(9, Core.playerData.bux);
		Assert.False(Core.accountant.IsDisco());
	}

	// RUSH THE PARTY! > Rush Now: 5 bux for an hour left, the disco's remaining coins, disco ends
	[Fact]
	public void RushThePartyEndsItForItsCoins()
	{
		BootPastIntro();
		PenData pen = AddPens(1, 5)[0];
		Core.accountant.ForceAdvance(pen.buildTimer.ticksLeft);
		Core.accountant.ModifyBux(7, "test");
		Core.accountant.StartDisco(TimeSpan.TicksPerHour);
		GameHost.RunFrames(2);

		Tap("RUSH THE PARTY!");
		Assert.Contains("label \"End Disco Now?\"", Screen());
		int remaining = Core.accountant.GetCoinsRemainingInDisco();
		Assert.True(remaining > 0);
		int coins = Core.playerData.coins;
		Tap("Rush Now");

		Assert.Equal(2, Core.playerData.bux);
		Assert.InRange(Core.playerData.coins - coins, remaining - 3, remaining + 3);
		Assert.False(Core.accountant.IsDisco());
		Assert.Contains("label \"START A DISCO PARTY!\"", Screen());
	}

	// Too few bux for the rush spends and ends nothing
	[Fact]
	public void RushWithoutEnoughBuxKeepsTheParty()
	{
		BootPastIntro();
		PenData pen = AddPens(1, 5)[0];
		Core.accountant.ForceAdvance(pen.buildTimer.ticksLeft);
		Core.accountant.ModifyBux(1, "test");
		Core.accountant.StartDisco(TimeSpan.TicksPerHour);
		GameHost.RunFrames(2);
		int coins = Core.playerData.coins;

		Tap("RUSH THE PARTY!");
		Tap("Rush Now");

		Assert.Equal(1, Core.playerData.bux);
		Assert.True(Core.accountant.IsDisco());
		Assert.InRange(Core.playerData.coins - coins, 0, 5);
	}

	// DISCO LIGHTING > Strobe sets and keeps the lighting; the party lights follow it
	[Fact]
	public void DiscoLightingChoiceIsKept()
	{
		BootPastIntro();
		Core.accountant.StartDisco(TimeSpan.TicksPerHour);
		GameHost.RunFrames(2);

		Tap("DISCO\nLIGHTING");
		Assert.Contains("Choose some funky", Screen());
		Tap("Strobe");

		Assert.Same(PartyLightingType.Strobe, Core.playerData.partyLighting);
		Assert.Null(Core.popupManager.currentPopup);
		Assert.Equal(new Color(0.9f, 0.9f, 0.9f), Core.partyManager.baseColor);

		GameHost.Pause();
		Boot();
		Assert.Same(PartyLightingType.Strobe, Core.playerData.partyLighting);
	}

	// The entrance toy stand opens the Ball Shop; buy a ball for coins, remove it, use it again
	[Fact]
	public void BallShopBuyRemoveAndUseBall()
	{
		BootPastIntro();
		List<PenData> pens = AddPens(13, Config.MAX_ANIMALS_PER_PEN);
		Assert.True(Core.playerData.areToysUnlocked);
		Core.accountant.ModifyCoins(100000, "test");
		ZooSection.instance.GoToLot(ZooSection.instance.entranceIndex, true);
		GameHost.RunFrames(30);

		ToyStandEntity stand = null;
		foreach (Entity e in ZooSection.instance.visitorArea.entities)
		{
			if (e is ToyStandEntity) { Assert.Null(stand); stand = (ToyStandEntity)e; }
		}
		Assert.NotNull(stand);
		// Where the stand stands on the entrance lot, not where its holder happens to be
		TapNode(ZooSection.instance.visitorArea.sortYContainer, stand.x, stand.y + 18);
		Assert.IsType<ToyConfigPanel>(Core.panelManager.currentPanel);
		Tap("Next!");
		Tap("Next!");
		Tap("Ok!");

		ToyData toy = Core.toyManager.allToyDatas[0];
		PenData pen = ((ToyConfigPanel)Core.panelManager.currentPanel).activePenData;
		Assert.Same(pens[0], pen);
		int coins = Core.playerData.coins;
		Tap("Buy " + toy.title);
		Tap("Buy!");
		Assert.Equal(coins - toy.coinCost, Core.playerData.coins);
		Assert.Same(toy, pen.toy);
		Assert.Equal(1, Core.statsData.GetStat("BuyToyForCoins"));

		Tap("Remove " + toy.title);
		Assert.Null(pen.toy);
		Assert.Equal(1, Core.playerData.toySet.GetCount(toy));

		Tap("Use " + toy.title);
		Assert.Same(toy, pen.toy);
		Assert.Equal(0, Core.playerData.toySet.GetCount(toy));
	}

	// The ball shop opens only once toys are unlocked
	[Fact]
	public void NoToyStandBeforeToysUnlock()
	{
		BootPastIntro();
		AddPens(1, 5);
		foreach (Entity e in ZooSection.instance.visitorArea.entities)
		{
			Assert.False(e is ToyStandEntity);
		}
	}

	// Pen info > Manage Hats > BUY HATS > a hat's button: coins (or bux) for one more hat
	[Fact]
	public void BuyHatInHatStore()
	{
		BootPastIntro();
		PenData pen = AddPens(1, 5)[0];
		Core.playerData.tutorialAccounts.Set("ManageHats", 1);
		Core.accountant.ModifyCoins(100000, "test");
		Core.popupManager.ShowPopup(new PenInfoPopup(pen));
		GameHost.RunFrames(30);
		Tap("Manage Hats");
		Assert.IsType<HatConfigPanel>(Core.panelManager.currentPanel);
		Tap("BUY HATS");
		Assert.IsType<HatStorePanel>(Core.panelManager.currentPanel);

		HatData hat = Core.hatter.buyableHatDatas.Find(h => !h.costIsBux);
		int coins = Core.playerData.coins;
		Tap(hat.title);
		Assert.Equal(coins - hat.cost, Core.playerData.coins);
		Assert.Equal(1, Core.playerData.hatSet.GetCount(hat));
		Assert.Equal(1, Core.statsData.GetStat("BuyStoreHat"));
	}

	// A hat the player cannot afford is not sold
	[Fact]
	public void HatTooDearIsNotSold()
	{
		BootPastIntro();
		PenData pen = AddPens(1, 5)[0];
		Core.playerData.tutorialAccounts.Set("ManageHats", 1);
		HatConfigPanel.penData = pen;
		Core.panelManager.ShowPanel(PanelType.HatStore);
		GameHost.RunFrames(30);

		HatData hat = Core.hatter.buyableHatDatas.Find(h => h.costIsBux);
		Tap(hat.title);
		Assert.Equal(0, Core.playerData.hatSet.GetCount(hat));
		Assert.Equal(0, Core.playerData.bux);
		Assert.Equal(0, Core.statsData.GetStat("BuyStoreHat"));
	}

	// Manage Hats: drag a hat from the inventory onto an animal, then back to the inventory
	[Fact]
	public void DragHatOntoAnimalAndBack()
	{
		BootPastIntro();
		PenData pen = AddPens(1, 5)[0];
		HatData hat = Core.hatter.buyableHatDatas[0];
		Core.playerData.hatSet.ModifyHatCount(hat, 2);
		Core.popupManager.ShowPopup(new PenInfoPopup(pen));
		GameHost.RunFrames(30);
		Tap("Manage Hats");
		Tap("Next!");
		Tap("Next!");
		Tap("Ok!");
		var panel = (HatConfigPanel)Core.panelManager.currentPanel;

		ScrollerHatChip chip = FindNode<ScrollerHatChip>(panel.hatScroller, c => c.hatData == hat);
		AnimalHatChip slot = panel.animalHatChips[0];
		Drag(chip.LocalToGlobal(Vector2.zero), slot.LocalToGlobal(Vector2.zero));
		Assert.Equal(1, pen.hatSet.GetCount(hat));
		Assert.Equal(1, Core.playerData.hatSet.GetCount(hat));
		Assert.Same(hat, slot.hatData);

		Drag(slot.LocalToGlobal(Vector2.zero), chip.LocalToGlobal(Vector2.zero));
		Assert.Equal(0, pen.hatSet.GetCount(hat));
		Assert.Equal(2, Core.playerData.hatSet.GetCount(hat));
		Assert.Null(slot.hatData);
	}

	static T FindNode<T>(FContainer container, Predicate<T> match) where T : FNode
	{
		for (int i = 0; i < container.GetChildCount(); i++)
		{
			FNode child = container.GetChildAt(i);
			if (child is T && match((T)child)) return (T)child;
			if (child is FContainer)
			{
				T found = FindNode<T>((FContainer)child, match);
				if (found != null) return found;
			}
		}
		return null;
	}

	// The host's drag, from one point to another (Futile points)
	static void Drag(Vector2 from, Vector2 to)
	{
		GameHost.Drag(from.x, from.y, to.x, to.y);
		GameHost.RunFrames(10);
		AssertNoExceptions();
	}

	// Held animals (PREP FOR SPACE) count per species up to the maximum and are saved
	[Fact]
	public void HoldAnimalsForSpaceUpToTheMaximum()
	{
		BootPastIntro();
		List<PenData> pens = AddPens(Config.MAXED_PENS_NEEDED_TO_ENABLE_QUESTING, Config.MAX_ANIMALS_PER_PEN);
		Assert.True(Core.questManager.canQuest);
		AnimalData animal = pens[0].animalData;

		for (int i = 0; i < Config.MAX_HELD_ANIMALS; i++) Assert.True(Core.questManager.HoldAnimal(animal));
		Assert.False(Core.questManager.HoldAnimal(animal));
		Assert.False(Core.questManager.HoldAnimal(Core.animalPedia.spaceRegions[0].animalDatas[0]));
		Assert.Equal(Config.MAX_HELD_ANIMALS, Core.questManager.heldAnimals[animal]);

		GameHost.Pause();
		Boot();
		Assert.Equal(Config.MAX_HELD_ANIMALS, Core.questManager.heldAnimals[Core.animalPedia.GetAnimalWithSlug(animal.slug)]);
		Assert.Equal(Config.MAX_HELD_ANIMALS, Core.questManager.GetHeldAnimalCount());
	}

	// Space reQuests list > SEND! uses up the held animals and pays space coins
	[Fact]
	public void SendHeldAnimalsToFulfilRequest()
	{
		BootPastIntro();
		List<PenData> pens = AddPens(Config.MAXED_PENS_NEEDED_TO_ENABLE_QUESTING, Config.MAX_ANIMALS_PER_PEN);
		Core.playerData.tutorialAccounts.Set("FirstQuestList", 1);
		Core.questManager.timeUntilAddQuest = 0;
		GameHost.RunFrames(2);
		Quest quest = Core.questManager.quests[0];
		foreach (AnimalData animal in quest.neededAnimals) Core.questManager.HoldAnimal(animal);
		int held = Core.questManager.GetHeldAnimalCount();

		Core.panelManager.ShowPanel(PanelType.QuestList);
		GameHost.RunFrames(30);
		int spaceCoins = Core.playerData.spaceCoins;
		var panel = (QuestListPanel)Core.panelManager.currentPanel;
		QuestGroup group = panel.groups.Find(g => g.quest == quest);
		Assert.True(group.hasMetGoal);
		TapNode(group.sendButton);

		Assert.DoesNotContain(quest, Core.questManager.quests);
		Assert.Equal(held - quest.neededAnimals.Count, Core.questManager.GetHeldAnimalCount());
		Assert.Equal(spaceCoins + quest.rewardSpaceCoins, Core.playerData.spaceCoins);
	}

	// A request without its animals held cannot be sent
	[Fact]
	public void RequestWithoutHeldAnimalsCannotBeSent()
	{
		BootPastIntro();
		AddPens(Config.MAXED_PENS_NEEDED_TO_ENABLE_QUESTING, Config.MAX_ANIMALS_PER_PEN);
		Core.playerData.tutorialAccounts.Set("FirstQuestList", 1);
		Core.questManager.timeUntilAddQuest = 0;
		GameHost.RunFrames(2);
		Quest quest = Core.questManager.quests[0];

		Core.panelManager.ShowPanel(PanelType.QuestList);
		GameHost.RunFrames(30);
		var panel = (QuestListPanel)Core.panelManager.currentPanel;
		QuestGroup group = panel.groups.Find(g => g.quest == quest);
		Assert.False(group.hasMetGoal);
		TapNode(group.sendButton);
		Assert.Contains(quest, Core.questManager.quests);
		Assert.Equal(0, Core.playerData.spaceCoins);
	}

	// Lost hat: the card explains, the hatted animal in its pen is tapped, Return Hat pays
	[Fact]
	public void LostHatFoundAndReturned()
	{
		BootPastIntro();
		AddPens(11, 5);
		RunOutIncidentTimer(IncidentType.LostHat);
		var incident = Core.incidentManager.currentIncident as LostHatIncident;
		Assert.NotNull(incident);
		TapIncidentCard();
		Assert.Contains("A visitor lost", Screen());
		Tap("Next!");
		Tap("Ok!");

		ZooSection.instance.GoToPen(incident.targetPen);
		GameHost.RunFrames(120);
		AnimalEntity hatted = AnimalsIn(ZooSection.instance.GetPenLot(incident.targetPen)).Find(a => a.isWearingLostHat);
		TapAnimal(hatted);
		Assert.IsType<LostHatPopup>(Core.popupManager.currentPopup);
		int coins = Core.playerData.coins;
		Tap("Return Hat");

		Assert.Equal(coins + incident.rewardCoins, Core.playerData.coins);
		Assert.Equal(1, Core.statsData.GetStat("LostHat_Reward"));
		Assert.Null(Core.incidentManager.currentIncident);
		Assert.True(Core.playerData.incidentTimer.ticksLeft > 0);
	}

	// Missing animal: the stray in another pen is tapped; all found gives a reward
	[Fact]
	public void MissingAnimalFoundAndRewarded()
	{
		BootPastIntro();
		AddPens(11, 5);
		RunOutIncidentTimer(IncidentType.MissingAnimal);
		var incident = Core.incidentManager.currentIncident as MissingAnimalIncident;
		Assert.NotNull(incident);
		Assert.Single(incident.endPens);
		PenData endPen = incident.endPens[0];

		ZooSection.instance.GoToPen(endPen);
		GameHost.RunFrames(120);
		AnimalEntity stray = AnimalsIn(ZooSection.instance.GetPenLot(endPen)).Find(a => a.isMissing);
		TapAnimal(stray);
		Assert.Null(Core.incidentManager.currentIncident);
		int coins = Core.playerData.coins, bux = Core.playerData.bux;
		Tap("Next!");
		Tap("Ok!");
		Assert.True(Core.playerData.bux == bux + 1 || Core.playerData.coins > coins);
	}

	// Sell an animal: the card's offer, Sell: coins, fewer animals in the pen
	[Fact]
	public void SellAnimalOfferAccepted()
	{
		BootPastIntro();
		AddPens(16, 12);
		RunOutIncidentTimer(IncidentType.SellAnimal);
		var incident = Core.incidentManager.currentIncident as SellAnimalIncident;
		Assert.NotNull(incident);
		TapIncidentCard();
		var popup = Assert.IsType<SellAnimalPopup>(Core.popupManager.currentPopup);
		int coins = Core.playerData.coins;
		TapNode(popup.sellButton);

		Assert.Equal(coins + incident.coins, Core.playerData.coins);
		Assert.Equal(12 - incident.sellCount, incident.penData.count);
		Assert.Equal(incident.sellCount, Core.statsData.GetStat("SellAnimal"));
		Assert.Null(Core.incidentManager.currentIncident);
	}

	// Nope keeps the animals and the coins, and ends the incident
	[Fact]
	public void SellAnimalOfferDeclined()
	{
		BootPastIntro();
		AddPens(16, 12);
		RunOutIncidentTimer(IncidentType.SellAnimal);
		var incident = (SellAnimalIncident)Core.incidentManager.currentIncident;
		TapIncidentCard();
		int coins = Core.playerData.coins;
		Tap("Nope");
		Assert.Equal(12, incident.penData.count);
		Assert.InRange(Core.playerData.coins - coins, 0, 5);
		Assert.Null(Core.incidentManager.currentIncident);
	}

	// Happy event: the card's popup, its reward button pays coins
	[Fact]
	public void HappyEventRewardCollected()
	{
		BootPastIntro();
		AddPens(6, 5);
		RunOutIncidentTimer(IncidentType.HappyEvent);
		var incident = Core.incidentManager.currentIncident as HappyEventIncident;
		Assert.NotNull(incident);
		TapIncidentCard();
		var popup = Assert.IsType<HappyEventPopup>(Core.popupManager.currentPopup);
		int coins = Core.playerData.coins;
		TapNode(popup.rewardButton);

		Assert.Equal(coins + incident.coins, Core.playerData.coins);
		Assert.Equal(1, Core.statsData.GetStat("HappyEvent"));
		Assert.Null(Core.incidentManager.currentIncident);
	}

	// H rule: too few pens start no incident, and the timer is drawn again
	[Fact]
	public void NoIncidentWithTooFewPens()
	{
		BootPastIntro();
		AddPens(5, 5);
		RunOutIncidentTimer(IncidentType.HappyEvent);
		Assert.Null(Core.incidentManager.currentIncident);
		Assert.True(Core.playerData.incidentTimer.ticksLeft > 0);
	}
}
