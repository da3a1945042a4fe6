/*
 * Footer for an empty lot: it shows an UNDER CONSTRUCTION caption above a purple button that moves
 * the zoo view to the helipad lot when tapped. Destroy has nothing to release.
 */
using UnityEngine;

public class EmptyLotFooter : Footer
{
    public EmptyLotData lotData;

    public EmptyLotFooter(EmptyLotData lotData) : base(lotData)
    {
        this.lotData = lotData;
        
        MultiDualLabel multiLabel = new MultiDualLabel();
        multiLabel.AddLabel(new DualLabel(DZFonts.SMALL_BOLD, "UNDER CONSTRUCTION", Color.white, Color.black.CloneWithNewAlpha(0.2f)));
        multiLabel.Align(0.5f);
        multiLabel.y = 21;
        AddChild(multiLabel);
        
        SimpleButton rescueAnimalsBtn = new SimpleButton("GO RESCUE ANIMALS!", 130, 34, SimpleButtonColor.Purple, false);
        AddChild(rescueAnimalsBtn);
        rescueAnimalsBtn.y = -3;
        // The handler ignores the button argument and reads the target from
        // ZooSection.instance.helipadIndex at tap time.
        rescueAnimalsBtn.SignalTap += (SimpleButton __) =>
        {
            ZooSection.instance.GoToLot(ZooSection.instance.helipadIndex, false);
        };
    }
    
    public override void Destroy()
    {
        
    }
}
