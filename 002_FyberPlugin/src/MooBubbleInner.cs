/*
 * Builds a bubble's visuals: a tiny-font label and a sliced background sized to the text. The
 * sprite and text colour are chosen by bubble type, with any type other than Animal or Visitor
 * using the tip style.
 */
using UnityEngine;

public class MooBubbleInner : FContainer
{
	public string message;
	public bool isOnRight;
	public MooBubbleType bubbleType;

	public FLabel messageLabel;
	public FSliceSprite bg;

	public MooBubbleInner(bool isOnRight, string message, MooBubbleType bubbleType)
	{
		string elementName;
		Color color;
		
		if (bubbleType == MooBubbleType.Animal)
		{
			elementName = "Extra/MooBubble_Animal";
			color = new Color(0.5f, 0.5f, 0.5f);
		}
		else if (bubbleType == MooBubbleType.Visitor)
		{
			elementName = "Extra/MooBubble_Visitor";
			color = new Color(0.2f, 0.5f, 0.6f);
		}
		else
		{
			elementName = "Extra/MooBubble_Tip";
			color = new Color(0.6f, 0.55f, 0.2f);
		}

		messageLabel = new FLabel(DZFonts.TINY, message);
		messageLabel.SetAnchor(0, 0);
		messageLabel.SetPosition(0, 0);
		messageLabel.color = color;
		messageLabel.y = 11f;

		var xMargin = 5;
		
		// The background is the text width plus 5 on each side, minus one. For example, 40-wide
		// text gives a 49-wide bubble.
		bg = new FSliceSprite(elementName, messageLabel.textRect.width + xMargin * 2 - 1, 14, 0, 6, 0, 6);
		
		bg.SetPosition(0, 0);
		
		// The background's right edge sits at the origin. Flipping it with scaleX -1 mirrors it to
		// extend rightwards from 0, so the label starts at 5 there, or at -width+5 on the left.
		if (isOnRight)
		{
			bg.scaleX = -1;
			
			messageLabel.x = xMargin;
			
			bg.SetAnchor(1, 0);
		}
		else
		{
			messageLabel.x = -bg.width + xMargin;

			bg.SetAnchor(1, 0);
		}
		
		AddChild(bg);
		AddChild(messageLabel);
	}
}
