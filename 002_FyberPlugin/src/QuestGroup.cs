/*
 * Builds one row for a quest: a tinted background, a chip for each distinct animal the quest needs
 * showing held/needed counts, a line naming the owner and what they want, and either a blinking
 * send button or reward labels. The constructor lays everything out and calls UpdateStatus once.
 * UpdateStatus asks each AnimalChunk to recount against the quest manager's held animals and ANDs
 * the results into hasMetGoal, which also gates the send button's tap. The quest must need at
 * least one animal, because the first needed animal's region sets the label colour and text.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class QuestGroup : FContainer
{
	/// <summary>
	/// Row height, used for the background sprite.
	/// </summary>
	public static float HEIGHT = 50f;
    
    public FSliceSprite roundedBG;
    public FSliceSprite innerEdge;
    public DualLabel ownerLabel;

    public Quest quest;
    public SimpleButton sendButton;

    public float useWidth;

    public List<AnimalChunk> animalChunks = new List<AnimalChunk>();
    public DualLabel rewardLabelA;
    public DualLabel rewardLabelB;
    public bool hasMetGoal;

	public QuestGroup(Quest quest, float useWidth)
	{
        this.quest = quest;
        this.useWidth = useWidth;

		roundedBG = new FSliceSprite("UI/Rounded2_InnerShadow_Dark", useWidth, HEIGHT, 4f, 4f, 4f, 4f);
        AddChild(roundedBG);
        roundedBG.alpha = 0.8f;
        
        innerEdge = new FSliceSprite("UI/Rounded2_Border", roundedBG.width, roundedBG.height, 4f, 4f, 4f, 4f);
        AddChild(innerEdge);
        innerEdge.alpha = 0.1f;

        RegionData region = quest.neededAnimals[0].region;

        // Brightens the region's button colour by 0.3 per channel and sets alpha 0.4 for the owner
        // text.
        Color color = (region.theme.buttonColor + new Color(0.3f, 0.3f, 0.3f)).CloneWithNewAlpha(0.4f);

        // The first chip sits 26 units in from the left edge, and each later chip sits 30 units
        // further right.
        Vector2 pos = new Vector2(-useWidth / 2f + 26f, 0f);

        // Duplicate entries mean more than one of the same animal is needed. One chip is made for
        // each distinct animal, and the count is shown on that chip.
        List<AnimalData> aniUnique = new List<AnimalData>();
		foreach(AnimalData ani in quest.neededAnimals)
		{
            if(!aniUnique.Contains(ani))
            {
                aniUnique.Add(ani);
            }
		}

		for(int i = 0; i < aniUnique.Count; i++)
		{
            AnimalChunk chunk = new AnimalChunk(this, aniUnique[i]);
            chunk.SetPosition(pos);
            AddChild(chunk);
            animalChunks.Add(chunk);
            pos.x += 30f;
		}

        string ownerStr = string.Empty;

        // Example: needed animals A, A give one distinct animal and two entries, so the plural
        // title is used. A lone A uses the article and the title. A, B names the first animal's
        // region instead.
        if(aniUnique.Count <= 1)
        {
            if(quest.neededAnimals.Count > 1)
            {
                ownerStr = quest.owner.slug + " WANTS " + quest.neededAnimals[0].titlePlural;
            }
            else
            {
                ownerStr = quest.owner.slug + " WANTS " + quest.neededAnimals[0].titleArticle + " " + quest.neededAnimals[0].title;
            }
        }
        else
        {
            ownerStr = quest.owner.slug + " WANTS " + quest.neededAnimals[0].region.title + " ANIMALS";
        }

        ownerLabel = new DualLabel(DZFonts.SMALL_NARROW, ownerStr, color, new Color(0, 0, 0, 0.5f));
        AddChild(ownerLabel);
        ownerLabel.y = 20f;

        sendButton = new SimpleButton("SEND!", 52f, 30f, SimpleButtonColor.Cyan, false);
        sendButton.AddSubLabel(new DualLabel(DZFonts.SMALL_BOLD, "+" + quest.rewardSpaceCoins + DZFonts.SPACECOIN_WITH_SPACE, Color.white, DZColors.TEXT_SHADOW), 5, -3f);
        sendButton.SetPosition(useWidth / 2f - sendButton.width / 2f - 10f, -1f);
        sendButton.SignalTap += delegate (SimpleButton b) {
            // Tapping does nothing until every chip's goal is met.
            if(!hasMetGoal) return;

            Core.questManager.CompleteQuest(quest);
        };
        
        // Built here, but added only in UpdateStatus when the goal is not met; rewardLabelB sits 2
        // units right of it and 8 units below.
        rewardLabelA = new DualLabel(DZFonts.SMALL, "REWARD:", DZColors.SPACECOIN, DZColors.TEXT_SHADOW);
        rewardLabelA.x = useWidth / 2f - 36f;
        rewardLabelA.y = 4f;
        rewardLabelA.alpha = 1f;
        rewardLabelB = new DualLabel(DZFonts.SMALL_BOLD, "+" + quest.rewardSpaceCoins + DZFonts.SPACECOIN_WITH_SPACE, DZColors.SPACECOIN, DZColors.TEXT_SHADOW);
        rewardLabelB.x = rewardLabelA.x + 2;
        rewardLabelB.y = rewardLabelA.y - 8;

        UpdateStatus();
	}

    public class AnimalChunk : FContainer
    {
        public QuestGroup questGroup;
        public AnimalData animalData;
        public int neededCount;
        public int heldCount;
        public FSprite chipBG;
        public AnimalBigFlatIcon icon;
        public DualLabel label;
        public bool hasMetGoal;

        public AnimalChunk(QuestGroup questGroup, AnimalData animalData)
        {
            this.questGroup = questGroup;
            this.animalData = animalData;

            chipBG = new FSprite("Explore/" + animalData.region.slug + "/HatChipBG");
            AddChild(chipBG);

            icon = new AnimalBigFlatIcon(animalData);
            AddChild(icon);

            label = new DualLabel(DZFonts.SMALL, string.Empty, Color.white, DZColors.TEXT_SHADOW);
            label.SetPosition(0, -15);
            AddChild(label);
        }

        public void Update()
        {
            hasMetGoal = false;
            
            // Counts the entries in the quest's list that equal this animal; for example, A, A, B
            // gives 2 for A.
            List<AnimalData> needed = questGroup.quest.neededAnimals;
            int neededCount = 0;
            for(int i =0 ; i < needed.Count; i++)
            {
                if(needed[i] == animalData) neededCount++;
            }

            int heldCount = 0;
            if(Core.questManager.heldAnimals.ContainsKey(animalData))
            {
                heldCount = Core.questManager.heldAnimals[animalData];
            }

            // Extra held animals are clamped, so holding 5 of 2 shows "2/2" and meets the goal.
            if(heldCount > neededCount) heldCount = neededCount;

            if(heldCount == neededCount)
            {
                label.mainLabel.color = new Color(0.5f, 1f, 0.6f);
                hasMetGoal = true;
            }
            else
            {
                // When short of the goal, for example "1/2", the text turns orange and the chip
                // and icon are dimmed.
                label.mainLabel.color = new Color(1f, 0.6f, 0.4f);
                hasMetGoal = false;
                chipBG.alpha = 0.6f;
                icon.alpha = 0.8f;
            }

            label.text = heldCount + "/" + neededCount;
        }
    }

    private void UpdateStatus()
    {
        // Starts true and drops to false at the first chunk short of its count.
        hasMetGoal = true;

		for(int i = 0; i < animalChunks.Count; i++)
		{
            AnimalChunk chunk = animalChunks[i];
            chunk.Update();
            if(!chunk.hasMetGoal) hasMetGoal = false;
		}


        // The met state shows the blinking send button on a green-tinted background; otherwise the
        // reward labels show on a blue background.
        if(hasMetGoal)
        {
            AddChild(sendButton);
            sendButton.shouldBlink = true;
            roundedBG.color = new Color(0.1f, 0.2f, 0.1f, 1f);
            innerEdge.color = new Color(0.5f, 1f, 0.5f);
        }
        else
        {
            AddChild(rewardLabelA);
            AddChild(rewardLabelB);
            roundedBG.color = new Color(0f, 0.05f, 0.2f, 1f);
            innerEdge.color = new Color(0.5f, 1f, 0.5f);
        }
    }

	public void Destroy()
	{
        // Only detaches the row from its container.
        RemoveFromContainer();
	}
}
