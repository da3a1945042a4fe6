/*
 * Wraps Google Play Games behind Unity's Social API. Init configures and activates the Play Games
 * platform; this must run before the authenticate methods, since AuthenticateSilent casts
 * Social.localUser to the Play Games user type. A successful sign-in refreshes tiers and loads
 * cloud data. Score and achievement reports are skipped without notice while nobody is signed in,
 * and the UI-opening methods show a sign-in popup instead. HandleLeaderboardButton builds a
 * chooser popup that routes to those UI methods.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class LeaderboardManager
{
	public static string totalAnimalsLB = "LEADERBOARD_ID_TOTAL_ANIMALS";
	public static string freedAnimalsLB = "LEADERBOARD_ID_FREED_ANIMALS";
	public static string carsPassedLB = "LEADERBOARD_ID_CARS_PASSED";
	public static string funkyCarsPassedLB = "LEADERBOARD_ID_FUNKY_CARS_PASSED";
	
	public static string achSmallZoo = "ACHIEVEMENT_ID_SMALL_ZOO";
	public static string achMediumZoo = "ACHIEVEMENT_ID_MEDIUM_ZOO";	
	public static string achBigZoo = "ACHIEVEMENT_ID_BIG_ZOO";	
	public static string achHugeZoo = "ACHIEVEMENT_ID_HUGE_ZOO";	
	public static string achMegaZoo = "ACHIEVEMENT_ID_MEGA_ZOO";	
	public static string achUltraZoo = "ACHIEVEMENT_ID_ULTRA_ZOO";	
	public static string achSuperZoo = "ACHIEVEMENT_ID_SUPER_ZOO";	
	public static string achEpicZoo = "ACHIEVEMENT_ID_EPIC_ZOO";	
	public static string achUberZoo = "ACHIEVEMENT_ID_UBER_ZOO";	
	public static string achSupremeZoo = "ACHIEVEMENT_ID_SUPREME_ZOO";	
	
	public static void Init() {
		// The config enables the deprecated cloud save API and is registered with
		// InitializeInstance before Activate makes Play Games the Social.Active platform.
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().
			EnableDeprecatedCloudSave().
			Build();
		
		PlayGamesPlatform.InitializeInstance(config);
		
		// activates google play as social 
		PlayGamesPlatform.Activate();
	}
	
	public static void Authenticate() {
		Social.localUser.Authenticate(authenticated => {
			DZDebug.Log("User authenticated = " + authenticated);
			
			if(authenticated) {
				Core.tierManager.UpdateTiers();
				AndroidCloudBinding.GetInstance().LoadFromCloud();
			}
		});
	}
	
	/// <summary>
	/// Passes true as the silent flag, so no sign-in UI is shown. If the platform was never
	/// activated, the cast yields null and the method only logs.
	/// </summary>
	public static void AuthenticateSilent() {
		PlayGamesLocalUser pglu = Social.localUser as PlayGamesLocalUser;
		
		if(pglu == null) {
			DZDebug.Log("Cast Social.localUser to PlayGamesLocalUser and got null.");
			return;
		}
		
		pglu.Authenticate(authenticated => {
			DZDebug.Log("User authenticated = " + authenticated);

			// Unlike Authenticate, this also requires Core.instance. A silent sign-in that
			// finishes before Core exists skips the tier update and cloud load.
			if(authenticated && Core.instance != null) {
				Core.tierManager.UpdateTiers();
				AndroidCloudBinding.GetInstance().LoadFromCloud();
			}
		}, true);
	}
	
	public static void SubmitTotalAnimals(int animalCount) {
		// When nobody is signed in, the score is dropped rather than queued, and the report result
		// is only logged.
		if(Social.localUser.authenticated) {
			Social.ReportScore(animalCount, totalAnimalsLB, success => DZDebug.Log("Submit score for total animals (" + animalCount + ") success = " + success));
		}
	}
	
	public static void SubmitFreedAnimals(int animalCount) {
		if(Social.localUser.authenticated) {
			Social.ReportScore(animalCount, freedAnimalsLB, success => DZDebug.Log("Submit score for freed animals (" + animalCount + ") success = " + success));
		}
	}
	
	public static void SubmitCarsPassed(int carsPassed) {
		if(Social.localUser.authenticated) {
			Social.ReportScore(carsPassed, carsPassedLB, success => DZDebug.Log("Submit score for cars passed (" + carsPassed + ") success = " + success));
		}
	}
	
	public static void SubmitFunkyCarsPassed(int carsPassed) {
		if(Social.localUser.authenticated) {
			Social.ReportScore(carsPassed, funkyCarsPassedLB, success => DZDebug.Log("Submit score for funky cars passed (" + carsPassed + ") success = " + success));
		}
	}
	
	public static void OpenLeaderboards() {
		if(Social.localUser.authenticated) {
			Social.ShowLeaderboardUI();	
		} else {
			ShowGPGSSignIn("high scores");
		}
	}
	
	public static void OpenLeaderboardWithId(string leaderboardId) {
		if(Social.localUser.authenticated) {
			// If the active social platform is not Play Games, the cast yields null and nothing
			// opens, with no fallback to the sign-in popup.
			PlayGamesPlatform gpg = Social.Active as PlayGamesPlatform;
			
			if(gpg != null) {
				gpg.ShowLeaderboardUI(leaderboardId);
			}
		} else {
			ShowGPGSSignIn("high scores");
		}
	}
	
	public static void OpenAchievements() {
		if(Social.localUser.authenticated) {
			Social.ShowAchievementsUI();
		} else {
			ShowGPGSSignIn("achievements");
		}
	}
	
	public static void UnlockAchievement(string achievementId) {
		// A null ID is ignored. Progress 100 marks the achievement fully unlocked, and the success
		// result is discarded.
		if(Social.localUser.authenticated && achievementId != null) {
			Social.ReportProgress(achievementId, 100, success => {});
		}
	}

	public static void ShowGPGSSignIn(string gpgsAreaString) {
		GPGSSignInPopup signInPopup = new GPGSSignInPopup(gpgsAreaString);
		Core.popupManager.ShowPopup(signInPopup);
	}

	public static void HandleLeaderboardButton(string leaderboardID) {
		// The alert's built-in OK button is relabelled and recoloured to act as Cancel. The two
		// choices are added as extra buttons.
		AlertPopup gpgsAlert = new AlertPopup("High Scores or\nAchievements?", string.Empty, 156f, false);
		
		gpgsAlert.okButton.mainLabel.text = "Cancel";
		gpgsAlert.okButton.color = SimpleButtonColor.Red;
		
		
		//	Google app icon
		FSprite icon = new FSprite("UI/Misc/GPGSController");
		icon.y = 36f;
		icon.width = 32f;
		icon.height = 32f;
		gpgsAlert.AddChild(icon);
		RXWatcher.Watch(icon);
		
		SimpleButton leaderboardsButton = new SimpleButton("High Scores", 90f, 30f, SimpleButtonColor.Cyan, false);
		SimpleButton achievementsButton = new SimpleButton("Achievements", 90f, 30f, SimpleButtonColor.Orange, false);
		leaderboardsButton.y = 6f;
		achievementsButton.y = -24f;
		gpgsAlert.AddChild(leaderboardsButton);
		gpgsAlert.AddChild(achievementsButton);
		
		// The tap handlers are attached after the popup is shown. Each closes the current popup
		// before opening a Play Games screen, which may itself show the sign-in popup.
		Core.popupManager.ShowPopup(gpgsAlert);
		
		RXWatcher.Watch(leaderboardsButton);
		RXWatcher.Watch(achievementsButton);
		
		leaderboardsButton.SignalTap += b => {
			Core.popupManager.CloseCurrentPopup();
			OpenLeaderboardWithId(leaderboardID);
		};
		
		achievementsButton.SignalTap += b => {
			Core.popupManager.CloseCurrentPopup();
			OpenAchievements();
		};
		
	}
}
