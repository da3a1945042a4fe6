/// <summary>
/// Builds the game's twelve regions and their animals as setup data, with one static method per
/// region, each appending a new RegionData to Core.animalPedia.regions. Each method runs the same
/// sequence: construct the region, take the list's current Count as its index, add it, set prices,
/// aircraft, newspaper and theme fields, then add six animals through AddAnimal and configure each
/// through the AnimalData it returns. Indices come from Count at the moment of each call, so the
/// order in which callers run these methods fixes every region's index. Each region holds three
/// Common, two Rare and one Mythical animal, in that order, with coins rising by 2 per rarity step.
/// </summary>
public class AnimalRegions {
	/// <summary>
	/// Sets up the Farm region. Its aircraft costs no bux, and it is the only region whose Common
	/// animals use a build time with a nonzero last field. Coins run 3, 5 and 7 by rarity, and the
	/// later regions step these up, up to Mountain at 12, 14 and 16.
	/// </summary>
	public static void CreateFarm() {
		// The two constructor strings match here; in CreateDinos and CreateIceAge they differ,
		// with the first string being the one without spaces.
		RegionData farmRegion = new RegionData("Farm", "Farm");
		farmRegion.song = new MusicSong("Music_Farm", 0.8f);
		// Count is read before Add, so index equals the region's position in the list. For
		// example, on an empty list Farm gets 0 and Count becomes 1. If Add ran first, every index
		// would be one too high.
		farmRegion.index = Core.animalPedia.regions.Count;
		// The region is in the shared list from this point on, before any of its pricing, theme or
		// animals are filled in. Any code that reads the list during this method sees a partly
		// built region.
		Core.animalPedia.regions.Add(farmRegion);
		// aircraftBuxCost of 0 is paired with a coin price. Later regions set bux from 100 upward,
		// and only the Moon sets both to 0.
		farmRegion.aircraftCost = 500;
		farmRegion.aircraftBuxCost = 0;
		// The three explore-cost fields go together: base, per-step increment and cap. Farm uses
		// 100, 10 and 2000, and each later Earth region raises all three. How they combine is
		// decided wherever the fields are read.
		farmRegion.baseExploreCost = 100;
		farmRegion.exploreCostIncrement = 10;
		farmRegion.maxExploreCost = 2000;
		// AircraftData takes an id string, a display title and an AircraftType value. Each region
		// here gets its own type.
		farmRegion.aircraft = new AircraftData("balloon", "Hot Air Balloon", AircraftType.Balloon);
		farmRegion.newspaperTitle = "The Farm Times";
		farmRegion.newspaperPath = "farm";
		farmRegion.newspaperAuthor = "Fay Farmer";
		farmRegion.newspaperAuthPronoun = "she";
		// The theme colors are given as hex integers and converted by RXUtils.GetColorFromHex. All
		// four are assigned before the theme's helper methods run.
		farmRegion.theme.bgColor = RXUtils.GetColorFromHex(0x638E35);
		farmRegion.theme.buttonColor = RXUtils.GetColorFromHex(0x66EE0F);
		farmRegion.theme.lightTextColor = RXUtils.GetColorFromHex(0xE0F8D5);
		farmRegion.theme.whiteTextColor = RXUtils.GetColorFromHex(0xEFFAEA);
		// Called only after buttonColor and the text colors are set, as in every region method
		// here. Keep these assignments above this call.
		farmRegion.theme.CreateSimpleButtonColor();
		farmRegion.theme.AddStandardTiles();
		// AddCollidable returns a builder whose setters chain. In each farm rect the first value
		// is minus half the third (−7 with 14, −5 with 10, −4 with 8), and the fence and haybale
		// share the anchor 0.5, 0.2.
		farmRegion.theme.AddCollidable("fence", new RXRect(-7, -2, 14, 8)).SetOffset(0, 4).SetAnchor(0.5f, 0.2f);
		farmRegion.theme.AddCollidable("haybale", new RXRect(-5, 0, 10, 10)).SetOffset(0, 0).SetAnchor(0.5f, 0.2f);
		// The pond is the one farm collidable flagged to sit at the back, and it takes a negative
		// y offset where the others use 0 or 4. It sets no anchor, so whatever the builder
		// defaults to applies.
		farmRegion.theme.AddCollidable("pond", new RXRect(-7, 0, 14, 12)).SetOffset(0, -4).SetShouldBeAtBack(true);
		// The tree also sets no anchor, and its rect is the flattest of the four (height 4).
		farmRegion.theme.AddCollidable("tree", new RXRect(-4, 0, 8, 4)).SetOffset(0, 4);

		//SHEEP
		AnimalData sheepData = farmRegion.AddAnimal("sheep", "Sheep", AnimalRarity.Common).SetCoins(3).SetBaseAwakeTime(0, 4, 0).SetAwakeIncrement(0, 5, 0);
		// SetBuildTime takes three integers in the same shape as the awake-time setters. The
		// sheep, pig and rabbit all use (0, 0, 30), and no animal outside the farm uses a nonzero
		// third field.
		sheepData.SetBuildTime(0, 0, 30);
		// titlePlural is set only where it is needed, here because the plural equals the singular.
		// The pig leaves it unset.
		sheepData.titlePlural = "Sheep";
		// Pattern strings are groups of 'x' and '_' separated by '|'. In every pattern in this
		// file the groups of one string have equal length: "xxxx" is one group of four, and
		// "xx|xx" is two groups of two.
		sheepData.SetPattern(	"xxxx");
		// Repeated entries such as "BAA!" are passed as separate array elements, so any selection
		// that picks among entries sees them more than once.
		sheepData.SetSayings(new string[] { "BAA!", "BAA!", "BA!", "BAAH", "BAAAAH", "BLEE!", "BAA!", "BAA?" });
		// Visitor strings are a separate list from the animal's own sayings. Some animals add
		// weighted extras to it later through visitorSayings.AddItem.
		sheepData.SetVisitorStrings(new string[] { "SHEEP!", "SHEEP!", "BAA!", "AWW", "SO CUTE", "SO PUFFY!", "FLUFFY!", "WOOLY!", "LET'S COUNT EM!" });
		//PIG
		AnimalData pigData = farmRegion.AddAnimal("pig", "Pig", AnimalRarity.Common).SetCoins(3).SetBaseAwakeTime(0, 5, 0).SetAwakeIncrement(0, 5, 0);
		pigData.SetBuildTime(0, 0, 30);
		// Two groups of two give a square shape, which reappears later only for the Mars rock.
		pigData.SetPattern(	"xx|xx");
		pigData.SetSayings(new string[] { "OINK!", "OINK!", "SQUEAL!", "OINK", "OINK?" });
		pigData.SetVisitorStrings(new string[] { "PIGS!", "PIGS!", "OINK!", "THAT'LL DO!", "THEY'RE SO PINK!", "DELICIOUS!" });
		//RABBIT
		AnimalData rabbitData = farmRegion.AddAnimal("rabbit", "Rabbit", AnimalRarity.Common).SetCoins(3).SetBaseAwakeTime(0, 15, 0).SetAwakeIncrement(0, 5, 0);
		rabbitData.SetBuildTime(0, 0, 30);
		// Only some animals configure hopperConfig; the rest keep whatever the config starts with.
		// For the rabbit the wait range runs from 0 to 1 in the same units the other wait calls
		// use.
		rabbitData.hopperConfig.SetSpeed(10f).SetJumpDistance(4).SetJumpHeight(4f).SetWaitMinTime(0).SetWaitMaxTime(1);
		rabbitData.SetPattern(	"x|x|x|x");
		// The array mixes sound words with hop words; "HOP" variants appear only in the rabbit's
		// and the Jade Rabbit's sayings.
		rabbitData.SetSayings(new string[] { "TISS", "NIBBLE", "FFFTS?", "HUSS", "HSS", "MEOW?", "CRUNCH", "HOP", "HOP HOP", "HOPHOP", "HIPHIP" });
		rabbitData.SetVisitorStrings(new string[] { "RABBITS!", "RABBITS!", "BUNNIES!", "AWW", "SO FLUFFY!", "FURRY!", "CAN I HAVE ONE?" });
		//HORSE
		AnimalData horseData = farmRegion.AddAnimal("horse", "Horse", AnimalRarity.Rare).SetCoins(5).SetBaseAwakeTime(0, 90, 0).SetAwakeIncrement(0, 30, 0);
		// Build times grow with rarity within a region: 30 in the last field for the Commons, then
		// minutes-slot values for the Rares and Mythical.
		horseData.SetBuildTime(0, 3, 0);
		horseData.SetPattern(	"x|x|x");
		horseData.SetSayings(new string[] { "NEIGH!", "NEEEH", "NEE!", "NAH!", "NEEEEIGH!", "NEIGH?", "WHINNY!" });
		horseData.SetVisitorStrings(new string[] { "HORSES!", "HORSES!", "HORSIES!", "A PONY?", "GIDDYUP!" });
		//COW
		AnimalData cowData = farmRegion.AddAnimal("cow", "Cow", AnimalRarity.Rare).SetCoins(5).SetBaseAwakeTime(0, 60, 0).SetAwakeIncrement(0, 30, 0);
		cowData.SetBuildTime(0, 5, 0);
		cowData.SetPattern(		"xxx");
		cowData.SetSayings(new string[] { "MOO!", "MOOOO!", "MOOO", "MOO?", "MOO!!" });
		cowData.SetVisitorStrings(new string[] { "COWS!", "COWS!", "MOO!", "MILK TIME!", "LET'S TIP EM!", "CAN I MILK ONE?", "MMMMILK!", "SMELLS EARTHY!" });
		//UNICORN
		AnimalData unicornData = farmRegion.AddAnimal("unicorn", "Unicorn", AnimalRarity.Mythical).SetCoins(7).SetBaseAwakeTime(3, 0, 0).SetAwakeIncrement(1, 0, 0);
		unicornData.SetBuildTime(0, 10, 0);
		// Both groups have length three; '_' cells mark gaps in the shape.
		unicornData.SetPattern(		"x__|_xx");
		unicornData.SetSayings(new string[] { "PARA!", "DEEDO!", "OOM!", "FIF!" });
		unicornData.SetVisitorStrings(new string[] { "UNICORNS!", "WHAT DOES IT MEAN??", "UNICORNS!", "WOW!", "MYTHICAL!", "SO GRACEFUL!", "RAINBOW MANES!", "GORGEOUS!", "MAGNIFICENT!", "MARVELLOUS!" });
		// This hopper chain is set after the visitor strings, which shows these setters can run in
		// any position once the AnimalData exists. SetDistMax(70) recurs on most flying and
		// Mythical movers.
		unicornData.hopperConfig.SetSpeed(40).SetJumpDistance(20).SetJumpHeight(8).SetWaitMaxTime(5).SetDistMax(70);
	}

