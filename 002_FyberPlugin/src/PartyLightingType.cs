/*
 * Defines a fixed set of party-lighting presets. Each one adds itself to allTypes during static
 * initialization and stores its color from a hex value and that color's HSL hue. A lookup by slug
 * falls back to Rainbow.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartyLightingType {

	/// <summary>
	/// This must stay above the presets: static initializers run in textual order, so the
	/// constructors need the list to exist before they call Add.
	/// </summary>
	public static List<PartyLightingType> allTypes = new List<PartyLightingType>();
	public static PartyLightingType Rainbow = new PartyLightingType("Rainbow", 0xFFFFFF);
	public static PartyLightingType Strobe = new PartyLightingType("Strobe", 0x000000);
	public static PartyLightingType Red = new PartyLightingType("Red", 0xFF3333);
	public static PartyLightingType Green = new PartyLightingType("Green", 0x44FF33);
	public static PartyLightingType Blue = new PartyLightingType("Blue", 0x3344FF);
	public static PartyLightingType Yellow = new PartyLightingType("Yellow", 0xFFFF66);
	public static PartyLightingType Purple = new PartyLightingType("Purple", 0xCC33FF);
	public static PartyLightingType Pink = new PartyLightingType("Pink", 0xFF66AA);
	public static PartyLightingType Orange = new PartyLightingType("Orange", 0xFF9933);
	public static PartyLightingType Cyan = new PartyLightingType("Cyan", 0x66FFFF);

	public Color color;
	public float hue;
	public string slug;

	public static PartyLightingType GetLightingTypeWithSlug(string slug) {
		for (int i = 0; i < allTypes.Count; i++) {
			if (allTypes[i].slug == slug) {
				return allTypes[i];
			}
		}
		// An unknown or empty slug falls back to Rainbow.
		return PartyLightingType.Rainbow;
	}

	public PartyLightingType(string slug, uint hex) {
		this.slug = slug;
		this.color = hex.GetColorFromHex();
		// PartyManager reads this hue for the single-color modes and jitters it slightly.
		this.hue = this.color.HSLFromColor().h;
		allTypes.Add(this);
	}
}
