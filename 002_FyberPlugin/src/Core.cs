/*
 * FlyCoin moves a coin or bux sprite toward a goal point and credits the accountant when it
 * arrives. Core is built once: it sets up the Futile stages, creates every manager as a static,
 * loads saves with backup and cloud fallbacks, and attaches the UI containers in layer order.
 * After that it drives the per-frame updates of data, audio, parties and quests, throttles the
 * accountant, and sends the back key through store popups, regular popups, panels and sections.
 * Pausing saves everything; Refresh re-inits the managers after data is reloaded.
 */
using System;
using UnityEngine;

/// <summary>
/// Each frame the sprite is pulled toward goalPos, damped, and shrunk by 0.003 scale, never below
/// 0.1, until it lands.
/// </summary>
public class FlyCoin : FSprite
{
	public Vector2 goalPos;
	public float speedX;
	public float speedY;
	public int realValue = 1;
	public bool isBux;
	public string source;
	public float speedRatio;
	public float forceMultiplier;
	
	/// <summary>
	/// Read and incremented on each arrival, so it must be assigned before the coin reaches its
	/// goal.
	/// </summary>
	public BoxedInt numCompleted;
	public bool shouldDoSound;
	/// <summary>
	/// A burst sound plays when the counter is a multiple of this value; with 100000, the arrival
	/// that finds the counter at 0 plays it, and after that only every 100000th arrival does.
	/// </summary>
	public int coinsPerSound = 100000;
	
	public FlyCoin (Vector2 goalPos, FAtlasElement element, bool isBux, string source) : base (element)
	{
		this.goalPos = goalPos;
		this.isBux = isBux;
		this.source = source;
		// The speed ratio of 1.2 to 1.5 varies each coin's pace, and a starting forceMultiplier of
		// 0 to 0.2 lets coins keep their initial speed before the pull builds.
		speedRatio = RXRandom.Range(1.2f,1.5f);
		forceMultiplier = RXRandom.Range(0f,0.2f);
		
		ListenForUpdate(HandleUpdate);
	}
	
	void HandleUpdate()
	{
		// Grows by 0.02 per frame until it reaches 1: starting from 0.1, that takes 45 frames.
		if(forceMultiplier<1) forceMultiplier+=0.02f;
		// Scales each step to frame time: at 60 fps this is about 1, and at 30 fps about 2, so
		// each step covers twice the distance.
		float speedRatio60 = Time.smoothDeltaTime * 60f;
		
		float dx = goalPos.x - x;
		float dy = goalPos.y - y;
		float dist = Mathf.Sqrt(dx*dx + dy*dy);
		// Example: 100 units out with a multiplier of 1, force is 0.003, so a dx of 100 adds 0.3
		// to speedX that frame before the 0.94 damping.
		float force = (0.3f / dist) * forceMultiplier;
		
		speedX += dx * force;
		speedY += dy * force;
		speedX *= 0.94f;
		speedY *= 0.94f;
		
		x += speedX * speedRatio * speedRatio60;
		y += speedY * speedRatio * speedRatio60;
		scale = Mathf.Max(0.1f,scale-0.003f);
		
		// Within 6 units the coin stops updating, tweens to double scale and zero alpha over 0.3
		// seconds, removes itself, and credits realValue to bux or coins under source.
		if(dist<6)
		{
			RemoveListenForUpdate();
			Go.to(this,0.3f,new TweenConfig().scaleXY(scale*2).alpha(0).removeWhenComplete());
			if(isBux)
			{
				Core.accountant.ModifyBux(realValue,source);
				if(numCompleted.value%coinsPerSound==0)
				{
					FXPlayer.DoBuxBurst();
				}
			}
			else 
			{
				Core.accountant.ModifyCoins(realValue,source);
				if(numCompleted.value%coinsPerSound==0)
				{
					FXPlayer.DoCoinBurst();
				}
			}
			
			// Incremented after the check, so the first coin to land sees 0 and triggers the
			// burst.
			numCompleted.value++;
		}

	}
}

public class Core: FContainer {
	/// <summary>
	/// Stored in PlayerPrefs under "DZVersion". A mismatch with the saved value is only logged, and
	/// then the current value is written.
	/// </summary>
	public static int dataVersion = 6;
	public static string versionString = "v1.3.2";
	
