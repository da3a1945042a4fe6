/*
 * An alert popup with the store background: it removes the current background sprite, reruns Setup
 * with the store element name, and marks the coins label as needed.
 */
using UnityEngine;


public class StoreAlertPopup : AlertPopup
{
  public StoreAlertPopup (string title, string message, float height, bool canCancel) : base(title, message, height, canCancel)
  {
    bg.RemoveFromContainer();
    needsCoinsLabel = true;

    popupBGElementName = "UI/Store/StorePopupBG";
    Setup(Config.POPUP_WIDTH, height);
  }
}
