// The save blocks: what the game writes comes back after a save and a new start.
using Xunit;

public class DataTests : GameTest
{
	[Fact]
	public void SaveBlocksRoundTripThroughDataManager()
	{
		Boot();
		AnimalData sheep = Core.animalPedia.GetAnimalWithSlug("sheep");
		for (int i = 0; i < 10; i++) Core.zooData.AddAnimalToZoo(sheep);
		Core.zooData.GetPenForAnimal(sheep).buildTimer.ticksLeft = 0;
		GameHost.Pause();
		Boot();
		sheep = Core.animalPedia.GetAnimalWithSlug("sheep");
		PenData pen = Core.zooData.GetPenForAnimal(sheep);
		ZooSection.instance.GoToPen(pen);
		GameHost.RunFrames(60);
		string scenery = Json.Serialize(pen.sceneryLotData.GetJSON());

		PlayerData pd = Core.playerData;
		pd.coins = 1234; pd.bux = 56; pd.spaceCoins = 7; pd.IncreaseXP(9);
		pd.currentRegion = Core.animalPedia.standardRegions[1];
		pd.tutorialAccounts.Set("Intro", 1);
		pd.hatSet.ModifyHatCount(Core.hatter.allHatDatas[0], 2);
		pd.partyLighting = PartyLightingType.Red;
		int xp = pd.xp;
		Core.statsData.ModifyCoins(100, "x");
		Core.statsData.ModifyStat("s", 3);
		Core.settingsData.musicOn = false;
		Core.settingsData.newsVersion = 4;
		GameHost.Pause();

		Boot();
		pd = Core.playerData;
		Assert.Equal(new[] { 1234, 56, 7, xp }, new[] { pd.coins, pd.bux, pd.spaceCoins, pd.xp });
		Assert.Same(Core.animalPedia.standardRegions[1], pd.currentRegion);
		Assert.Equal(1, pd.tutorialAccounts.Get("Intro"));
		Assert.Equal(2, pd.hatSet.GetCount(Core.hatter.allHatDatas[0]));
		Assert.Equal(PartyLightingType.Red, pd.partyLighting);
		Assert.Equal(100, Core.statsData.GetCoinStat("x"));
		Assert.Equal(3, Core.statsData.GetStat("s"));
		Assert.False(Core.settingsData.musicOn);
		Assert.True(Core.audioManager.musicManager.isMuted);
		Assert.Equal(4, Core.settingsData.newsVersion);
		PenData loaded = Core.zooData.GetPenForAnimal(Core.animalPedia.GetAnimalWithSlug("sheep"));
		Assert.Equal(scenery, Json.Serialize(loaded.sceneryLotData.GetJSON()));
	}
}