	/// <summary>
	/// Set by the constructor. The statics below are all filled by that constructor and stay null
	/// until it has run.
	/// </summary>
	public static Core instance;
	
	//STAGES
	public static FStage backgroundStage;
	public static FStage sectionStage;
	public static FStage maskStage;
	
	//SINGLETONS
	public static AnimalPedia animalPedia;
	public static Hatter hatter;
	public static Decorator decorator;
	public static ToyManager toyManager;
	
	public static DataManager globalDataManager;
	public static DataManager localDataManager;
	public static PlayerData playerData;
	public static ZooData zooData;
	public static SettingsData settingsData;
	public static SceneryData sceneryData;
	public static StoreData storeData;
	public static StatsData statsData;
	public static Tipper tipper;
	public static Accountant accountant;
	
	public static Paperboy paperboy;
	public static TierManager tierManager;
	public static Tutor tutor;
	public static IncidentManager incidentManager;
	public static InfoManager infoManager;
	public static Gardener gardener;
	public static PartyManager partyManager;
	
	public static QuestManager questManager;
	
	//AD NETWORKS
	public static string ChartboostAppId = "YOUR_CHARTBOOST_APP_ID";
	public static string ChartboostAppSig = "YOUR_CHARTBOOST_APP_SIGNATURE";
	
	public static string TinyAdsId = string.Empty;
	public static string TinyAdsSecret = string.Empty;
	public static CrossPromoManager crossPromoManager;
	
	public static SectionManager sectionManager;
	public static EffectManager sectionEffectManager;
	public static PanelManager panelManager;
	public static CardManager cardManager;
	public static ToastManager toastManager;
	public static NavBar navBar;
	
	public static EffectManager topEffectManager;
	
	public static PopupManager popupManager;
	public static PopupManager storePopupManager;
	public static EffectManager popupEffectManager;
	
	public static AudioManager audioManager;
	public static CloudManager cloudManager;
	
	public static Camera maskCamera;
	
