/*
 * Lets the player pick the party lighting. Rainbow and Strobe are two wide buttons above a 4-by-2
 * grid of eight colour buttons, with a Close button at the bottom. The currently set lighting
 * blinks and appears selected. Tapping a lighting button writes Core.playerData.partyLighting and
 * closes the popup; Close and outside taps just close it.
 */
using UnityEngine;


public class PartyLightingPopup : Popup
{
    public DualLabel titleLabel;
    public DualLabel messageLabel;
    public SimpleButton okButton;
    public SimpleButton cancelButton;



	public PartyLightingPopup()
	{
        // A height of 170 puts the title at y 71 and the Close button at y -63.
        Setup(Config.POPUP_WIDTH, 170);
        
        string titleStr = "Choose some funky\ndisco lighting!";
        titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, titleStr, DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
        contentContainer.AddChild(titleLabel);
        titleLabel.y = this.height/2 - 14;




        // list of colors
        SetupButtons();









        // ok button


        float buttonWidth = 62;
        float buttonHeight = 30;
        float buttonY = -this.height/2 + 22;


        okButton = new SimpleButton("Close", buttonWidth, buttonHeight, SimpleButtonColor.Orange);
        contentContainer.AddChild(okButton);
        okButton.effectManager = Core.popupEffectManager;
        okButton.y = buttonY;
        okButton.SignalTap += (b) =>
        {
            manager.CloseCurrentPopup();
        };
    }



    private void SetupButtons()
    {
        FContainer cont = new FContainer();
        contentContainer.AddChild(cont);

        // Holds eight entries, consumed in order by the 2-by-4 loop below. The grid size and this
        // array must stay matched for the indexing to hold.
        PartyLightingType[] rowA = new PartyLightingType[] {PartyLightingType.Red,
                                                            PartyLightingType.Blue,
                                                            PartyLightingType.Pink,
                                                            PartyLightingType.Green,
                                                            PartyLightingType.Yellow,
                                                            PartyLightingType.Purple,
                                                            PartyLightingType.Orange,
                                                            PartyLightingType.Cyan};

        float initX = -0;
        float xPadding = 1;
        float initY = 0 + 5;

        // rainbow and strobe buttons on their own
        CreateWideButton(initX - 32,  initY + 30,  PartyLightingType.Rainbow);
        // The wide buttons are 62 wide at x ±32 and y 35, so they span -63 to -1 and 1 to 63,
        // leaving a 2-unit gap.
        CreateWideButton(initX + 32,  initY + 30,  PartyLightingType.Strobe);

        // The container origin is (-48, -25), and columns step 31 + 1 = 32. Grid cells therefore
        // centre at x -48, -16, 16 and 48, and at y -25 and 5 in popup space.
        cont.SetPosition(initX - 48,  initY - 30);


        int i = 0;
        for(int y = 0; y < 2; y ++)
        {
            for(int x = 0; x < 4; x ++)
            {
                // i walks rowA across each row of four, so the first four colours get container y
                // 0 and the last four get y 30.
                PartyLightingType light = rowA[i];
                SimpleButtonColor buttonColor = new SimpleButtonColor("UI/Lighting/LightButton_" + light.slug);

                SimpleButton lightButton = new SimpleButton("", 31, 30, buttonColor);
                lightButton.x = (31 + xPadding) * x;
                lightButton.y = 30 * y;

                if(Core.playerData.partyLighting == light)
                {
                    lightButton.shouldBlink = true;
                    lightButton.shouldAppearSelected = true;
                }

                // light is declared inside the loop body, so each closure captures its own value
                // rather than the last one.
                lightButton.SignalTap += (b) =>
                {
                    // change lighting
                    Core.playerData.partyLighting = light;

                    Core.popupManager.CloseCurrentPopup();
                };
                cont.AddChild(lightButton);

                i++;
            }
        }
    }


    /// <summary>
    /// Uses the same selection and tap rules as the grid, but the button is labelled with the
    /// lighting's slug and added straight to contentContainer.
    /// </summary>
    private void CreateWideButton(float startX, float startY, PartyLightingType light)
    {
        SimpleButtonColor buttonColor = new SimpleButtonColor("UI/Lighting/LightButton_" + light.slug);

        SimpleButton wideButton = new SimpleButton(light.slug, 62, 30, buttonColor);
        wideButton.SetPosition(startX, startY);

        if(Core.playerData.partyLighting == light)
        {
            wideButton.shouldBlink = true;
            wideButton.shouldAppearSelected = true;
        }

        wideButton.SignalTap += (b) =>
        {
            // change lighting
            Core.playerData.partyLighting = light;

            Core.popupManager.CloseCurrentPopup();
        };

        contentContainer.AddChild(wideButton);
    }



    
    /// <summary>
    /// An outside tap behaves like Close.
    /// </summary>
    public override void HandleBlockerTap()
    {
        if(this.okButton.SignalTap != null)
        {
            this.okButton.SignalTap(this.okButton);
        }
    }



    /// <summary>
    /// The Close button also stops taking touches once the popup is disabled.
    /// </summary>
    public override void Disable()
    {
        base.Disable();
        okButton.button.isTouchable = false;
    }
}
