/*
 * Builds a pink reward popup for a happy-event incident, choosing one of four random stories
 * (animal contest, gift-shop sale, zoo day or award) and random wording for it. Each branch lays
 * out the same title, message and reward button, and differs only in its text and the button
 * caption. The button carries two tap handlers. The first closes the popup and ends the incident.
 * The second credits incident.coins, bumps the "HappyEvent" stat, refreshes the zoo view if one
 * exists and plays the completion effect. Outside taps do nothing, so collecting is the only way
 * out.
 */
using System;

using UnityEngine;


public class HappyEventPopup : Popup
{
    public DualLabel titleLabel;
    public DualLabel messageLabel;
    public SimpleButton rewardButton;

    // data
    public HappyEventIncident incident;



	/// <summary>
	/// The constructor does all the work. The incident argument supplies the pen's animal data for
	/// the text and the coin amount that is shown and paid. Setup is called first because every
	/// later y offset reads this.height.
	/// </summary>
	public HappyEventPopup(HappyEventIncident incident)
	{
        this.popupBGElementName = "UI/PopupBG_Pink";

        // A height of 120 puts the title at 120/2 - 14 = 46 and the button at -120/2 + 22 = -38,
        // with the message at 9 between them.
        Setup(Config.POPUP_WIDTH, 120);



        string zooName = RXRandom.GetRandomString("Metro Zoo",
                                                  "City Zoo",
                                                  "Freedom Zoo",
                                                  "Fancy Zoo",
                                                  "Animal Land",
                                                  "Animal World");

        // Read once up front. The contest message uses the plural title, and the sale branch
        // builds its mug and t-shirt items from the lowercased title.
        AnimalData animalData = incident.penData.animalData;


        // random types of events
        int rand = RXRandom.Range(0, 4);

        string exclaimStr = RXRandom.GetRandomString("Wow!",
                                                     "Awesome!",
                                                     "Congrats!",
                                                     "Amazing!",
                                                     "Fantastic!");


        // 0 is animal contests
        if(rand == 0)
        {
            // Any rand value other than 0, 1 or 2 reaches the final else, so the award story is
            // the catch-all. Here the same word goes into the title as picked and into the message
            // lowercased, e.g. "Dancing" gives "Dancing Contest!" and "...won a dancing contest!".
            string contestTitle = RXRandom.GetRandomString("Beauty",
                                                           "Cuteness",
                                                           "Eating",
                                                           "Dancing",
                                                           "Hopping",
                                                           "Partying");

            string titleStr = contestTitle + " Contest!";

            // The \n splits the message over two lines. The label sits at y 9, between the title
            // and the button.
            string messageStr = "Your " + animalData.titlePlural + " won\n"
                              + "a " + contestTitle.ToLower() + " contest!";

            string rewardStr = "Reward";

            titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, titleStr, DZColors.POPUP_PURPLE, DZColors.NO_SHADOW);
            contentContainer.AddChild(titleLabel);
            titleLabel.y = this.height/2 - 14;

            messageLabel = new DualLabel(DZFonts.MEDIUM, messageStr, DZColors.POPUP_PURPLE, DZColors.NO_SHADOW);
            contentContainer.AddChild(messageLabel);
            messageLabel.y = 9;



            float rewardButtonY = -this.height/2 + 22;

            // The button is 110 by 32, and its caption is "Collect " plus the branch's reward
            // word, here "Collect Reward".
            rewardButton = new SimpleButton("Collect " + rewardStr, 110, 32, SimpleButtonColor.Purple);
            contentContainer.AddChild(rewardButton);
            rewardButton.effectManager = Core.popupEffectManager;
            rewardButton.y = rewardButtonY;
            // This handler is registered before the payout handler, so a tap closes the popup and
            // ends the incident before the coins are credited.
            rewardButton.SignalTap += (b) =>
            {
                manager.CloseCurrentPopup();
                incident.End();
            };
            rewardButton.x = 0;
            // The sub-label shows the same incident.coins that the payout handler credits, passed
            // through Commafy and followed by the coin glyph, and sits at offset (4, -3) on the
            // button.
            rewardButton.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD, "+" + DZUtils.Commafy(incident.coins.ToString()) + DZFonts.COIN_WITH_SPACE, DZColors.LIGHT_YELLOW, DZColors.TEXT_SHADOW), 4, -3);
            // The amount booked to the accountant under "HappyEvent" is exactly the figure shown
            // on the sub-label.
            rewardButton.SignalTap += (b) =>
            {
                // they won!
                Core.accountant.ModifyCoins(incident.coins, "HappyEvent");
                Core.statsData.ModifyStat("HappyEvent", 1);

                // refresh zoo!
                if(ZooSection.instance != null)
                {
                    // The null check means the payout still completes when no zoo section instance
                    // exists.
                    ZooSection.instance.Refresh();
                }

                FXPlayer.HappyEvent_Complete();

                
            };
        }
        // 1 is super giftshop sales
        else if(rand == 1)
        {
            // People and goods are picked independently. Two of the eleven goods embed the
            // animal's lowercased title, so a title "Lion" gives "lion mugs" or "lion t-shirts".
            string saledPeople = RXRandom.GetRandomString("tourists",
                                                          "grandmas",
                                                          "clowns",
                                                          "pilots",
                                                          "kids",
                                                          "athletes",
                                                          "teachers",
                                                          "artists",
                                                          "bitizens");


            string saledStuff = RXRandom.GetRandomString("ice cream",
                                                         "hot dogs",
                                                         "hamburgers",
                                                         "sausages",
                                                         "lemonade",
                                                         "bobble heads",
                                                         "snow globes",
                                                         "zoo maps",
                                                         animalData.title.ToLower() + " mugs",
                                                         animalData.title.ToLower() + " t-shirts",
                                                         "snow cones");

            // The title is one of three adjectives followed by " sale!".
            string titleStr = RXRandom.GetRandomString("Super",
                                                       "Crazy",
                                                       "Awesome") + " sale!";

            string messageStr = "A bus load of " + saledPeople + "\n"
                              + "just bought all of\nthe " + saledStuff + "!";

            // The caption becomes "Collect Earnings". The layout and both handlers below match the
            // contest branch line for line.
            string rewardStr = "Earnings";


            titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, titleStr, DZColors.POPUP_PURPLE, DZColors.NO_SHADOW);
            contentContainer.AddChild(titleLabel);
            titleLabel.y = this.height/2 - 14;

            messageLabel = new DualLabel(DZFonts.MEDIUM, messageStr, DZColors.POPUP_PURPLE, DZColors.NO_SHADOW);
            contentContainer.AddChild(messageLabel);
            messageLabel.y = 9;



            float rewardButtonY = -this.height/2 + 22;

            rewardButton = new SimpleButton("Collect " + rewardStr, 110, 32, SimpleButtonColor.Purple);
            contentContainer.AddChild(rewardButton);
            rewardButton.effectManager = Core.popupEffectManager;
            rewardButton.y = rewardButtonY;
            // As in the other branches, close and End run before the payout handler.
            rewardButton.SignalTap += (b) =>
            {
                manager.CloseCurrentPopup();
                incident.End();
            };
            rewardButton.x = 0;
            rewardButton.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD, "+" + DZUtils.Commafy(incident.coins.ToString()) + DZFonts.COIN_WITH_SPACE, DZColors.LIGHT_YELLOW, DZColors.TEXT_SHADOW), 4, -3);
            rewardButton.SignalTap += (b) =>
            {
                // they won!
                Core.accountant.ModifyCoins(incident.coins, "HappyEvent");
                Core.statsData.ModifyStat("HappyEvent", 1);

                // refresh zoo!
                if(ZooSection.instance != null)
                {
                    ZooSection.instance.Refresh();
                }

                FXPlayer.HappyEvent_Complete();

                
            };
        }
        // 2 is zoo day
        else if(rand == 2)
        {
            // dayStr feeds both the title and the message, so the two always name the same day.
            string dayStr = RXRandom.GetRandomString("Zoo Day", "Animal Day");

            string titleStr = dayStr + "!";

            string messageStr = "The mayor has declared\ntoday as " + dayStr + "!";

            // The caption is "Collect Reward" again, and the layout and both handlers match the
            // other branches.
            string rewardStr = "Reward";


            titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, titleStr, DZColors.POPUP_PURPLE, DZColors.NO_SHADOW);
            contentContainer.AddChild(titleLabel);
            titleLabel.y = this.height/2 - 14;

            messageLabel = new DualLabel(DZFonts.MEDIUM, messageStr, DZColors.POPUP_PURPLE, DZColors.NO_SHADOW);
            contentContainer.AddChild(messageLabel);
            messageLabel.y = 9;



            float rewardButtonY = -this.height/2 + 22;

            rewardButton = new SimpleButton("Collect " + rewardStr, 110, 32, SimpleButtonColor.Purple);
            contentContainer.AddChild(rewardButton);
            rewardButton.effectManager = Core.popupEffectManager;
            rewardButton.y = rewardButtonY;
            rewardButton.SignalTap += (b) =>
            {
                manager.CloseCurrentPopup();
                incident.End();
            };
            rewardButton.x = 0;
            rewardButton.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD, "+" + DZUtils.Commafy(incident.coins.ToString()) + DZFonts.COIN_WITH_SPACE, DZColors.LIGHT_YELLOW, DZColors.TEXT_SHADOW), 4, -3);
            rewardButton.SignalTap += (b) =>
            {
                // they won!
                Core.accountant.ModifyCoins(incident.coins, "HappyEvent");
                Core.statsData.ModifyStat("HappyEvent", 1);

                // refresh zoo!
                if(ZooSection.instance != null)
                {
                    ZooSection.instance.Refresh();
                }

                FXPlayer.HappyEvent_Complete();

                
            };
        }
        // 3 is zoo app awards
        else
        {
            // city holds the awarding organisation, which opens the message on its own line.
            string city = RXRandom.GetRandomString("The Zoo Association",
                                                              "The Zoo Lover Club",
                                                              "The Animal Club",
                                                              "The Zoo Council",
                                                              "Zoos R Us",
                                                              "The Zoo Board",
                                                              "Zoocademy",
                                                              "Animal Academy",
                                                              "Fabulous Fauna");

            string awardStr = RXRandom.GetRandomString("Prestigious",
                                                                  "Fancy",
                                                                  "Rare",
                                                                  "Respected",
                                                                  "Very Special",
                                                                  "Distinguished",
                                                                  "Significant",
                                                                  "Momentous");

            string titleStr = awardStr + " Award!";

            // awardStr appears as picked in the title and lowercased in the message, e.g. "Very
            // Special" gives "Very Special Award!" and "...a very special award!".
            string messageStr = city + "\nhas awarded your zoo\na " + awardStr.ToLower() + " award!";

            string rewardStr = "Award";



            titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, titleStr, DZColors.POPUP_PURPLE, DZColors.NO_SHADOW);
            contentContainer.AddChild(titleLabel);
            titleLabel.y = this.height/2 - 14;

            messageLabel = new DualLabel(DZFonts.MEDIUM, messageStr, DZColors.POPUP_PURPLE, DZColors.NO_SHADOW);
            contentContainer.AddChild(messageLabel);
            messageLabel.y = 9;



            float rewardButtonY = -this.height/2 + 22;

            rewardButton = new SimpleButton("Collect " + rewardStr, 110, 32, SimpleButtonColor.Purple);
            contentContainer.AddChild(rewardButton);
            rewardButton.effectManager = Core.popupEffectManager;
            rewardButton.y = rewardButtonY;
            // Same order as the other branches: close and end the incident, then pay out.
            rewardButton.SignalTap += (b) =>
            {
                manager.CloseCurrentPopup();
                incident.End();
            };
            rewardButton.x = 0;
            rewardButton.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD, "+" + DZUtils.Commafy(incident.coins.ToString()) + DZFonts.COIN_WITH_SPACE, DZColors.LIGHT_YELLOW, DZColors.TEXT_SHADOW), 4, -3);
            rewardButton.SignalTap += (b) =>
            {
                // they won!
                Core.accountant.ModifyCoins(incident.coins, "HappyEvent");
                Core.statsData.ModifyStat("HappyEvent", 1);

                // refresh zoo!
                if(ZooSection.instance != null)
                {
                    ZooSection.instance.Refresh();
                }

                FXPlayer.HappyEvent_Complete();

                
            };
        }
    }



    /// <summary>
    /// Left empty so taps on the blocker neither close the popup nor pay out. The reward button is
    /// the only exit.
    /// </summary>
    public override void HandleBlockerTap()
    {
        // "you must make a decision!"
    }



    /// <summary>
    /// After the base disable, the reward button also stops taking touches, so taps during the
    /// close no longer reach the payout handler.
    /// </summary>
    public override void Disable()
    {
        base.Disable();
        rewardButton.button.isTouchable = false;
    }
}