	/// <summary>
	/// Sets up the Outback region, the first with a nonzero aircraftBuxCost (100). Its coins run 4,
	/// 6 and 8, and it changes the hopper of three of its six animals.
	/// </summary>
	public static void CreateOutback() {
		RegionData region = new RegionData("Outback", "Outback");
		region.song = new MusicSong("Music_Outback", 0.6f);
		// Same index rule as every region method: the region's position equals the list Count read
		// just before Add.
		region.index = Core.animalPedia.regions.Count;
		Core.animalPedia.regions.Add(region);
		// Prices step up from Farm: aircraft 500 to 1000 coins, and the explore cap 2000 to 4000.
		region.aircraftCost = 1000;
		region.aircraftBuxCost = 100;
		region.baseExploreCost = 150;
		region.exploreCostIncrement = 20;
		region.maxExploreCost = 4000;
		region.aircraft = new AircraftData("ultralight", "OutHopper", AircraftType.Ultralight);
		region.newspaperTitle = "Outback Observer";
		region.newspaperPath = "outback";
		region.newspaperAuthor = "Sydney Bruce";
		region.newspaperAuthPronoun = "she";
		region.theme.bgColor = RXUtils.GetColorFromHex(0xC28F52);
		region.theme.buttonColor = RXUtils.GetColorFromHex(0xF69826);
		region.theme.lightTextColor = RXUtils.GetColorFromHex(0xF5F0E6);
		region.theme.whiteTextColor = RXUtils.GetColorFromHex(0xFDFCFA);
		region.theme.CreateSimpleButtonColor();
		region.theme.AddStandardTiles();
		// Several Outback rects reuse Farm's numbers. The rock is wider at 16, with −8 as its
		// first value, and the tree is shorter at height 3.
		region.theme.AddCollidable("bush", new RXRect(-7, -2, 14, 8)).SetOffset(0, 4).SetAnchor(0.5f, 0.2f);
		region.theme.AddCollidable("rock", new RXRect(-8, 0, 16, 10)).SetOffset(0, 0).SetAnchor(0.5f, 0.2f);
		region.theme.AddCollidable("mud", new RXRect(-7, 0, 14, 12)).SetOffset(0, -4).SetShouldBeAtBack(true);
		region.theme.AddCollidable("tree", new RXRect(-5, 0, 10, 3)).SetOffset(0, 4);
		
		//KANGAROO
		AnimalData roo = region.AddAnimal("kangaroo", "Kangaroo", AnimalRarity.Common).SetCoins(4).SetBaseAwakeTime(0,18,0).SetAwakeIncrement(0,10,0);
		// This is a long jump with a wait up to 5, unlike the rabbit's short hops; DistMax caps at
		// 70 like the other long movers.
		roo.hopperConfig.SetSpeed(30).SetJumpDistance(15).SetJumpHeight(5).SetWaitMaxTime(5).SetDistMax(70);
		roo.SetBuildTime(0, 5, 0);
		// Four groups of four with one 'x' each, placed diagonally.
		roo.SetPattern(		"x___|_x__|__x_|___x");
		roo.SetSayings(new string[] { "CLUCK!", "CLICK!", "SMICK!", "SMACK!", "KICK!", "MRF?", "ROO!" });
		roo.SetVisitorStrings(new string[] { "KANGAROOS!", "BOING BOING!", "ROO?", "BIG LEGS!", "AWWW!", "WHERE'S ROO?" , "MARSUPIALS!" });
		//PLATYPUS
		AnimalData platy = region.AddAnimal("platypus", "Platypus", AnimalRarity.Common).SetCoins(4).SetBaseAwakeTime(0,9,0).SetAwakeIncrement(0,10,0);
		// The plural is set equal to the singular, as for the Farm sheep.
		platy.titlePlural = "Platypus";
		platy.SetBuildTime(0, 6, 0);
		platy.SetPattern(		"xx_|_xx");
		platy.SetSayings(new string[] { "MRRR!", "PURR?", "GRRR!", "GRRRRRRRR", "MURT?" });
		platy.SetVisitorStrings(new string[] { "PLATYPUS!", "SO CUTE!", "NICE BILLS!", "FUNNY!", "HI, PLATYPUS!", "MONOTREMES!" });
		//CROCODILE
		AnimalData crok = region.AddAnimal("crocodile", "Crocodile", AnimalRarity.Common).SetCoins(4).SetBaseAwakeTime(0,5,0).SetAwakeIncrement(0,10,0);
		crok.SetBuildTime(0, 7, 0);
		// Only the jump height is changed, to 1, so the crocodile's other hopper values stay at
		// their starting settings.
		crok.hopperConfig.SetJumpHeight(1);
		crok.SetPattern(		"xxxx");
		crok.SetSayings(new string[] { "SNAP!", "CRIK?", "CROAK", "HISS?", "YUM", "CHOMP!" });
		crok.SetVisitorStrings(new string[] { "CROCODILES!", "CROCS!", "SHARP TEETH!", "LONG TAILS!", "SCALY!", "LOOK OUT!" });
		//KOALA
		AnimalData koala = region.AddAnimal("koala", "Koala", AnimalRarity.Rare).SetCoins(6).SetBaseAwakeTime(1,25,0).SetAwakeIncrement(0,30,0);
		koala.SetBuildTime(0, 9, 0);
		koala.SetPattern(		"xx|_x");
		koala.SetSayings(new string[] { "HURR!", "OOOO", "KEE", "GRRR!", "MMMMUR", "YEEM?", "MURF!" });
		koala.SetVisitorStrings(new string[] { "KOALAS!", "KOALA BEARS!", "BEARS!", "SO CUTE!", "AWWWW!", "SO FUZZY!" });
		//COCKATOO
		AnimalData cocky = region.AddAnimal("cockatoo", "Cockatoo", AnimalRarity.Rare).SetCoins(6).SetBaseAwakeTime(1,45,0).SetAwakeIncrement(0,30,0);
		// Same speed, distance and height as the city pigeon and the eagle later on: 15, 30 and
		// 12.
		cocky.hopperConfig.SetSpeed(15).SetJumpDistance(30).SetJumpHeight(12).SetWaitMaxTime(5).SetDistMax(70);
		cocky.SetBuildTime(0, 11, 0);
		cocky.SetPattern(		"x_|_x|_x");
		// The last four sayings are repeated word for word in the visitor strings below.
		cocky.SetSayings(new string[] { "AAAAA!", "SCREEE!", "SCREECH", "HA HA!", "HELLO?", "WHISTLE", "PRETTY!", "HI, BIRDIES!" });
		cocky.SetVisitorStrings(new string[] { "COCKATOOS!", "BIRDS!", "HA HA!", "HELLO?", "WHISTLE!", "PRETTY!", "HI, BIRDIES!", "FEATHERS!" });
		//TIDDALIK
		AnimalData tid = region.AddAnimal("tiddalik", "Tiddalik", AnimalRarity.Mythical).SetCoins(8).SetBaseAwakeTime(3,30,0).SetAwakeIncrement(1,0,0);
		tid.hopperConfig.SetSpeed(40).SetJumpDistance(10).SetJumpHeight(6).SetWaitMaxTime(3).SetDistMax(70);
		tid.SetBuildTime(0, 30, 0);
		tid.SetPattern(		"_x_|x_x");
		tid.SetSayings(new string[] { "RIBBIT!", "CROAK!", "BOING!", "SPROING!", "SLUPP!", "HAHAHA" });
		tid.SetVisitorStrings(new string[] { "FROGS!", "TIDDALIK!", "HAVE SOME WATER!", "IT LAUGHED!", "SO BIG!", "GREEN!", "AMAZING!", "MYTHICAL!", "COOL!" });
	}

	/// <summary>
	/// Sets up the Savanna region. The aircraft price jumps to 10000 coins with 200 bux, and only
	/// the Mythical gryphon changes its hopper.
	/// </summary>
	public static void CreateSavanna() {
		RegionData region = new RegionData("Savanna", "Savanna");
		region.song = new MusicSong("Music_Savanna", 0.4f);
		region.index = Core.animalPedia.regions.Count;
		Core.animalPedia.regions.Add(region);
		region.aircraftCost = 10000;
		region.aircraftBuxCost = 200;
		region.baseExploreCost = 250;
		region.exploreCostIncrement = 35;
		region.maxExploreCost = 7000;
		// Aircraft id, title and type are independent strings, so the display title need not match
		// the id.
		region.aircraft = new AircraftData("smallchopper", "Africopter", AircraftType.SmallHeli);
		region.newspaperTitle = "The Savanna Sun";
		region.newspaperPath = "savanna";
		region.newspaperAuthor = "Toren Lyons";
		region.newspaperAuthPronoun = "he";
		region.theme.bgColor = RXUtils.GetColorFromHex(0xA3884F);
		region.theme.buttonColor = RXUtils.GetColorFromHex(0xF4EB3C);
		region.theme.lightTextColor = RXUtils.GetColorFromHex(0xF5F0E6);
		region.theme.whiteTextColor = RXUtils.GetColorFromHex(0xFDFCFA);
		region.theme.CreateSimpleButtonColor();
		region.theme.AddStandardTiles();
		// Same rect shapes as Farm except the collidable names; the collidable id is "rocks" here
		// while other regions use "rock".
		region.theme.AddCollidable("bush", new RXRect(-7, -2, 14, 8)).SetOffset(0, 4).SetAnchor(0.5f, 0.2f);
		region.theme.AddCollidable("rocks", new RXRect(-5, 0, 10, 10)).SetOffset(0, 0).SetAnchor(0.5f, 0.2f);
		region.theme.AddCollidable("pond", new RXRect(-7, 0, 14, 12)).SetOffset(0, -4).SetShouldBeAtBack(true);
		region.theme.AddCollidable("tree", new RXRect(-4, 0, 8, 4)).SetOffset(0, 4);
		
		//ZEBRA
		AnimalData zebraData = region.AddAnimal("zebra", "Zebra", AnimalRarity.Common).SetCoins(5).SetBaseAwakeTime(0, 25, 0).SetAwakeIncrement(0, 10, 0);
		zebraData.SetBuildTime(0, 15, 0);
		zebraData.SetPattern(	"_x_|x_x|_x_");
		zebraData.SetSayings(new string[] { "NEIGH!", "NEE!", "WHINNY!", "NEIGH!", "ZEEB!", "NUM", "NEIGH?" });
		zebraData.SetVisitorStrings(new string[] { "ZEBRAS!", "NICE ZEBRAS", "ZEBRAS?", "SO STRIPEY!", "STRIPES!", "ZEEBIES!", "LOOK, ZEBRAS!" });
		//HIPPO
		AnimalData hippoData = region.AddAnimal("hippo", "Hippo", AnimalRarity.Common).SetCoins(5).SetBaseAwakeTime(0, 8, 0).SetAwakeIncrement(0, 10, 0);
		hippoData.SetBuildTime(0, 5, 0);
		// The middle group "___" is all gaps, which spreads the shape over three rows.
		hippoData.SetPattern(	"x_x|___|x_x");
		hippoData.SetSayings(new string[] { "BLOF!", "BLOP?", "HUB!", "HOOOOM", "PLURT!" });
		hippoData.SetVisitorStrings(new string[] { "THEY'RE HUGE!", "SO BIG!", "HIPPOS!", "HIPPOS?", "HIPPOPOTAMUS!", "MASSIVE!" });
		//GIRAFFE
		AnimalData giraffeData = region.AddAnimal("giraffe", "Giraffe", AnimalRarity.Common).SetCoins(5).SetBaseAwakeTime(0, 12, 0).SetAwakeIncrement(0, 10, 0);
		giraffeData.SetBuildTime(0, 10, 0);
		giraffeData.SetPattern(	"x|x|x|x");
		giraffeData.SetSayings(new string[] { "MUMBLE", "MUMPH", "MURMMM", "MMM?" });
		giraffeData.SetVisitorStrings(new string[] { "SO TALL!", "GIRAFFES!", "LOOK, GIRAFFES!", "VERY TALL!", "SKINNY!", "SUCH LONG LEGS", "HUGE NECK!" });
		//LION
		AnimalData lionData = region.AddAnimal("lion", "Lion", AnimalRarity.Rare).SetCoins(7).SetBaseAwakeTime(1, 20, 0).SetAwakeIncrement(0, 30, 0);
		lionData.SetBuildTime(0, 45, 0);
		lionData.SetPattern(	"xxx");
		lionData.SetSayings(new string[] { "ROAR!", "RAWR!", "RAWR", "ROAR?", "RAWWR!", "ROAAAR!" });
		lionData.SetVisitorStrings(new string[] { "ROAR!", "LIONS!", "LIONS!", "OOH, LIONS!", "SCARY!", "THE KING!", "KING OF THE ANIMALS!", "MAJESTIC!" });
		//ELEPHANT
		AnimalData elephantData = region.AddAnimal("elephant", "Elephant", AnimalRarity.Rare).SetCoins(7).SetBaseAwakeTime(1, 55, 0).SetAwakeIncrement(0, 30, 0);
		// titleArticle is set to "an" for titles that begin with a vowel sound. The Akhlut,
		// Opossum, Elk, Eagle and Aatxe get the same.
		elephantData.titleArticle = "an";
		// The first Rare whose build time uses the first field, (1, 0, 0).
		elephantData.SetBuildTime(1, 0, 0);
		elephantData.SetPattern(	"xx|x_");
		elephantData.SetSayings(new string[] { "PAROO!", "HONK", "SNORT", "PALOOM!", "PALUMPH!", "PAROO?", "TAROO!" });
		elephantData.SetVisitorStrings(new string[] { "ELEPHANTS!", "BIG TRUNKS!", "THEY'RE SO BIG!", "SO LOUD!", "BIG ELEPHANTS!", "LOOK, ELEPHANTS!" });
		//GRIFFIN
		AnimalData griffinData = region.AddAnimal("griffin", "Gryphon", AnimalRarity.Mythical).SetCoins(9).SetBaseAwakeTime(4, 0, 0).SetAwakeIncrement(1, 0, 0);
		// The gryphon's hopper matches the phoenix's exactly.
		griffinData.hopperConfig.SetSpeed(20).SetJumpDistance(20).SetJumpHeight(9).SetWaitMaxTime(5).SetDistMax(70);
		griffinData.SetBuildTime(2, 0, 0);
		griffinData.SetPattern(	"x_x|_x_");
		griffinData.SetSayings(new string[] { "GRIFF!", "GRIF!", "GROF!", "GROTH!", "GRETH!" });
		griffinData.SetVisitorStrings(new string[] { "WOW!", "GRIFFINS!", "GRIFFONS!", "GRYPHONS!", "NICE WINGS!", "SCARY!", "MAGICAL!", "WONDERFUL!", "WONDERFUL", "AMAZING" });
	}

