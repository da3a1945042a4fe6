/*
 * A store-styled rating prompt that recolors and relabels the inherited buttons, narrows both,
 * nudges both 9 units left, and adds an ok handler that opens Config.RATE_ME_URL.
 */
using UnityEngine;


public class RateMePopup : StoreAlertPopup
{
  public RateMePopup () : base("Rate Disco Zoo!", Config.RATE_ME_PROMPT, 110, true)
  {
    okButton.color = SimpleButtonColor.Cyan;
    okButton.mainLabel.text = "Rate It!";
    okButton.width          = 80;
    okButton.x             -= 9;
    okButton.SignalTap     += delegate(SimpleButton b)
    {
      Application.OpenURL(Config.RATE_ME_URL);
    };
    
    cancelButton.mainLabel.text  = "Nope";
    cancelButton.width           = 44;
    cancelButton.x              -= 9;
  }

}
