/*
 * Turns game events into one-shot sound cues through the shared static FXManager, choosing clip
 * path, volume, pan, pitch and delay for each. PlaySound takes these positionally in that order,
 * as the animal and rescue-tab calls show. Preload loads a fixed set of clips up front. Animal
 * cues all go through PlayAnimalSound and its random pitch, with pan and loudness taken from the
 * sprite's global x by the two position helpers. Aircraft cues start the engine clip and then
 * tween the returned AudioSource's volume down to silence.
 */
using UnityEngine;

public class FXPlayer
{
    /// <summary>
    /// Static and never assigned here, so it must be set before Preload or any cue runs; every
    /// method dereferences it and would throw NullReferenceException while it is null.
    /// </summary>
    public static FXManager manager;

    /// <summary>
    /// Loads a fixed list of clip paths ahead of play; several cues below, such as BonusPing,
    /// Mystery, CashRegister and the bus clips, are not in this list.
    /// </summary>
    public static void Preload()
    {
        manager.LoadAudioClip("InZoo/WakeUp");
        manager.LoadAudioClip("Joy/CollectBux");
        manager.LoadAudioClip("Joy/CollectCoin");
        manager.LoadAudioClip("Rescue/RevealCoin");
        manager.LoadAudioClip("Rescue/RevealBux");
        manager.LoadAudioClip("Joy/CollectCoinSmall");
        manager.LoadAudioClip("Joy/CollectGoodCoin"); // sparkly coin for 100
        manager.LoadAudioClip("InZoo/GotNewCard");
        manager.LoadAudioClip("Rescue/CollectAnimal");

        manager.LoadAudioClip("InZoo/ThrowTip");
        manager.LoadAudioClip("UI/Popup");
        manager.LoadAudioClip("UI/ButtonTap");
        manager.LoadAudioClip("InZoo/Slide");
        manager.LoadAudioClip("UI/SlideOpen");
        manager.LoadAudioClip("UI/SlideClose");
        manager.LoadAudioClip("UI/ShowToast");
        manager.LoadAudioClip("Rescue/RescueTileTap");

        manager.LoadAudioClip("Rescue/RevealAnimal");
        manager.LoadAudioClip("Rescue/RevealGrid");

        manager.LoadAudioClip("InZoo/Aircraft_Heli");
        manager.LoadAudioClip("InZoo/Aircraft_Balloon");
    }

    public static void PenFinishedConstruction()
    {
        manager.PlaySound("InZoo/BonusPing", 0.3f);
    }

    // *** Missing animal
    public static void MissingAnimal_ExclamationMarkTick()
    {
        // Pitch 1.2 lifts the tick above normal speed, and pan 0 keeps it centred.
        manager.PlaySound("InZoo/AnimalTick", 0.25f, 0f, 1.2f);
    }

    public static void MissingAnimal_OpenCard()
    {
        manager.PlaySound("InZoo/Mystery", 0.7f);
    }

    public static void MissingAnimal_FoundSingle(AnimalData animal)
    {
        manager.PlaySound("InZoo/BonusPing", 0.6f);
        // Plays a ping plus the found animal's own call; animal and its region must be non-null
        // because PlayAnimalSound builds the clip path from both slugs.
        FXPlayer.PlayAnimalSound(animal, 1f);
    }

    public static void MissingAnimal_FoundAll()
    {
        // The fifth argument delays the chime by 0.3 seconds.
        manager.PlaySound("Rescue/CollectAnimal", 0.3f, 0f, 1f, 0.3f);
    }

    // *** Lost Hat
    public static void LostHat_OpenCard()
    {
        manager.PlaySound("InZoo/Mystery", 0.7f);
    }

    public static void LostHat_Found(AnimalData animal)
    {
        manager.PlaySound("InZoo/BonusPing", 0.6f);
        // Both cues are requested at once, but the collect chime's fifth argument holds it back
        // 0.3 seconds behind the ping.
        manager.PlaySound("Rescue/CollectAnimal", 0.3f, 0f, 1f, 0.3f);
    }

    public static void LostHat_BuyHat()
    {
        manager.PlaySound("Joy/Trumpets", 0.8f);
    }

