/*
 * The start class the scene's GameObject carries beside Futile and the game's other MonoBehaviours.
 * Start sets Futile up for a portrait phone, sizes the layout, loads the fonts, signs in silently a
 * player who signed in before (so Core's start-up can reach the cloud), puts Core (or the test bed)
 * on the stage and runs the start-up checks; application pauses go to Core.
 */
using UnityEngine;

public class DZMain : MonoBehaviour
{
	public static DZMain instance;
	
	/// <summary>
	/// Read by Core.SaveAllData: local notifications are scheduled on save only while this is set.
	/// </summary>
	public bool shouldSetNotifications = true;
	
	void Start()
	{
		instance = this;
		
		Futile.instance.Init(new FutileParams(Color.black));
		Config.Setup();
		
		Futile.atlasManager.LoadFont(DZFonts.TINY, DZFonts.TINY, DZFonts.TINY, 0, 0);
		Futile.atlasManager.LoadFont(DZFonts.SMALL, DZFonts.SMALL, DZFonts.SMALL, 0, 0);
		Futile.atlasManager.LoadFont(DZFonts.SMALL_BOLD, DZFonts.SMALL_BOLD, DZFonts.SMALL_BOLD, 0, 0);
		Futile.atlasManager.LoadFont(DZFonts.SMALL_NARROW, DZFonts.SMALL_NARROW, DZFonts.SMALL_NARROW, 0, 0);
		Futile.atlasManager.LoadFont(DZFonts.MEDIUM, DZFonts.MEDIUM, DZFonts.MEDIUM, 0, 0);
		Futile.atlasManager.LoadFont(DZFonts.MEDIUM_BOLD, DZFonts.MEDIUM_BOLD, DZFonts.MEDIUM_BOLD, 0, 0);
		Futile.atlasManager.LoadFont(DZFonts.GARDEN_TINY, DZFonts.GARDEN_TINY, DZFonts.GARDEN_TINY, 0, 0);
		
		if(TestBed.IS_ENABLED)
		{
			Futile.stage.AddChild(new TestBed());
			return;
		}
		
		LeaderboardManager.Init();
		LeaderboardManager.AuthenticateSilent();
		Futile.stage.AddChild(new Core());
		
		Core.instance.CheckForNews();
		((DZStore)gameObject.GetComponent(typeof(DZStore))).CheckForStoreIfNeeded();
	}
	
	void OnApplicationPause(bool isPaused)
	{
		if(Core.instance == null) return;
		
		if(isPaused)
		{
			Core.instance.HandleApplicationPause();
		}
		else
		{
			Core.instance.HandleApplicationResume();
		}
	}
}
