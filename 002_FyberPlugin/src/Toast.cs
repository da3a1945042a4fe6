/*
 * A banner that ToastManager slides down from the top edge of the screen, keeps for duration
 * seconds and slides back up. Its origin is its bottom edge: shown, it sits at the top of the
 * screen minus its height. Higher priority toasts are shown first; a toast equal to one already
 * queued is dropped, and one that is no longer valid is skipped or closed.
 */
using UnityEngine;

public class Toast : FContainer
{
	public float duration = 3f;
	public float height;
	public int priority;
	
	protected FSliceSprite _bg;
	protected DualLabel _label;
	
	public Toast ()
	{
		height = Config.TOAST_HEIGHT;
	}
	
	/// <summary>
	/// Builds the banner: a bar the width of the screen with the message centred on it.
	/// </summary>
	protected void Setup (string message, Color bgColor)
	{
		AddChild(_bg = new FSliceSprite("UI/Toast/ToastBG", Config.WIDTH, height, 4, 4, 4, 4));
		_bg.y = height / 2f;
		_bg.color = bgColor;
		
		AddChild(_label = new DualLabel(DZFonts.MEDIUM_BOLD, message, Color.white, DZColors.TEXT_SHADOW));
		_label.y = height / 2f;
	}
	
	public virtual bool CheckEqual (Toast toast)
	{
		return this == toast;
	}
	
	public virtual bool IsValid ()
	{
		return true;
	}
	
	public virtual void Show (float delay)
	{
		y = Config.HALF_HEIGHT;
		
		FXPlayer.ShowToast();
		Go.to(this, 0.3f, new TweenConfig().floatProp("y", Config.HALF_HEIGHT - height).setDelay(delay).setEaseType(EaseType.QuadOut));
	}
	
	public virtual void Close ()
	{
		FXPlayer.CloseToast();
		
		Go.killAllTweensWithTarget(this);
		Go.to(this, 0.3f, new TweenConfig().floatProp("y", Config.HALF_HEIGHT).setEaseType(EaseType.QuadIn).removeWhenComplete());
	}
}
