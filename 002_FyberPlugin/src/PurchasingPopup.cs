/// <summary>
/// A popup 80 units tall at the standard width, holding only a "Contacting Server..." label and no
/// buttons.
/// </summary>
public class PurchasingPopup : Popup
{
  public PurchasingPopup ()
  {
    height = 80;
    Setup(Config.POPUP_WIDTH, height);

    DualLabel label = new DualLabel(DZFonts.MEDIUM, "Contacting Server...", DZColors.POPUP_BROWN, DZColors.POPUP_BROWN_SHADOW);
    contentContainer.AddChild(label);
  }
}