	public Core ()
	{
		instance= this;
		
		if(Config.TINYADS_ENABLED)
		{
			TinyAdsPlugin.Init(TinyAdsId,TinyAdsSecret);
		}
		
		if(Config.CHARTBOOST_VID_ENABLED)
		{
			// A rewarded video is cached at the default location here and again on every resume.
			ChartboostSDK.Chartboost.cacheRewardedVideo (ChartboostSDK.CBLocation.Default);
		}
		
		// Stages are added in layer order: background, then sections, then Futile's main stage.
		Futile.AddStage(backgroundStage = new FStage("Background Stage"));
		Futile.AddStage(sectionStage = new FStage("Section Stage"));
		Futile.AddStage(Futile.stage);
	
		if(PlayerPrefs.HasKey("DZVersion")) 
		{
			int version = PlayerPrefs.GetInt("DZVersion");
			if(dataVersion != version)
			{
				DZDebug.Log("VERSION UPDATED!");
			}
		}
		
		PlayerPrefs.SetInt("DZVersion",dataVersion);
		
		//SINGLETONS
		audioManager = new AudioManager();
		FXPlayer.manager = audioManager.fxManager;
		MusicPlayer.manager = audioManager.musicManager;
		
		FXPlayer.Preload();
		
		animalPedia = new AnimalPedia();
		hatter = new Hatter();
		decorator = new Decorator();
		toyManager = new ToyManager();
		
		cloudManager = new CloudManager();
		
		playerData = new PlayerData();
		zooData = new ZooData();
		statsData = new StatsData();
		settingsData = new SettingsData();
		sceneryData = new SceneryData();
		storeData = new StoreData();
		accountant = new Accountant();
		paperboy = new Paperboy();
		tipper = new Tipper();
		tutor = new Tutor();
		tierManager = new TierManager();
		incidentManager = new IncidentManager();
		infoManager = new InfoManager();
		gardener = new Gardener();
		partyManager = new PartyManager();
		
		questManager = new QuestManager();
		
		//Create the datamanagers
		globalDataManager = new DataManager("global",
			new ManageableData[]{playerData, zooData, statsData, questManager});
		
		localDataManager = new DataManager("local",
			new ManageableData[]{sceneryData,settingsData,storeData});
		
		//Let global data manager save to the cloud
		globalDataManager.shouldSaveToCloud = true;
		
		//Load details from source files
		animalPedia.Setup();
		// These setups run before any save data is loaded into the data objects.
		hatter.Setup();
		decorator.Setup();
		toyManager.Setup();
		
		//Populate the singletons from data from file
		globalDataManager.LoadDataFromFile(false);
		// The recovery chain is main file, then backup file, then best cloud save. wasDataCorrupt
		// is reset before each retry so every attempt is judged on its own; without a cloud save,
		// start-up goes on with whatever the failed loads left.
		if(globalDataManager.wasDataCorrupt)
		{
			//Try backup file
			globalDataManager.wasDataCorrupt = false;
			globalDataManager.LoadDataFromFile(true);
			
			if(globalDataManager.wasDataCorrupt)
			{
				//Try cloud load best save
				globalDataManager.wasDataCorrupt = false;
				
				CloudSave bestSave = cloudManager.LoadBestSave();
				if(bestSave!=null)
				{
					globalDataManager.LoadDataFromString(bestSave.globalDataString, false);
				}
			}
		}
		
		// Local data falls back only to its backup file; there is no cloud step.
		localDataManager.LoadDataFromFile(false);
		if(localDataManager.wasDataCorrupt)
		{
			//Try backup file
			localDataManager.wasDataCorrupt = false;
			localDataManager.LoadDataFromFile(true);
		}
		
		//INIT PERSISTENT LOGIC FROM CORE DATA
		settingsData.Init();
		sceneryData.PutSceneryInPens();
		accountant.Init();
		paperboy.Init();
		partyManager.Init();
		tipper.RecalculateTipWeights();
		toyManager.Init();
		
		//Make these early because other managers use them
		sectionEffectManager = new EffectManager(true);
		topEffectManager = new EffectManager(false);
		popupEffectManager = new EffectManager(true);
		cardManager = new CardManager();
		toastManager = new ToastManager();
		gardener.Init();
		tierManager.Init();
		
		//CREATE THE STATE AND UI MACHINERY
		panelManager = new PanelManager();
		navBar = new NavBar();
		popupManager = new PopupManager(true);
		storePopupManager = new PopupManager(false);
		
		//Create after other interfaces
		crossPromoManager = new CrossPromoManager();
		
		//Must be updated before sections initialize
		accountant.Update(true);
		
		//Must be created after top effects manager
		sectionManager = new SectionManager();
		
		// The section manager sits on the section stage, below everything on Core. Core's children
		// are added in draw order, so popups and popup effects render above panels and the nav
		// bar.
		sectionStage.AddChild(sectionManager);
		
		AddChild(sectionEffectManager);
		AddChild(panelManager);
		AddChild(navBar);
		AddChild(topEffectManager);
		AddChild(popupManager);
		AddChild(storePopupManager);
		AddChild(popupEffectManager);
		
		panelManager.UpdateStatus();
		
		navBar.y = -Config.HALF_HEIGHT;
		
		// PreUpdate handles the throttled accountant; Update handles data, audio, parties, quests,
		// the back key and garbage collection.
		ListenForPreUpdate(HandlePreUpdate);
		ListenForUpdate(HandleUpdate);
	}
	
	public void HideHud()
	{
		cardManager.isVisible = false;
		toastManager.isVisible = false;
	}
	
	public void ShowHud()
	{
		cardManager.isVisible = true;
		toastManager.isVisible = true;
	}
	
	public void SaveAllData()
	{
		// Both data sets are written before local notifications are scheduled, and notifications
		// are scheduled only when DZMain allows it.
		globalDataManager.SaveDataToFile();
		localDataManager.SaveDataToFile();
		
		if(DZMain.instance.shouldSetNotifications)
		{
			accountant.ScheduleLocalNotifications();
		}
	}
	
	public void CheckForGiftIfNeeded()
	{
		DZGiftClient giftClient = (DZGiftClient)Futile.instance.gameObject.GetComponent(typeof(DZGiftClient));
		giftClient.checkForGiftIfNeeded();
	}
	
	public void CheckForNews()
	{
		DZNews news = (DZNews)Futile.instance.gameObject.GetComponent(typeof(DZNews));
		news.CheckForNews();
	}
	
	public void HandleApplicationPause()
	{
		SaveAllData();
		
		// Saving happens before the accountant's next update is flagged as a return, so the saved
		// state is the one from before the pause.
		accountant.MarkNextUpdateAsReturning();
		
		audioManager.HandleApplicationPause();
	}
	
