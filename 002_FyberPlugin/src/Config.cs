/*
 * Holds game-wide tuning values, layout sizes and random speech lines as static members of one
 * class. Tuning values and speech stockpiles come from field initializers, and then the static
 * constructor appends a few extra sayings. Layout sizes stay zero until Setup runs. Setup reads
 * the screen size from Futile, derives every panel, footer and lot dimension from it, and then
 * calls BusConfig.Setup. Code that reads layout fields must therefore run after Setup.
 */
using UnityEngine;

public class Config
{
	/// <summary>
	/// Compile-time constants; every lot calculation in Setup divides or multiplies by them.
	/// </summary>
	public const float TILE_WIDTH = 16;
	public const float TILE_HEIGHT = 12;
	
	// DEBUG BLOCK
	public static bool SHOULD_LOG_SAVE_DATA_TO_FILE = true;
	public static bool SHOULD_LOG_NOTIFICATIONS = false;
	public static bool SHOULD_DEBUG_BLOCKING_RECTS = false;
	public static bool SHOULD_MAKE_ONLY_ONE_HABITAT = false;
	public static bool SHOULD_START_WITH_ANIMALS = false;
	public static bool SHOULD_FIRST_PEN_BE_AWAKE_SHORTER = false;
	public static bool SHOULD_LOG_ANIMAL_NAMES_TO_FILE = false;
	public static bool SHOULD_SHOW_TUTORIALS = true;

	public static bool SHOULD_SHOW_WHILE_AWAY_POPUP = true;
	
	public static double ACCOUNTANT_TIME_MULTIPLIER = 1D;
	
	// Increase to make fun events more frequent
	public static double DISCO_COIN_MULTIPLIER = 2D;
	
	public static int[] MORE_ATTEMPTS_BUX_COST = new int[] {1, 2, 3, 4, 5, 6, 7};
	
	public static double BUX_COST_PER_HOUR = 3; 
	public static double RUSH_BUX_COST_PER_HOUR = 5; 
	
	public static int FREED_ANIMALS_PER_TROPHY = 10; 
	/// <summary>
	/// Static initializers run in textual order, so this reads FREED_ANIMALS_PER_TROPHY already set
	/// to 10 and gives 40; moving it above that field would make it 0.
	/// </summary>
	public static int MAX_FREED_ANIMALS = FREED_ANIMALS_PER_TROPHY * 4; 

	public static int ANIMALS_NEEDED_TO_UNLOCK_TOYS = 325;
	
	public static int QUEST_COUNT = 3;
	
	// max animal types per quest
	public static int MAX_ANIMAL_TYPES_PER_QUEST = 3;

	public static int COINS_PER_SPACECOIN = 1000;
	
	public static int MAX_HELD_ANIMALS = 10;

	public static int MAXED_PENS_NEEDED_TO_ENABLE_QUESTING = 15;
	public static int MAX_ANIMALS_VISUALLY_IN_HOLDING_PEN = 35;
	public static int MAX_ANIMALS_PER_PEN = 25;

	public static float TIP_COIN_DURATION = 10F;
	public static float TIME_BETWEEN_VISITOR_TIPS_MIN = 3F;
	public static float TIME_BETWEEN_VISITOR_TIPS_MAX = 7.5F;
	public static float CHANCE_OF_VISITOR_TIP = 0.55F;

	/// <summary>
	/// The 30L literal makes the whole product long: 30 × 60 × 1000 × 10000 is 18,000,000,000, far
	/// beyond what an int can hold.
	/// </summary>
	public static long INITIAL_INCIDENT_DELAY = 30L * 60 * 1000 * 10000; 
	
	public static int CHIP_GRID_COLS = 5;
	public static int CHIP_GRID_ROWS = 5;
	/// <summary>
	/// Computed once from the grid fields declared just above, 5 × 5 = 25; it does not follow later
	/// run-time changes to those fields.
	/// </summary>
	public static int SCRATCHES_MAX = (Config.CHIP_GRID_COLS * Config.CHIP_GRID_ROWS);
	public static int SCRATCHES_NORMAL = 10;
	public static int SCRATCHES_EXTRA = 5;
	
