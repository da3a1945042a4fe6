/// <summary>
/// Panel with a map overview of the lots
/// </summary>
public class Minimap : Panel
{
	/// <summary>
	/// Captured once at construction; the top buttons read lot indices from ZooSection.instance at
	/// build time.
	/// </summary>
	public ZooSection zooSection;
	
	public FSliceButton bg;
	public FSliceSprite scrollerBG;
	
	public MinimapScroller mapScroller;
	
	public Minimap() : base(PanelType.Minimap)
	{
		zooSection = ZooSection.instance;
		
		width = Config.WIDTH;
		height = 102f;
		
		float bgExtraSide = 100f;

		// The background is 10 wider than the panel and 100 taller, anchored at its top.
		AddChildAtBack(bg = new FSliceButton(width + 10f, height + bgExtraSide, "Minimap/MinimapBG", "Minimap/MinimapBG"));
		bg.anchorY = 1;
		bg.SetPosition(0.25f, 0.33f);
		
		float startX = 0.0f;
		// Three equal columns at x -buttonWidth, 0 and +buttonWidth with 4 units of total gap;
		// e.g. width 320 gives 105.33 per button.
		float buttonWidth = (width - (startX*2f) - 4f) / 3.0f;
		
		CreateTopButton("OFFICE", -buttonWidth - startX, 1, buttonWidth, SimpleButtonColor.Orange, ZooSection.instance.adminIndex);
		
		// Without questing, the space pen and launch pad slots are drawn as faded, disabled
		// placeholders that point at lot 0. A label shows how many more maxed pens are needed,
		// e.g. 5 required with 3 held reads "2 more needed".
		if(Core.questManager.canQuest)
		{
			CreateTopButton("SPACEPEN", 0, 1, buttonWidth, SimpleButtonColor.Purple, ZooSection.instance.holdingPenIndex);
			CreateTopButton("LAUNCHPAD", buttonWidth + startX, 1, buttonWidth, Core.animalPedia.GetRegionWithSlug("Moon").theme.simpleButtonColor, ZooSection.instance.launchPadIndex);
		}
		else
		{
			SimpleButton b = CreateTopButton(string.Empty, 0, 1, buttonWidth, SimpleButtonColor.Purple, 0);
			b.isEnabled = false;
			b.alpha = 0.22f;
			RXWatcher.Watch(b);
			
			b = CreateTopButton(string.Empty, buttonWidth + startX, 1, buttonWidth, Core.animalPedia.GetRegionWithSlug("Moon").theme.simpleButtonColor, 0);
			b.isEnabled = false;
			b.alpha = 0.22f;
			RXWatcher.Watch(b);
			
			int pensNeeded = Config.MAXED_PENS_NEEDED_TO_ENABLE_QUESTING - Core.zooData.GetNumHoldablePens();
			
			DualLabel label = new DualLabel(DZFonts.SMALL, "Max out " + Config.MAXED_PENS_NEEDED_TO_ENABLE_QUESTING + " pens\n(" + pensNeeded + " more needed)");
			AddChild(label);
			label.SetPosition(buttonWidth * 0.5f, -12.5f);
		}
		
		CreateTopButton("HELIPAD", -buttonWidth - startX, 0, buttonWidth, SimpleButtonColor.Cyan, ZooSection.instance.helipadIndex);
		CreateTopButton("ENTRANCE", 0, 0, buttonWidth, SimpleButtonColor.Pink, ZooSection.instance.entranceIndex);
		CreateTopButton("END", buttonWidth + startX, 0, buttonWidth, SimpleButtonColor.MenuOrange, ZooSection.instance.endIndex);
		
		// The scroller band sits 75 units below the panel's top edge (−102 + 27), under both
		// button rows.
		float scrollerY = -height + 27f;
		
		scrollerBG = new FSliceSprite("UI/Rounded2_InnerShadow_Dark", width + 10, 44f, 4f, 4f, 4f, 4f);
		AddChild(scrollerBG);
		scrollerBG.alpha = 0.4f;
		scrollerBG.y = scrollerY;
		
		mapScroller = new MinimapScroller();
		AddChild(mapScroller);
		mapScroller.y = scrollerY - 1f;
	}
	
	/// <summary>
	/// colY picks the row: 1 gives y −15 and 0 gives y −39. The tap turns off touch on the button
	/// before jumping to goIndex and closing panels, so a second tap during the close cannot fire
	/// again.
	/// </summary>
	private SimpleButton CreateTopButton(string title, float posX, int colY, float buttonWidth, SimpleButtonColor color, int goIndex){
		
		SimpleButton button = new SimpleButton(title, buttonWidth, 25f, color, false, DZFonts.SMALL);
		button.mainLabel.x += 0.5f;
		AddChild(button);
		
		button.SignalTap += delegate(SimpleButton b) {
			button.button.isTouchable = false;
			if (ZooSection.instance != null)
				ZooSection.instance.GoToLot(goIndex);
			Core.panelManager.CloseOpenPanels();
		};
		
		button.SetPosition(posX, -39+colY*24);
		
		return button;
	}
	
	public virtual void Destroy() {
	}
}