    public static void LostHat_Reward()
    {
        manager.PlaySound("InZoo/CashRegister", 1f);
    }

    // *** Happy Events
    public static void HappyEvent_OpenCard()
    {
        manager.PlaySound("Joy/Trumpets", 0.8f);
    }

    public static void HappyEvent_Complete()
    {
        manager.PlaySound("InZoo/CashRegister", 1f);
    }

    // *** Aircrafts!
    public static void FlyAircraftDown(AircraftData aircraft)
    {
        // A null aircraft plays nothing and starts no tween.
        if (aircraft == null) {
            return;
        }

        string soundName = aircraft.soundName;

        // The clip path is "InZoo/Aircraft_" plus soundName, so soundName "Heli" gives the
        // preloaded InZoo/Aircraft_Heli. Pan 0.01 is almost centred, and volume and pitch come
        // from the aircraft.
        AudioSource source = manager.PlaySound(
            "InZoo/Aircraft_" + soundName,
            aircraft.soundVolume,
            0.01f,
            aircraft.soundPitch
        );

        // Clears any tween already on this source so two fades cannot fight over volume, then
        // fades from soundVolume to 0 over 1.7 seconds; false makes 0 an absolute target rather
        // than an offset.
        Go.killAllTweensWithTarget(source);
        Go.to(source, 1.7f, new TweenConfig().floatProp("volume", 0f, false));
    }

    public static void FlyAircraftUp(AircraftData aircraft)
    {
        if (aircraft == null) {
            return;
        }
        string soundName = aircraft.soundName;

        AudioSource source = manager.PlaySound(
            "InZoo/Aircraft_" + soundName,
            aircraft.soundVolume,
            0.01f,
            aircraft.soundPitch
        );

        // Same fade as the descent: volume reaches 0 after 1.7 seconds, whatever the clip's own
        // length.
        Go.killAllTweensWithTarget(source);
        Go.to(source, 1.7f, new TweenConfig().floatProp("volume", 0f, false));
    }

    public static void OpenHangar()
    {
        manager.PlaySound("InZoo/Hangar", 0.07f);
    }

    public static void BuyAircraft(AircraftData aircraft)
    {
        manager.PlaySound("Rescue/CollectAnimal", 0.1f);
        // Layers the collect chime under the engine sound, so a null aircraft still gets the chime
        // but no engine.
        FlyAircraftDown(aircraft);
    }

    // *** TIER UPGRADE
    public static void GotTierUpgrade()
    {
        manager.PlaySound("Joy/Trumpets", 0.8f);
    }

    // *** Trophies
    public static void GotTrophyGarden()
    {
        manager.PlaySound("Joy/Trumpets", 0.8f);
    }

    // *** Wake up in zoo
    public static void WakeUpAnimals()
    {
        manager.PlaySound("InZoo/WakeUp", 0.25f, 0f, 1.5f);
    }

    public static void SellAnimal_OpenCard()
    {
        OpenCard();
    }

    public static void SellAnimal_Complete()
    {
        manager.PlaySound("InZoo/CashRegister", 1f);
    }

    public static void GotNewCardNotification()
    {
        manager.PlaySound("InZoo/GotNewCard", 0.3f);
    }

    public static void OpenCard()
    {
        manager.PlaySound("InZoo/OpenCard", 0.3f);
    }

    public static void Tip_Collect(CoinType coinType)
    {
        // There are three tiers by coin value. Negative coins mark bux, 100 or more gets the
        // sparkly clip, and smaller coins get a pitch that rises with index. For example, index 4
        // plays at 1 + 4 × 0.05 = 1.2.
        if (coinType.coins < 0) { // bux
            manager.PlaySound("Joy/CollectBux", 0.4f);
        } else if (coinType.coins >= 100) {

            manager.PlaySound("Joy/CollectGoodCoin", 0.35f);

        } else {
            manager.PlaySound(
                "Joy/CollectCoin",
                0.3f,
                0f,
                1f + coinType.index * 0.05f,
                0f
            );
        }
    }

    public static void Tip_Throw(CoinType coinType)
    {
        manager.PlaySound("InZoo/ThrowTip", 0.6f);
    }

