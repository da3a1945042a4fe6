/*
 * Damped spring shake on one node. It zooms the node to 1.03 and kicks it off its base position.
 * Each Futile update then pulls the offset back with damping and shrinks the scale by 0.0008;
 * after about 38 updates the node is reset and the handler unhooks.
 */
using UnityEngine;

public class Shaker
{
	private Vector2 basePos;
	private Vector2 speed;
	private Vector2 offset;
	FNode targetNode;

	public Shaker(FNode node)
	{
		targetNode = node;
		basePos = node.GetPosition();

		node.scale = 1.03f;
		offset.x = -1.8f;
		offset.y = -0.6f;
		speed = offset;

		Futile.instance.SignalUpdate += HandleUpdate;
		HandleUpdate();
	}

	void HandleUpdate()
	{
		speed *= 0.9f;
		speed.x += -offset.x * 0.25f;
		speed.y += -offset.y * 0.25f;
		offset += speed;

		targetNode.SetPosition(basePos + offset);
		targetNode.scale -= 0.0008f;

		if (targetNode.scale < 1)
		{
			targetNode.SetPosition(basePos);
			targetNode.scale = 1;
			Futile.instance.SignalUpdate -= HandleUpdate;
		}
	}
}
