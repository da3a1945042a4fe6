/*
 * Chooses one background song on each call from the open panel, the store popup, the current
 * section and the game state. It asks the static MusicManager to fade across only when that choice
 * changes. MusicSong pairs a resource path with a volume, and both the static songs and the region
 * songs are compared with currentSong by reference.
 */
using UnityEngine;

public class MusicSong
{
    public string resourcePath;
    public float volume;

    public MusicSong(string resourcePath, float volume)
    {
        this.resourcePath = resourcePath;
        this.volume = volume;
    }
}

public class MusicPlayer
{
    public static MusicManager manager;

    public static MusicSong IN_ZOO = new MusicSong("HappyDay", 0.3f);

    public static MusicSong DISCO = new MusicSong("Music_Disco", 0.45f);
    public static MusicSong STORE = new MusicSong("Music_Store", 0.4f);

    public static MusicSong BUS_MENU = new MusicSong("Music_Bus_Menu", 0.4f);
    public static MusicSong BUS_GAME = new MusicSong("Music_Bus_Game", 0.4f);

    /// <summary>
    /// Holds the last song handed to manager; it is null at start and while music is off, so the
    /// first call with music on always reaches PlaySong.
    /// </summary>
    public static MusicSong currentSong = null;

    /// <summary>
    /// Checks run in priority order: hat store panel, then a store-flagged popup, then the section.
    /// If no section matches, newSong stays currentSong and nothing changes.
    /// </summary>
    public static void Update()
    {
        MusicSong newSong = currentSong;

        float fadeOutDuration = 0.3f;
        float fadeInDuration = 0.2f;

        if (Core.panelManager.currentPanel is HatStorePanel) {
            newSong = STORE;
        } else if (Core.storePopupManager.currentPopup != null && Core.storePopupManager.currentPopup.shouldPlayStoreMusic) {
            newSong = STORE;
        } else if (Core.sectionManager.currentSection is ZooSection) {
            if (Core.accountant.IsDisco()) {
                fadeOutDuration = 0.2f;
                fadeInDuration = 0.01f;
                newSong = DISCO;
            } else if (Core.incidentManager.currentIncident is MissingAnimalIncident) {
                MissingAnimalIncident mia = (MissingAnimalIncident)Core.incidentManager.currentIncident;
                newSong = mia.startPen.animalData.region.song;
            } else {
                newSong = IN_ZOO;
            }
        } else if (Core.sectionManager.currentSection is ExploreSection) {
            ExploreSection exploreSection = (ExploreSection)Core.sectionManager.currentSection;
            newSong = exploreSection.currentRegion.song;
        } else if (Core.sectionManager.currentSection is BusSection) {
            // Menu music plays when no run is in progress, meaning there is no game, it has not
            // started, or it has exploded. An active run cuts in almost instantly with 0.01-second
            // fades.
            if (BusGame.instance == null || !BusGame.instance.hasStarted || BusGame.instance.hasExploded) {
                newSong = BUS_MENU;
            } else {
                fadeOutDuration = 0.01f;
                fadeInDuration = 0.01f;
                if (BusGame.instance != null && BusGame.instance.isFunky) {
                    newSong = DISCO;
                } else {
                    newSong = BUS_GAME;
                }
            }
        }

        // Turning music off overrides every choice with null, which differs from a playing song,
        // so PlaySong receives null once.
        if (!(Core.settingsData.musicOn)) {
            newSong = null;
        }

        if (newSong != currentSong) {
            // The fade lengths are written before PlaySong so this switch uses the durations
            // chosen above, for example 0.2 out and 0.01 in when disco starts.
            manager.fadeOutDuration = fadeOutDuration;
            manager.fadeInDuration = fadeInDuration;
            manager.PlaySong(newSong);
            currentSong = newSong;
        }
    }
}