    public static void MooBubble_Animal(AnimalEntity animalEntity)
    {
        // Animals that are null or whose sprite is off stage stay silent; when the entity exists,
        // mainSprite must too, since it is dereferenced.
        if (animalEntity == null || !animalEntity.mainSprite.isOnStage) {
            return;
        }

        // This is the global position of the sprite's local origin, and only its x is used, for
        // both pan and distance fading.
        Vector2 localPos = animalEntity.mainSprite.LocalToGlobal(Vector2.zero);

        float pan = FXPlayer.GetPanForAnimalPos(localPos.x);
        float volumeMod = FXPlayer.GetVolumeModForAnimalPos(localPos.x);
        // The base volume 0.75 is scaled by distance, so an animal just past the screen edge gets
        // about 0.75 × 0.5 = 0.375.
        float volume = 0.75f * volumeMod;

        FXPlayer.PlayAnimalSound(animalEntity.animalData, volume, pan);
    }


    public static void MooBubble_Sleep(AnimalEntity animalEntity)
    {
        if (animalEntity == null || !animalEntity.mainSprite.isOnStage) {
            return;
        }

        Vector2 localPos = animalEntity.mainSprite.LocalToGlobal(Vector2.zero);


        float pan = FXPlayer.GetPanForAnimalPos(localPos.x);
        float volumeMod = FXPlayer.GetVolumeModForAnimalPos(localPos.x);
        // Sleep sounds go through the same pan and distance factors from a quieter 0.35 base.
        float volume = 0.35f * volumeMod;

        FXPlayer.PlayAnimalSleepSound(animalEntity.animalData, volume, pan);
    }

    public static void MooBubble_Visitor(VisitorEntity visitorEntity)
    {
        // Picks one of three talk clips at random, at a fixed 0.2 volume with no position-based
        // pan.
        string name = RXRandom.GetRandomString(new string[] { "InZoo/VisitorTalk1", "InZoo/VisitorTalk2", "InZoo/VisitorTalk3" });
        manager.PlaySound(name, 0.2f);
    }

    public static void SlideZoo(int numLots)
    {
        // The lot count is scaled to 0–1 over 30 lots, so longer slides sound louder and higher.
        // 15 lots gives pitch 1.0 and volume 0.35; 30 or more caps at 1.1 and 0.6; 0 or negative
        // gives 0.9 and 0.1.
        float perc = Mathf.Clamp01((float)numLots / 30f);
        float pitch = 0.9f + 0.2f * perc;
        float volume = 0.1f + perc * 0.5f;
        manager.PlaySound("InZoo/Slide", volume, 0f, pitch);
    }

    public static void DoHurry()
    {
        // Reuses the more-attempts clip, sped up to pitch 1.5.
        manager.PlaySound("Rescue/MoreAttempts", 0.3f, 0f, 1.5f);
    }

    public static void BusTap()
    {
        manager.PlaySound("InZoo/BonusPing", 0.6f);
    }

    public static void BusCorrectTaps()
    {
        manager.PlaySound("Rescue/CollectAnimal", 0.3f, 0f, 1f, 0.3f);
    }


    public static void PopupOpen()
    {
        manager.PlaySound("UI/Popup", 0.5f);
    }

    public static void NormalButtonTap()
    {
        manager.PlaySound("UI/ButtonTap", 0.5f);
    }

    public static void DisabledButtonTap()
    {
        manager.PlaySound("UI/ButtonDisabled", 0.2f);
    }

    public static void MinimapPlotTap()
    {
        manager.PlaySound("UI/ButtonTap", 0.5f);
    }

    // panel sfx

    public static void PanelSlideOpen()
    {
        manager.PlaySound("UI/SlideOpen", 0.5f);
    }

    public static void PanelSlideClosed()
    {
        // Only the path is passed, so PlaySound's default volume and other defaults apply.
        manager.PlaySound("UI/SlideClose");
    }


    // dz toast

    public static void ShowToast()
    {
        manager.PlaySound("UI/ShowToast");
    }

    public static void CloseToast()
    {
        // Closing a toast reuses the panel-close clip.
        manager.PlaySound("UI/SlideClose");
    }