	public static bool SHOULD_COINS_AUTO_COLLECT = true;
	public static bool SHOULD_ANIMALS_AUTO_COLLECT = true;
	public static bool CAN_MANUALLY_COLLECT_TOKENS = false;
	
	public static float PEN_MODE_TRANSITION_DURATION = 0.5F;
	public static float AUTO_COLLECT_DELAY = 0.7F;
	public static float ANIMAL_REVEAL_DURATION = 1.8F;
	// END DEBUG BLOCK
	
	// Layout sizes
	public static float WIDTH;
	/// <summary>
	/// This field and the ones below, through WALKWAY_ROWS, stay 0 until Setup assigns them; only
	/// WALL_WIDTH has its own initializer.
	/// </summary>
	public static float HEIGHT;
	public static float HALF_WIDTH;
	public static float HALF_HEIGHT;
	public static float NAVBAR_HEIGHT;
	public static float TOAST_HEIGHT;
	public static float PANEL_WIDTH;
	public static float PANEL_HEIGHT;
	public static float POPUP_WIDTH;
	public static float POPUP_HEIGHT;
	
	public static float SECTION_HEIGHT; // Below nav bar
	public static float ZOO_HEIGHT;
	public static float FOOTER_HEIGHT;
	public static float FOOTER_Y;
	
	// Grass Lot or Zoo Lot      
    public static float TILE_RATIO;// Does not match textures exactly because pixels are not big enough to be that precise. Shifts 2 rows off screen.
	public static int LOT_COLS;
	public static int LOT_ROWS;
	public static float LOT_WIDTH;
	public static float LOT_HEIGHT;
	public static float LOT_X;
	public static float LOT_Y;
	public static float LOT_VISIBLE_HEIGHT;
	public static float PEN_Y_RELATIVE_TO_FOOTER;
	public static float LOT_Y_RELATIVE_TO_FOOTER;
	public static float WALL_WIDTH = 8F;
	public static int WALKWAY_ROWS;
	
	// Transition Menus
	public static float CHIP_SIZE = 30F;
	
	// Chipscratch overlay
	public static float SCRATCH_TOPBAR_HEIGHT = 20F;
	public static float SCRATCH_TAB_WIDTH = 50F;
	public static float SCRATCH_TAB_HEIGHT = 40F;
	
	// Garden paths
	public static int GARDEN_PATH_WIDTH = 22;
	
	// IAP STUFF
	public static bool IAP_ENABLED = true;
	public static bool FLURRY_ENABLED = true;
	// 1 in X chance to show an ad on game over for people who paid for the game
	public static int CROSSPROMO_AD_RATE = 5; // This is a straight-up ad, there is another type of ad that continues the app
	public static bool CHARTBOOST_ENABLED = true;
	public static bool CHARTBOOST_VID_ENABLED = true;
	public static bool TINYADS_ENABLED = false;
	public static bool VUNGLE_ENABLED = false;

	// RATE ME STUFF
	public static string RATE_ME_PROMPT = "Are you enjoying Disco Zoo?\nWe'd love it if you'd rate it\non Google Play!";
	public static string RATE_ME_URL = "https://play.google.com/store/apps/details?id=com.velrebex.discozoo";

	// ANIMAL SAYINGS & VISITOR SAYINGS
	public static RXStockpile<string> SLEEPING_ANIMAL_SAYINGS = RXStockpile<string>.CreateEqual(
		"ZZZ",
		"...",
		"Z..Z..Z",
		"ZZZZZZ",
		"ZZZZ",
		"ZZZZ",
		"Z..Z..",
		"Z..",
		"..Z..",
		"ZZ..ZZ",
		"ZZZ...",
		"ZZZ",
		"ZZZ..ZZ"
	);
	
