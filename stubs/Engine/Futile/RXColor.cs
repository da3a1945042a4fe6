// Stand-in for RXColor (Futile framework): HSL and hex colour conversions.
using System;
using UnityEngine;

public static class RXColor
{
	// 0xRRGGBB, opaque (the extension form lives in RXUtils)
	public static Color GetColorFromHex(uint hex)
	{
		return RXUtils.GetColorFromHex(hex);
	}

	public static Color ColorFromHSL(float hue, float saturation, float luminance)
	{
		return ColorFromHSL(hue, saturation, luminance, 1f);
	}

	// Hue, saturation and lightness from 0 to 1
	public static Color ColorFromHSL(float hue, float saturation, float luminance, float alpha)
	{
		hue = hue - (float)Math.Floor(hue);
		if (saturation <= 0f) return new Color(luminance, luminance, luminance, alpha);
		float q = luminance < 0.5f ? luminance * (1f + saturation) : luminance + saturation - luminance * saturation;
		float p = 2f * luminance - q;
		return new Color(HueToChannel(p, q, hue + 1f / 3f), HueToChannel(p, q, hue), HueToChannel(p, q, hue - 1f / 3f), alpha);
	}

	private static float HueToChannel(float p, float q, float t)
	{
		if (t < 0f) t += 1f;
		if (t > 1f) t -= 1f;
		if (t < 1f / 6f) return p + (q - p) * 6f * t;
		if (t < 0.5f) return q;
		if (t < 2f / 3f) return p + (q - p) * (2f / 3f - t) * 6f;
		return p;
	}

	// Called as RXColor.HSLFromColor(color) and as color.HSLFromColor()
	public static RXColorHSL HSLFromColor(this Color rgb)
	{
		float max = Math.Max(rgb.r, Math.Max(rgb.g, rgb.b));
		float min = Math.Min(rgb.r, Math.Min(rgb.g, rgb.b));
		float l = (max + min) / 2f;
		if (max == min) return new RXColorHSL(0f, 0f, l, rgb.a);
		float d = max - min;
		float s = l > 0.5f ? d / (2f - max - min) : d / (max + min);
		float h;
		if (max == rgb.r) h = (rgb.g - rgb.b) / d + (rgb.g < rgb.b ? 6f : 0f);
		else if (max == rgb.g) h = (rgb.b - rgb.r) / d + 2f;
		else h = (rgb.r - rgb.g) / d + 4f;
		return new RXColorHSL(h / 6f, s, l, rgb.a);
	}
}
