/*
 * Draws a map vehicle; a touch that begins inside its hit box plays a sound, bursts stars at its
 * origin, optionally logs analytics, then opens a promo popup.
 */
using System;
using UnityEngine;

///
// Crossy Car
///
public class CrossyCar : FContainer, FMultiTouchableInterface
{
	public FSprite sprite;
	public Rect hitRect;
	public CrossyCar(bool isFunky):base()
	{
		AddChild(sprite = new FSprite("Region/AdminLot/vehicles/crossycar"));
		
		// Box centred on the sprite's origin, covering x from -20 to 20 and y from -18 to 18.
		hitRect = new Rect(-20, -18, 40, 36);
		EnableMultiTouch();
	}
	
	private void DoTap()
	{
		FXPlayer.BusTap();
		
		Vector2 spoonPoint = Core.sectionEffectManager.OtherToLocal(this, new Vector2(0,0));
		Core.sectionEffectManager.ShowParticleBurst(spoonPoint.x, spoonPoint.y, 50, "Extra/Particle_Star", new Color[]{Color.white});
		
		if (Config.FLURRY_ENABLED) FlurryPlugin.instance.LogEvent("CrossPromo","Type","ViewCrossyPopup");
		
		Core.crossPromoManager.DisplayCrossyRoadPromo();
	}
	
	public void HandleMultiTouch(FTouch[] touches)
	{
		// Only the first touch, as it begins, can trigger a tap.
		if(touches.Length > 0 && touches[0].phase == TouchPhase.Began)
		{
			Vector2 localTouch = GetLocalTouchPosition(touches[0]);
			
			if(hitRect.Contains(localTouch))
			{
				DoTap();
			}
		}
	}
}