	/// <summary>
	/// Sets up the Northern region. The bear block has no marker comment, but it is the first of
	/// the usual three Commons.
	/// </summary>
	public static void CreateNorthern() {
		RegionData region = new RegionData("Northern", "Northern");
		region.song = new MusicSong("Music_Northern", 0.6f);
		region.index = Core.animalPedia.regions.Count;
		Core.animalPedia.regions.Add(region);
		region.aircraftCost = 25000;
		region.aircraftBuxCost = 300;
		region.baseExploreCost = 500;
		region.exploreCostIncrement = 60;
		region.maxExploreCost = 10000;
		// The fourth distinct aircraft type in region order.
		region.aircraft = new AircraftData("largechopper", "North Chopper", AircraftType.LargeHeli);
		region.newspaperTitle = "Northern News";
		region.newspaperPath = "northern";
		region.newspaperAuthor = "Nevis North";
		region.newspaperAuthPronoun = "he";
		region.theme.bgColor = RXUtils.GetColorFromHex(0x59852D);
		region.theme.buttonColor = RXUtils.GetColorFromHex(0x5DEC0B);
		region.theme.lightTextColor = RXUtils.GetColorFromHex(0xE0F8D5);
		region.theme.whiteTextColor = RXUtils.GetColorFromHex(0xEEFAE8);
		region.theme.CreateSimpleButtonColor();
		region.theme.AddStandardTiles();
		// The first collidable is "logs", with the same rect, offset and anchor as Farm's fence.
		region.theme.AddCollidable("logs", new RXRect(-7, -2, 14, 8)).SetOffset(0, 4).SetAnchor(0.5f, 0.2f);
		region.theme.AddCollidable("rock", new RXRect(-5, 0, 10, 10)).SetOffset(0, 0).SetAnchor(0.5f, 0.2f);
		region.theme.AddCollidable("pond", new RXRect(-7, 0, 14, 12)).SetOffset(0, -4).SetShouldBeAtBack(true);
		region.theme.AddCollidable("tree", new RXRect(-4, 0, 8, 4)).SetOffset(0, 4);

		// Northern Commons earn 6 coins; the bear's base awake time is (0, 9, 0).
		AnimalData bearData = region.AddAnimal("bear", "Bear", AnimalRarity.Common).SetCoins(6).SetBaseAwakeTime(0, 9, 0).SetAwakeIncrement(0, 10, 0);
		bearData.SetBuildTime(0, 5, 0);
		bearData.SetPattern(	"xx|_x|_x");
		bearData.SetSayings(new string[] { "GROWL", "GROWWWL", "GRR", "GRRR!", "RAWWWR!", "GRRR", "GRR?" });
		bearData.SetVisitorStrings(new string[] { "CUDDLY!", "FURRY!", "SO FURRY!", "BEARS!", "BIG BEARS!", "WHOA BEARS!", "FURRY", "SCARY!", "LOOK, BEARS!" });

		//SKUNK
		AnimalData skunkData = region.AddAnimal("skunk", "Skunk", AnimalRarity.Common).SetCoins(6).SetBaseAwakeTime(0, 17, 0).SetAwakeIncrement(0, 10, 0);
		skunkData.SetBuildTime(0, 10, 0);
		skunkData.SetPattern(	"_xx|xx_");
		// Several entries repeat the hippo's sayings list, as an independent array literal.
		skunkData.SetSayings(new string[] { "BLOF!", "BLOP?", "PLURT", "HUB!", "HOOOOM", "PLURT!", "SQUIRT!", "SHWIRT" });
		// Visitor strings can refer to other animals; these are plain text with no link to those
		// animals' data.
		skunkData.SetVisitorStrings(new string[] { "STINKY!", "NOT SO STINKY", "ZEBRAS? NO!", "TOMATO SOUP?", "CUTE!", "KINDA CUTE", "SKUNKS!", "OH, SKUNKS", "LOOK, SKUNKS!" });
		//BEAVER
		AnimalData beaverData = region.AddAnimal("beaver", "Beaver", AnimalRarity.Common).SetCoins(6).SetBaseAwakeTime(0, 40, 0).SetAwakeIncrement(0, 10, 0);
		beaverData.SetBuildTime(0, 20, 0);
		beaverData.SetPattern(	"__x|xx_|__x");
		beaverData.SetSayings(new string[] { "GNAW", "GNAW GNAW", "TIKTIK", "TIK", "CHIPCHIP" });
		beaverData.SetVisitorStrings(new string[] { "BUILDING A DAM", "BEAVERS!", "BEAVERS?", "AH BEAVERS!", "LOOK, BEAVERS!", "BIEBERS?" });
		//MOOSE
		AnimalData mooseData = region.AddAnimal("moose", "Moose", AnimalRarity.Rare).SetCoins(8).SetBaseAwakeTime(1, 20, 0).SetAwakeIncrement(0, 30, 0);
		// Irregular plural set explicitly, as for the sheep and platypus.
		mooseData.titlePlural = "Moose";
		// The Rare build times here are (2, 0, 0) and (3, 0, 0), both above the Savanna Rares.
		mooseData.SetBuildTime(2, 0, 0);
		mooseData.SetPattern(	"x_x|_x_");
		mooseData.SetSayings(new string[] { "MURM", "MOOF", "MURRRM", "HURM", "HUMPH" });
		mooseData.SetVisitorStrings(new string[] { "LOOK, A MOOSE!", "MOOSE?", "MOOSE!", "MEESE!", "LOTS OF MEESE!", "LOTS OF MOOSES", "LOTS OF MOOSE!", "MOOSES" });
		//FOX
		AnimalData foxData = region.AddAnimal("fox", "Fox", AnimalRarity.Rare).SetCoins(8).SetBaseAwakeTime(1, 50, 0).SetAwakeIncrement(0, 30, 0);
		// The plural adds "es", which is set explicitly rather than derived.
		foxData.titlePlural = "Foxes";
		foxData.SetBuildTime(3, 0, 0);
		foxData.SetPattern(		"xx_|__x");
		foxData.SetSayings(new string[] { ".... --- .-. ... .", "AHEE AHEE!", "HATEE HO!", "...", ".... ..", "RING DING DING!" });
		foxData.SetVisitorStrings(new string[] { "FOXY!", "FOXES!", "LOOK, FOXES!", "LOOK, A FOX!", "WHAT DOES IT SAY?", "WHAT IS YOUR SOUND?", "WILL WE EVER KNOW?", "WA-PA-PA-PA-POW!" });
		//SASQUATCH
		AnimalData howieData = region.AddAnimal("sasquatch", "Sasquatch", AnimalRarity.Mythical).SetCoins(10).SetBaseAwakeTime(4, 30, 0).SetAwakeIncrement(1, 0, 0);
		howieData.titlePlural = "Sasquatches";
		// The Mythical build time rises to (12, 0, 0), and later regions reach (24, 0, 0).
		howieData.SetBuildTime(12, 0, 0);
		howieData.SetPattern(		"x|x");
		howieData.SetSayings(new string[] { "HMM?", "AH!", "OH?", "HRRR?", "HUH?", "HUH!", "AHH" });
		howieData.SetVisitorStrings(new string[] { "BIGFOOT?", "BIGFOOT!", "SASQUATCH?", "SAMSQUANCH!", "LOOK, SASQUATCH!", "IS IT REAL?", "WHAT IS THAT THING!?", "SASQUATCHES!" });
		// AddItem adds one more entry with a float argument of 0.1 to the visitor sayings, after
		// SetVisitorStrings has filled the list. Every AddItem call in this file comes after its
		// animal's SetVisitorStrings.
		howieData.visitorSayings.AddItem("RICKY! A SAMSQUANCH!", 0.1f);
	}

