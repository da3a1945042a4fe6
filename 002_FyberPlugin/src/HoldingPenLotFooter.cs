/*
 * Footer under the holding pen showing how many animals are held, plus a Space reQuests button
 * that opens the quest list panel. HandleUpdate runs on each update and once at construction, and
 * it rewrites the labels only when the quest count or held count changes.
 */
using UnityEngine;
using System;

public class HoldingPenLotFooter : Footer
{
    public HoldingPenLotData lotData;

    public SimpleButton questListButton;
    public MultiDualLabel holdingLabel;

    /// <summary>
    /// Both counts start at -1, which no real count equals, so the first HandleUpdate always fills
    /// in the labels.
    /// </summary>
    public int numQuests = -1;
    public int numHeld = -1;
    public DualLabel subButtonLabel;

    public HoldingPenLotFooter(HoldingPenLotData lotData) : base (lotData)
    {
        this.lotData = lotData;

        holdingLabel = new MultiDualLabel();
        holdingLabel.AddLabel(new DualLabel(DZFonts.SMALL_BOLD, "", Color.white, Color.black.CloneWithNewAlpha(0.2f)));
        holdingLabel.AddLabel(new DualLabel(DZFonts.SMALL, " ANIMALS READY FOR SPACE", Color.white, Color.black.CloneWithNewAlpha(0.2f)));
        holdingLabel.Align(0.5f);
        holdingLabel.y = 21;

        questListButton = new SimpleButton ("Space reQuests", 130, 34, SimpleButtonColor.DarkBlue, false);
        questListButton.y = -3;
        // Adding 0.5 to each channel lightens the request color for the button text; the sub-label
        // uses the same lightened color at 0.8 alpha.
        questListButton.mainLabel.mainLabel.color = DZColors.SPACE_REQUESTS + new Color(0.5f,0.5f,0.5f);

        Color color = (DZColors.SPACE_REQUESTS + new Color(0.5f,0.5f,0.5f)).CloneWithNewAlpha(0.8f);
        subButtonLabel = questListButton.AddSubLabel(new DualLabel(DZFonts.SMALL, string.Empty, color, DZColors.TEXT_SHADOW), 4, -3);

        AddChild (holdingLabel);
        AddChild(questListButton);

        questListButton.SignalTap += (b) =>
        {
            Core.panelManager.ShowPanel(PanelType.QuestList);
        };

        ListenForUpdate(HandleUpdate);

        HandleUpdate();
    }

    void HandleUpdate()
    {
        // The button blinks until the first quest-list tutorial has been done.
        if (!Core.tutor.HasDoneFirstQuestListTutorial())
        {
            questListButton.shouldBlink = true;
        }
        else 
        {
            questListButton.shouldBlink = false;
        }

        if(numQuests != Core.questManager.quests.Count)
        {
            numQuests = Core.questManager.quests.Count;

            if(numQuests == 0)
            {
                subButtonLabel.text = "NONE AVAILABLE";
            }else{
                // For example, 3 quests shows "3 AVAILABLE", while zero shows "NONE AVAILABLE".
                subButtonLabel.text = numQuests + " AVAILABLE";
            }
        }

        if(numHeld != Core.questManager.GetHeldAnimalCount())
        {
            numHeld = Core.questManager.GetHeldAnimalCount();
            holdingLabel.labels[0].text = numHeld.ToString();
            // Re-aligning is needed because the number's width changes the width of the combined
            // label.
            holdingLabel.Align(0.5f);
        }
    }

    public override void Destroy()
    {
        
    }
}
