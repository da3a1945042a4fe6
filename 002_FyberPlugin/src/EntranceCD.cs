/// <summary>
/// Shared collision data for the entrance decorations. Each entry pairs an atlas path under
/// Region/Entrance/ with an RXRect footprint given as x, y, width and height relative to the
/// object's position, and some entries also set a sprite anchor. EntranceLot places the same static
/// instance several times, for example both benches on each side, so editing one entry changes
/// every placement. archCD repeats the rectangle that ArchEntity passes itself.
/// </summary>
public class EntranceCD
{
	public static string path = "Region/Entrance/";

	public static CollidableData topGardenCD = new CollidableData(EntranceCD.path + "top_garden", new RXRect(-24f, -32f, 48f, 44f)).SetAnchor(0.5f, 0.8f);

	public static CollidableData garbageCanCD = new CollidableData(EntranceCD.path + "objects/garbage", new RXRect(-5f, -1f, 10f, 4f));

	public static CollidableData smallTreeCD = new CollidableData(EntranceCD.path + "objects/tree", new RXRect(-3f, -1f, 6f, 3f));

	public static CollidableData archCD = new CollidableData(EntranceCD.path + "arch/arch", new RXRect(-63f, -10f, 38f, 14f)).SetAnchor(0.5f, 0.02f);

	public static CollidableData archShadowCD = new CollidableData(EntranceCD.path + "arch/arch_shadow", new RXRect(25f, 10f, 38f, 14f));

	public static CollidableData elphantTopiCD = new CollidableData(EntranceCD.path + "topiaries/elephant", new RXRect(-13f, -2f, 26f, 13f));

	public static CollidableData fountainCD = new CollidableData(EntranceCD.path + "fountain/fountain_0", new RXRect(-15f, -3f, 30f, 15f)).SetAnchor(0.5f, 0.3f);

	public static CollidableData entryBuildingCD = new CollidableData(EntranceCD.path + "building", new RXRect(-23f, -30f, 46f, 45f)).SetAnchor(0.5f, 0.55f);

	public static CollidableData benchLeftCD = new CollidableData(EntranceCD.path + "objects/benchL", new RXRect(-6f, -1f, 12f, 15f));

	public static CollidableData benchRightCD = new CollidableData(EntranceCD.path + "objects/benchR", new RXRect(-6f, -1f, 12f, 15f));

	public static CollidableData benchTopCD = new CollidableData(EntranceCD.path + "objects/benchT", new RXRect(-9f, -1f, 18f, 12f));

	public static CollidableData benchBottomCD = new CollidableData(EntranceCD.path + "objects/benchB", new RXRect(-9f, -2f, 18f, 8f));
}