    // paper review

    public static void OpenPaperReviewPopup()
    {
        manager.PlaySound("InZoo/OpenNewspaper", 0.4f);
    }

    public static void ResetGame()
    {
        manager.PlaySound("InZoo/Mystery", 0.8f);
    }

    public static void OpenDZNews()
    {
        manager.PlaySound("InZoo/OpenNewspaper", 0.5f);
    }

    public static void DragHatToStorage()
    {
        manager.PlaySound("UI/SlideOpen", 1f);
    }

    public static void DragHatFromStorage()
    {
        manager.PlaySound("UI/SlideClose", 1f);
    }


    // (dz) Rescue

    public static void OutOfScratches()
    {
        manager.PlaySound("Rescue/OutOfAttempts", 0.6f);
    }

    public static void CollectAnimalToken()
    {
        manager.PlaySound("Rescue/CollectAnimal", 0.15f, 0f, 1f, 0.1f);
    }

    public static void CollectRescueTip(CoinType coinType)
    {
        // Uses the same value tiers as tip collection in the zoo.
        FXPlayer.Tip_Collect(coinType);
    }

    public static void RescueTileTap()
    {
        manager.PlaySound("Rescue/RescueTileTap", 0.5f);
    }

    public static void ShowRescueTab(float delay)
    {
        // The caller's delay goes through unchanged as the fifth argument, so the caller decides
        // when the slide sound starts.
        manager.PlaySound("UI/SlideOpen", 0.7f, 0f, 1f, delay);
    }

    public static void RescueStart(RegionData region, float delay)
    {
        DZDebug.Log("RESCUE START PER REGION SOUND");
    }


    public static void RescueRevealAnimal(AnimalData animal)
    {
        manager.PlaySound("Rescue/RevealAnimal", 0.3f);
        // The reveal sting at 0.3 and the animal's call at 0.2 both start at once.
        FXPlayer.PlayAnimalSound(animal, 0.2f);

    }

    public static void RescueRevealCoin(CoinType coinType)
    {
        // Only the sign of coins matters here: negative means bux, and anything else, however
        // large, uses the plain coin reveal.
        if (coinType.coins < 0) { // bux

            manager.PlaySound("Rescue/RevealBux", 0.4f);
        } else {
            manager.PlaySound("Rescue/RevealCoin", 0.4f);
        }
    }


    public static void RewardPopupOpen(float delay)
    {
        manager.PlaySound("UI/Popup", 0.5f, 0f, 1f, delay);
    }

    public static void RescueRevealGrid()
    {
        manager.PlaySound("Rescue/RevealGrid", 0.2f);
    }

    public static void RescueGameOver(float delay)
    {
        // Adds a fixed 0.4 seconds to the caller's delay, so delay 1 starts the pitch-1.5 clip at
        // 1.4 seconds.
        manager.PlaySound("Rescue/GameOver", 0.6f, 0f, 1.5f, delay + 0.4f);
    }

    public static void OpenMoreAttempts(float delay)
    {
        manager.PlaySound("Rescue/OutOfAttemptsPopup", 0.2f, 0f, 1f, delay);
    }

    public static void GotMoreAttempts()
    {
        manager.PlaySound("Rescue/MoreAttempts", 0.3f, 0f, 1f, 0f);
    }

    public static void RescueDone()
    {
        manager.PlaySound("Rescue/RescueDone", 0.5f, 0f, 1.2f, 0f);
    }

    public static void AnimalUpped()
    {

    }

    public static void AnimalLeveled()
    {
        manager.PlaySound("Rescue/LevelUp", 0.4f, 0f, 1f, 0.1f);
    }



    public static void AddAnimalToZoo()
    {
        // The add-to-zoo, donate and send-to-space taps all share this clip at 0.5.
        manager.PlaySound("Rescue/AddToZoo", 0.5f);
    }

    public static void DonateAnimalTap()
    {
        manager.PlaySound("Rescue/AddToZoo", 0.5f);
    }

    public static void SendToSpaceTap()
    {
        manager.PlaySound("Rescue/AddToZoo", 0.5f);
    }

