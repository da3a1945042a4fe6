/// <summary>
/// Footer for the entrance lot that shows one of two control sets, depending on whether a disco is
/// running. The constructor builds every label and button once, wires their taps to popups, and
/// registers HandleUpdate. It adds none of them as children. On each update, HandleUpdate attaches
/// or detaches them so that either the start-disco button and welcome text are shown, or the rush,
/// caption and lighting group is shown. It also re-evaluates the enabled states and refreshes the
/// coin count on the rush button.
/// </summary>
public class EntranceLotFooter : Footer
{
    public EntranceLotData lotData;

    public SimpleButton discoButton;
    public SimpleButton rushButton;
    public MultiDualLabel discoLabel;
    public DualLabel rushLabel;
    public DualLabel rushCoinsLabel;
    public SimpleButton configButton;

    public EntranceLotFooter(EntranceLotData lotData) : base(lotData)
    {
        this.lotData = lotData;

        discoLabel = new MultiDualLabel();
        discoLabel.AddLabel(new DualLabel(DZFonts.SMALL, "WELCOME TO", UnityEngine.Color.white, UnityEngine.Color.black.CloneWithNewAlpha(0.2f)));
        discoLabel.AddLabel(new DualLabel(DZFonts.SMALL_BOLD, " DISCO ZOO", UnityEngine.Color.white, UnityEngine.Color.black.CloneWithNewAlpha(0.2f)));
        discoLabel.Align(0.5f);
        discoLabel.y = 21;

        rushLabel = new DualLabel(DZFonts.SMALL_BOLD, string.Empty, UnityEngine.Color.white, UnityEngine.Color.black.CloneWithNewAlpha(0.2f));
        rushLabel.y = 21;

        discoButton = new SimpleButton("START A DISCO PARTY!", 130, 34, SimpleButtonColor.Pink);
        // Discos unlock only when the "FiveAnimal" tutorial account reads 1, and toddler mode
        // blocks them either way; HandleUpdate reapplies this same rule.
        discoButton.isEnabled = Core.playerData.tutorialAccounts.Get("FiveAnimal") == 1 && !Core.settingsData.toddlerModeOn;
        // Lets taps through while disabled so SignalDisabledTap can tell the player why the button
        // is off.
        discoButton.canTapWhileDisabled = true;
        discoButton.y = -3;
        discoButton.SignalTap += (b) => 
        {
            // BuyDiscoPopup is opened only from the callback handed to the tutor's
            // DoDiscoTutorial, not directly from the tap.
            Core.tutor.DoDiscoTutorial(() => {
                BuyDiscoPopup popup = new BuyDiscoPopup();
                Core.popupManager.ShowPopup(popup);
            });
        };
        discoButton.SignalDisabledTap += (b) =>
        {
            // Toddler mode is checked first, so a toddler-mode player gets the toddler message
            // even if discos are already unlocked.
            if(Core.settingsData.toddlerModeOn)
            {
                DZUtils.ShowDisabledForToddler();
            }
            else
            {
                AlertPopup popup = new AlertPopup(string.Empty, "Discos aren't available yet.\n\nCome back when your zoo\nhas more animals!", 106);
                popup.messageLabel.y += 10;
                Core.popupManager.ShowPopup(popup);
            }
        };
        
        rushButton = new SimpleButton("RUSH THE PARTY!", 93, 34, SimpleButtonColor.Cyan);
        // The sub-label starts with placeholder text; HandleUpdate overwrites it with the coins
        // remaining in the current disco.
        rushCoinsLabel = rushButton.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD, "+" + DZFonts.COIN_WITH_SPACE, DZColors.LIGHT_YELLOW, DZColors.TEXT_SHADOW), 4, -3);
        rushButton.y = -3;
        rushButton.canTapWhileDisabled = true;
        rushButton.isEnabled = !Core.settingsData.toddlerModeOn;
        rushButton.SignalTap += (b) => 
        {
            RushDiscoPopup popup = new RushDiscoPopup();
            Core.popupManager.ShowPopup(popup);
        };
        rushButton.SignalDisabledTap += (b) =>
        {
            DZUtils.ShowDisabledForToddler();
        };

        configButton = new SimpleButton("DISCO\nLIGHTING", 57, 34, SimpleButtonColor.Pink);
        configButton.y = -3;
        configButton.SignalTap += (b) =>
        {
            PartyLightingPopup popup = new PartyLightingPopup();
            Core.popupManager.ShowPopup(popup);
        };

        // Rush and lighting buttons sit side by side during a disco; discoButton keeps its default
        // x.
        rushButton.x = -29;
        configButton.x = 47;

        // Nothing is attached yet; the first HandleUpdate adds whichever set matches the current
        // disco state.
        ListenForUpdate(HandleUpdate);
    }

    void HandleUpdate()
    {
        if(Core.accountant.IsDisco())
        {
            // Testing container membership makes each swap happen once, on the transition, instead
            // of re-adding children every update.
            if(discoButton.container != null)
            {
                discoButton.RemoveFromContainer();
                discoLabel.RemoveFromContainer();
                configButton.RemoveFromContainer();
            }

            if(rushButton.container == null)
            {
                // A caption is picked only when the rush group is attached, so it stays the same
                // for as long as the group remains shown.
                string randomString = RXRandom.GetRandomString("PARTY TIME!", "LET'S PARRRRTY!", "DANCE! DANCE! DANCE!", "WOOOOOOO!", "PAAAAARTY!", "DAAAANCE!");
                rushLabel.text = randomString;
                AddChild(rushButton);
                AddChild(rushLabel);
                // configButton belongs only to the disco group and is removed again in both
                // branches when the state flips.
                AddChild(configButton);
            }

            int coins = Core.accountant.GetCoinsRemainingInDisco();
            // For example, with 250 coins left the label reads "+250" followed by the coin glyph.
            rushCoinsLabel.text = "+" + coins + DZFonts.COIN_WITH_SPACE;
        }
        else
        {
            if(discoButton.container == null)
            {
                AddChild(discoButton);
                AddChild(discoLabel);
            }

            if(rushButton.container != null)
            {
                rushButton.RemoveFromContainer();
                rushLabel.RemoveFromContainer();
                configButton.RemoveFromContainer();
            }
        }

        // Re-evaluated every update so tutorial progress or a toddler-mode toggle takes effect
        // without rebuilding the footer.
        discoButton.isEnabled = Core.playerData.tutorialAccounts.Get("FiveAnimal") == 1 && !Core.settingsData.toddlerModeOn;
        rushButton.isEnabled = !Core.settingsData.toddlerModeOn;

        if(discoButton.isEnabled)
        {
            // The button blinks until the disco tutorial is done; while it is disabled, the blink
            // flag is left unchanged.
            discoButton.shouldBlink = !Core.tutor.HasDoneDiscoTutorial();
        }
    }

    public override void Destroy()
    {
    }
}
