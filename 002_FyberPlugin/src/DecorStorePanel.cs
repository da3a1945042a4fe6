/*
 * Lists every buyable decor as a DecorStoreGroup row in a vertically scrolling panel; closing it
 * goes back to the decor config panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class DecorStorePanel : Panel
{
    public List<DecorData> decorDatas;

    public DecorStorePanel() : base(PanelType.DecorStore)
    {
        this.panelBGElementName = "UI/PanelBG_HatStore";
        this.extraHeight = 500f;
        this.Setup(Config.PANEL_WIDTH + 10f, Futile.screen.height - 22f);
        DualLabel childLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "Buy some decor!");
        this.contentContainer.AddChild(childLabel);
        childLabel.y = -15f;
        // A new list copied from the decorator's list, so the rows built below reflect the decor
        // available when the panel opens.
        this.decorDatas = new List<DecorData>(Core.decorator.buyableDecorDatas);
        this.SetupDecorGroups();
    }

    private void SetupDecorGroups()
    {
        int count = this.decorDatas.Count;
        float horPadding = 0f;
        float hatGroupHeight = 30f;
        // With zero padding this is just count * 30; example: 12 decors give 360.
        float totalHeight = count * hatGroupHeight + (count - 1) * horPadding;
        float startY = -31f;
        for (int i = 0; i < count; i++)
        {
            DecorData decorData = this.decorDatas[i];
            DecorStoreGroup child = new DecorStoreGroup(decorData, this.width, hatGroupHeight);
            child.y = startY - hatGroupHeight / 2f - i * (hatGroupHeight + horPadding);
            this.contentContainer.AddChild(child);
        }
        // Rows plus the 37 units above them minus the panel height; example: 360 of rows in a
        // 300-tall panel give a range of 97.
        float scrollRange = totalHeight + 37f - this.height;
        this.EnableScrolling(scrollRange);
    }

    public override void Disable()
    {
        base.Disable();
    }

    public override void HandleCloseTapped()
    {
        Core.panelManager.ShowPanel(PanelType.DecorConfig);
    }
}