	/// <summary>
	/// Sets up the Polar region at 100000 coins and 400 bux, with explore costs of 750, 80 and
	/// 15000.
	/// </summary>
	public static void CreatePolar() {
		RegionData region = new RegionData("Polar", "Polar");
		region.song = new MusicSong("Music_Polar", 0.4f);
		region.index = Core.animalPedia.regions.Count;
		Core.animalPedia.regions.Add(region);
		region.aircraftCost = 100000;
		region.aircraftBuxCost = 400;
		region.baseExploreCost = 750;
		region.exploreCostIncrement = 80;
		region.maxExploreCost = 15000;
		region.aircraft = new AircraftData("dualrotor", "Ice King", AircraftType.DualRotor);
		region.newspaperTitle = "The Polar Post";
		region.newspaperPath = "polar";
		region.newspaperAuthor = "Porter Burr";
		region.newspaperAuthPronoun = "he";
		region.theme.bgColor = RXUtils.GetColorFromHex(0x8FC6CB);
		region.theme.buttonColor = RXUtils.GetColorFromHex(0xB4E0E4);
		region.theme.lightTextColor = RXUtils.GetColorFromHex(0xE0F8FA);
		region.theme.whiteTextColor = RXUtils.GetColorFromHex(0xF0FDFE);
		region.theme.CreateSimpleButtonColor();
		region.theme.AddStandardTiles();
		// Collidable names follow the region ("plateau", "hole", "snowpilesmall"), but the first
		// three reuse Farm's rect numbers.
		region.theme.AddCollidable("plateau", new RXRect(-7, -2, 14, 8)).SetOffset(0, 4).SetAnchor(0.5f, 0.2f);
		region.theme.AddCollidable("rock", new RXRect(-5, 0, 10, 10)).SetOffset(0, 0).SetAnchor(0.5f, 0.2f);
		region.theme.AddCollidable("hole", new RXRect(-7, 0, 14, 12)).SetOffset(0, -4).SetShouldBeAtBack(true);
		// The small snow pile rect keeps width 14 and drops the height to 4.
		region.theme.AddCollidable("snowpilesmall", new RXRect(-7, 0, 14, 4)).SetOffset(0, 4);

		// Polar Commons earn 7 coins; the penguin's base awake time is (0, 33, 0).
		AnimalData penguinData = region.AddAnimal("penguin", "Penguin", AnimalRarity.Common).SetCoins(7).SetBaseAwakeTime(0, 33, 0).SetAwakeIncrement(0, 10, 0);
		penguinData.SetBuildTime(0, 25, 0);
		penguinData.SetPattern(	"_x_|_x_|x_x");
		penguinData.SetSayings(new string[] { "SCREE!", "HURRR", "SCREECH!", "CAW!", "SCRAW?", "SCREECH?", "WADDLE" });
		penguinData.SetVisitorStrings(new string[] { "CUDDLY!", "PENGUINS!", "THE EMPEROR!", "CUTE!", "WADDLE WADDLE", "HE HE HE", "LOOK, PENGUINS!", "SO COLD!", "A FORMAL AFFAIR!", "ALL DRESSED UP!" });
		// A slow, low hopper (speed 5, distance 1, height 1) that the sloth and the city turtle
		// later share.
		penguinData.hopperConfig.SetSpeed(5).SetJumpDistance(1).SetJumpHeight(1);
		//SEAL
		AnimalData sealData = region.AddAnimal("seal", "Seal", AnimalRarity.Common).SetCoins(7).SetBaseAwakeTime(0, 11, 0).SetAwakeIncrement(0, 10, 0);
		sealData.SetBuildTime(0, 10, 0);
		// Three groups of four, the widest rows among the Polar patterns.
		sealData.SetPattern(		"x___|_x_x|__x_");
		sealData.SetSayings(new string[] { "ARF!", "OOOR?", "ARRRF", "CLAP!", "OOR!", "SLAP!", "ARF?" });
		sealData.SetVisitorStrings(new string[] { "SEALS!", "A SEAL!", "CLAP!", "ARF ARF?", "ADORABLE!", "SO FUNNY", "WANT A FISH?", "CLAP?" });
		//MUSKOX
		AnimalData muskData = region.AddAnimal("muskox", "Muskox", AnimalRarity.Common).SetCoins(7).SetBaseAwakeTime(0, 24, 0).SetAwakeIncrement(0, 10, 0);
		// The plural is set explicitly as "Muskoxen".
		muskData.titlePlural = "Muskoxen";
		muskData.SetBuildTime(0, 15, 0);
		muskData.SetPattern(		"xx_|x_x");
		muskData.SetSayings(new string[] { "GROWL", "GRRRRR!", "PURR?", "MUSK!", "MOO?", "SNORT!" });
		muskData.SetVisitorStrings(new string[] { "MUSKOXEN!", "MUSKOX!", "SO HAIRY!", "SO BIG!", "BIG HORNS!", "KINDA SMELLY", "BISON?" });
		//POLAR BEAR
		AnimalData poperData = region.AddAnimal("polarbear", "Polar Bear", AnimalRarity.Rare).SetCoins(9).SetBaseAwakeTime(1, 40, 0).SetAwakeIncrement(0, 30, 0);
		// The Polar Rares use (4, 0, 0) and (3, 0, 0).
		poperData.SetBuildTime(4, 0, 0);
		poperData.SetPattern(		"x_x|__x");
		poperData.SetSayings(new string[] { "ROAR!", "ROOOOAR!", "GROWL", "SNORT", "SNUFF", "PLURM?" });
		poperData.SetVisitorStrings(new string[] { "POLAR BEARS!", "BEARS!", "WHITE BEARS!", "LOOKS COLD!", "BIG BEARS", "HERE KITTY!" });
		//WALRUS
		AnimalData walrusData = region.AddAnimal("walrus", "Walrus", AnimalRarity.Rare).SetCoins(9).SetBaseAwakeTime(1, 20, 0).SetAwakeIncrement(0, 30, 0);
		walrusData.titlePlural = "Walruses";
		walrusData.SetBuildTime(3, 0, 0);
		walrusData.SetPattern(		"x__|_xx");
		walrusData.SetSayings(new string[] { "OOOOOOM!", "ROAR!", "ROARS!", "ROOOOR!", "GARAROOM!", "SNURR?", "RUFF?" });
		walrusData.SetVisitorStrings(new string[] { "WALRUS!", "WALRUSES!", "WALRI?", "WALRUSI?", "LONG TUSKS!", "HUGE!", "WHISKERS!", "SO BULKY!" });
		//YETI
		AnimalData yetiData = region.AddAnimal("yeti", "Yeti", AnimalRarity.Mythical).SetCoins(11).SetBaseAwakeTime(5, 0, 0).SetAwakeIncrement(1, 0, 0);
		// Plural equal to the singular, so the title does not change in the plural.
		yetiData.titlePlural = "Yeti";
		// Build time (24, 0, 0), the highest first value in the file, later shared by other
		// Mythicals.
		yetiData.SetBuildTime(24, 0, 0);
		yetiData.SetPattern(		"x|_|x");
		yetiData.SetSayings(new string[] { "OY?", "AH!", "MAH?", "HRM?", "HUH?", "OH!", "YAAA", "HUR?" });
		yetiData.SetVisitorStrings(new string[] { "YETI?", "YETI!", "ABOMIN...", "ABOM...", "ABOMIMIMINABLE?", "ABOMINABLE!", "SNOWMAN!", "ABOMINABLE SNOWMAN!", "ELUSIVE!", "ABDOMINAL?" });
	}

	/// <summary>
	/// Sets up the Jungle region at 250000 coins and 500 bux, the bux price every later Earth
	/// region keeps.
	/// </summary>
	public static void CreateJungle() {
		RegionData region = new RegionData("Jungle", "Jungle");
		region.song = new MusicSong("Music_Jungle", 0.5f);
		region.index = Core.animalPedia.regions.Count;
		Core.animalPedia.regions.Add(region);
		region.aircraftCost = 250000;
		region.aircraftBuxCost = 500;
		region.baseExploreCost = 1000;
		region.exploreCostIncrement = 100;
		region.maxExploreCost = 20000;
		region.aircraft = new AircraftData("blimp", "Jungle Blimp", AircraftType.Blimp);
		region.newspaperTitle = "Jungle Journal";
		region.newspaperPath = "jungle";
		region.newspaperAuthor = "Jasmine Ungle";
		region.newspaperAuthPronoun = "she";
		region.theme.bgColor = RXUtils.GetColorFromHex(0x225814);
		region.theme.buttonColor = RXUtils.GetColorFromHex(0x55E330);
		region.theme.lightTextColor = RXUtils.GetColorFromHex(0xE0F8D5);
		region.theme.whiteTextColor = RXUtils.GetColorFromHex(0xEEFAE8);
		region.theme.CreateSimpleButtonColor();
		region.theme.AddStandardTiles();
		// The rock rect is 12 by 6, with −6 matching half its width; the tree rect pairs −3 with
		// 7.
		region.theme.AddCollidable("temple", new RXRect(-7, -2, 14, 8)).SetOffset(0, 4).SetAnchor(0.5f, 0.2f);
		region.theme.AddCollidable("rock", new RXRect(-6, 0, 12, 6)).SetOffset(0, 0).SetAnchor(0.5f, 0.2f);
		region.theme.AddCollidable("fern", new RXRect(-7, 0, 14, 12)).SetOffset(0, -4).SetShouldBeAtBack(true);
		region.theme.AddCollidable("tree", new RXRect(-3, 0, 7, 4)).SetOffset(0, 4);

		// Jungle Commons use an awake increment of (0, 15, 0), unlike the (0, 10, 0) of the
		// Outback through Polar and the later regions.
		AnimalData monkeyData = region.AddAnimal("monkey", "Monkey", AnimalRarity.Common).SetCoins(8).SetBaseAwakeTime(0, 14, 0).SetAwakeIncrement(0, 15, 0);
		monkeyData.SetBuildTime(0, 15, 0);
		monkeyData.SetPattern(		"x_x_|_x_x");
		monkeyData.SetSayings(new string[] { "OO!", "OOH!", "AA!", "AAAH!", "OOOP?", "OO?", "EEE!" });
		monkeyData.SetVisitorStrings(new string[] { "MONKEYS!", "HERE MONKEY!", "CUTE!", "MONKEY MONKEY!", "TAILS!", "WHERE'S MY WALLET?", "FURRY", "AWWW!" });
		//TOUCAN
		AnimalData toucanData = region.AddAnimal("toucan", "Toucan", AnimalRarity.Common).SetCoins(8).SetBaseAwakeTime(0, 8, 0).SetAwakeIncrement(0, 15, 0);
		toucanData.SetBuildTime(0, 10, 0);
		// Four groups of two, a tall narrow shape.
		toucanData.SetPattern(		"_x|x_|_x|_x");
		toucanData.SetSayings(new string[] { "BREE!", "EEE?", "BRRRE!", "CREE!", "CAW!", "CRAW!", "BREEEE!" });
		toucanData.SetVisitorStrings(new string[] { "TOUCANS!", "FOLLOW HIS NOSE!", "BIG NOSE!", "SO COLORFUL!", "BIRDIES!", "COLORS!", "POLLY?", "PRETTY!" });
		//GORILLA
		AnimalData gorillaData = region.AddAnimal("gorilla", "Gorilla", AnimalRarity.Common).SetCoins(8).SetBaseAwakeTime(0, 22, 0).SetAwakeIncrement(0, 15, 0);
		gorillaData.SetBuildTime(0, 30, 0);
		gorillaData.SetPattern(		"x_x|x_x");
		gorillaData.SetSayings(new string[] { "GRUNT!", "GURF?", "GNUF!", "SNORT!", "SNUFF", "HARRUMPH" });
		gorillaData.SetVisitorStrings(new string[] { "GORILLAS", "APES!", "BIG APES!", "SO HUGE!", "LOOK, GORILLAS!", "SO MISTY", "PRIMATES!" });
		//PANDA
		AnimalData pandaData = region.AddAnimal("panda", "Panda", AnimalRarity.Rare).SetCoins(10).SetBaseAwakeTime(1, 15, 0).SetAwakeIncrement(0, 30, 0);
		// The Rare build times start at the first field, (5, 0, 0) and (6, 0, 0).
		pandaData.SetBuildTime(5, 0, 0);
		pandaData.SetPattern(		"__x|x__|__x");
		pandaData.SetSayings(new string[] { "YUM", "MFF", "CRUNCH", "MMMMM", "MURM" });
		pandaData.SetVisitorStrings(new string[] { "PANDAS!", "PANDA BEARS!", "GIANT PANDAS!", "LOOKS SLEEPY", "TASTY BAMBOO", "SO CUTE!", "SO FUZZY!" });
		//TIGER
		AnimalData tigerData = region.AddAnimal("tiger", "Tiger", AnimalRarity.Rare).SetCoins(10).SetBaseAwakeTime(1, 45, 0).SetAwakeIncrement(0, 30, 0);
		tigerData.SetBuildTime(6, 0, 0);
		// A single group, so the shape is one row with a gap.
		tigerData.SetPattern(		"x_xx");
		tigerData.SetSayings(new string[] { "PURR", "GROWL!", "MEOW?", "MURT?", "PURRRRRR", "ROAR!", "ROOOAR!" });
		tigerData.SetVisitorStrings(new string[] { "TIGERS!", "HERE KITTY!", "MEOW?", "SO POWERFUL!", "TIGGER?", "KITTY?", "MILK?" });
		//PHOENIX
		AnimalData phoenixData = region.AddAnimal("phoenix", "Phoenix", AnimalRarity.Mythical).SetCoins(12).SetBaseAwakeTime(5, 30, 0).SetAwakeIncrement(1, 0, 0);
		// Animation suffixes start with the empty string and then "1" and "2" without an
		// underscore. The Marsmallow uses the "_1" form, and both are passed through unchanged.
		phoenixData.SetupAnimation(new string[] { "", "1", "2" }); //SETTING UP THE ANIMATION STATES
		phoenixData.titlePlural = "Phoenix";
		// Same hopper values as the gryphon: speed 20, distance 20, height 9, wait up to 5, cap
		// 70.
		phoenixData.hopperConfig.SetSpeed(20).SetJumpDistance(20).SetJumpHeight(9).SetWaitMaxTime(5).SetDistMax(70);
		phoenixData.SetBuildTime(24, 0, 0);
		phoenixData.SetPattern(		"x__|___|__x");
		phoenixData.SetSayings(new string[] { "SCREE!", "SQUAWK!", "SCREECH!", "POOF!", "FOOM!", "OW!", "KABOOM!" });
		phoenixData.SetVisitorStrings(new string[] { "PHOENIX", "PHOENIXES?", "PHOENICES?", "FIRE!", "WOW!", "AMAZING!", "SO COOL!", "SMOKE!" });
	}

