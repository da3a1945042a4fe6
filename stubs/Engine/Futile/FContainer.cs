// Stand-in for FContainer (Futile framework): a node holding child nodes; child order is draw order
// (later children are drawn on top).
using System.Collections.Generic;

public class FContainer : FNode
{
	protected List<FNode> _childNodes = new List<FNode>(5);

	// No node in the game sets a z, so the order stays as added
	public bool shouldSortByZ = false;

	public FContainer()
	{
	}

	public override void HandleAddedToStage()
	{
		if (_isOnStage) return;
		base.HandleAddedToStage();
		FNode[] children = _childNodes.ToArray();
		for (int i = 0; i < children.Length; i++)
		{
			if (children[i].container == this) children[i].HandleAddedToStage();
		}
	}

	public override void HandleRemovedFromStage()
	{
		if (!_isOnStage) return;
		base.HandleRemovedFromStage();
		FNode[] children = _childNodes.ToArray();
		for (int i = 0; i < children.Length; i++)
		{
			if (children[i].container == this) children[i].HandleRemovedFromStage();
		}
	}

	// Adds at the top; a node that is already a child moves to the top
	public void AddChild(FNode node)
	{
		AddChildAtIndex(node, _childNodes.Count);
	}

	public void AddChildAtBack(FNode node)
	{
		AddChildAtIndex(node, 0);
	}

	public void AddChildAtIndex(FNode node, int newIndex)
	{
		if (node == null || node == this) return;
		int oldIndex = _childNodes.IndexOf(node);
		if (oldIndex >= 0)
		{
			// Already here: only the order changes
			_childNodes.RemoveAt(oldIndex);
			if (newIndex > _childNodes.Count) newIndex = _childNodes.Count;
			if (newIndex < 0) newIndex = 0;
			_childNodes.Insert(newIndex, node);
			structureVersion++;
			return;
		}

		// Taken from its old container first (which also takes it off the stage)
		if (node.container != null) node.container.RemoveChild(node);

		if (newIndex > _childNodes.Count) newIndex = _childNodes.Count;
		if (newIndex < 0) newIndex = 0;
		_childNodes.Insert(newIndex, node);
		node.HandleAddedToContainer(this);
		structureVersion++;
		if (_isOnStage) node.HandleAddedToStage();
	}

	public void RemoveChild(FNode node)
	{
		if (node == null || node.container != this) return;
		if (node.isOnStage) node.HandleRemovedFromStage();
		node.HandleRemovedFromContainer();
		_childNodes.Remove(node);
		structureVersion++;
	}

	public void RemoveAllChildren()
	{
		FNode[] children = _childNodes.ToArray();
		for (int i = 0; i < children.Length; i++)
		{
			RemoveChild(children[i]);
		}
	}

	public FNode GetChildAt(int index)
	{
		return _childNodes[index];
	}

	public int GetChildIndex(FNode node)
	{
		return _childNodes.IndexOf(node);
	}

	public int GetChildCount()
	{
		return _childNodes.Count;
	}

	// Children in draw order, for the touch manager and the screen report
	internal List<FNode> childNodes
	{
		get { return _childNodes; }
	}
}