	public void HandleApplicationResume()
	{
		// On resume, pending local notifications are cancelled and badges cleared before any cloud
		// load.
		DZNotifier.CancelAllLocalNotifications();
		DZNotifier.ClearBadges();
		
		LeaderboardManager.AuthenticateSilent();
		
		// The cloud load runs only if the social user is already authenticated when this line is
		// reached.
		if(Social.localUser.authenticated)
		{
			AndroidCloudBinding.GetInstance().LoadFromCloud(); 
		}
		
		audioManager.HandleApplicationResume();
		
		CheckForGiftIfNeeded();
		
		if(Config.CHARTBOOST_VID_ENABLED)
		{
			ChartboostSDK.Chartboost.cacheRewardedVideo (ChartboostSDK.CBLocation.Default);
		}
		
		// Every resume grants 1 XP.
		playerData.IncreaseXP(1);
	}
	
	void HandlePreUpdate ()
	{		
		// For the first 60 frames the accountant is not updated here, so the constructor's
		// Update(true) stands. After that it updates every tenth frame, for example frames 70, 80
		// and 90.
		if(Time.frameCount>60)
		{
			if(Time.frameCount%10==0) accountant.Update(false);
		}
	}
	
	void HandleUpdate ()
	{		
		globalDataManager.Update();
		localDataManager.Update();
		
		MusicPlayer.Update();
		audioManager.Update();
		
		partyManager.Update();
		
		questManager.Update();
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{		
			DoBackAction();
		}
		
		// Every 60th frame asks Futile to force a garbage collection on its next update.
		if(Time.frameCount%60==0) Futile.instance.ForceGarbageCollectionNextUpdate();
	}
	
	void DoBackAction()
	{
		// Handling order: store popup, regular popup, open panel, bus section, explore section,
		// and otherwise the quit prompt. The store is checked first because it can sit over a
		// regular popup.
		Popup storePopup = storePopupManager.currentPopup;
		Popup popup = popupManager.currentPopup;
		
		//If the store is in the way
		if(storePopup != null)
		{
			// hasTappedBack lets a popup take only one back press, so repeated presses while it
			// closes do nothing more.
			if(!storePopup.hasTappedBack)
			{
				storePopup.hasTappedBack = true;
				storePopup.HandleBlockerTap();
			}
		}
		//Else if a regular popup is in the way
		else if(popup != null)
		{
			//If the quit popup is already showing
			if(popup == _quitPopup)
			{
				//Do nothing
			}
			//Else if the popup is not already trying to close
			else if(!popup.hasTappedBack)
			{
				popup.hasTappedBack = true;
				popup.HandleBlockerTap();
			}
		}
		else if(panelManager.currentPanel != null) panelManager.CloseOpenPanels();
		else if(sectionManager.currentSection is BusSection)
		{
			DZUtils.ShowQuitFunkyBus();
		}
		else if(sectionManager.currentSection is ExploreSection)
		{
			DZUtils.ShowQuitRescue();
		}
		else
		{
			// Kept in _quitPopup so a second back press while it shows is ignored; OK quits the
			// application.
			_quitPopup = new AlertPopup("Quit game?","Are you sure you want\nto quit the game?",120,true);
			popupManager.ShowPopup(_quitPopup);
			
			_quitPopup.okButton.SignalTap += delegate(SimpleButton b) {
				Application.Quit();
			};
		}
	}
	
	private AlertPopup _quitPopup;
	
	/// <summary>
	/// Reloads only the primary files, with no backup or cloud fallback, then resets the game
	/// through Refresh.
	/// </summary>
	public static void ReloadAndRefresh()
	{
		globalDataManager.LoadDataFromFile(false);
		localDataManager.LoadDataFromFile(false);
		Refresh();
	}
	
	public static void Refresh()
	{
		// Toasts and cards are cleared first so no card left over from the old data survives. The
		// view then returns to the zoo, incidents are cleared, and the managers are re-initialized
		// as in the constructor; the last step flags the accountant's next update as a return.
		toastManager.ClearAllToasts();
		cardManager.ClearAllCards();
		sectionManager.ForceShowSection(SectionType.Zoo);
		paperboy.Init();
		incidentManager.Clear();
		tierManager.Init();
		gardener.Init();
		partyManager.Init();
		toyManager.Init();
		tipper.RecalculateTipWeights();
		accountant.MarkNextUpdateAsReturning();
	}
}