	/// <summary>
	/// Each list is built with CreateEqual from the strings exactly as written, so a line passed
	/// twice, like HEAVE HO! here, is two separate arguments.
	/// </summary>
	public static RXStockpile<string> CONSTRUCTION_WORKER_SAYINGS = RXStockpile<string>.CreateEqual(
		"THIS IS HARD!",
		"PASS ME THE NAILS",
		"GIMME THAT DRILL",
		"GRUNT",
		"GROAN",
		"UMPH",
		"LET'S WORK!",
		"WORK HARD!",
		"GOOD WORK!",
		"KEEP IT UP!",
		"HEAVE HO!",
        "WHAT ARE WE BUILDING?",
		"WATCH OUT!",
		"WHO'S IN CHARGE?",
		"ARE WE BUILDING A TOWER?",
		"I'M HOT!",
		"WHEN IS LUNCH?",
		"HEAVE HO!",
		"HAMMER TIME!",
		"STOP"
	);
	
	public static RXStockpile<string> CONSTRUCTION_VISITOR_SAYINGS = RXStockpile<string>.CreateEqual(
		"OOH",
		"WHAT IS IT?",
		"WORKERS!",
		"LOOK, WORKERS!",
		"WHAT IS THAT?",
		"NEW ANIMALS SOON?",
		"LOOKS LIKE HARD WORK!",
		"CONSTRUCTION!",
		"WHAT WILL IT BE?",
		"WHAT ARE THEY MAKING?",
        "ARE THEY BUILDING A TOWER?",
		"CONES!",
		"SHOVELS!",
        "SO DIRTY!",
        "BACKHOE?",
        "NICE HARDHATS!"
	);
	
	public static RXStockpile<string> HELIPAD_WORKER_SAYINGS = RXStockpile<string>.CreateEqual(
		"KEEP LOADING",
		"REFUEL IT!",
		"CHECK THE IGNITION",
		"CHECK THE FUEL",
		"READY THE HELIPAD!",
		"CHECK THE OIL",
		"WATCH OUT!",
		"LOAD IT UP",
		"IT'S HOT OUT HERE!",
		"BE CAREFUL!",
		"DANGEROUS CARGO!",
		"EASY DOES IT",
		"TAKE YOUR TIME",
		"WHERE TO?",
		"GET TO THE CHOPPA!"
	);
	
	public static RXStockpile<string> HELIPAD_VISITOR_SAYINGS = RXStockpile<string>.CreateEqual(
		"OOH!",
		"WHERE ARE THEY GOING?",
		"WHAT IS THAT?",
        "ANY ANIMALS HERE?",
		"OH COOL!",
        "BEHIND THE SCENES!"
    );
	
	public static RXStockpile<string> LAUNCHPAD_WORKER_SAYINGS = RXStockpile<string>.CreateEqual(
		"CALCULATE!",
		"WHERE'S NEIL?",
		"TO THE COSMOS!",
		"PREP THE FUEL",
		"T MINUS T",
		"PREPARE FOR TAKEOFF",
		"GET READY",
		"STATUS REPORT"
	);
	
	public static RXStockpile<string> LAUNCHPAD_VISITOR_SAYINGS = RXStockpile<string>.CreateEqual(
		"NICE SPACESHIP!",
		"A SPACESHIP?",
		"A ROCKET?",
		"A ROCKET!",
		"WHERE'S IT GOING?",
		"WHERE'S IT GOING?",
		"EPIC!",
		"AMAZING!",
		"SPACE TRAVEL?",
		"SPACE!?",
		"BLAST OFF!"
	);
	
	public static RXStockpile<string> HOLDINGPAD_VISITOR_SAYINGS = RXStockpile<string>.CreateEqual(
		"BARN!",
		"A SPACEBARN?",
		"RED BARN?",
		"SPACE ANIMALS!",
		"SPACESUITS?",
		"SPACESUITS!",
		"HELMETS!",
		"ANIMALNAUTS?",
		"ASTRONIMALS!",
	    "SPACE!?"
	);
	
