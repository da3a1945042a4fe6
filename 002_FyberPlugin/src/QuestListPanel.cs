/*
 * Space reQuests panel: a header with the title, coin count and a horizontal strip of animals
 * ready for space, followed by one QuestGroup per quest stacked beneath. Refresh rebuilds the
 * strip and the quest groups from Core.questManager, keeping the strip's scroll position, and then
 * asks for enough vertical scrolling to reach the last group. The constructor lays out the header,
 * fixes the y positions that Refresh depends on, and runs the first quest-list tutorial.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestListPanel : Panel
{
	public FSliceButton bg;

	public FSliceSprite scrollerBG;

	public HoldingPenScroller holdingPenScroller;

	public DualLabel titleLabel;

	public float bottomY;

	public float groupStartY;

	public SpaceCoinsPrefixLabel coinsLabel;

	public DualLabel noQuestsLabel;

	public float scrollerY;

	public List<QuestGroup> groups = new List<QuestGroup>();

	public QuestListPanel() : base(PanelType.QuestList)
	{
		// Sets width and height directly instead of calling Setup, so Panel's _bg is never created
		// and bg below serves as the background.
		this.width = Config.WIDTH;
		this.height = Config.HEIGHT - Config.NAVBAR_HEIGHT;
		float bgExtraHeight = 250f;
		base.innerContainer.AddChildAtBack(this.bg = new FSliceButton(this.width + 10f, this.height + bgExtraHeight, "Quests/QuestListBG", "Quests/QuestListBG"));
		this.bg.anchorY = 1f;
		this.bg.SetPosition(0.25f, 0.33f);
		DualLabel titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "Space reQuests", DZColors.SPACE_REQUESTS, DZColors.TEXT_SHADOW);
		titleLabel.SetAnchor(0.5f, 0.5f);
		base.innerContainer.AddChild(titleLabel);
		titleLabel.scale = 1.5f;
		titleLabel.x = 0f;
		titleLabel.y = -13f;
		this.coinsLabel = new SpaceCoinsPrefixLabel("You have ");
		base.innerContainer.AddChild(this.coinsLabel);
		this.coinsLabel.y = titleLabel.y - 14f;
		float scrollerExtraHeight = 10f;
		// scrollerY works out to -71: 51 plus the 10 extra background height plus another 10.
		this.scrollerY = -51f - scrollerExtraHeight - 10f;
		this.scrollerBG = new FSliceSprite("UI/Rounded2_InnerShadow_Dark", this.width + 10f, 46f + scrollerExtraHeight, 4f, 4f, 4f, 4f);
        base.innerContainer.AddChild(this.scrollerBG);
		this.scrollerBG.alpha = 0.8f;
		// Centres the strip background 5 units above scrollerY, so its 10 extra units spread
		// evenly above and below the strip.
		this.scrollerBG.y = this.scrollerY + scrollerExtraHeight / 2f;
		DualLabel readyLabel = new DualLabel(DZFonts.SMALL_NARROW, "ANIMALS READY FOR SPACE:", new Color(0.3f, 0.5f, 1f, 0.5f), new Color(0f, 0f, 0f, 0.5f));
		base.innerContainer.AddChild(readyLabel);
		readyLabel.y = this.scrollerY + 29f;
		// Quest groups start 50 units below the strip, at -121.
		this.groupStartY = this.scrollerY - 50f;
		this.Refresh();
		Core.tutor.DoFirstQuestListTutorial();
	}

	public void Refresh()
	{
		float startScroll = 0f;
		if (this.holdingPenScroller != null)
		{
			startScroll = this.holdingPenScroller.GetScroll();
			// The scroll is read before removal so the rebuilt strip opens where the old one was.
			this.holdingPenScroller.RemoveFromContainer();
		}
		this.holdingPenScroller = new HoldingPenScroller(startScroll);
		base.innerContainer.AddChild(this.holdingPenScroller);
		this.holdingPenScroller.y = this.scrollerY - 1f;
		for (int i = 0; i < this.groups.Count; i++)
		{
			this.groups[i].Destroy();
		}
		this.groups.Clear();
		if (this.noQuestsLabel != null)
		{
			this.noQuestsLabel.RemoveFromContainer();
		}
		this.bottomY = this.groupStartY;
		List<Quest> quests = Core.questManager.quests;
		if (quests.Count == 0)
		{
			this.noQuestsLabel = new DualLabel(DZFonts.MEDIUM, "No reQuests available.\n\nCheck back soon!", Color.white, DZColors.TEXT_SHADOW);
			base.innerContainer.AddChild(this.noQuestsLabel);
			this.noQuestsLabel.SetPosition(0f, this.groupStartY - 14f);
		}
		else
		{
			for (int j = 0; j < quests.Count; j++)
			{
				Quest quest = quests[j];
				QuestGroup questGroup = new QuestGroup(quest, this.width + 10f);
				questGroup.y = this.groupStartY - j * QuestGroup.HEIGHT;
				base.innerContainer.AddChild(questGroup);
				// bottomY tracks the lowest group's bottom edge plus a 6-unit margin; with no
				// quests it stays at groupStartY.
				this.bottomY = questGroup.y - QuestGroup.HEIGHT / 2f - 6f;
				this.groups.Add(questGroup);
			}
		}
		// Overflow below the visible height; for example, bottomY -600 with height 480 gives 120.
		// EnableScrolling only acts while scrolling is off, so later refreshes keep the range from
		// the first positive amount.
		float scrollAmount = Mathf.Max(0f, -this.bottomY - this.height);
		base.EnableScrolling(scrollAmount);
	}

	public virtual void Destroy()
	{
	}

	public override void HandleCloseTapped()
	{
		Core.panelManager.CloseOpenPanels();
	}
}