	/// <summary>
	/// Sets up the prehistoric region under the id "Dino" and display name "Jurassic", at 1000000
	/// coins. The raptor's hopper is configured at the very end, after the dragon.
	/// </summary>
	public static void CreateDinos() {
		// The id and display strings differ here; the song and newspaper path use the lowercase id
		// form.
		RegionData region = new RegionData("Dino", "Jurassic");
		region.song = new MusicSong("Music_Dino", 0.4f);
		region.index = Core.animalPedia.regions.Count;
		Core.animalPedia.regions.Add(region);
		region.aircraftCost = 1000000;
		region.aircraftBuxCost = 500;
		region.baseExploreCost = 1250;
		region.exploreCostIncrement = 125;
		region.maxExploreCost = 25000;
		region.aircraft = new AircraftData("warper", "Time Machine", AircraftType.Warper);
		region.newspaperTitle = "The Dino Dispatch";
		region.newspaperPath = "dino";
		region.newspaperAuthor = "Ian Malcolm";
		region.newspaperAuthPronoun = "he";
		region.theme.bgColor = RXUtils.GetColorFromHex(0x2F0E05);
		region.theme.buttonColor = RXUtils.GetColorFromHex(0xAE3510);
		region.theme.lightTextColor = RXUtils.GetColorFromHex(0xE78B6F);
		region.theme.whiteTextColor = RXUtils.GetColorFromHex(0xF8D4C9);
		region.theme.CreateSimpleButtonColor();
		region.theme.AddStandardTiles();
		region.theme.AddCollidable("volcano", new RXRect(-7, -2, 14, 8)).SetOffset(0, 4).SetAnchor(0.5f, 0.2f);
		// The meteor rect's first value −5 is not half its width of 12, unlike most rects here.
		region.theme.AddCollidable("meteor", new RXRect(-5, 0, 12, 5)).SetOffset(0, 0).SetAnchor(0.5f, 0.2f);
		region.theme.AddCollidable("pond", new RXRect(-7, 0, 14, 12)).SetOffset(0, -4).SetShouldBeAtBack(true);
		region.theme.AddCollidable("tree", new RXRect(-4, 0, 8, 4)).SetOffset(0, 4);

		// titleShort gives a shorter label alongside the full title. It is set for the diplodocus,
		// stegosaurus and triceratops.
		AnimalData dinoData = region.AddAnimal("diplodocus", "Diplodocus", AnimalRarity.Common).SetCoins(9).SetBaseAwakeTime(0, 10, 0).SetAwakeIncrement(0, 10, 0);
		// Plural set with "es" appended to the full title.
		dinoData.titlePlural = "Diplodocuses";
		dinoData.titleShort = "Diplo";
		dinoData.SetBuildTime(0, 10, 0);
		dinoData.SetPattern(		"x__|_xx|_x_");
		dinoData.SetSayings(new string[] { "MMMMMM", "MMMMUR", "SNORT", "PSH", "MUNCH?", "GRRR?", "CRUNCH CRUNCH" });
		dinoData.SetVisitorStrings(new string[] { "DIPLODOCUS!", "DIPLODOCUSES!", "LONG NECK!", "SO BIG!", "HUGE!", "DIPLOS!", "SUCH NECK!" });
		//STEGO
		AnimalData stegoData = region.AddAnimal("stegosaurus", "Stegosaurus", AnimalRarity.Common).SetCoins(9).SetBaseAwakeTime(0, 16, 0).SetAwakeIncrement(0, 10, 0);
		stegoData.titlePlural = "Stegosaurus";
		stegoData.titleShort = "Stego";
		stegoData.SetBuildTime(0, 15, 0);
		stegoData.SetPattern(		"_xx_|x__x");
		stegoData.SetSayings(new string[] { "GULP!", "MMMM?", "YURM", "GRBLE?", "HRRRRM!", "SMACK!", "FLAIL!" });
		stegoData.SetVisitorStrings(new string[] { "STEGOSAURUS!", "STEGOSAURS!", "PLATES!", "SPIKEY TAIL!", "HERBIVORES!", "KINDA CUTE", "STEGOS!" });
		//RAPTOR
		AnimalData raptorData = region.AddAnimal("velociraptor", "Raptor", AnimalRarity.Common).SetCoins(9).SetBaseAwakeTime(0, 27, 0).SetAwakeIncrement(0, 10, 0);
		raptorData.SetBuildTime(0, 25, 0);
		raptorData.SetPattern(		"xx_|_x_|__x");
		raptorData.SetSayings(new string[] { "SCREE!", "CLICK!", "CLICK CLACK", "CLACK!", "MMMM?", "HISS", "BIRR?" });
		raptorData.SetVisitorStrings(new string[] { "RAPTORS!", "CLEVER GIRL!", "CAN IT OPEN DOORS?", "SHARP CLAWS!", "SO SMART!" });
		//REX
		AnimalData rexData = region.AddAnimal("trex", "T-Rex", AnimalRarity.Rare).SetCoins(11).SetBaseAwakeTime(1, 50, 0).SetAwakeIncrement(0, 30, 0);
		rexData.titlePlural = "T-Rex";
		// The T-Rex's build time (12, 0, 0) is the highest among the Dino Rares, ahead of the
		// triceratops' (8, 0, 0).
		rexData.SetBuildTime(12, 0, 0);
		rexData.SetPattern(			"x_|__|xx");
		rexData.SetSayings(new string[] { "ROAR!", "ROOOOOAR!", "STOMP STOMP!", "GROWL!", "GRRRR!", "STOMP!" });
		rexData.SetVisitorStrings(new string[] { "DO. NOT. MOVE.", "T-REX!", "TYRANNOSAURS!", "IS IT SAFE?", "HE WANTS TO HUNT!", "SPARED NO EXPENSE!" });
		//TRICERATOPS
		AnimalData triData = region.AddAnimal("triceratops", "Triceratops", AnimalRarity.Rare).SetCoins(11).SetBaseAwakeTime(1, 10, 0).SetAwakeIncrement(0, 30, 0);
		triData.titlePlural = "Triceratops";
		triData.titleShort = "Tricera";
		triData.SetBuildTime(8, 0, 0);
		triData.SetPattern(			"x__|__x|x__");
		triData.SetSayings(new string[] { "CLICK", "MMMM!", "GRRRRR", "SNAP!", "CRUNCH", "SPIKE!" });
		triData.SetVisitorStrings(new string[] { "TRICERATOPS!", "TRIKES!", "3 HORNS!", "POINTY!", "CHAOS THEORY!", "SO POINTY!" });
		//DRAGON
		AnimalData dragData = region.AddAnimal("dragon", "Dragon", AnimalRarity.Mythical).SetCoins(13).SetBaseAwakeTime(4, 15, 0).SetAwakeIncrement(1, 0, 0);
		// The dragon's hopper sits between the gryphon's and the unicorn's values.
		dragData.hopperConfig.SetSpeed(25).SetJumpDistance(16).SetJumpHeight(8).SetWaitMaxTime(5).SetDistMax(70);
		dragData.SetBuildTime(24, 0, 0);
		dragData.SetPattern(		"x__|__x");
		dragData.SetSayings(new string[] { "ROAR!", "FOOOOM!", "STOMP!", "GRRRRR!", "PURR?", "FLAP FLAP" });
		dragData.SetVisitorStrings(new string[] { "DRAGONS!", "LOOK, DRAGONS!", "CAN IT FLY?", "FIRE!", "WOW!", "SO MYTHICAL!", "SUCH WINGS!" });
		// The raptor's hopper is set here through the local kept from AddAnimal, after all six
		// animals exist. Its cap of 50 is lower than the 70 used by the other movers.
		raptorData.hopperConfig.SetSpeed(30).SetJumpDistance(8).SetJumpHeight(4).SetWaitMaxTime(3).SetDistMax(50);
	}

	/// <summary>
	/// Sets up the Ice Age region, which has three collidables instead of four. Extra dire-wolf
	/// visitor sayings and the sloth's hopper are set at the end.
	/// </summary>
	public static void CreateIceAge() {
		// The id has no space and the display name has one, the same split as in CreateDinos.
		RegionData region = new RegionData("IceAge", "Ice Age");
		region.song = new MusicSong("Music_IceAge", 0.6f);
		region.index = Core.animalPedia.regions.Count;
		Core.animalPedia.regions.Add(region);
		region.aircraftCost = 1500000;
		region.aircraftBuxCost = 500;
		region.baseExploreCost = 1500;
		region.exploreCostIncrement = 200;
		region.maxExploreCost = 40000;
		region.aircraft = new AircraftData("timeboni", "Timeboni", AircraftType.Timeboni);
		region.newspaperTitle = "The Ice Inquirer";
		region.newspaperPath = "iceage";
		region.newspaperAuthor = "Floyd Froid";
		region.newspaperAuthPronoun = "he";
		region.theme.bgColor = RXUtils.GetColorFromHex(0x92A39A);
		region.theme.buttonColor = RXUtils.GetColorFromHex(0xBBDCD0);
		region.theme.lightTextColor = RXUtils.GetColorFromHex(0xFBFEFC);
		region.theme.whiteTextColor = RXUtils.GetColorFromHex(0xFFFFFF);
		region.theme.CreateSimpleButtonColor();
		region.theme.AddStandardTiles();
		// Only three collidables are added here, reusing the plateau, hole and tree shapes from
		// other regions.
		region.theme.AddCollidable("plateau", new RXRect(-7, -2, 14, 8)).SetOffset(0, 4).SetAnchor(0.5f, 0.2f);
		region.theme.AddCollidable("hole", new RXRect(-7, 0, 14, 12)).SetOffset(0, -4).SetShouldBeAtBack(true);
		region.theme.AddCollidable("tree", new RXRect(-4, 0, 8, 4)).SetOffset(0, 4);

		//WOOLY
		AnimalData woolyData = region.AddAnimal("woolyrhino", "Wooly Rhino", AnimalRarity.Common).SetCoins(10).SetBaseAwakeTime(0, 16, 0).SetAwakeIncrement(0, 10, 0);
		woolyData.titleShort = "Rhino";
		woolyData.SetBuildTime(0, 20, 0);
		// The same three-row, four-column layout as the dire wolf uses below, with different cells
		// filled.
		woolyData.SetPattern(	"__x_|x__x|_x__");
		woolyData.SetSayings(new string[] { "MMMMMM", "SNORT!", "CRUNCH", "STOMP!", "SNUFF", "SNUFFLE", "MUNCH" });
		woolyData.SetVisitorStrings(new string[] { "WOOLY RHINOS!", "SO WOOLY!", "SO HAIRY!", "BIG HORN!", "SO BIG!", "NICE NOSE!" });
		//SLOTH
		AnimalData slothData = region.AddAnimal("giantsloth", "Giant Sloth", AnimalRarity.Common).SetCoins(10).SetBaseAwakeTime(0, 8, 0).SetAwakeIncrement(0, 10, 0);
		slothData.titleShort = "Sloth";
		slothData.SetBuildTime(0, 15, 0);
		slothData.SetPattern(		"x__|__x|x_x");
		slothData.SetSayings(new string[] { "MMMM?", "YAWWWWN", "MMMMMM...", "OOOOOH", "AAAAAH", "YAWN", "SLOOOOTH" });
		slothData.SetVisitorStrings(new string[] { "GIANT SLOTHS!", "SLOOOOOTH!", "YAWWWN!", "SO SLOW!", "HUGE SLOTH!", "THAT'S BIG!", "HERE SLOTH!", "SLOTHY!" });
		//DIREWOLF
		AnimalData direData = region.AddAnimal("direwolf", "Dire Wolf", AnimalRarity.Common).SetCoins(10).SetBaseAwakeTime(0, 35, 0).SetAwakeIncrement(0, 10, 0);
		// Plural set explicitly, with the vowel change written in by hand.
		direData.titlePlural = "Dire Wolves";
		direData.SetBuildTime(0, 30, 0);
		direData.SetPattern(		"_x__|x__x|_x__");
		direData.SetSayings(new string[] { "A-OOOO!", "HOWL!", "OOO-OOOOO!", "ARF!", "YAP?", "RUFF" });
		direData.SetVisitorStrings(new string[] { "DIRE WOLVES!", "HERE PUPPY!", "LOOK, WOLVES!", "HUGE WOLVES!", "DOGGY!", "A-OOOO!", "SO DIRE!", "DIREWOLVES!" });
		//SABERTOOTH
		AnimalData saberData = region.AddAnimal("sabertooth", "Saber Tooth", AnimalRarity.Rare).SetCoins(12).SetBaseAwakeTime(1, 50, 0).SetAwakeIncrement(0, 30, 0);
		saberData.titleShort = "Saber";
		// The Rare build times are (12, 0, 0) for the sabertooth and (9, 0, 0) for the mammoth.
		saberData.SetBuildTime(12, 0, 0);
		saberData.SetPattern(		"x__|__x|_x_");
		saberData.SetSayings(new string[] { "ROAR!", "GROWL!", "GRRRR!", "MEW?", "ROARF!", "GROWLF!", "MEWFTH?" });
		saberData.SetVisitorStrings(new string[] { "SABER TOOTH CATS!", "SABRE?", "SABER TEETH!", "NICE TOOTH!", "BIG TEETH!", "HI, KITTY!", "KITTIES!", "HERE, KITTY KITTY!" });
		//MAMMOTH
		AnimalData mamomData = region.AddAnimal("mammoth", "Mammoth", AnimalRarity.Rare).SetCoins(12).SetBaseAwakeTime(1, 15, 0).SetAwakeIncrement(0, 30, 0);
		mamomData.SetBuildTime(9, 0, 0);
		mamomData.SetPattern(		"_x_|x__|__x");
		mamomData.SetSayings(new string[] { "SNORT", "PAROOM!", "TOOT!", "SNUFF", "STOMP", "PAROO!", "GRUMBLE" });
		mamomData.SetVisitorStrings(new string[] { "HAIRY ELEPHANT?", "LOOK, MAMMOTHS!", "WOOLY MAMMOTHS!", "RAY?", "SUCH TUSK!", "SO HAIRY!" });
		//AKHLUT
		AnimalData akhData = region.AddAnimal("akhlut", "Akhlut", AnimalRarity.Mythical).SetCoins(14).SetBaseAwakeTime(6, 0, 0).SetAwakeIncrement(1, 0, 0);
		// titleArticle "an" for a title starting with a vowel.
		akhData.titleArticle = "an";
		// The Mythical build time matches the other (24, 0, 0) Mythicals.
		akhData.SetBuildTime(24, 0, 0);
		akhData.SetPattern(			"__x|x__|__x");
		akhData.SetSayings(new string[] { "SNAP!", "FLAP FLAP", "YUM", "EEEEEE", "EEEAAAOOOO?", "A-OOOO!", "CHOMP!" });
		akhData.SetVisitorStrings(new string[] { "AKHLUTS!", "WALKING ORCA!", "ORCADOGS!", "SWIM?", "PUPPY WHALE!", "NO BITING!", "WANNA SEAL?", "AKH-WHATS?" });
		// Five weighted extras are added to the dire wolf's visitor list at once. The first uses
		// 0.5 and the rest 0.1, all after the wolf's SetVisitorStrings call earlier in the method.
		direData.visitorSayings.AddItem("WINTER IS COMING.", 0.5f);
		direData.visitorSayings.AddItem("GREY WIND?", 0.1f);
		direData.visitorSayings.AddItem("LADY?", 0.1f);
		direData.visitorSayings.AddItem("GHOST?", 0.1f);
		direData.visitorSayings.AddItem("HOUSE STARK!", 0.1f);
		// The sloth gets the same slow hopper as the penguin, set after the other animals.
		slothData.hopperConfig.SetSpeed(5).SetJumpDistance(1).SetJumpHeight(1);
	}

