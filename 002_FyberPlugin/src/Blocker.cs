/*
 * A full-screen dark button put behind popups and panels, and over a section while it changes.
 * It joins its holder only while shown, so it swallows every touch below it then and none after.
 * Show fades it in to its alpha and calls SignalShowComplete; Hide fades it out over hideDuration,
 * leaves the holder and calls SignalHideComplete. Presses and releases arrive through the FButton
 * signals.
 */
using System;
using UnityEngine;

public class Blocker : FButton
{
	public Action SignalShowComplete;
	public Action SignalHideComplete;
	
	public float showDuration = 0.2f;
	public float hideDuration = 0.2f;
	
	private FContainer _holder;
	private float _shownAlpha;
	
	public Blocker (FContainer holder, float shownAlpha) : base("Box")
	{
		_holder = holder;
		_shownAlpha = shownAlpha;
		
		float width = Futile.screen.width;
		float height = Futile.screen.height;
		sprite.width = width;
		sprite.height = height;
		sprite.color = Color.black;
		hitRect = new Rect(-width / 2f, -height / 2f, width, height);
		
		alpha = 0;
	}
	
	public void Show ()
	{
		Show(showDuration);
	}
	
	public void Show (float duration)
	{
		if(container != _holder) _holder.AddChildAtBack(this);
		
		Go.killAllTweensWithTarget(this);
		Go.to(this, Mathf.Max(0.01f, duration), new TweenConfig().floatProp("alpha", _shownAlpha).onComplete(HandleShowComplete));
	}
	
	/// <summary>
	/// Dark at once; SignalShowComplete still comes on the next frame, after the caller has finished
	/// setting up.
	/// </summary>
	public void ShowInstantly ()
	{
		alpha = _shownAlpha;
		Show(0.01f);
	}
	
	/// <summary>
	/// Does nothing while the blocker is not shown.
	/// </summary>
	public void Hide ()
	{
		if(container == null) return;
		
		Go.killAllTweensWithTarget(this);
		Go.to(this, Mathf.Max(0.01f, hideDuration), new TweenConfig().floatProp("alpha", 0).onComplete(HandleHideComplete));
	}
	
	private void HandleShowComplete ()
	{
		if(SignalShowComplete != null) SignalShowComplete();
	}
	
	private void HandleHideComplete ()
	{
		this.RemoveFromContainer();
		
		if(SignalHideComplete != null) SignalHideComplete();
	}
}
