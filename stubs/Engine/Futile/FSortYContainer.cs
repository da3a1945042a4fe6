// Stand-in for FSortYContainer (Futile framework extra): after each frame's updates it orders its
// children by descending y, so lower (nearer) ones are drawn in front; equal y keeps the order.
using System.Collections.Generic;

public class FSortYContainer : FContainer
{
	public FSortYContainer()
	{
		ListenForAfterUpdate(SortByY);
	}

	private void SortByY()
	{
		List<FNode> children = _childNodes;
		bool didChange = false;
		for (int i = 1; i < children.Count; i++)
		{
			FNode child = children[i];
			int j = i - 1;
			while (j >= 0 && children[j].y < child.y)
			{
				children[j + 1] = children[j];
				j--;
			}
			if (j + 1 != i)
			{
				children[j + 1] = child;
				didChange = true;
			}
		}
		if (didChange) structureVersion++;
	}
}