	/// <summary>
	/// Sets up the City region at 2000000 coins. It is the only region whose collidables pass a
	/// CollidableDataType, and it adds the most weighted visitor sayings.
	/// </summary>
	public static void CreateCity() {
		RegionData region = new RegionData("City", "City");
		region.song = new MusicSong("Music_City", 0.45f);
		region.index = Core.animalPedia.regions.Count;
		Core.animalPedia.regions.Add(region);
		region.aircraftCost = 2000000;
		region.aircraftBuxCost = 500;
		region.baseExploreCost = 1750;
		region.exploreCostIncrement = 250;
		region.maxExploreCost = 50000;
		region.aircraft = new AircraftData("fiftyseven", "Fifty-Seven", AircraftType.FiftySeven);
		region.newspaperTitle = "The City News";
		region.newspaperPath = "city";
		region.newspaperAuthor = "Susan Suburban";
		region.newspaperAuthPronoun = "she";
		region.theme.bgColor = RXUtils.GetColorFromHex(0x505254);
		region.theme.buttonColor = RXUtils.GetColorFromHex(0x7A7D81);
		region.theme.lightTextColor = RXUtils.GetColorFromHex(0xE8E8E9);
		region.theme.whiteTextColor = RXUtils.GetColorFromHex(0xF1F1F2);
		region.theme.CreateSimpleButtonColor();
		region.theme.AddStandardTiles();
		// City rects use anchors at 0 on y and offsets of 1. This one uses the two-argument
		// overload, with no type.
		region.theme.AddCollidable("hydrant", new RXRect(-5, -1, 10, 4)).SetOffset(0, 1.0f).SetAnchor(0.5f, 0.0f);
		// This overload adds a CollidableDataType, StreetLamp here. The lamp's rect pairs −2 with
		// width 10, and its anchor is (0, 0) instead of 0.5 on x.
		region.theme.AddCollidable("light", new RXRect(-2, -1, 10, 4), CollidableDataType.StreetLamp).SetOffset(0, 1.0f).SetAnchor(0.0f, 0.0f);
		// The traffic light uses the StopLight type, with the same rect and anchor shape as the
		// hydrant.
		region.theme.AddCollidable("traffic_light", new RXRect(-5, -1, 10, 4), CollidableDataType.StopLight).SetOffset(0, 1.0f).SetAnchor(0.5f, 0.0f);
		region.theme.AddCollidable("trashcan", new RXRect(-5, -1, 10, 5)).SetOffset(0, 1).SetAnchor(0.5f, 0.0f);

		//RACCOON
		AnimalData raccoonData = region.AddAnimal("raccoon", "Raccoon", AnimalRarity.Common).SetCoins(11).SetBaseAwakeTime(0, 28, 0).SetAwakeIncrement(0, 10, 0);
		raccoonData.SetBuildTime(0, 25, 0);
		raccoonData.SetPattern(		"x_x_|x__x");
		raccoonData.SetSayings(new string[] { "SCREEE!", "GRRRR!", "EEEEE!", "MURRRRMR", "MURR?", "ERR?" });
		raccoonData.SetVisitorStrings(new string[] { "RACCOONS!", "BANDITS!", "SNEAKY!", "MASKED!", "MESSY!", "THE RACCOONS!" });
		//PIGEON
		AnimalData pigData = region.AddAnimal("pigeon", "Pigeon", AnimalRarity.Common).SetCoins(11).SetBaseAwakeTime(0, 17, 0).SetAwakeIncrement(0, 10, 0);
		pigData.SetBuildTime(0, 20, 0);
		pigData.SetPattern(		"x__|_x_|_xx");
		pigData.SetSayings(new string[] { "COO?", "COOOO!", "CLOO", "OOOO", "COO", "CHLOOOO!", "OOO?" });
		pigData.SetVisitorStrings(new string[] { "PIGEONS!", "FLYING RATS?", "HEY, PIGEON!", "BIRDIES!", "BIRDS!", "CARRIER PIGEONS?", "HERE BIRDIES!" });
		//RAT
		AnimalData ratData = region.AddAnimal("rat", "Rat", AnimalRarity.Common).SetCoins(11).SetBaseAwakeTime(0, 10, 0).SetAwakeIncrement(0, 10, 0);
		ratData.SetBuildTime(0, 10, 0);
		ratData.SetPattern(		"xx__|_x_x");
		ratData.SetSayings(new string[] { "SQUEAK!", "SCREE", "SQUEAK?", "BITE!", "SQUEEK", "EEEK!" });
		// Visitor strings are shown as written, including entries that begin with a hyphen.
		ratData.SetVisitorStrings(new string[] { "RATS!", "RAT!", "LOOK, RATS!", "BIG RATS!", "REMY?", "LONG TAILS!", "-ATOUILLE!", "PLAGUE?", "RODENTS!" });
		//SQUIRREL
		AnimalData squirrelData = region.AddAnimal("squirrel", "Squirrel", AnimalRarity.Rare).SetCoins(13).SetBaseAwakeTime(1, 55, 0).SetAwakeIncrement(0, 30, 0);
		squirrelData.SetBuildTime(10, 0, 0);
		squirrelData.SetPattern(	"__x|x__|_x_");
		squirrelData.SetSayings(new string[] { "CHIRP!", "GRRR", "GRRRR!", "CHATTER!", "NUTS?", "URM?", "CHIRP?" });
		squirrelData.SetVisitorStrings(new string[] { "SQUIRREL!", "SQUIRRELS!", "NUTS!", "SO CUTE!", "LOOK, SQUIRRELS!", "FLUFFY TAILS!", "BIG TAILS!" });
		//OPOSSUM
		AnimalData oppoData = region.AddAnimal("opossum", "Opossum", AnimalRarity.Rare).SetCoins(13).SetBaseAwakeTime(1, 10, 0).SetAwakeIncrement(0, 30, 0);
		// "an" as the article because the title starts with a vowel.
		oppoData.titleArticle = "an";
		oppoData.SetBuildTime(8, 0, 0);
		oppoData.SetPattern(		"x__|x_x");
		oppoData.SetSayings(new string[] { "SNORT", "GROWL!", "HISS!", "HISSSSS", "GRRRR", "HISS?" });
		oppoData.SetVisitorStrings(new string[] { "OPOSSUMS", "POSSUMS?", "PLAY DEAD!", "POINTY FACE!", "MARSUPIALS!", "NOCTURNAL!", "PREHENSILE TAILS!" });
		//TURTLE
		AnimalData turtData = region.AddAnimal("sewerturtle", "Sewer Turtle", AnimalRarity.Mythical).SetCoins(15).SetBaseAwakeTime(5, 0, 0).SetAwakeIncrement(1, 0, 0);
		// A short title is set because hasLongTitle is also set below; this is the only animal in
		// the file with both.
		turtData.titleShort = "S. Turtle";
		// Four appearance suffixes, the empty string first. The tribble and the rock later use
		// three.
		turtData.SetupVariations(new string[] { "", "_1", "_2", "_3" });
		turtData.hasLongTitle = true;
		turtData.SetBuildTime(24, 0, 0);
		turtData.SetPattern(		"xx");
		turtData.SetSayings(new string[] { "SNAP!", "CHOMP!", "COWABUNGA!", "DUDE!", "RADICAL!", "BODACIOUS!", "GNARLY!", "WICKED!" });
		turtData.SetVisitorStrings(new string[] { "TURTLES!", "SEWER TURTLES!", "PIZZA?", "ARTISTS?", "SO GREEN!", "NICE BANDANAS!", "NINJAS?", "I LIKE TURTLES!" });
		// Four extras at 0.1 each for the pigeon, through the same pigData local, after its
		// visitor strings were set.
		pigData.visitorSayings.AddItem("GOODFEATHERS?", 0.1f);
		pigData.visitorSayings.AddItem("SQUIT?", 0.1f);
		pigData.visitorSayings.AddItem("BOBBY?", 0.1f);
		pigData.visitorSayings.AddItem("PESTO?", 0.1f);
		// The raccoon's extras use 0.25, 0.25 and 0.1.
		raccoonData.visitorSayings.AddItem("BERT?", 0.25f);
		raccoonData.visitorSayings.AddItem("RALPH?", 0.25f);
		raccoonData.visitorSayings.AddItem("CYRIL SNEER?", 0.1f);
		// The opossum's single extra uses 1.0, the highest AddItem value in the file.
		oppoData.visitorSayings.AddItem("SCRABBLE?", 1.0f);
		// The pigeon gets the long-jump hopper also used by the cockatoo and the Luna Moth.
		pigData.hopperConfig.SetSpeed(15).SetJumpDistance(30).SetJumpHeight(12).SetWaitMaxTime(5).SetDistMax(70);
		// The turtle gets the slow hopper plus a minimum wait of 2.0, a value otherwise seen only
		// on the goat.
		turtData.hopperConfig.SetSpeed(5).SetJumpDistance(1).SetJumpHeight(1).SetWaitMinTime(2.0f);
	}

