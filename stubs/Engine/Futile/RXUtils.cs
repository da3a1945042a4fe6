// Stand-in for RXUtils (Futile framework): a shared StringBuilder and hex colours.
using System.Text;
using UnityEngine;

public static class RXUtils
{
	// Shared: callers clear it before use
	public static StringBuilder sb = new StringBuilder();

	// 0xRRGGBB, opaque; called as RXUtils.GetColorFromHex(hex) and as hex.GetColorFromHex()
	public static Color GetColorFromHex(this uint hex)
	{
		float r = ((hex >> 16) & 0xFF) / 255f;
		float g = ((hex >> 8) & 0xFF) / 255f;
		float b = (hex & 0xFF) / 255f;
		return new Color(r, g, b, 1f);
	}
}