	public static RXStockpile<string> ADMIN_VISITOR_SAYINGS = RXStockpile<string>.CreateEqual(
		"OH THE OFFICE?",
		"THE ZOO OFFICE?",
		"THE ZOO OFFICE!",
		"FANCY BUILDING!",
		"NICE OFFICE!",
		"WHERE DID I PARK?",
		"HMM.."
	);
	
	public static RXStockpile<string> ENTRANCE_VISITOR_SAYINGS = RXStockpile<string>.CreateEqual(
		"WHERE?",
		"WHAT TIME IS IT?",
		"OOH!",
		"AH!",
		"WOW!",
		"ARCHWAY!",
		"RAINBOW!",
		"FOUNTAIN!",
		"NICE FOUNTAIN!"
	);
	
	public static RXStockpile<string> SLEEPING_VISITOR_SAYINGS = RXStockpile<string>.CreateEqual(
		"HUH?",
		"ARE THEY ASLEEP!",
		"WEIRD?",
		"THEY'RE ALL ASLEEP!",
		"THEY'RE SLEEPING",
		"STRANGE",
		"SLEEPING?!?",
		"WAKE UP!",
		"HEY WAKE UP!",
		"YAWN",
		"YAWN.."
	);
	
	public static RXStockpile<string> PEN_COMMON_VISITOR_SAYINGS = RXStockpile<string>.CreateEqual(
		"OOH!",
		"AH!",
		"AWW",
		"WOW!",
		"LOOK!",
		"CUTE!",
		"SO CUTE!"
	);
	
	public static RXStockpile<string> PEN_COMMON_VISITOR_DISCO_SAYINGS = RXStockpile<string>.CreateEqual(
		"DANCE!",
		"GO GO!",
		"WHEEHOO",
		"YEAH",
		"DANCE ANIMALS!",
		"BOOGIE!",
		"NICE LIGHTS!",
		"DISCOOO"
	);
	
	public static RXStockpile<string> GARDEN_VISITOR_SAYINGS = RXStockpile<string>.CreateEqual(
		"TROPHIES?",
		"A GARDEN!",
		"BEAUTIFUL",
		"SO REWARDING!",
		"SHINY!",
		"ELEGANT",
		"MARVELLOUS",
		"CONGRATULATIONS!",
		"CONGRATS!",
		"WELL DONE!"
	);
	
	public static RXStockpile<string> TIP_VISITOR_SAYINGS = RXStockpile<string>.CreateEqual(
		"WHAT A ZOO!",
		"SO HAPPY!",
		"GREAT ZOO!",
		"AWESOME ZOO!",
		"HERE'S A TIP!",
		"WONDERFUL ZOO!",
		"AMAZING ZOO!",
		"MMMM!",
		"SO MUCH FUN!",
		"NICE ZOO!",
		"LOVELY ZOO!",
		"MY FAVOURITE ZOO!",
		"BEST ZOO EVER",
		"THIS ZOO ROCKS!",
		"INCREDIBLE ZOO",
		"SO MANY ANIMALS!",
		"GORGEOUS ZOO!"
	);

	/// <summary>
	/// Runs once, after all the field initializers above, so the stockpiles it adds to already
	/// exist.
	/// </summary>
	static Config() 
	{
		AddSillySayings();
	}
	