	/// <summary>
	/// Sets up the Mountain region at 2500000 coins, the most expensive Earth aircraft. Its Commons
	/// earn 12 coins, the highest Common reward.
	/// </summary>
	public static void CreateMountain() {
		RegionData region = new RegionData("Mountain", "Mountain");
		region.song = new MusicSong("Music_Mountain", 0.5f);
		region.index = Core.animalPedia.regions.Count;
		Core.animalPedia.regions.Add(region);
		region.aircraftCost = 2500000;
		region.aircraftBuxCost = 500;
		region.baseExploreCost = 2000;
		region.exploreCostIncrement = 300;
		region.maxExploreCost = 60000;
		region.aircraft = new AircraftData("gondola", "Gondolacopter", AircraftType.Gondola);
		region.newspaperTitle = "Mountain Mirror";
		region.newspaperPath = "mountain";
		region.newspaperAuthor = "Misty Moria";
		region.newspaperAuthPronoun = "she";
		region.theme.bgColor = RXUtils.GetColorFromHex(0x6A7D7A);
		region.theme.buttonColor = RXUtils.GetColorFromHex(0x8AAF9C);
		region.theme.lightTextColor = RXUtils.GetColorFromHex(0xF9FAFA);
		region.theme.whiteTextColor = RXUtils.GetColorFromHex(0xFBFCFC);
		region.theme.CreateSimpleButtonColor();
		region.theme.AddStandardTiles();
		// Mountain rects use offsets of 1 like the City's. The boulder's anchor is (0, 0) and its
		// first value −2 is not half its width of 20.
		region.theme.AddCollidable("bush", new RXRect(-7, -1, 14, 8)).SetOffset(0, 1).SetAnchor(0.5f, 0.0f);
		region.theme.AddCollidable("boulder", new RXRect(-2, -2, 20, 12)).SetOffset(0, 1).SetAnchor(0.0f, 0.0f);
		region.theme.AddCollidable("tree", new RXRect(-5, -1, 10, 4)).SetOffset(0, 1).SetAnchor(0.5f, 0.0f);
		// The pond chains SetAnchor before SetShouldBeAtBack, which works because each builder
		// setter returns the builder.
		region.theme.AddCollidable("pond", new RXRect(-8, -1, 16, 16)).SetOffset(0, 1).SetAnchor(0.5f, 0.0f).SetShouldBeAtBack(true);

		AnimalData goatData = region.AddAnimal("goat", "Goat", AnimalRarity.Common).SetCoins(12).SetBaseAwakeTime(0, 11, 0).SetAwakeIncrement(0, 10, 0);
		goatData.SetBuildTime(0, 15, 0);
		goatData.SetPattern(		"x__|xxx");
		goatData.SetSayings(new string[] { "BAAAH!", "MEHHHHH!", "AAAAAH!", "GRR", "LEAP!", "BLUBB" });
		goatData.SetVisitorStrings(new string[] { "MOUNTAIN GOATS!", "GOATS!", "SHEEP?", "JUMP!", "GOOATS!", "SO JUMPY!" });
		// Three small extras at 0.05 each, added right after the goat's own visitor strings.
		goatData.visitorSayings.AddItem("CUZCO?", 0.05f);
		goatData.visitorSayings.AddItem("LILLY?", 0.05f);
		goatData.visitorSayings.AddItem("NIBBLES?", 0.05f);
		// A minimum wait of 2 with no maximum set, so the maximum stays at whatever the config
		// holds.
		goatData.hopperConfig.SetSpeed(30).SetJumpDistance(15).SetJumpHeight(8).SetWaitMinTime(2);
		//COUGAR
		AnimalData cougarData = region.AddAnimal("cougar", "Cougar", AnimalRarity.Common).SetCoins(12).SetBaseAwakeTime(0, 19, 0).SetAwakeIncrement(0, 10, 0);
		cougarData.SetBuildTime(0, 20, 0);
		cougarData.SetPattern(		"x__|_x_|x_x");
		cougarData.SetSayings(new string[] { "GROWL!", "MURRR", "GROWL?", "PURR?", "MEOW?" });
		cougarData.SetVisitorStrings(new string[] { "COUGARS!", "MOUNTAIN LIONS!", "KITTY!", "MEOW!", "COUGAR!", "HERE KITTY!", "COUGIES?" });
		//ELK
		AnimalData elkData = region.AddAnimal("elk", "Elk", AnimalRarity.Common).SetCoins(12).SetBaseAwakeTime(0, 26, 0).SetAwakeIncrement(0, 10, 0);
		// Plural equal to the singular and article "an", both set explicitly.
		elkData.titlePlural = "Elk";
		elkData.titleArticle = "an";
		elkData.SetBuildTime(0, 25, 0);
		elkData.SetPattern(		"x_x|_xx");
		elkData.SetSayings(new string[] { "SCREEE!", "OOP OOP!", "EEEOOOO!", "EEEEE!", "EEEK!", "EEPS!" });
		elkData.SetVisitorStrings(new string[] { "ELK!", "ELKS!", "ELKEN?", "WAPITI!", "DEER?", "BIG ANTLERS!", "DEER!", "DEAR?" });
		//EAGLE
		AnimalData eaglData = region.AddAnimal("eagle", "Eagle", AnimalRarity.Rare).SetCoins(14).SetBaseAwakeTime(1, 40, 0).SetAwakeIncrement(0, 30, 0);
		eaglData.titleArticle = "an";
		// Same speed, distance and height as the cockatoo and pigeon, with a cap of 70 and no wait
		// change.
		eaglData.hopperConfig.SetSpeed(15).SetJumpDistance(30).SetJumpHeight(12).SetDistMax(70);
		eaglData.SetBuildTime(10, 0, 0);
		eaglData.SetPattern(		"x_|x_|_x");
		eaglData.SetSayings(new string[] { "SCREE!", "SCREECH!", "YEELP!", "FLAP!", "FLAP FLAP?", "TWEET?" });
		eaglData.SetVisitorStrings(new string[] { "EAGLES!", "EAGLE!", "GOLDEN!", "BIRDIES!", "TWEET!", "SO GRACEFUL!", "FLY!" });
		//COYOTE
		AnimalData coyData = region.AddAnimal("coyote", "Coyote", AnimalRarity.Rare).SetCoins(14).SetBaseAwakeTime(1, 20, 0).SetAwakeIncrement(0, 30, 0);
		coyData.SetBuildTime(9, 0, 0);
		coyData.SetPattern(			"xx_|__x");
		coyData.SetSayings(new string[] { "RUFF!", "A-OOO!", "RRRUFF!", "GRRRRR", "BARK!", "GROWL" });
		coyData.SetVisitorStrings(new string[] { "COYOTES!", "PUPPY?", "HERE PUP!", "COYOTE!", "CAYOOT!", "DOGGY?" });
		//AATXE
		AnimalData hepData = region.AddAnimal("aatxe", "Aatxe", AnimalRarity.Mythical).SetCoins(16).SetBaseAwakeTime(5, 0, 0).SetAwakeIncrement(1, 0, 0);
		hepData.titleArticle = "an";
		hepData.SetBuildTime(24, 0, 0);
		hepData.SetPattern(		"__x|x__");
		hepData.SetSayings(new string[] { "SNORT!", "SNUFF!", "SNURF!", "SNUFFF!", "GRUNT", "MOO?" });
		hepData.SetVisitorStrings(new string[] { "AATXES!", "AATXE!", "RED BULL?", "BULL!", "SO RED!", "CRIME STOPPER!" });
	}

	/// <summary>
	/// Sets up the Moon, the first space region. Its prices are multiples of
	/// Config.COINS_PER_SPACECOIN and its aircraft costs nothing, and most of its hoppers are
	/// configured at the end.
	/// </summary>
	public static void CreateMoon() {
		RegionData region = new RegionData("Moon", "Moon");
		// isSpaceRegion is set before the region is added, so the flag is already true when the
		// region enters the shared list.
		region.isSpaceRegion = true;
		region.song = new MusicSong("Music_Moon", 0.5f);
		region.index = Core.animalPedia.regions.Count;
		Core.animalPedia.regions.Add(region);
		// Both aircraft prices are 0 here, the only region where neither costs anything.
		region.aircraftCost = 0;
		region.aircraftBuxCost = 0;
		// Explore costs are 10, 1 and 200 spacecoin units converted to coins, so the cap is 20
		// times the base whatever the conversion constant is.
		region.baseExploreCost = 10 * Config.COINS_PER_SPACECOIN;
		region.exploreCostIncrement = 1 * Config.COINS_PER_SPACECOIN;
		region.maxExploreCost = 200 * Config.COINS_PER_SPACECOIN;
		region.aircraft = new AircraftData("moonrocket", "Moon Rocket", AircraftType.MoonRocket);
		region.newspaperTitle = "Moon Messages";
		region.newspaperPath = "moon";
		region.newspaperAuthor = "Rock Mooney";
		region.newspaperAuthPronoun = "he";
		region.theme.bgColor = RXUtils.GetColorFromHex(0x64605E);
		region.theme.buttonColor = RXUtils.GetColorFromHex(0x8A817B);
		region.theme.lightTextColor = RXUtils.GetColorFromHex(0xE7E6E5);
		region.theme.whiteTextColor = RXUtils.GetColorFromHex(0xF0EFEF);
		region.theme.CreateSimpleButtonColor();
		region.theme.AddStandardTiles();
		// Both craters are centred with anchor (0.5, 0.5) and sent to the back. Their first two
		// rect values are each minus half the width and height, for example −13 and −8 with 26 and
		// 16.
		region.theme.AddCollidable("large_crater", new RXRect(-13, -8, 26, 16)).SetOffset(0, 1).SetAnchor(0.5f, 0.5f).SetShouldBeAtBack(true);
		region.theme.AddCollidable("small_crater", new RXRect(-10, -5, 20, 10)).SetOffset(0, 1).SetAnchor(0.5f, 0.5f).SetShouldBeAtBack(true);
		region.theme.AddCollidable("large_rock", new RXRect(-8, -1, 16, 6)).SetOffset(0, 1).SetAnchor(0.5f, 0.0f);
		region.theme.AddCollidable("small_rock", new RXRect(-5, -1, 10, 5)).SetOffset(0, 1).SetAnchor(0.5f, 0.0f);

		// Space-region coins restart lower: Moon Commons earn 9, below the Mountain's 12.
		AnimalData moonkeyData = region.AddAnimal("moonkey", "Moonkey", AnimalRarity.Common).SetCoins(9).SetBaseAwakeTime(0, 16, 0).SetAwakeIncrement(0, 10, 0);
		moonkeyData.SetBuildTime(0, 15, 0);
		moonkeyData.SetPattern(		"x__|x_x|__x");
		moonkeyData.SetSayings(new string[] { "OOH OOH!", "AH AH!", "MOON!", "OOH AH", "MOOH MAAH?", "EEE!" });
		moonkeyData.SetVisitorStrings(new string[] { "MOONKEYS!", "MONKEYS?", "TAILS!", "MONKEY? MOONKEY!", "FUZZY", "AWWW!" });
		//TICK
		AnimalData tickData = region.AddAnimal("lunar_tick", "Lunar Tick", AnimalRarity.Common).SetCoins(9).SetBaseAwakeTime(0, 8, 0).SetAwakeIncrement(0, 10, 0);
		tickData.titleShort = "Tick";
		tickData.SetBuildTime(0, 10, 0);
		// Four groups, including an all-gap middle row, for a tall spread shape.
		tickData.SetPattern(		"_x_|___|_x_|x_x");
		tickData.SetSayings(new string[] { "TICK?", "CHK!", "CLICK", "TICK!", "BITE!", "CHOMP", "HA HA!" });
		tickData.SetVisitorStrings(new string[] { "LUNAR TICKS!", "LUNATICS?", "YIKES!", "TICKS!", "ARACHNIDS!", "ECTOPARASITES!" });
		//TRIBBLE
		AnimalData tribbleData = region.AddAnimal("tribble", "Tribble", AnimalRarity.Common).SetCoins(9).SetBaseAwakeTime(0, 35, 0).SetAwakeIncrement(0, 10, 0);
		// The tribble registers appearance variations and sleep variations with the same three
		// suffixes; the Mars rock does the same.
		tribbleData.SetupVariations(new string[] { "", "_1", "_2" });
		tribbleData.SetupSleepVariations(new string[] { "", "_1", "_2" });
		tribbleData.SetBuildTime(0, 30, 0);
		tribbleData.SetPattern(		"_x_|xxx");
		tribbleData.SetSayings(new string[] { "SQUEAK!", "SQUEAK?", "SQUEEK", "EEE!", "MMMM", "BOUNCE!" });
		tribbleData.SetVisitorStrings(new string[] { "TRIBBLES!", "SO MANY!", "TROUBLE", "FUZZY!", "SO FURRY!", "LOOK, TRIBBLES!", "FURBALLS!" });
		//MOONICORN
		AnimalData moonicornData = region.AddAnimal("moonicorn", "Moonicorn", AnimalRarity.Rare).SetCoins(11).SetBaseAwakeTime(1, 50, 0).SetAwakeIncrement(0, 30, 0);
		moonicornData.SetBuildTime(12, 0, 0);
		moonicornData.SetPattern(	"x_|xx");
		moonicornData.SetSayings(new string[] { "FIF!", "MOONA", "PARAM!", "MOON!", "PARA?", "OOM?", "NOOM?" });
		moonicornData.SetVisitorStrings(new string[] { "MOONICORNS!", "NOT UNICORNS", "SO FANCY!", "MAGNIFICENT!", "MOON HORN!", "PRETTY!" });
		//LUNA MOTH
		AnimalData mothData = region.AddAnimal("luna_moth", "Luna Moth", AnimalRarity.Rare).SetCoins(11).SetBaseAwakeTime(1, 15, 0).SetAwakeIncrement(0, 30, 0);
		// titleShort gives a one-word label for the two-word title.
		mothData.titleShort = "Moth";
		mothData.SetBuildTime(8, 0, 0);
		mothData.SetPattern(		"x_x|___|_x_");
		mothData.SetSayings(new string[] { "FLAP!", "LIGHTS!", "FLIP!", "FLUTTER", "FLAME!", "FLIF!", "FLAF!" });
		mothData.SetVisitorStrings(new string[] { "LUNA MOTHS!", "BUTTERFLIES?", "MOTHS!", "GREEN!", "BEAUTIFUL!", "BIG MOTHS!" });
		//JADE
		AnimalData jadeData = region.AddAnimal("jade_rabbit", "Jade Rabbit", AnimalRarity.Mythical).SetCoins(13).SetBaseAwakeTime(6, 0, 0).SetAwakeIncrement(1, 0, 0);
		jadeData.titleShort = "Jade";
		// The Jade Rabbit's hopper resembles the Farm rabbit's (distance 4, height 4, wait 0 to 1)
		// at a lower speed of 7.
		jadeData.hopperConfig.SetSpeed(7).SetJumpDistance(4).SetJumpHeight(4).SetWaitMinTime(0).SetWaitMaxTime(1);
		jadeData.SetBuildTime(24, 0, 0);
		jadeData.SetPattern(		"x_|__|_x");
		jadeData.SetSayings(new string[] { "HOPHOP", "HIPHIP", "NIBBLE", "MOTAR!", "YUTU?", "HOP!", "HIP!" });
		jadeData.SetVisitorStrings(new string[] { "JADE RABBIT!", "MOON RABBIT!", "SO GREEN!", "FURRY!", "HOP?" });
		// Three weighted extras, 0.3, 0.3 and 0.1, added after the visitor strings.
		jadeData.visitorSayings.AddItem("WHERE'S YOUR MORTAR?", 0.3f);
		jadeData.visitorSayings.AddItem("WHAT ARE YOU MAKING?", 0.3f);
		jadeData.visitorSayings.AddItem("IS THAT REAL JADE?", 0.1f);
		// The remaining Moon hoppers are set here through the locals, after every animal is added.
		// The moonkey caps at 45, and the tick and tribble only change their speed.
		moonkeyData.hopperConfig.SetSpeed(10).SetJumpDistance(10).SetJumpHeight(6).SetDistMax(45);
		tickData.hopperConfig.SetSpeed(7);
		tribbleData.hopperConfig.SetSpeed(7);
		moonicornData.hopperConfig.SetSpeed(15).SetJumpDistance(20).SetJumpHeight(8).SetWaitMaxTime(5).SetDistMax(70);
		mothData.hopperConfig.SetSpeed(15).SetJumpDistance(30).SetJumpHeight(12).SetWaitMaxTime(5).SetDistMax(70);
	}

