/*
 * Lists a region's animals in three rows, Common, Rare and Mythical, each a tinted box with a
 * rarity label and that rarity's animals centered across it. The constructor sizes the popup,
 * places the title and calls CreateGroup once per rarity, with rows 46 units apart. It then adds
 * an Ok button that closes the current popup. Tapping outside runs the Ok handlers, so it closes
 * the same way.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class RegionInfoPopup : Popup
{
  public DualLabel    titleLabel;
  public RegionData   region;
  public SimpleButton okButton;

  public RegionInfoPopup (RegionData region)
  {
    this.region = region;

    Setup(Config.POPUP_WIDTH + 10, 204);

    titleLabel = new DualLabel(DZFonts.MEDIUM_BOLD, region.title + " Animals", DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
    contentContainer.AddChild(titleLabel);
    titleLabel.y = height/2f - 11;

    // The first row sits 47 units below the top edge, so at a height of 204 the rows are at y 55,
    // 9 and -37.
    float titleY = height/2f - 47;
    float yDiff = 46;

    CreateGroup(AnimalRarity.Common,  titleY);
    CreateGroup(AnimalRarity.Rare,    titleY - yDiff * 1);
    CreateGroup(AnimalRarity.Mythical,titleY - yDiff * 2);

    float okWidth = 62;

    // Ok button
    okButton = new SimpleButton("Ok!", okWidth, 30, SimpleButtonColor.Green, false);
    contentContainer.AddChild(okButton);
    okButton.effectManager = Core.popupEffectManager;
    okButton.y = -height/2f + 22;
    okButton.SignalTap += delegate(SimpleButton b)
    {
      Core.popupManager.CloseCurrentPopup();
    };


  }

  private void CreateGroup (AnimalRarity rarity, float baseY)
  {
    // Each box leaves 5 units free on each side of the popup width.
    float boxWidth  = width - 10f;
    float boxHeight = 43;

    // Border Box
    FSliceSprite box = new FSliceSprite("UI/Rounded2_InnerShadow", boxWidth, boxHeight, 4, 4, 4, 4);
    box.SetPosition(0, baseY);
    box.color = rarity.lightColor * DZColors.POPUP_BROWN;
    box.alpha = 0.4f;
    contentContainer.AddChild(box);

    // Rarity label
    DualLabel rarityLbl = new DualLabel(DZFonts.TINY, rarity.name.ToUpper(), rarity.lightColor, Color.clear);
    contentContainer.AddChild(rarityLbl);
    rarityLbl.SetAnchor(0.5f, 1);
    // Anchored at its top, the label hangs down from the box's top border.
    rarityLbl.y = baseY + boxHeight/2f;

    // Animals
    List<AnimalData> animals = region.GetAnimalsWithRarity(rarity);
    int animalCount = animals.Count;

    float xDiff = 0;
    // Two animals are spaced 54 apart and three are spaced 42 apart. Any other count gives 0,
    // which puts every animal at the center.
    if (animals.Count == 2)
    {
      xDiff = 54;
    }
    else if (animals.Count == 3)
    {
      xDiff = 42;
    }

    float totalWidth = xDiff * (animalCount-1);
    // The row starts at its left end, centered on zero. For three animals totalWidth is 84, so x
    // is -42, 0 and 42.
    float cur = -totalWidth/2;
    for ( int i = 0; i < animalCount; i++)
    {
      AnimalData animal = animals[i];

      // animal container
      FContainer con = new FContainer();
      contentContainer.AddChild(con);
      con.x = cur + i * xDiff;
      con.y = baseY;


      FAtlasElement el = animal.bigElement;
      // Mythical animals that are still a mystery use the shared mystery image instead of their
      // own art.
      if (rarity == AnimalRarity.Mythical && animal.IsMystery())
      {
        el = Futile.atlasManager.GetElementWithName("Extra/MysteryAnimalBig");
      }

      // Animal sprite
      FSprite animalSpr = new FSprite(el);

      animalSpr.SetAnchor(0.5f, 0);
      animalSpr.SetPosition(0, -10);

      // Every mystery animal, of any rarity, is tinted to half-transparent black.
      if (animal.IsMystery())
      {
        animalSpr.color = new Color(0f, 0f, 0f, 0.5f);
      }


      // SHADOW
      FSprite shadow = new FSprite("Extra/animal_shadow_big");
      shadow.alpha = 0.13f;
      shadow.width = animalSpr.localRect.width * 1.1f;
      shadow.y = animalSpr.y;
      // The shadow is added before the sprite so the animal draws over it. It is 10% wider than
      // the sprite and sits at the sprite's base.
      con.AddChild(shadow);


      con.AddChild(animalSpr);

      DualLabel title = new DualLabel(DZFonts.SMALL, animal.GetAnimalTitleShort(), (rarity.lightColor * 0.3f).CloneWithNewAlpha(0.8f), DZColors.POPUP_BROWN_SHADOW);
      // The name sits 3 units below the sprite's base at -10, so at y -13.
      title.SetPosition(0, animalSpr.y - 3);
      con.AddChild(title);
    }
  }

  public override void HandleBlockerTap ()
  {
    // Invoking the signal runs the Ok handlers without a real tap, so a blocker tap closes the
    // popup.
    if (okButton.SignalTap != null)
    {
      okButton.SignalTap(okButton);
    }
  }
  
  public override void Disable ()
  {
    base.Disable();
  }
}
