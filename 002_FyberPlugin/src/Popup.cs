/*
 * Base popup: a container whose background is a sliced button sized by Setup, with content held in
 * a separate child container so it can be scaled on its own. Subclasses call Setup from their
 * constructors, then add their content. Show fades and springs the popup in, and Close shrinks and
 * fades it before OnCloseComplete detaches it. HandleBlockerTap and Disable do nothing here, and
 * subclasses override them.
 */
using System.Linq;
using UnityEngine;


public class Popup : FContainer
{
  public FSliceButton       bg;
  public FContainer         contentContainer;

  public float  width, height;
  public bool   needsCoinsLabel, needsBuxLabel, needsSpaceCoinsLabel;

  /// <summary>
  /// Setup reads this name, so a subclass must change it before calling Setup to get a different
  /// background.
  /// </summary>
  public string popupBGElementName = "UI/PopupBG";

  public PopupManager manager;

  public bool hasTappedBack;
  public bool shouldPlayStoreMusic = true;

  public Popup()
  {
    AddChild(contentContainer = new FContainer());
  }

  public virtual void Setup (float width, float height)
  {
    this.width = width;
    // Only the height is capped at Config.POPUP_HEIGHT, and later layout reads the capped
    // this.height.
    this.height = Mathf.Min(height, Config.POPUP_HEIGHT);

    y = Config.HALF_HEIGHT - (Config.HEIGHT - Config.NAVBAR_HEIGHT) / 2f;

    // It is added at the back so the content container, added in the constructor, draws on top of
    // it.
    AddChildAtBack(bg = new FSliceButton(width, this.height, popupBGElementName, popupBGElementName));
  }

  public virtual void Show (float delay)
  {
    alpha = 0;
    scale = 0.8f;

    Go.to(this, 0.1f, new TweenConfig().floatProp("alpha", 1, false).setDelay(delay) );
    Go.to(this, 0.3f, new TweenConfig().floatProp("scale", 1, false).setDelay(delay).setEaseType(EaseType.BackOut) );

    // The content starts smaller than the frame and tweens for 0.38s against the frame's 0.3s, so
    // it settles just after the frame.
    contentContainer.scale = 0.9f;
    Go.to(contentContainer, 0.38f, new TweenConfig().floatProp("scale", 1, false).setDelay(delay).setEaseType(EaseType.BackOut) );
  }



  public virtual void Close ()
  {
    // Scale and alpha animate together over 0.15s, and the popup leaves its parent only when the
    // tween completes.
    Go.to(this, 0.15f, new TweenConfig().floatProp("scale", 0.1f, false).floatProp("alpha", 0, false).setEaseType(EaseType.Linear).onComplete(OnCloseComplete) );
  }

  public virtual void OnCloseComplete ()
  {
    RemoveFromContainer();
  }

  public virtual void HandleBlockerTap ()
  {
  }


  public virtual void Disable ()
  {
  }

  public PopupBorderBox AddBorderBox (float x, float y, float width, float height)
  {
    PopupBorderBox box = new PopupBorderBox(width, height);
    box.x = x;
    box.y = y;
    contentContainer.AddChild(box);
    return box;
  }
  
  /// <summary>
  /// Returns this so calls can be chained; needsSpaceCoinsLabel is left unchanged.
  /// </summary>
  public Popup SetNeedsLabels (bool needsCoins, bool needsBux)
  {
    this.needsCoinsLabel = needsCoins;
    this.needsBuxLabel = needsBux;
    
    return this;
  }
}
