/*
 * Lists a scrollable column of HatStoreGroup rows, one per buyable hat, under a header. Closing
 * the panel shows the hat config panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class HatStorePanel : Panel
{
	public List<HatData> hatDatas;
	
	public HatStorePanel() : base(PanelType.HatStore)
	{
		this.panelBGElementName = "UI/PanelBG_HatStore";
		this.extraHeight = 300.0f;

		this.Setup(Config.PANEL_WIDTH + 10.0f, Futile.screen.height - 22.0f);
		
		var headerLabel = new DualLabel(DZFonts.MEDIUM_BOLD, "Buy some hats!");
		this.contentContainer.AddChild(headerLabel);
		headerLabel.y = -15.0f;		
		
		// Copied into a new list, so later changes to the shared list don't alter this panel's
		// rows.
		this.hatDatas = new List<HatData>(Core.hatter.buyableHatDatas);
		
		this.SetupHatGroups();
	}
	
	private void SetupHatGroups()
	{
		int count = this.hatDatas.Count;
		
		float ySpacing = 0.0f;
		
		float groupHeight = 30.0f;
		float totalHeight = count * groupHeight + ((count - 1) * ySpacing);
		
		float startY = -31.0f;
		
		
		for (int i = 0; i < count; i++)
		{
			HatData hatData = this.hatDatas[i];
				
			HatStoreGroup hatGroup = new HatStoreGroup(hatData, width, groupHeight);
			
			// Rows stack downward from -31; with a 30-unit height, row 0 is centred at -46 and row
			// 1 at -76.
			hatGroup.y = startY - (groupHeight / 2.0f) - (i * (groupHeight + ySpacing));
			this.contentContainer.AddChild(hatGroup);
		}
		
		// For 10 rows and a panel height of 400 this gives 300 + 37 - 400 = -63.
		float endY = totalHeight + 37.0f - this.height;
		
		this.EnableScrolling(endY);
	}

	public override void Disable ()
	{
		base.Disable ();
		
		
	}
	

	public override void HandleCloseTapped()
	{
    	Core.panelManager.ShowPanel(PanelType.HatConfig);
	}
}