    public static void QuestComplete()
    {
        manager.PlaySound("Rescue/CollectAnimal", 0.3f);
    }


    public static void DoCoinBurst()
    {
        manager.PlaySound("Joy/CollectCoinSmall", 0.2f);
    }

    public static void DoBuxBurst()
    {
        manager.PlaySound("Joy/CollectBux", 0.15f, 0f, 1.3f);
    }

    public static void RefreshQuests()
    {
        manager.PlaySound("InZoo/BonusPing", 0.3f);
    }

    /// <summary>
    /// Pitch is 1.2 plus a random offset within ±0.15, so each call lands between 1.05 and 1.35.
    /// The path is "Animals/" + region slug + "/" + animal slug, so animal and animal.region must
    /// be non-null.
    /// </summary>
    public static void PlayAnimalSound(AnimalData animal, float volume, float pan = 0)
    {
        float pitch = 1.2f + RXRandom.Range(-0.15f, 0.15f);
        string filepath = "Animals/" + animal.region.slug + "/" + animal.slug;
        manager.PlaySound(filepath, volume, pan, pitch);
    }

    public static void PlayAnimalSleepSound(AnimalData animal, float volume, float pan = 0)
    {
        float pitch = 1.2f + RXRandom.Range(-0.15f, 0.15f);
        // Every animal uses one shared sleep clip, with the same random pitch spread as the awake
        // calls.
        manager.PlaySound("Animals/sleep", volume, pan, pitch);
    }

    /// <summary>
    /// Converts x to stereo pan by dividing by half the screen width, treating x = 0 as the screen
    /// centre. x = halfWidth/2 gives 0.5, and anything past either edge clamps to −1 or 1.
    /// </summary>
    public static float GetPanForAnimalPos(float globalXPos)
    {
        float xPos = globalXPos;
        float pan = xPos / Futile.screen.halfWidth;
        pan = Mathf.Clamp(pan, -1f, 1f);
        return pan;
    }

    /// <summary>
    /// Returns 1 anywhere on screen. Past an edge it drops to 0.5 and then falls linearly to 0 one
    /// full screen width beyond. With width 1000, x = 750 is 250 past the edge, so mod is 0.25 and
    /// the result is (1 − 0.25) × 0.5 = 0.375.
    /// </summary>
    public static float GetVolumeModForAnimalPos(float globalXPos)
    {
        float xPos = globalXPos;

        float xDist = Mathf.Max(0, Mathf.Abs(xPos) - Futile.screen.halfWidth);
        float mod = Mathf.Min(1f, xDist / Futile.screen.width);
        float volMod = xDist > 0 ? (1f - mod) * 0.5f : 1f;

        return volMod;
    }

    // bus game
    public static void BusSectionStart()
    {
        manager.PlaySound("Rescue/MoreAttempts", 0.5f);
    }

    public static void BusExplode()
    {
        manager.PlaySound("Bus/BusCrash", 0.5f);
    }

    public static void BusPassCar()
    {
        if (BusGame.instance != null) {
            // Pitch climbs with score and has no cap: 0 gives 0.95, 100 gives 1.1 and 200 gives
            // 1.25. The score is cast to float before dividing, so low scores are not truncated to
            // 0.
            float pitch = 0.95f + 0.3f * (float)BusGame.instance.score / 200f;
            manager.PlaySound("Bus/BusPass", 0.09f, 0f, pitch);
        }
    }

    public static void BusFlap()
    {
        // A random pitch between 0.95 and 1 keeps repeated flaps from sounding identical.
        manager.PlaySound("Bus/BusFlap", 0.5f, 0f, RXRandom.Range(0.95f, 1f));
    }

    public static void BusBeatHighscore()
    {
        manager.PlaySound("Bus/BusBeatHighscore", 0.7f);
    }

    public static void BusFinishWithHighscore()
    {
        manager.PlaySound("Rescue/CollectAnimal", 0.3f);
    }

    public static void BusPickMode()
    {
        manager.PlaySound("Rescue/AddToZoo", 0.3f);
    }

    public static void BusStart()
    {
        manager.PlaySound("Rescue/LevelUp", 0.3f);
    }
}
