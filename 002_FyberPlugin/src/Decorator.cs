/*
 * Decorator builds the decoration catalogue. Setup registers each item's save character, title and
 * price, then registers collision data and any animation or light sprites under the same bare
 * name. DecorPenSet and DecorSet decode saved characters through allDecorDatasByChar, reached via
 * Core.decorator, so Setup must run before any saved string is parsed.
 */
using System.Collections.Generic;

public class Decorator
{
	/// <summary>
	/// All items, in the order Setup registers them.
	/// </summary>
	public List<DecorData> allDecorDatas = new List<DecorData>();
	/// <summary>
	/// Items with a positive cost; FindDecorForName searches only this list.
	/// </summary>
	public List<DecorData> buyableDecorDatas = new List<DecorData>();
	/// <summary>
	/// Maps save characters to items, for parsing saved pen and owned-item strings.
	/// </summary>
	public Dictionary<char, DecorData> allDecorDatasByChar = new Dictionary<char, DecorData>();
	/// <summary>
	/// Keyed by bare name, while each CollidableData itself gets the "Decor/" prefixed sprite name.
	/// </summary>
	public Dictionary<string, CollidableData> collidables = new Dictionary<string, CollidableData>();

	public Decorator()
	{
	}
	public void Setup()
	{
		// These entries are priced in coins (costIsBux false). Save characters must be unique
		// across both groups, or AddDecor throws.
		AddDecor("jackolantern", 'n', "Jack O'Lantern", 50000, false);
		AddDecor("rock", 'q', "Rock", 50000, false);
		AddDecor("flowers_pink", 'c', "Pink Flowers", 60000, false);
		AddDecor("flowers_purple", 'd', "Purple Flowers", 60000, false);
		AddDecor("flowers_red", 'e', "Red Flowers", 60000, false);
		AddDecor("oasis", 'i', "Oasis", 75000, false);
		AddDecor("goldvase", 'g', "Gold Vase", 75000, false);
		AddDecor("thedress_00", 't', "The Dress", 100000, false);
		AddDecor("xmastree", 'o', "Decorated Tree", 100000, false);

		// These entries are priced in bux, the premium currency.
		AddDecor("beachumbrella", 'a', "Beach Umbrella", 10, true);
		AddDecor("sunflower", 'r', "Sunflower", 10, true);
		AddDecor("fountain_00", 'f', "Fountain", 12, true);
		AddDecor("gift", 's', "Decorated Box", 12, true);
		AddDecor("swimmingpool", 'k', "Swimming Pool", 20, true);
		AddDecor("painting", 'j', "Painting", 20, true);
		AddDecor("birthdaycake", 'b', "Birthday Cake", 25, true);
		AddDecor("fishtank_00", 'm', "Fish Tank", 30, true);
		AddDecor("nightlight", 'l', "Night Light", 35, true);
		AddDecor("golf_00", 'h', "Minigolf", 40, true);
		AddDecor("lavalamp", 'p', "Lava Lamp", 50, true);

		// The two-argument overload gives CollidableDataType.Standard, and the Standard entries
		// set no sprite lists.
		AddCollidable("beachumbrella", new RXRect(-7.0f, 0.0f, 13.0f, 5.0f)).SetOffset(0.0f, 0.0f).SetAnchor(0.5f, 0.0f);
		// Every value in the nineteen-entry frame list lies between 0 and 3, matching the four
		// light sprites.
		AddCollidable("birthdaycake", new RXRect(-5.0f, 0.0f, 10.0f, 7.0f), CollidableDataType.Special).SetOffset(0.0f, 1.0f).SetAnchor(0.5f, 0.0f).SetLightFlipbookSprites(new string[]
	    {
	        "Decor/birthdaycake_light_00",
	        "Decor/birthdaycake_light_01",
	        "Decor/birthdaycake_light_02",
	        "Decor/birthdaycake_light_03"
	    }).SetLightFlipbookFrames(new int[]
	    {
	        0,
	        1,
	        2,
	        3,
	        2,
	        1,
	        3,
	        1,
	        0,
	        2,
	        1,
	        3,
	        2,
	        1,
	        0,
	        3,
	        1,
	        0,
	        2
	    });
		AddCollidable("flowers_pink", new RXRect(-2.0f, 0.0f, 4.0f, 3.0f)).SetOffset(0.0f, 1.0f).SetAnchor(0.5f, 0.0f);
		AddCollidable("flowers_purple", new RXRect(-2.0f, 0.0f, 4.0f, 3.0f)).SetOffset(0.0f, 1.0f).SetAnchor(0.5f, 0.0f);
		AddCollidable("flowers_red", new RXRect(-2.0f, 0.0f, 4.0f, 3.0f)).SetOffset(0.0f, 1.0f).SetAnchor(0.5f, 0.0f);
		// The three fountain sprites are listed once each, in order.
		AddCollidable("fountain_00", new RXRect(-10.0f, 0.0f, 20.0f, 7.0f), CollidableDataType.Special).SetOffset(0.0f, 1.0f).SetAnchor(0.5f, 0.0f).SetFlipbookSprites(new string[]
	    {
	        "Decor/fountain_00",
	        "Decor/fountain_01",
	        "Decor/fountain_02"
	    }).SetFlipbookFrames(new int[]
	    {
	        0,
	        1,
	        2
	    });
		AddCollidable("goldvase", new RXRect(-5.0f, 0.0f, 10.0f, 6.0f)).SetOffset(0.0f, 1.0f).SetAnchor(0.5f, 0.0f);
		// Five sprites; the frame list repeats 4 six times and then 0 five times, all within 0 to
		// 4.
		AddCollidable("golf_00", new RXRect(-8.0f, 0.0f, 16.0f, 12.0f), CollidableDataType.Special).SetShouldBeAtBack(true).SetOffset(0.0f, 1.0f).SetAnchor(0.5f, 0.0f).SetFlipbookSprites(new string[]
	    {
	        "Decor/golf_00",
	        "Decor/golf_01",
	        "Decor/golf_02",
	        "Decor/golf_03",
	        "Decor/golf_04"
	    }).SetFlipbookFrames(new int[]
	    {
	        0,
	        1,
	        2,
	        3,
	        4,
	        4,
	        4,
	        4,
	        4,
	        4,
	        0,
	        0,
	        0,
	        0,
	        0
	    });
		AddCollidable("oasis", new RXRect(-12.0f, 0.0f, 24.0f, 8.0f)).SetOffset(0.0f, 0.0f).SetAnchor(0.5f, 0.0f);
		AddCollidable("painting", new RXRect(-5.0f, 0.0f, 10.0f, 6.0f)).SetOffset(0.0f, 1.0f).SetAnchor(0.5f, 0.0f);
		// The pool and the minigolf are the only items set with SetShouldBeAtBack(true).
		AddCollidable("swimmingpool", new RXRect(-12.0f, 0.0f, 24.0f, 9.0f)).SetShouldBeAtBack(true).SetOffset(0.0f, 0.0f).SetAnchor(0.5f, 0.0f);
		// It sets a single light sprite and no flipbook frames.
		AddCollidable("nightlight", new RXRect(-5.0f, 0.0f, 10.0f, 6.0f), CollidableDataType.Special).SetOffset(0.0f, 1.0f).SetAnchor(0.5f, 0.0f).SetLightSprite("Decor/nightlight_light");
		AddCollidable("fishtank_00", new RXRect(-8.0f, 0.0f, 16.0f, 8.0f), CollidableDataType.Special).SetOffset(0.0f, 1.0f).SetAnchor(0.5f, 0.0f).SetFlipbookSprites(new string[]
	    {
	        "Decor/fishtank_00",
	        "Decor/fishtank_01",
	        "Decor/fishtank_02",
	        "Decor/fishtank_03"
	    }).SetFlipbookFrames(new int[]
	    {
	        0,
	        1,
	        2,
	        3
	    });
		AddCollidable("jackolantern", new RXRect(-6.0f, 0.0f, 13.0f, 5.0f), CollidableDataType.Special).SetOffset(0.0f, 1.0f).SetAnchor(0.5f, 0.0f).SetLightFlipbookSprites(new string[]
	    {
	        "Decor/jackolantern_light_00",
	        "Decor/jackolantern_light_01",
	        "Decor/jackolantern_light_02"
	    }).SetLightFlipbookFrames(new int[]
	    {
	        0,
	        1,
	        2,
	        0,
	        2,
	        1,
	        2,
	        0,
	        1,
	        2,
	        1,
	        2,
	        0,
	        2
	    });
		// Frame values stay within 0 to 4, matching the five light sprite names.
		AddCollidable("xmastree", new RXRect(-5.0f, 0.0f, 10.0f, 4.0f), CollidableDataType.Special).SetOffset(0.0f, 1.0f).SetAnchor(0.5f, 0.0f).SetLightFlipbookSprites(new string[]
	    {
	        "Decor/xmastree_L00",
	        "Decor/xmastree_L01",
	        "Decor/xmastree_L02",
	        "Decor/xmastree_L03",
	        "Decor/xmastree_L04"
	    }).SetLightFlipbookFrames(new int[]
	    {
	        2,
	        3,
	        4,
	        2,
	        3,
	        4,
	        2,
	        3,
	        4,
	        1,
	        0,
	        1,
	        0,
	        1,
	        0,
	        1,
	        1,
	        1
	    });
		// new int[1] is a one-element list holding 0, matching the single body sprite. This is the
		// only entry setting SetAnimFrameTime; its seven light frames run 0 to 6 in order.
		AddCollidable("lavalamp", new RXRect(-4.0f, 0.0f, 8.0f, 4.0f), CollidableDataType.Special).SetOffset(0.0f, 1.0f).SetAnchor(0.5f, 0.0f).SetFlipbookSprites(new string[]
	    {
	        "Decor/lavalamp_00"
	    }).SetFlipbookFrames(new int[1]).SetAnimFrameTime(0.4f).SetLightFlipbookSprites(new string[]
	    {
	        "Decor/lavalamp_L00",
	        "Decor/lavalamp_L01",
	        "Decor/lavalamp_L02",
	        "Decor/lavalamp_L03",
	        "Decor/lavalamp_L04",
	        "Decor/lavalamp_L05",
	        "Decor/lavalamp_L06"
	    }).SetLightFlipbookFrames(new int[]
	    {
	        0,
	        1,
	        2,
	        3,
	        4,
	        5,
	        6
	    });
		AddCollidable("rock", new RXRect(-5.0f, 0.0f, 10.0f, 6.0f)).SetOffset(0.0f, 1.0f).SetAnchor(0.5f, 0.0f);
		AddCollidable("sunflower", new RXRect(-3.0f, 0.0f, 7.0f, 6.0f)).SetOffset(0.0f, 1.0f).SetAnchor(0.5f, 0.0f);
		AddCollidable("gift", new RXRect(-6.0f, 0.0f, 12.0f, 6.0f)).SetOffset(0.0f, 1.0f).SetAnchor(0.5f, 0.0f);
		// RandomFrame type with two sprites and no frame list set.
		AddCollidable("thedress_00", new RXRect(-5.0f, 0.0f, 10.0f, 6.0f), CollidableDataType.RandomFrame).SetOffset(0.0f, 1.0f).SetAnchor(0.5f, 0.0f).SetFlipbookSprites(new string[]
	    {
	        "Decor/thedress_00",
	        "Decor/thedress_01"
	    });
	}
	/// <summary>
	/// allDecorDatasByChar.Add throws ArgumentException on a repeated character. At the prices in
	/// Setup, every item passes cost &gt; 0.
	/// </summary>
	private DecorData AddDecor(string name, char character, string title, int cost, bool costIsBux)
	{
		DecorData decor = new DecorData(name, character, title, cost, costIsBux);
		allDecorDatas.Add(decor);
		allDecorDatasByChar.Add(decor.character, decor);

		if (cost > 0)
		{
			buyableDecorDatas.Add(decor);
		}

		return decor;
	}
	private CollidableData AddCollidable(string name, RXRect rect)
	{
		return AddCollidable(name, rect, CollidableDataType.Standard);
	}
	private CollidableData AddCollidable(string name, RXRect rect, CollidableDataType type)
	{
		CollidableData result = new CollidableData("Decor/" + name, rect, type);
		// Indexer assignment replaces an earlier entry of the same name without error, unlike
		// AddDecor.
		collidables[name] = result;
		return result;
	}
	/// <summary>
	/// The name match is exact and case-sensitive. List.Find returns null when no buyable item
	/// matches.
	/// </summary>
	public DecorData FindDecorForName(string name)
	{
		return buyableDecorDatas.Find(decor => decor.name == name);
	}
}
