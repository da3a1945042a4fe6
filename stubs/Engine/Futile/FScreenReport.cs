// Host-facing part of the Futile stand-in (the renderer's stand-in): describes what the screen shows
// and finds labels by text. A node shows when its position lies on the screen and it and all its
// ancestors are visible with their alphas multiplied above 0; stages are walked in Futile.stages
// order, each depth first in draw order.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class FScreenReport
{
	// One line per shown label (`label "TEXT" at (x, y)`) and per shown touchable node
	// (`button TYPE at (x, y)`), in draw order; positions in screen points, 1 decimal
	public static List<string> Describe()
	{
		List<string> lines = new List<string>();
		Walk(delegate(FNode node)
		{
			FLabel label = node as FLabel;
			if (label != null && IsOnScreen(GetLabelScreenPosition(label)))
			{
				string text = (label.text ?? string.Empty).Replace("\n", "\\n");
				lines.Add("label \"" + text + "\" at " + FormatPosition(GetLabelScreenPosition(label)));
			}
			if ((node is FSingleTouchableInterface || node is FMultiTouchableInterface) && IsOnScreen(GetTouchableScreenPosition(node)))
			{
				lines.Add("button " + node.GetType().Name + " at " + FormatPosition(GetTouchableScreenPosition(node)));
			}
			return false;
		});
		return lines;
	}

	// The first shown label with this text (exact, else equal after trimming), at its text's centre
	public static bool TryFindLabel(string text, out Vector2 screenPos)
	{
		screenPos = Vector2.zero;
		if (text == null) return false;
		FLabel found = FindLabel(delegate(FLabel label) { return label.text == text; });
		if (found == null)
		{
			string trimmed = text.Trim();
			found = FindLabel(delegate(FLabel label) { return label.text != null && label.text.Trim() == trimmed; });
		}
		if (found == null) return false;
		screenPos = GetLabelScreenPosition(found);
		return true;
	}

	private static FLabel FindLabel(Func<FLabel, bool> matches)
	{
		FLabel found = null;
		Walk(delegate(FNode node)
		{
			FLabel label = node as FLabel;
			if (label != null && matches(label) && IsOnScreen(GetLabelScreenPosition(label)))
			{
				found = label;
				return true;
			}
			return false;
		});
		return found;
	}

	// Calls visit for each shown node until it returns true
	private static void Walk(Func<FNode, bool> visit)
	{
		List<FStage> stages = new List<FStage>(Futile.stages);
		for (int i = 0; i < stages.Count; i++)
		{
			if (WalkNode(stages[i], 1f, visit)) return;
		}
	}

	private static bool WalkNode(FNode node, float parentAlpha, Func<FNode, bool> visit)
	{
		if (!node.isVisible) return false;
		float alpha = parentAlpha * node.alpha;
		if (alpha <= 0f) return false;
		if (visit(node)) return true;
		FContainer container = node as FContainer;
		if (container == null) return false;
		FNode[] children = container.childNodes.ToArray();
		for (int i = 0; i < children.Length; i++)
		{
			if (WalkNode(children[i], alpha, visit)) return true;
		}
		return false;
	}

	// What lies off the screen (a lot scrolled away) is not shown
	private static bool IsOnScreen(Vector2 position)
	{
		return Math.Abs(position.x) <= Futile.screen.halfWidth && Math.Abs(position.y) <= Futile.screen.halfHeight;
	}

	private static Vector2 GetLabelScreenPosition(FLabel label)
	{
		return label.LocalToGlobal(label.textRect.center);
	}

	// Buttons at the centre of their touch area, other touchables at their origin
	private static Vector2 GetTouchableScreenPosition(FNode node)
	{
		if (node is FButton) return node.LocalToGlobal(((FButton)node).GetHitCentre());
		if (node is FSliceButton) return node.LocalToGlobal(((FSliceButton)node).GetHitCentre());
		return node.LocalToGlobal(Vector2.zero);
	}

	private static string FormatPosition(Vector2 position)
	{
		return "(" + FormatNumber(position.x) + ", " + FormatNumber(position.y) + ")";
	}

	private static string FormatNumber(float value)
	{
		double rounded = Math.Round(value, 1, MidpointRounding.AwayFromZero);
		if (rounded == 0) rounded = 0;
		return rounded.ToString("0.0", CultureInfo.InvariantCulture);
	}
}
