/*
 * Runs one-time tutorial popups and small rewards, each keyed by a name in the player's
 * tutorialAccounts counters. Each Do method returns early when its counter reads 1; otherwise it
 * shows a TutorialPopup and writes 1, plus any reward, only when the OK button is tapped. Until
 * that tap the same tutorial can be triggered again. HandleZooSectionStart checks zoo milestones
 * in a fixed order and stops at the first tutorial that shows, while other screens call the lot,
 * section and callback-taking methods directly. The Can queries let other systems gate bux, tips
 * and extra-attempt popups on tutorial progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Tutor
{
	public Tutor ()
	{
	}

	/// <summary>
	/// Clears every counter, so all tutorials read as not done. hasReceivedSantaHats is stored
	/// outside the counters and is not reset, so the Santa hat step stays skipped.
	/// </summary>
	public void ResetAllTutorialProgress()
	{
		Core.playerData.tutorialAccounts.Clear();
	}

	/// <summary>
	/// The first time, while the level-up trophy tutorial is not yet done, that tutorial is
	/// scheduled and a Bronze-length disco starts at once without waiting for a tap. Otherwise, for
	/// a non-null trophy, a popup appears after 0.5 s and the trophy's own disco starts on OK. A
	/// null trophy with no level-up tutorial does nothing.
	/// </summary>
	public void GiveTrophyDisco(AnimalData animal, TrophyType trophyType)
	{
		// Leveling up gives a bonus trophy, but only one time.
		bool grantedLevelUpDisco = Core.tutor.DoLevelUpTrophyTutorial(animal);
		
		// This little thing will give the disco regardless of whether it's a level up tutorial
		Action<int> giveDisco = delegate(int minutes)
		{
			// Minutes times TimeSpan.TicksPerMinute yields a long tick count. For example, 5
			// minutes gives 3,000,000,000 ticks, beyond int range.
			Core.accountant.StartDisco(minutes * TimeSpan.TicksPerMinute);
		};
		if(grantedLevelUpDisco)
		{
			giveDisco(TrophyType.Bronze.discoMinutes);
		}		
		// Otherwise, if we just got a new trophy, show the disco celebration
		else if(trophyType != null && !grantedLevelUpDisco)
		{
			Futile.instance.StartDelayedCallback(() => {
				// Picks one of two spellings at random for the second message.
				string honorOrHonour = RXRandom.GetRandomString(new string[] {"honor", "honour"});
				string[] textbuttonMessages = new string[] {"You got a " + trophyType.title.ToLower() + "\n" + animal.title.ToLower() + " trophy!", String.Concat("The ", animal.titlePlural, " have\ndecided to throw a\n", trophyType.discoMinutes, "-minute disco party\nin your ", honorOrHonour, "!\n")};
				TutorialPopup trophyPopup = new TutorialPopup(100, textbuttonMessages);
				Core.popupManager.ShowPopup(trophyPopup);
				trophyPopup.okButton.SignalTap += delegate(SimpleButton but)
				{
					giveDisco(trophyType.discoMinutes);
				};
			}, 0.5f);
		}
	}
	
	/// <summary>
	/// Mirrors the first three milestone checks of HandleZooSectionStart and reports whether one of
	/// those tutorials still has its counter at 0. It reads tiers[1], so at least two tiers must
	/// exist.
	/// </summary>
	public bool ShouldBlinkBackToZoo()
	{
		int animalCount = Core.zooData.GetZooAnimalCount();

		// After releasing one animal
		if(animalCount >= 1 && Core.playerData.tutorialAccounts.Get("OneAnimal") == 0)
		{
			return true;
		}
		
		// After reaching 5 animals
		if(animalCount >= 5 && Core.playerData.tutorialAccounts.Get("FiveAnimal") == 0)
		{
			return true;
		}
		
		// After reaching second tier+
		if(animalCount >= Core.tierManager.tiers[1].numAnimals && Core.playerData.tutorialAccounts.Get("SecondRegion") == 0)
		{
			return true;
		}
		
		return false;
	}

	public void HandleExploreSectionStart()
	{
		DoFirstExploreTutorial();
	}

	/// <summary>
	/// Order sets priority. The intro is attempted first and does not stop the chain, so it can
	/// stack with one milestone popup. Each later milestone runs only if its condition holds and
	/// ends the chain when its tutorial shows, so at most one milestone popup appears per call.
	/// With 6 animals and OneAnimal done, FiveAnimal is the one checked next.
	/// </summary>
	public void HandleZooSectionStart()
	{
		DoIntroTutorial();
		int animalCount = Core.zooData.GetZooAnimalCount();

		// After releasing one animal
		if(animalCount >= 1)
		{
			if(DoOneAnimalTutorial())
			{
				return;
			}
		}
		
		// After reaching 5 animals
		if(animalCount >= 5)
		{
			if(DoFiveAnimalTutorial())
			{
				return;
			}
		}
		
		// After reaching second tier+
		if(animalCount >= Core.tierManager.tiers[1].numAnimals)
		{
			if(DoSecondRegionTutorial())
			{
				return;
			}
		}
		
		// Skipped once hats were granted; DoFreeSantaHatsTutorial itself also waits until
		// SecondRegion is done.
		if(Core.playerData.hasReceivedSantaHats == false)
		{
			if(DoFreeSantaHatsTutorial())
			{
				return;
			}
		}

		// After unlocking space!
		if(Core.questManager.canQuest)
		{
			if(DoSpaceUnlockTutorial())
			{
				return;
			}
		}
		
		// After unlocking the ball shop!
		if(Core.playerData.areToysUnlocked)
		{
			if(DoToyShopUnlockTutorial())
			{
				return;
			}
		}

		// The sleeping count comes from the accountant; ten or more triggers the disco hint.
		int sleeperCount = Core.accountant.GetSleepingAnimalCount();

		// After having ten sleeping animals
		if(sleeperCount >= 10)
		{
			if(DoTenSleepingTutorial())
			{
				return;
			}
		}

		// After completing all diamonds
		if(Core.zooData.CheckAllDiamondsComplete())
		{
			// Checked last, so any earlier pending tutorial takes precedence on this call.
			if(DoAllDiamondCompleteTutorial())
			{
				return;
			}
		}


	}

	/// <summary>
	/// The helipad check comes first; the launch pad lot only teaches once questing is enabled.
	/// </summary>
	public void HandleActiveLotChange()
	{
		int index = ZooSection.instance.activeLotIndex;

		if(index == ZooSection.instance.helipadIndex)
		{
			DoBalloonTutorial();
		}else if(Core.questManager.canQuest && index == ZooSection.instance.launchPadIndex)
		{
			DoLaunchpadLotTutorial();
		}
	}
	
	public bool DoIntroTutorial()
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("Intro") == 1;
		
		if(isComplete)
		{
			return false;
		}

		string[] textbuttonMessages = new string[] {"Hi, I'm Sue.\n\nWelcome to YOUR zoo!", "I'll help you learn how to\nrun things around here!", "Swipe left and right\nto explore your zoo!"};
		TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
		Core.popupManager.ShowPopup(tutorialPopup);
		
		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			// Intro is marked done only on tap, so if the zoo section starts again before that,
			// the intro shows again.
			Core.playerData.tutorialAccounts.Set("Intro", 1);
		};
		
		return true;
	}
	
	public bool DoBalloonTutorial()
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("Balloon") == 1;
		
		if(isComplete)
		{
			return false;
		}
		
		int giftCoins = 2500;
		
		string[] textbuttonMessages = new string[] {"It's time to go\nrescue some animals.", "But first you've\ngot to find them...", "You'll need to buy a\nHOT AIR BALLOON at the\nAIRCRAFT HANGAR.", "Here are " + DZUtils.Commafy(giftCoins.ToString()) + " coins,\nnow go get some animals!"};
		TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
		Core.popupManager.ShowPopup(tutorialPopup);
		
		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			// Coins are credited only on the OK tap, together with the flag that blocks a repeat.
			Core.accountant.ModifyCoins(giftCoins, String.Empty);
			Core.playerData.tutorialAccounts.Set("Balloon", 1);
		};
		
		return true;
	}
	
	public bool DoOneAnimalTutorial()
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("OneAnimal") == 1;
		
		if(isComplete)
		{
			return false;
		}

		string[] textbuttonMessages = new string[] {"Animals in your zoo earn\nyou COINS. More animals\nmean more coins!", "Over time, animals will\nfall asleep. WAKE them\nup to keep earning."};
		TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
		Core.popupManager.ShowPopup(tutorialPopup);

		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			Core.playerData.tutorialAccounts.Set("OneAnimal", 1);
		};
		
		return true;
	}
	
	public bool DoFiveAnimalTutorial()
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("FiveAnimal") == 1;
		
		if(isComplete)
		{
			return false;
		}

		string[] textbuttonMessages = new string[] {"Now that you know what\nyou're doing, here are\n some DISCOBUX!", "You can use DISCOBUX to\nextend rescues and make\nhabitats build faster!"};
		TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
		Core.popupManager.ShowPopup(tutorialPopup);
		
		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			// The flag is set before RecalculateTipWeights because CanGiveBux reads FiveAnimal.
			// Swapping the two calls would leave the Bux1 tip weight at zero.
			Core.accountant.ModifyBux(10, "Tutorial");
			
			Core.playerData.tutorialAccounts.Set("FiveAnimal", 1);
			Core.tipper.RecalculateTipWeights();
		};
		
		return true;
	}
	
	public bool DoSecondRegionTutorial()
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("SecondRegion") == 1;
		
		if(isComplete)
		{
			return false;
		}

		int animalCount = Core.zooData.GetZooAnimalCount();

		// Index 1 is the second tier. Its region's unlock state picks between a coins-only message
		// and the OutHopper hint, but the reward is 1500 coins either way.
		string secondZooType = Core.tierManager.tiers[1].name;
		List<string> messages = new List<string>();
		messages.Add("Great work, you now\nhave " + animalCount + " animals!");

		// If the region is already unlocked, just hand out some coins
		if(Core.tierManager.tiers[1].region.HasBeenUnlocked())
		{
			messages.Add("Your zoo has grown\ninto a " + secondZooType + " Zoo!");
			messages.Add("Here are some coins\nto help you keep\nbuilding your zoo!");
		}
		// Otherwise, let's tell them what they get with an upcoming tier
		else
		{
			messages.Add("Your zoo has grown\ninto a " + secondZooType + " Zoo!\nThe OutHopper is\nnow available!");
			messages.Add("Here are enough coins to\ngo buy the OutHopper.");
			messages.Add("You can find it at\nthe AIRCRAFT HANGAR.\n\nHave fun!");
		}

		TutorialPopup tutorialPopup = new TutorialPopup(100, messages.ToArray());
		Core.popupManager.ShowPopup(tutorialPopup);

		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			Core.accountant.ModifyCoins(1500, String.Empty);
			
			Core.playerData.tutorialAccounts.Set("SecondRegion", 1);
		};
		
		return true;
	}

	/// <summary>
	/// Grants six Santa hats and writes both markers. If no hat named SantaHat is found, nothing is
	/// written, so the grant is attempted again on later zoo starts.
	/// </summary>
	private void AwardSantaHats()
	{
		HatData santaHatData = Core.hatter.FindHatForName("SantaHat");
		if(santaHatData != null)
		{
			Core.playerData.hatSet.ModifyHatCount(santaHatData, 6);
			Core.playerData.hasReceivedSantaHats = true;
			Core.playerData.tutorialAccounts.Set("FreeSantaHats", 1);
		}
	}
	
	public bool DoFreeSantaHatsTutorial()
	{
		// Counts as done while SecondRegion is still 0, so this step only runs after the
		// second-region tutorial has been tapped through.
		bool isComplete = Core.playerData.tutorialAccounts.Get("FreeSantaHats") == 1 || Core.playerData.tutorialAccounts.Get("SecondRegion") == 0;
		
		if(isComplete || Core.playerData.hasReceivedSantaHats == true)
		{
			return false;
		}

		// DateTime.Now is local time. In December a popup explains the hats and grants them on OK;
		// in other months they are granted silently. Both paths return true, which ends
		// HandleZooSectionStart's chain for that call.
		DateTime now = DateTime.Now;
		if(now.Month == 12)
		{
			string[] textbuttonMessages = new string[] {"To help get visitors\ninto the holiday spirit\nyou could put Santa\nhats on some animals.", "I've stocked a few\nSanta hats in your\ninventory.", "Happy Holidays!"};
			TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
			Core.popupManager.ShowPopup(tutorialPopup);

			tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
			{
				AwardSantaHats();	
				// Passing false selects the shorter hat message without the lost-hat opening line.
				DoFirstHatTutorial(false);
			};
		}
		else
		{
			AwardSantaHats();
		}

		return true;
	}
	
	public bool DoTenSleepingTutorial()
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("TenAsleep") == 1;
		
		if(isComplete)
		{
			return false;
		}

		string[] textbuttonMessages = new string[] {"Wow, a lot of your\nanimals are asleep!", "1-MINUTE DISCOS are a\ngreat way to wake all\nyour animals at once!", "You can start a disco\nfrom the ZOO ENTRANCE."};
		TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
		Core.popupManager.ShowPopup(tutorialPopup);
		
		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			Core.playerData.tutorialAccounts.Set("TenAsleep", 1);
		};
		
		return true;
	}
	
	public bool DoAllDiamondCompleteTutorial()
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("AllDiamondComplete") == 1;
		
		if(isComplete)
		{
			return false;
		}

		string[] textbuttonMessages = new string[] {"Wow!\n\nYou got every single\ndiamond trophy!", "You are truly a great\nDisco Zookeeper!", "Your animals would like\nto throw a 1 hour disco\nparty to celebrate!", "By the way, there are\neven more exciting things\ncoming to Disco Zoo soon!"};
		TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
		Core.popupManager.ShowPopup(tutorialPopup);
		
		int discoRewardMinutes = 60;
		
		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			// Sixty minutes converted to ticks as in GiveTrophyDisco, started only on tap.
			Core.accountant.StartDisco(discoRewardMinutes * TimeSpan.TicksPerMinute);
			
			Core.playerData.tutorialAccounts.Set("AllDiamondComplete", 1);
		};
		
		return true;
	}
	
	public bool DoFirstExploreTutorial()
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("FirstExplore") == 1;
		
		if(isComplete)
		{
			return false;
		}
		
		string[] textbuttonMessages = new string[] {"Let's rescue animals!\n\nTap the squares\nto find them.", "You need to find all\nof an animal's pieces\nto rescue it", "Each animal has\n a specific PATTERN!"};
		TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
		Core.popupManager.ShowPopup(tutorialPopup);
		
		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			Core.playerData.tutorialAccounts.Set("FirstExplore", 1);
		};
		
		return true;
	}
	
	public bool HasDoneFirstExploreTutorial()
	{
		return Core.playerData.tutorialAccounts.Get("FirstExplore") == 1;
	}
	
	public void DoFirstQuestListTutorial()
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("FirstQuestList") == 1;
		
		if(isComplete)
		{
			return;
		}

		string[] textbuttonMessages = new string[] {"This is the\nSpace reQuest list.", "Go rescue the animals\nneeded for the reQuests\nand PREP them for space.", "Come back here when\nyou've completed a\nreQuest to earn\nSPACE COINS!", "Use space coins to do\nspecial rescues at\nthe LAUNCH PAD!"};
		TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
		Core.popupManager.ShowPopup(tutorialPopup);
		
		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			Core.playerData.tutorialAccounts.Set("FirstQuestList", 1);
		};
	}
	
	public bool HasDoneFirstQuestListTutorial()
	{
		return Core.playerData.tutorialAccounts.Get("FirstQuestList") == 1;
	}
	
	/// <summary>
	/// afterAction runs at once when the tutorial is already done, otherwise only after the OK tap,
	/// so callers continue their flow through it either way.
	/// </summary>
	public void DoAnimalpediaTutorial(Action afterAction)
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("Animalpedia") == 1;
		
		if(isComplete)
		{
			afterAction();
			return;
		}
		
		string[] textbuttonMessages = new string[] {"These buttons will help\nyou remember the\nanimal patterns."};
		TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
		Core.popupManager.ShowPopup(tutorialPopup);
		
		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			Core.playerData.tutorialAccounts.Set("Animalpedia", 1);
			afterAction();
		};
	}

	/// <summary>
	/// Same callback contract as DoAnimalpediaTutorial.
	/// </summary>
	public void DoDiscoTutorial(Action afterAction)
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("Discos") == 1;
		
		if(isComplete)
		{
			afterAction();
			return;
		}

		string[] textbuttonMessages = new string[] {"Discos are so much fun\nyour animals won't\nwant to sleep!", "During a disco, your\nzoo earns DOUBLE the\nnormal amount.", "When a disco ends, all\nyour animals will be\nFULLY AWAKE!"};

		TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
		Core.popupManager.ShowPopup(tutorialPopup);
		
		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			// If player has no bux, give 1
			if(Core.playerData.bux == 0)
			{
				// Only tops up from zero; a player holding any bux gets nothing here.
				Core.accountant.ModifyBux(1, "Tutorial");
			}

			Core.playerData.tutorialAccounts.Set("Discos", 1);
			afterAction();
		};
	}
	public bool HasDoneDiscoTutorial()
	{
		return Core.playerData.tutorialAccounts.Get("Discos") == 1;
	}

	public bool DoSpaceUnlockTutorial()
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("SpaceUnlock") == 1;
		
		if(isComplete)
		{
			return false;
		}

		string[] textbuttonMessages = new string[] {"Wow! Your zoo is now\nbig enough to support\na LAUNCH PAD for\nspace ships!", "You can find it to\nthe left of the Helipad."};
		TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
		Core.popupManager.ShowPopup(tutorialPopup);
		
		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			Core.playerData.tutorialAccounts.Set("SpaceUnlock", 1);
		};
		
		return true;
	}
	
	/// <summary>
	/// Reached from HandleActiveLotChange only when questing is enabled and the launch pad lot is
	/// active.
	/// </summary>
	public bool DoLaunchpadLotTutorial()
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("LaunchpadLot") == 1;
		
		if(isComplete)
		{
			return false;
		}

		string[] textbuttonMessages = new string[] {"This is the LAUNCH PAD!", "From here you can launch\nspecial space rescues\nusing SPACE COINS!", "Earn Space Coins by\ncompleting SPACE\nREQUESTS to the left\nof the Launch Pad."};
		TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
		Core.popupManager.ShowPopup(tutorialPopup);
		
		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			Core.playerData.tutorialAccounts.Set("LaunchpadLot", 1);
		};
		
		return true;
	}

	/// <summary>
	/// Same callback contract as DoAnimalpediaTutorial.
	/// </summary>
	public void DoNewspapersTutorial(Action afterAction)
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("Newspapers") == 1;
		
		if(isComplete)
		{
			afterAction();
			return;
		}
		
		string[] textbuttonMessages = new string[] {"Newspaper reviews will\ntell you how your zoo\nis doing, and what you\nshould work on."};
		TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
		Core.popupManager.ShowPopup(tutorialPopup);
		
		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			Core.playerData.tutorialAccounts.Set("Newspapers", 1);
			afterAction();
		};
	}

	public void DoLevelUpAnimalTutorial(AnimalData animal)
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("LevelUpAnimal") == 1;
		
		if(isComplete)
		{
			return;
		}

		// The popup waits 0.3 s and the flag is written only on tap, so repeated level-ups before
		// then can schedule more popups.
		Futile.instance.StartDelayedCallback(() => {
			string[] textbuttonMessages = new string[] {"Your " + animal.title + " habitat\njust leveled up!", "Leveling up makes animals\nstay awake longer and\n earn coins faster!", "A level up happens\nevery 5 animals!"};
			TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
			Core.popupManager.ShowPopup(tutorialPopup);
			
			tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
			{
				Core.playerData.tutorialAccounts.Set("LevelUpAnimal", 1);
			};
		}, 0.3f);
	}

	/// <summary>
	/// Returns true as soon as the delayed popup is scheduled, before it shows. GiveTrophyDisco
	/// uses that result to start its Bronze-length disco right away.
	/// </summary>
	public bool DoLevelUpTrophyTutorial(AnimalData animal)
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("LevelUpTrophy") == 1;
		
		if(isComplete)
		{
			return false;
		}

		Futile.instance.StartDelayedCallback(() => {
			string[] textbuttonMessages = new string[] {"You just got a\nfreedom trophy!", "With every 10 animals you\nrelease, you will earn\na better trophy!", "You can see your trophies\nin the trophy gardens.", "Your " + animal.titlePlural + " have\ndecided to throw you a\n1-minute disco party\nin appreciation!"};
			TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
			Core.popupManager.ShowPopup(tutorialPopup);
			
			tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
			{
				Core.playerData.tutorialAccounts.Set("LevelUpTrophy", 1);
			};
		}, 0.3f);
		
		return true;
	}
	/// <summary>
	/// Skipped when either FirstHat or ManageHats is done. The lost-hat flag only adds an extra
	/// opening message, and only FirstHat is written on tap.
	/// </summary>
	public void DoFirstHatTutorial(bool comingFromLostHat)
	{
		bool manageHatsComplete = Core.playerData.tutorialAccounts.Get("ManageHats") == 1;
		bool isComplete = Core.playerData.tutorialAccounts.Get("FirstHat") == 1 || manageHatsComplete;
		
		if(isComplete)
		{
			return;
		}
		
		string[] textbuttonMessages;
		// If we're coming from a lost hat, give some context
		if(comingFromLostHat)
		{
			textbuttonMessages = new string[] {"One of your animals now\nhas a hat!", "You can manage your\nanimals' hats by tapping\nthe animal info button\nin the bottom left of\nthe habitat."};
		}else{
			textbuttonMessages = new string[] {"You can manage your\nanimals' hats by tapping\nthe animal info button\nin the bottom left of\nthe habitat."};
		}
		
		TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
		Core.popupManager.ShowPopup(tutorialPopup);
		
		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			Core.playerData.tutorialAccounts.Set("FirstHat", 1);
		};
	}
	
	public void DoManageHatsTutorial()
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("ManageHats") == 1;
		
		if(isComplete)
		{
			return;
		}
		
		string[] textbuttonMessages = new string[] {"This is where you\ncan manage your\nanimals' hats!", "Drag a hat from the\nhat list to an animal,\nor vice versa.", "You can also buy more\nhats for your animals\nusing the button in the\ntop right."};
		TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
		Core.popupManager.ShowPopup(tutorialPopup);
		
		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			Core.playerData.tutorialAccounts.Set("ManageHats", 1);
		};
	}
	
	public bool DoToyShopUnlockTutorial()
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("ToyShopUnlock") == 1;
		
		if(isComplete)
		{
			return false;
		}

		string[] textbuttonMessages = new string[] {"A Ball Shop has opened\nat your zoo entrance!", "You can go there to\nbuy balls for your\nanimals to play with!"};
		TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
		Core.popupManager.ShowPopup(tutorialPopup);
		
		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			Core.playerData.tutorialAccounts.Set("ToyShopUnlock", 1);
		};
		
		return true;
	}
	
	public void DoManageToysTutorial()
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("ManageToys") == 1;
		
		if(isComplete)
		{
			return;
		}
		
		string[] textbuttonMessages = new string[] {"Welcome to the\nBall Shop!", "This is where you can buy\nballs for your animals\nand choose which ball\neach animal uses.", "Select an animal\nin the top list, then\nuse the ball buttons\nto choose a ball."};
		TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
		Core.popupManager.ShowPopup(tutorialPopup);
		
		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			Core.playerData.tutorialAccounts.Set("ManageToys", 1);
		};
	}

	/// <summary>
	/// Shares the FiveAnimal gate with CanGiveBux, so both unlock on the same tap.
	/// </summary>
	public bool CanShowMoreAttemptsPopup()
	{
		return Core.playerData.tutorialAccounts.Get("FiveAnimal") == 1;
	}
	
	/// <summary>
	/// RecalculateTipWeights reads this to zero or enable the Bux1 tip weight.
	/// </summary>
	public bool CanGiveBux()
	{
		return Core.playerData.tutorialAccounts.Get("FiveAnimal") == 1;
	}

	/// <summary>
	/// Tips unlock after the first explore tutorial's OK tap.
	/// </summary>
	public bool CanGiveTips()
	{
		return Core.playerData.tutorialAccounts.Get("FirstExplore") == 1;
	}
	
	/// <summary>
	/// Same one-time pattern keyed FirstBus, with no return value for callers.
	/// </summary>
	public void HandleBusSectionStart()
	{
		bool isComplete = Core.playerData.tutorialAccounts.Get("FirstBus") == 1;
		
		if(isComplete)
		{
			return;
		}
		
		string[] textbuttonMessages = new string[] {"Oh no! The animals have\ntaken over a party bus!\n", "They're not very good\nat driving so they'll\nneed your help.", "Keep the bus from\ncrashing for as\nlong as possible!"};
		TutorialPopup tutorialPopup = new TutorialPopup(100, textbuttonMessages);
		Core.popupManager.ShowPopup(tutorialPopup);
		
		tutorialPopup.okButton.SignalTap += delegate(SimpleButton but)
		{
			Core.playerData.tutorialAccounts.Set("FirstBus", 1);
		};
	}
}
