/*
 * A rounded inner-shadow slice sprite with 4-unit edges, tinted popup brown at 40% alpha.
 */
using UnityEngine;


public class PopupBorderBox : FSliceSprite
{
  public PopupBorderBox (float width, float height) : base("UI/Rounded2_InnerShadow", width, height, 4f, 4f, 4f, 4f)
  {
    color = DZColors.POPUP_BROWN.CloneWithNewAlpha(0.4f);
  }
}