	/// <summary>
	/// Must run once Futile.screen has its size and before anything reads the layout fields. For
	/// example, a 160 × 240 screen gives PANEL_WIDTH 140 and PANEL_HEIGHT 240 - 22 - 10 = 208.
	/// </summary>
	public static void Setup()
	{
		WIDTH = Futile.screen.width;
		HEIGHT = Futile.screen.height;
		HALF_WIDTH = WIDTH/2F;
		HALF_HEIGHT = HEIGHT/2F;
		NAVBAR_HEIGHT = 22F;
		TOAST_HEIGHT = 20F;
		float margin = 10F;
		
		PANEL_WIDTH = WIDTH - (margin * 2F);
		PANEL_HEIGHT = HEIGHT - NAVBAR_HEIGHT - margin;
		
		float popupMargin = 10F;
		// Capped at 150, so wide screens get a 150-wide popup, while narrower ones get the width
		// minus 10 on each side: 160 gives 140.
		POPUP_WIDTH = Mathf.Min(150F, WIDTH - (popupMargin * 2F));
		POPUP_HEIGHT = HEIGHT - (popupMargin * 2F);
		
		SECTION_HEIGHT = HEIGHT - NAVBAR_HEIGHT;
		
		FOOTER_HEIGHT = 54F;
		// Measured from the screen centre, as the -HALF_HEIGHT start shows: with HEIGHT 240 this
		// is -120 + 27 - 4 + 22 = -75.
		FOOTER_Y = -HALF_HEIGHT + FOOTER_HEIGHT / 2F - 4F + NAVBAR_HEIGHT;
		ZOO_HEIGHT = SECTION_HEIGHT - FOOTER_HEIGHT;
		
		TILE_RATIO = 0.75F;
		// Two tiles fewer than the screen fits, floored: width 160 gives 160 / 16 - 2 = 8 columns,
		// LOT_WIDTH 128 and LOT_X -64, which centres the lot.
		LOT_COLS = Mathf.FloorToInt(WIDTH / TILE_WIDTH - 2F);
		LOT_WIDTH = LOT_COLS * TILE_WIDTH;
		// Rounds up over ZOO_HEIGHT plus 5 so the rows cover the zoo area: SECTION_HEIGHT 218
		// minus footer 54 gives ZOO_HEIGHT 164, and (164 + 5) / 12 rounds up to 15 rows, 180 high.
		LOT_ROWS = Mathf.CeilToInt((ZOO_HEIGHT + 5F)  / TILE_HEIGHT);
		LOT_HEIGHT = LOT_ROWS * TILE_HEIGHT;
		LOT_X = -LOT_WIDTH / 2F;
		// The same screen gives -120 + 54 - 8 + 22 = -52, and LOT_VISIBLE_HEIGHT below becomes 240
		// - 54 - 22 + 10 = 174.
		LOT_Y = -HALF_HEIGHT + FOOTER_HEIGHT - 8F + NAVBAR_HEIGHT;
		LOT_VISIBLE_HEIGHT = HEIGHT - FOOTER_HEIGHT - NAVBAR_HEIGHT + 10F;
		
		WALKWAY_ROWS = 2;
		// With WALKWAY_ROWS 2, the pen sits one tile (12) above the lot: 27 + 82 + 12 = 121,
		// against 109 for LOT_Y_RELATIVE_TO_FOOTER on the same screen.
		PEN_Y_RELATIVE_TO_FOOTER = (FOOTER_HEIGHT / 2F) + (ZOO_HEIGHT / 2F) + (WALKWAY_ROWS  * TILE_HEIGHT / 2F);
		LOT_Y_RELATIVE_TO_FOOTER = (FOOTER_HEIGHT / 2F) + (ZOO_HEIGHT / 2F);
		
		// Called last, after every layout field here has its value.
		BusConfig.Setup();
	}

	/// <summary>
	/// Appends extra lines to three stockpiles, passing each a second argument of 0.1 or 0.25,
	/// unlike the base lists built by CreateEqual.
	/// </summary>
	public static void AddSillySayings()
	{
		HELIPAD_WORKER_SAYINGS.Add("I AM A BANANA!", 0.1F);
		HELIPAD_WORKER_SAYINGS.Add("MY SPOON IS TOO BIG", 0.1F);
		HELIPAD_WORKER_SAYINGS.Add("SILLY HATS ONLY", 0.1F);
		
		LAUNCHPAD_WORKER_SAYINGS.Add("THIS ISN'T ROCKET SCIENCE...", 0.25F);
		LAUNCHPAD_WORKER_SAYINGS.Add("I'M A ROCKET SURGEON!", 0.25F);
		LAUNCHPAD_WORKER_SAYINGS.Add("ELON IS COMING!", 0.25F);
		
		TIP_VISITOR_SAYINGS.Add("ZOOTACULAR!", 0.1F).Add("ZOORIFFIC!", 0.1F);
	}
}
