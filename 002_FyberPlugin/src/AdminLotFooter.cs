//
// AdminLotFooter.cs
//
using UnityEngine;

public class AdminLotFooter : Footer
{
	public AdminLotData lotData;

	//-------------------------------------------------
	public AdminLotFooter(AdminLotData lotData) : base (lotData)
	{
		this.lotData = lotData;

		var multiLabel = new MultiDualLabel();
		// The title "THE ZOO OFFICE" is two labels, a regular and a bold part, aligned as one
		// centred line.
		multiLabel.AddLabel(new DualLabel(DZFonts.SMALL, "THE", Color.white, Color.black.CloneWithNewAlpha(0.2f)));
		multiLabel.AddLabel(new DualLabel(DZFonts.SMALL_BOLD, " ZOO OFFICE", Color.white, Color.black.CloneWithNewAlpha(0.2f)));
		multiLabel.Align(0.5f);
		multiLabel.y = 21;
		AddChild(multiLabel);

		var purpleButton = new SimpleButton("ZOO\nREVIEWS", 74, 34, SimpleButtonColor.Purple);
		// Both buttons are 74 wide. At x = -38 and 38 they span -75 to -1 and 1 to 75, leaving a
		// 2-unit gap at the centre.
		purpleButton.x = -38;
		AddChild(purpleButton);
		purpleButton.SignalTap += (b) => {
            // The paper select panel opens only through the tutorial callback, so the tutorial
            // step comes first.
            Core.tutor.DoNewspapersTutorial(() => {
                Core.panelManager.ShowPanel(PanelType.PaperSelect);
            });
		};

		var orangeButton = new SimpleButton("ZOO\nSTATS", 74, 34, SimpleButtonColor.Orange);
		orangeButton.x = 38;
		AddChild(orangeButton);
		orangeButton.SignalTap += (b) => {
			Core.panelManager.ShowPanel(PanelType.Stats);
		};

		// Both buttons share one y.
		purpleButton.y = orangeButton.y = -3;
	}

	//------------------------------------------------------
	public override void Destroy()
	{
	}
}
