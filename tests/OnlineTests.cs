// Sign-in, cloud saves, sharing, ads and leaderboards.
using System.Collections.Generic;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class OnlineTests : GameTest
{
	private static void StartZoo()
	{
		Boot();
		GameHost.TapLabel("Next!"); GameHost.RunFrames(60);
		GameHost.TapLabel("Next!"); GameHost.RunFrames(60);
		GameHost.TapLabel("Ok!"); GameHost.RunFrames(60);
		AssertNoExceptions();
	}

	private static bool Shows(string text)
	{
		return Screen().Contains("label \"" + text + "\"");
	}

	// The button of the sign-in popup (its title reads the same)
	private static void TapSignInButton()
	{
		Vector2 pos = Vector2.zero;
		foreach (string line in FScreenReport.Describe())
		{
			if (!line.StartsWith("label \"Sign In\" at (")) continue;
			string[] xy = line.Substring(line.IndexOf('(') + 1).TrimEnd(')').Split(", ");
			pos = new Vector2(float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture));
		}
		GameHost.Tap(pos.x, pos.y);
		GameHost.RunFrames(60);
		AssertNoExceptions();
	}

	// Options › Cloud while signed out › Sign In
	private static void SignInThroughCloudButton()
	{
		Tap("MENU");
		Tap("Options");
		Tap("Cloud");
		Assert.True(Shows("Sign In"));
		TapSignInButton();
	}

	// Another device's save, ahead in xp and with 777 coins, put in the cloud through the game's binding
	private static AndroidCloudBinding PutTabletSaveInCloud()
	{
		int coins = Core.playerData.coins;
		Core.playerData.coins = 777;
		Core.playerData.xp += 100;
		string otherSave = Core.globalDataManager.GetSaveDataString();
		Core.playerData.coins = coins;
		Core.playerData.xp -= 100;
		AndroidCloudBinding cloud = AndroidCloudBinding.GetInstance();
		cloud.SetString("device_name_othertablet", "Tablet");
		cloud.SetString("device_global_othertablet", otherSave);
		cloud.SetString("device_summary_othertablet", DZUtils.StringifyStringDict(new Dictionary<string, string> { { "xp", (Core.playerData.xp + 100).ToString() } }));
		cloud.SaveToCloud();
		return cloud;
	}

	// What the cloud stand-in keeps in its file (slot 0, decoded)
	private string CloudText()
	{
		Dictionary<string, object> slots = (Dictionary<string, object>)Json.Deserialize(File.ReadAllText(Path.Combine(dataPath, "cloud_state.json")));
		return System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String((string)slots["0"]));
	}

	[Fact]
	public void SignInPopupSignsInAndIsRemembered()
	{
		StartZoo();
		Assert.False(Social.localUser.authenticated);
		SignInThroughCloudButton();
		Assert.True(Social.localUser.authenticated);
		Assert.True(File.Exists(Path.Combine(dataPath, "signed_in.txt")));
		Assert.Null(Core.popupManager.currentPopup);
		Tap("Cloud");
		Assert.True(Shows("No other saves found."));
		GameHost.Pause();

		Boot();
		GameHost.Resume();
		Assert.True(Social.localUser.authenticated);
	}

	[Fact]
	public void CloudSaveOfAnotherDeviceIsLoadedThenDeleted()
	{
		StartZoo();
		SignInThroughCloudButton();
		AndroidCloudBinding cloud = PutTabletSaveInCloud();
		Assert.Contains("othertablet", CloudText());
		GameHost.PressBack();
		GameHost.RunFrames(30);

		Tap("MENU");
		Tap("Options");
		Tap("Cloud");
		Assert.IsType<CloudPanel>(Core.panelManager.currentPanel);
		Assert.True(Shows("Recommended Save"));
		Tap("Tablet");
		Assert.True(Shows("Load from Cloud?"));
		Tap("Ok!");
		Assert.Equal(777, Core.playerData.coins);

		Tap("MENU");
		Tap("Options");
		Tap("Cloud");
		Tap("SETTINGS");
		Tap("Delete Cloud Data");
		Tap("Ok!");
		Tap("Ok!");
		Assert.DoesNotContain("device_name_othertablet", cloud.GetAllKeys());
		GameHost.Pause();
		Assert.DoesNotContain("othertablet", CloudText());
	}

	// A player signed in before, both save files unreadable: the start signs in and loads the cloud's best save
	[Fact]
	public void StartUpLoadsTheBestCloudSaveWhenBothSaveFilesAreUnreadable()
	{
		StartZoo();
		SignInThroughCloudButton();
		PutTabletSaveInCloud();
		GameHost.Pause();
		File.WriteAllText(Path.Combine(dataPath, "global.data"), "unreadable");
		File.WriteAllText(Path.Combine(dataPath, "global_alt.data"), "unreadable");

		Core.instance = null; // as in a new process, where the sign-in comes before any Core
		Boot();
		Assert.True(Social.localUser.authenticated);
		Assert.Equal(777, Core.playerData.coins);
	}

	// Without RANDOM_SEED each fresh install draws its own device slug for its cloud keys
	[Fact]
	public void FreshInstallsGetDifferentDeviceSlugs()
	{
		System.Environment.SetEnvironmentVariable("RANDOM_SEED", null);
		Boot();
		string slug = Core.cloudManager.deviceSlug;
		System.Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(dataPath, "other"));
		Boot();
		Assert.NotEqual(slug, Core.cloudManager.deviceSlug);
	}

	[Fact]
	public void StatsShareSendsAScreenshot()
	{
		StartZoo();
		Tap("MENU");
		Tap("Stats");
		Tap("SHARE");
		Assert.Equal(1, ImageShare.shareCount);
		Assert.True(File.Exists(ImageShare.lastImagePath));
	}

	[Fact]
	public void CrossPromoShowsAnInterstitialEveryFifthExitAfterSecondRegion()
	{
		StartZoo();
		for (int i = 0; i < 5; i++) Core.crossPromoManager.DoCrossPromoCheck();
		Assert.Empty(ChartboostSDK.Chartboost.interstitialsShown);
		Core.playerData.tutorialAccounts.Set("SecondRegion", 1);
		Core.settingsData.toddlerModeOn = true;
		for (int i = 0; i < 5; i++) Core.crossPromoManager.DoCrossPromoCheck();
		Assert.Empty(ChartboostSDK.Chartboost.interstitialsShown);
		Core.settingsData.toddlerModeOn = false;
		for (int i = 0; i < 5; i++) Core.crossPromoManager.DoCrossPromoCheck();
		Assert.Single(ChartboostSDK.Chartboost.interstitialsShown);
	}

	[Fact]
	public void LeaderboardButtonAsksToSignInThenScoresAreSubmitted()
	{
		StartZoo();
		Tap("MENU");
		GameHost.Tap(47, -116);
		GameHost.RunFrames(60);
		Tap("High Scores");
		Assert.True(Shows("Sign In"));
		TapSignInButton();
		Core.zooData.AddAnimalToZoo(Core.animalPedia.regions[0].animalDatas[0]);
		PlayGamesPlatform platform = (PlayGamesPlatform)Social.Active;
		Assert.Equal(1, platform.scores[LeaderboardManager.totalAnimalsLB]);

		// Signed in, High Scores opens the board of the menu's button alone
		LeaderboardManager.SubmitCarsPassed(3);
		StringWriter output = new StringWriter();
		TextWriter console = System.Console.Out;
		System.Console.SetOut(output);
		GameHost.Tap(47, -116);
		GameHost.RunFrames(60);
		Tap("High Scores");
		System.Console.SetOut(console);
		Assert.Contains("Leaderboards: " + LeaderboardManager.totalAnimalsLB + "=1", output.ToString().Split(System.Environment.NewLine));
	}

	// Signed in as the zoo grows, or signed out until it has grown: the same two ranks either way.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ZooSizeAchievementsAreUnlockedUpToTheTierWhenSignedIn(bool signInFirst)
	{
		StartZoo();
		if (signInFirst) SignInThroughCloudButton();
		List<AnimalData> farm = Core.animalPedia.regions[0].animalDatas;
		for (int i = 0; i < 35; i++) Core.zooData.AddAnimalToZoo(farm[i % farm.Count]);
		Assert.Equal("Medium", Core.tierManager.currentTier.name);
		PlayGamesPlatform platform = (PlayGamesPlatform)Social.Active;
		if (!signInFirst)
		{
			Assert.Empty(platform.progress);
			SignInThroughCloudButton();
		}
		Assert.Equal(100.0, platform.progress[LeaderboardManager.achSmallZoo]);
		Assert.Equal(100.0, platform.progress[LeaderboardManager.achMediumZoo]);
		Assert.Equal(2, platform.progress.Count);
	}
}
