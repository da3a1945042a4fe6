/*
 * Shows the popup that follows a completed scratch. It reveals the main token's animal and grants
 * the reward right away. It then offers either adding the animal to the zoo or, when its pen is
 * already full, releasing it for coins or holding it for a space quest. The constructor picks the
 * branch, applies what is granted at once (XP, the zoo entry or freeing) and starts staggered
 * scale-in tweens. The tap handlers pay coins or hold the animal and then call Close, which flies
 * the collected tokens, fades the page's blocker and this popup, and returns control to the
 * ScratchPage when the blocker fade ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RewardPopup : FContainer
{
  public FSprite bgSprite;
  public DualLabel youGotLabel;
  public DualLabel animalTitle;
  public SimpleButton addButton;
  public AnimalData animal;
  public AnimalToken mainToken;
  public SimpleButton spaceButton;
  private ScratchPage scratchPage;
  /// <summary>
  /// Tokens moved into this popup on Close; the first one decides which animal is rewarded, so the
  /// list must not be empty.
  /// </summary>
  private List<AnimalToken> tokensToCollect;
  public CircularParticleSystem rewardPS;
  public FContainer levelBar;
  /// <summary>
  /// Set only on the full-pen path and paid out by HandleDonateTap.
  /// </summary>
  public int freedomCoins;
  public bool didLevelUp;
  /// <summary>
  /// True when the constructor already freed the animal, so the release tap only pays coins and
  /// closes instead of freeing it again.
  /// </summary>
  public bool didAlreadyDonate;

  public RewardPopup(ScratchPage scratchPage, AnimalToken mainToken, List<AnimalToken> tokensToCollect)
  {
    this.scratchPage = scratchPage;
    this.mainToken = mainToken;
    this.tokensToCollect = tokensToCollect;

    mainToken.tokenAnimal.Reveal();
    const float offsetY = -3;

    AddChild(rewardPS = new CircularParticleSystem(mainToken.animal.bigElement, 65, 0.5f, 100, 70f, 35));
    rewardPS.shouldRotate = true;
    rewardPS.y = offsetY;
    rewardPS.particleDef.startColor = new Color(1, 1, 1, 0.5f);
    rewardPS.particleDef.endColor = new Color(1, 1, 1, 0);
    rewardPS.shader = FShader.Additive;

    AddChild(bgSprite = new FSprite(scratchPage.basePath + "RewardPopup"));
    bgSprite.y = offsetY;

    animal = tokensToCollect[0].animal;
    RegionTheme theme = scratchPage.theme;
    AddChild(youGotLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "YOU RESCUED " + animal.titleArticle.ToUpper(), theme.lightTextColor, DZColors.TEXT_SHADOW));
    AddChild(animalTitle = new DualLabel(DZFonts.MEDIUM_BOLD, animal.title.ToUpper() + "!", theme.whiteTextColor, DZColors.TEXT_SHADOW));
    animalTitle.shadowLabel.y += 0.5f;

    // Long titles scale to 1.5 instead of 2; this value is only the target of the title's scale-in
    // tween further down.
    float animalTitleScale;
    if (animal.hasLongTitle)
    {
      animalTitleScale = 1.5f;
    }
    else
    {
      animalTitleScale = 2f;
    }

    Core.playerData.IncreaseXP(5);

    PenData penData = Core.zooData.GetPenForAnimal(animal);
    int gotFreedCount;
    float extraOffset = 0;
    // A full pen means the animal cannot be added, so it is released for freedomCoins; if a quest
    // can use it, the player may instead send it to space.
    if (penData != null && penData.count == Config.MAX_ANIMALS_PER_PEN)
    {
      freedomCoins = animal.GetFreedomCoins();
      AddChild(addButton = new SimpleButton("RELEASE", 62, 30, SimpleButtonColor.Green, true));
      addButton.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD, "+" + DZUtils.Commafy(freedomCoins.ToString()) + DZFonts.COIN_WITH_SPACE, DZColors.LIGHT_YELLOW, DZColors.TEXT_SHADOW), 4, -3);
      addButton.SignalTap += HandleDonateTap;

      if (Core.questManager.canQuest && Core.questManager.CheckAnimalQuestable(animal))
      {
        // Blinking bar: freeing waits for the player's choice, so nothing is freed or submitted to
        // the leaderboard here.
        AddChild(levelBar = new AniFreedomLevelBar(animal, animal.GetFreedCount(), LevelBarMode.Blinking));

        // launch into space instead
        AddChild(spaceButton = new SimpleButton("PREP FOR\nSPACE", 62, 30, SimpleButtonColor.Pink, true));
        spaceButton.mainLabel.y += 0.5f;
        spaceButton.SignalTap += HandleSendToSpaceTap;
      }
      else
      {
        // No quest option, so the animal is freed and the leaderboard updated right away; the
        // release button then only collects the coins.
        AddChild(levelBar = new AniFreedomLevelBar(animal, animal.GetFreedCount(), LevelBarMode.Animated));
        didAlreadyDonate = true;
        animal.Free();
        gotFreedCount = Core.zooData.GetZooFreedCount();
        LeaderboardManager.SubmitFreedAnimals(gotFreedCount);
        didLevelUp = (levelBar as AniFreedomLevelBar).IsLevelUp();
      }
    }
    else
    {
      AddChild(levelBar = new AniSingleLevelBar(penData, true));
      AddChild(addButton = new SimpleButton("ADD TO ZOO", 80, 30, SimpleButtonColor.Green, true));
      addButton.SignalTap += HandleAddTap;
      // The animal joins the zoo here in the constructor; the ADD TO ZOO tap only plays a sound
      // and closes.
      Core.zooData.AddAnimalToZoo(animal);

      didLevelUp = (levelBar as AniSingleLevelBar).IsLevelUp();
    }

    // After a level-up the buttons scale in at 1.6 s instead of 0.7 s.
    if (didLevelUp)
    {
      extraOffset += 0.9f;
    }

    youGotLabel.y = offsetY + 65;
    animalTitle.y = youGotLabel.y - 11;
    levelBar.y = offsetY - 23;
    addButton.y = offsetY - 52.25f;

    FXPlayer.RewardPopupOpen(0.3f);

    if (spaceButton != null)
    {
      // Two buttons on one row: space at x -31, add/release at -31 + 63 = 32.
      spaceButton.x = -31;
      addButton.x = spaceButton.x + 63;
      spaceButton.y = addButton.y;
      spaceButton.scale = 0;
      Go.to(spaceButton, 0.4f, new TweenConfig().setDelay(0.7f + extraOffset).floatProp("scale", 1).setEaseType(EaseType.BackOut));
    }
    rewardPS.scale = 0;
    Go.to(rewardPS, 0.4f, new TweenConfig().setDelay(0.3f).floatProp("scale", 1).setEaseType(EaseType.BackOut));

    bgSprite.scale = 0;
    Go.to(bgSprite, 0.4f, new TweenConfig().setDelay(0.3f).floatProp("scale", 1).setEaseType(EaseType.BackOut));

    youGotLabel.scale = 0;
    Go.to(youGotLabel, 0.4f, new TweenConfig().setDelay(0.5f).floatProp("scale", 1).setEaseType(EaseType.BackOut));

    animalTitle.scale = 0;
    Go.to(animalTitle, 0.4f, new TweenConfig().setDelay(0.6f).floatProp("scale", animalTitleScale).setEaseType(EaseType.BackOut));

    addButton.scale = 0;
    Go.to(addButton, 0.4f, new TweenConfig().setDelay(0.7f + extraOffset).floatProp("scale", 1).setEaseType(EaseType.BackOut));

    levelBar.scale = 0;
    // ShowLevelBar runs only after the bar has finished scaling in, at 0.5 + 0.4 = 0.9 s.
    Go.to(levelBar, 0.4f, new TweenConfig().setDelay(0.5f).floatProp("scale", 1).setEaseType(EaseType.BackOut).onComplete(ShowLevelBar));
  }

  /// <summary>
  /// Starts the bar's own show animation and, on a level-up, the matching celebration: the level-up
  /// tutorial for a zoo addition, a trophy disco for a freed animal.
  /// </summary>
  private void ShowLevelBar(AbstractTween obj)
  {
    if (levelBar is AniSingleLevelBar)
    {
      (levelBar as AniSingleLevelBar).Show();
      if (didLevelUp)
      {
        Core.tutor.DoLevelUpAnimalTutorial(animal);
      }
    }
    else if (levelBar is AniFreedomLevelBar)
    {
      (levelBar as AniFreedomLevelBar).Show();

      // In the Blinking case didLevelUp stays false because nothing was freed yet; HandleDonateTap
      // checks the level-up itself after freeing.
      if (didLevelUp)
      {
        TrophyType trophyType = (levelBar as AniFreedomLevelBar).newTrophy;
        Core.tutor.GiveTrophyDisco(animal, trophyType);
      }
    }
  }

  private void HandleAddTap(SimpleButton button)
  {
    FXPlayer.AddAnimalToZoo();
    Close(0);
  }

  void HandleSendToSpaceTap(SimpleButton button)
  {
    // When HoldAnimal returns false the popup stays open behind an alert, so the player can still
    // release the animal instead.
    if (Core.questManager.HoldAnimal(animal))
    {
      (levelBar as AniFreedomLevelBar).StopBlinking();
      FXPlayer.SendToSpaceTap();
      Close(0);
    }
    else
    {
      int n = Config.MAX_HELD_ANIMALS;
      string msg = "Sorry, you already have\n" + n + " Space Pen " + animal.titlePlural + "!\n\nThat's the maximum allowed\nof a single animal type.";

      AlertPopup popup = new AlertPopup("Full of " + animal.titlePlural + "", msg, 128, false);
      Core.popupManager.ShowPopup(popup);
    }
  }

  private void HandleDonateTap(SimpleButton button)
  {
    FXPlayer.DonateAnimalTap();

    // award points
    Core.accountant.ModifyCoins(freedomCoins, "freeAnimal");

    // Only in the questable case does freeing happen here; otherwise the constructor already did
    // it.
    if (didAlreadyDonate)
    {
      Close(0);
    }
    else
    {
      animal.Free();

      int newFreedCount = Core.zooData.GetZooFreedCount();
      LeaderboardManager.SubmitFreedAnimals(newFreedCount);

      AniFreedomLevelBar aniFreedomLevelBar = levelBar as AniFreedomLevelBar;
      // In Blinking mode the bar is stopped and forced to show the new count, and closing waits
      // 0.7 s so that change stays visible.
      if(aniFreedomLevelBar.mode == LevelBarMode.Blinking)
      {
        if (aniFreedomLevelBar.IsLevelUp())
        {
          Core.tutor.GiveTrophyDisco(animal, aniFreedomLevelBar.newTrophy);
        }

        aniFreedomLevelBar.StopBlinking();
        aniFreedomLevelBar.ForceShow();
        Close(0.7f);
      }
      else
      {
        Close(0);
      }
    }
  }

  private void Close(float delay)
  {
    // Both buttons are disabled first so a tap during the closing tweens cannot run a handler
    // again.
    if (spaceButton != null)
    {
      spaceButton.button.isTouchable = false;
    }
    addButton.button.isTouchable = false;

    // do the regular stuff to fly tokens
    for (int a = 0; a < tokensToCollect.Count; a++)
    {
      Token token = tokensToCollect[a];

      // Each token's origin is converted into this popup's space before reparenting, so the token
      // stays where it was on screen.
      Vector2 pos = OtherToLocal(token, Vector2.zero);
      token.SetPosition(pos);
      AddChild(token);
    }
    // Stops any running blocker tween so the fade-out below is not overridden.
    Go.killAllTweensWithTarget(scratchPage.blocker);
    Go.to(rewardPS, 0.25f, new TweenConfig().setDelay(delay).floatProp("scale", 0));
    // HandleCloseComplete hangs off the 0.5 s blocker fade, which ends after the popup's own 0.4 s
    // tweens.
    Go.to(scratchPage.blocker, 0.5f, new TweenConfig().setDelay(delay).floatProp("alpha", 0).onComplete(HandleCloseComplete));

    // close the reward itself
    Go.to(this, 0.4f, new TweenConfig().setDelay(delay).floatProp("scale", 0.7f).setEaseType(EaseType.BackIn));
    // removeWhenComplete takes the popup out of its container once it has faded.
    Go.to(this, 0.4f, new TweenConfig().setDelay(delay).floatProp("alpha", 0).removeWhenComplete());
  }

  /// <summary>
  /// Clears the page's popup reference and removes the blocker before HandleRewardClose, so the
  /// page no longer holds the popup when it continues.
  /// </summary>
  private void HandleCloseComplete(AbstractTween obj)
  {
    scratchPage.rewardPopup = null;
    scratchPage.blocker.RemoveFromContainer();
    scratchPage.HandleRewardClose();
  }
}
