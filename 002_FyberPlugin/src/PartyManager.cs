/*
 * Produces the party tint each frame. currentColor eases from prevColor to nextColor, and a new
 * target is chosen each interval according to the player's lighting type. Rainbow advances the
 * hue. Strobe alternates white with a darkened disco tint. Every other type flickers between two
 * lightness levels of its own hue. baseColor holds a steadier color for the same period. Init
 * seeds a random starting hue.
 */
using System;
using UnityEngine;

public class PartyManager {

	public float startHue = 0;
	public bool isStrobeOn = false;

	public float colorChangeInterval = 0.12f;
	/// <summary>
	/// Starting above the interval makes the first Update pick a new target immediately.
	/// </summary>
	public float timeSinceColorChange = 1;
	
	public Color prevColor = Color.white;
	public Color nextColor = Color.white;
	public Color currentColor = Color.white;

	public Color baseColor = Color.white;

	public PartyManager() {
	}

	public void Init() {
		this.startHue = RXRandom.Float();
		this.prevColor = RXColor.ColorFromHSL(this.startHue, 1f, 0.6f);
		// Swaps the colors: the old currentColor (white by default) becomes the target, and
		// currentColor starts at the random color.
		this.nextColor = this.currentColor;
		this.currentColor = this.prevColor;
	}

	public void Update() {

		if (Core.playerData.partyLighting == PartyLightingType.Rainbow) {
			colorChangeInterval = 0.12f;
			timeSinceColorChange += Time.deltaTime;
			if (timeSinceColorChange >= colorChangeInterval) {
				timeSinceColorChange = 0;
				prevColor = nextColor;
				// Moves the hue 0.27 per change, about every 0.12 seconds, so consecutive rainbow
				// colors differ sharply.
				startHue += 0.27f;
				nextColor = RXColor.ColorFromHSL(startHue, 1, 0.6f);
				this.baseColor = RXColor.ColorFromHSL(startHue, 1f, 0.6f);
			}
			// This is the fraction of the interval elapsed: 0.06 s into a 0.12 s interval gives
			// 0.5, halfway between the two colors.
			float lerpVal = Mathf.Clamp01(timeSinceColorChange/colorChangeInterval);
			currentColor = Color.Lerp(prevColor, nextColor, lerpVal);
		}
		else if (Core.playerData.partyLighting == PartyLightingType.Strobe) {
			colorChangeInterval = 0.1f;
			timeSinceColorChange += Time.deltaTime;
			if (timeSinceColorChange >= colorChangeInterval) {
				timeSinceColorChange = 0;
				prevColor = nextColor;
				if (isStrobeOn) {
					isStrobeOn = false;
					nextColor = Color.white;
				}
				else {
					isStrobeOn = true;
					// Subtracting 0.2 from each RGB channel darkens the tint and leaves alpha
					// unchanged.
					nextColor = DZColors.DISCO_TINT - new Color(0.2f, 0.2f, 0.2f, 0);
				}
				this.baseColor = new Color(0.9f, 0.9f, 0.9f);
			}
			float lerpVal = Mathf.Clamp01(timeSinceColorChange/colorChangeInterval);
			currentColor = Color.Lerp(prevColor, nextColor, lerpVal);
		}
		else {
			colorChangeInterval = 0.12f;
			timeSinceColorChange += Time.deltaTime;
			if (timeSinceColorChange >= colorChangeInterval) {
				timeSinceColorChange = 0;
				prevColor = nextColor;
				// Jitters the preset's hue by up to ±0.05 so successive flashes vary slightly.
				float hue = Core.playerData.partyLighting.hue + RXRandom.Range(-0.05f, 0.05f);
				float lightVal;
				// isStrobeOn is reused here as a toggle, so lightness alternates between 0.5 and
				// 0.8 on each change.
				if (isStrobeOn) {
					isStrobeOn = false;
					lightVal = 0.5f;
				}
				else {
					isStrobeOn = true;
					lightVal = 0.8f;
				}
				nextColor = RXColor.ColorFromHSL(hue, 1, lightVal);
				this.baseColor = RXColor.ColorFromHSL(hue, 1f, 0.6f);
			}
			float lerpVal = Mathf.Clamp01(timeSinceColorChange/colorChangeInterval);
			currentColor = Color.Lerp(prevColor, nextColor, lerpVal);
		}
	}
}