	/// <summary>
	/// Sets up Mars, the second space region, with an aircraft priced at 1000 spacecoin units plus
	/// 500 bux. Its hopper changes for the rock and rover come at the end.
	/// </summary>
	public static void CreateMars() {
		RegionData region = new RegionData("Mars", "Mars");
		// Flagged as a space region before being added, the same order as in CreateMoon.
		region.isSpaceRegion = true;
		region.song = new MusicSong("Music_Mars", 0.4f);
		region.index = Core.animalPedia.regions.Count;
		Core.animalPedia.regions.Add(region);
		region.aircraftCost = 1000 * Config.COINS_PER_SPACECOIN;
		region.aircraftBuxCost = 500;
		// Explore costs are 15, 2 and 400 spacecoin units, each above the Moon's 10, 1 and 200.
		region.baseExploreCost = 15 * Config.COINS_PER_SPACECOIN;
		region.exploreCostIncrement = 2 * Config.COINS_PER_SPACECOIN;
		region.maxExploreCost = 400 * Config.COINS_PER_SPACECOIN;
		region.aircraft = new AircraftData("marsrocket", "Mars Launcher", AircraftType.MarsRocket);
		region.newspaperTitle = "Mars Missions";
		region.newspaperPath = "mars";
		region.newspaperAuthor = "Marina Spirit";
		region.newspaperAuthPronoun = "she";
		region.theme.bgColor = RXUtils.GetColorFromHex(0x9E6659);
		region.theme.buttonColor = RXUtils.GetColorFromHex(0xED9F64);
		region.theme.lightTextColor = RXUtils.GetColorFromHex(0xFEFDFC);
		region.theme.whiteTextColor = RXUtils.GetColorFromHex(0xFEFEFE);
		region.theme.CreateSimpleButtonColor();
		region.theme.AddStandardTiles();
		// Impact and ridges are sent to the back; the plateau, with the same centred anchor, is
		// not.
		region.theme.AddCollidable("impact", new RXRect(-8, -4, 16, 8)).SetOffset(0, 1).SetAnchor(0.5f, 0.5f).SetShouldBeAtBack(true);
		region.theme.AddCollidable("plateau", new RXRect(-10, -5, 20, 10)).SetOffset(0, 1).SetAnchor(0.5f, 0.5f);
		region.theme.AddCollidable("ridges", new RXRect(-8, -1, 16, 6)).SetOffset(0, 1).SetAnchor(0.5f, 0.0f).SetShouldBeAtBack(true);
		region.theme.AddCollidable("vaporator", new RXRect(-5, -1, 10, 5)).SetOffset(0, 1).SetAnchor(0.5f, 0.0f);

		// An animal whose id "rock" matches an Outback and Northern collidable name. The two live
		// in separate lists: this one in the region's animals, the others in theme collidables.
		AnimalData rockData = region.AddAnimal("rock", "Rock", AnimalRarity.Common).SetCoins(10).SetBaseAwakeTime(0, 9, 0).SetAwakeIncrement(0, 10, 0);
		// Appearance and sleep variations with the same three suffixes, as for the tribble.
		rockData.SetupVariations(new string[] { "", "_1", "_2" });
		rockData.SetupSleepVariations(new string[] { "", "_1", "_2" });
		rockData.SetBuildTime(0, 5, 0);
		rockData.SetPattern(		"xx|xx");
		rockData.SetSayings(new string[] { "BONK!", "CLACK", "CLINK", "CLICK", "MUMPH?", "HOP HOP" });
		rockData.SetVisitorStrings(new string[] { "ROCKS!", "ROCKS?", "PET ROCKS?", "IGNEOUS?", "SEDIMENTARY?", "METAMORPHIC?" });
		//MARSMOT
		AnimalData marmotData = region.AddAnimal("marsmot", "Marsmot", AnimalRarity.Common).SetCoins(10).SetBaseAwakeTime(0, 21, 0).SetAwakeIncrement(0, 10, 0);
		marmotData.SetBuildTime(0, 15, 0);
		marmotData.SetPattern(		"_x|_x|xx");
		marmotData.SetSayings(new string[] { "CHIRP?", "CHIRP!", "CHEEP?", "CHEEP!", "CHEEK!", "TWEET!" });
		marmotData.SetVisitorStrings(new string[] { "MARMOTS!", "MARMOTS?", "STANDING!", "SO BLUE!", "MARSMOT!", "LET'S STAND!" });
		//MARSMOSET
		AnimalData moData = region.AddAnimal("marsmoset", "Marsmoset", AnimalRarity.Common).SetCoins(10).SetBaseAwakeTime(0, 28, 0).SetAwakeIncrement(0, 10, 0);
		moData.SetBuildTime(0, 30, 0);
		moData.SetPattern(			"x_x|__x|_x_");
		moData.SetSayings(new string[] { "SQUEAK!", "SQUEAK?", "EEEEE!", "CHIRP!", "CHIMP?", "GEE!" });
		moData.SetVisitorStrings(new string[] { "MARSMOSETS!", "MARSMOSET!", "MARMOSETS?", "STRIPEY!", "SO FURRY!", "LONG TAILS!", "MARS MONKEYS!" });
		//ROVER
		AnimalData roverData = region.AddAnimal("rover", "Rover", AnimalRarity.Rare).SetCoins(12).SetBaseAwakeTime(1, 25, 0).SetAwakeIncrement(0, 30, 0);
		roverData.SetBuildTime(9, 0, 0);
		roverData.SetPattern(		"_x_|x_x");
		// Sayings are passed as given, digit strings included.
		roverData.SetSayings(new string[] { "100011!", "10101110", "WHIRR", "VROOM!", "DRILL!", "HOUSTON?", "DAVE?" });
		roverData.SetVisitorStrings(new string[] { "ROVERS!", "ROVER!", "SO FANCY!", "TECHNOLOGY!", "CURIOSITY?", "SPIRIT?", "OPPORTUNITY?", "SOJOURNER?" });
		//MARTIAN
		AnimalData alienData = region.AddAnimal("martian", "Martian", AnimalRarity.Rare).SetCoins(12).SetBaseAwakeTime(1, 45, 0).SetAwakeIncrement(0, 30, 0);
		alienData.SetBuildTime(12, 0, 0);
		alienData.SetPattern(		"x_x|_x_");
		alienData.SetSayings(new string[] { "ARGLABLE!", "FLUMBUP!", "BIBBLEBLAP!", "MURTOFLE?", "IOSTOPHEME!", "QUIZMERP!", "ASTORVO!", "LEADER?" });
		alienData.SetVisitorStrings(new string[] { "MARTIANS!", "MARVIN?", "SO GREEN!", "GREEN!", "SO MANY EYES!", "ALIENS!" });
		//MARSMALLOW
		AnimalData smarsData = region.AddAnimal("marsmallow", "Marsmallow", AnimalRarity.Mythical).SetCoins(14).SetBaseAwakeTime(5, 0, 0).SetAwakeIncrement(1, 0, 0);
		// Four animation suffixes in the "_1" form, unlike the phoenix's bare digits.
		smarsData.SetupAnimation(new string[] { "", "_1", "_2", "_3" });
		smarsData.titleShort = "Mallow";
		smarsData.SetBuildTime(24, 0, 0);
		smarsData.SetPattern(		"x|_|x");
		smarsData.SetSayings(new string[] { "MMMMM!", "PUFF!", "PFFFF", "PFF!", "MFFF?", "SPOOF", "SMOOO", "FIRE!" });
		smarsData.SetVisitorStrings(new string[] { "MARSMALLOWS!", "MARSMALLOW!", "DELICIOUS!", "SMARS?", "SMORES?", "WHO U GONNA CALL?" });
		// Only speed is changed for the rock, to 11.
		rockData.hopperConfig.SetSpeed(11);
		// The rover's jump height is 0.1, the only fractional jump height in the file and the
		// lowest one.
		roverData.hopperConfig.SetJumpHeight(0.1f);
	}

}
