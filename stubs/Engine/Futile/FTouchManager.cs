// Stand-in for FTouchManager (Futile framework): reads Input.touches each Futile update, keeps one
// slot per finger, offers new touches to single touchables topmost first (the first that accepts
// captures the touch), and gives all touches to multi touchables.
using System.Collections.Generic;
using UnityEngine;

public class FTouchManager
{
	internal const int SLOT_COUNT = 12;

	private readonly FTouchSlot[] _slots = new FTouchSlot[SLOT_COUNT];
	private readonly List<FSingleTouchableInterface> _singleTouchables = new List<FSingleTouchableInterface>();
	private readonly List<FMultiTouchableInterface> _multiTouchables = new List<FMultiTouchableInterface>();

	private static int _depthVersion = -1;

	public FTouchManager()
	{
		for (int i = 0; i < SLOT_COUNT; i++)
		{
			_slots[i] = new FTouchSlot(i);
		}
	}

	public FTouchSlot GetTouchSlot(int index)
	{
		return _slots[index];
	}

	internal void AddSingleTouchTarget(FSingleTouchableInterface touchable)
	{
		if (!_singleTouchables.Contains(touchable)) _singleTouchables.Add(touchable);
	}

	internal void RemoveSingleTouchTarget(FSingleTouchableInterface touchable)
	{
		_singleTouchables.Remove(touchable);
		// A touchable that leaves the stage lets go of its touch
		for (int i = 0; i < SLOT_COUNT; i++)
		{
			if (_slots[i].touchable == touchable) _slots[i].touchable = null;
		}
	}

	internal void AddMultiTouchTarget(FMultiTouchableInterface touchable)
	{
		if (!_multiTouchables.Contains(touchable)) _multiTouchables.Add(touchable);
	}

	internal void RemoveMultiTouchTarget(FMultiTouchableInterface touchable)
	{
		_multiTouchables.Remove(touchable);
	}

	// Called by Futile.Update before the update signals
	public void Update()
	{
		for (int i = 0; i < SLOT_COUNT; i++)
		{
			_slots[i].StartFrame();
		}

		Touch[] touches = Input.touches;
		List<FTouch> frameTouches = new List<FTouch>();
		float halfPixelWidth = Screen.width * 0.5f;
		float halfPixelHeight = Screen.height * 0.5f;

		for (int t = 0; t < touches.Length; t++)
		{
			Touch unityTouch = touches[t];
			FTouchSlot slot = FindSlot(unityTouch.fingerId, unityTouch.phase == TouchPhase.Began);
			if (slot == null) continue;

			FTouch touch = slot.touch;
			touch.fingerId = unityTouch.fingerId;
			touch.phase = unityTouch.phase;
			touch.position = new Vector2(
				(unityTouch.position.x - halfPixelWidth) * Futile.displayScaleInverse,
				(unityTouch.position.y - halfPixelHeight) * Futile.displayScaleInverse);
			frameTouches.Add(touch);

			switch (unityTouch.phase)
			{
				case TouchPhase.Began:
					slot.doesHaveTouch = true;
					slot.didJustBegin = true;
					slot.wasArtificiallyCanceled = false;
					slot.touchable = null;
					OfferToSingleTouchables(slot);
					break;
				case TouchPhase.Moved:
					slot.didJustMove = true;
					if (slot.touchable is FSingleTouchableInterface) ((FSingleTouchableInterface)slot.touchable).HandleSingleTouchMoved(touch);
					break;
				case TouchPhase.Stationary:
					break;
				case TouchPhase.Ended:
					slot.didJustEnd = true;
					slot.isFinished = true;
					if (slot.touchable is FSingleTouchableInterface) ((FSingleTouchableInterface)slot.touchable).HandleSingleTouchEnded(touch);
					break;
				case TouchPhase.Canceled:
					slot.didJustCancel = true;
					slot.isFinished = true;
					if (slot.touchable is FSingleTouchableInterface) ((FSingleTouchableInterface)slot.touchable).HandleSingleTouchCanceled(touch);
					break;
			}
		}

		if (frameTouches.Count > 0 && _multiTouchables.Count > 0)
		{
			FTouch[] touchArray = frameTouches.ToArray();
			FMultiTouchableInterface[] targets = _multiTouchables.ToArray();
			for (int i = 0; i < targets.Length; i++)
			{
				if (_multiTouchables.Contains(targets[i]) && IsOnListedStage(targets[i] as FNode))
				{
					targets[i].HandleMultiTouch(touchArray);
				}
			}
		}
	}

	// The slot following this finger, or for a new touch the first empty slot
	private FTouchSlot FindSlot(int fingerId, bool isNew)
	{
		for (int i = 0; i < SLOT_COUNT; i++)
		{
			FTouchSlot slot = _slots[i];
			if (slot.doesHaveTouch && !slot.isFinished && slot.touch.fingerId == fingerId)
			{
				if (!isNew) return slot;
				// A finger that begins again without ending: its old touch is over
				slot.StartFrame();
				slot.doesHaveTouch = false;
				slot.touchable = null;
			}
		}
		if (!isNew) return null;
		for (int i = 0; i < SLOT_COUNT; i++)
		{
			if (!_slots[i].doesHaveTouch) return _slots[i];
		}
		return null;
	}

	private void OfferToSingleTouchables(FTouchSlot slot)
	{
		List<FSingleTouchableInterface> candidates = new List<FSingleTouchableInterface>();
		for (int i = 0; i < _singleTouchables.Count; i++)
		{
			FSingleTouchableInterface touchable = _singleTouchables[i];
			if (IsOnListedStage(touchable as FNode) && !IsCapturing(touchable)) candidates.Add(touchable);
		}
		// Topmost (highest draw order) first; ties keep registration order
		RefreshDepths();
		List<KeyValuePair<int, FSingleTouchableInterface>> ordered = new List<KeyValuePair<int, FSingleTouchableInterface>>();
		for (int i = 0; i < candidates.Count; i++)
		{
			ordered.Add(new KeyValuePair<int, FSingleTouchableInterface>(candidates[i].touchPriority, candidates[i]));
		}
		StableSortDescending(ordered);

		for (int i = 0; i < ordered.Count; i++)
		{
			FSingleTouchableInterface touchable = ordered[i].Value;
			// An earlier handler may have taken this one off the stage
			if (!_singleTouchables.Contains(touchable) || !IsOnListedStage(touchable as FNode)) continue;
			if (touchable.HandleSingleTouchBegan(slot.touch))
			{
				if (slot.doesHaveTouch && !slot.wasArtificiallyCanceled) slot.touchable = touchable;
				return;
			}
		}
	}

	private bool IsCapturing(FSingleTouchableInterface touchable)
	{
		for (int i = 0; i < SLOT_COUNT; i++)
		{
			if (_slots[i].doesHaveTouch && _slots[i].touchable == touchable) return true;
		}
		return false;
	}

	private static void StableSortDescending(List<KeyValuePair<int, FSingleTouchableInterface>> list)
	{
		for (int i = 1; i < list.Count; i++)
		{
			KeyValuePair<int, FSingleTouchableInterface> item = list[i];
			int j = i - 1;
			while (j >= 0 && list[j].Key < item.Key)
			{
				list[j + 1] = list[j];
				j--;
			}
			list[j + 1] = item;
		}
	}

	internal static bool IsOnListedStage(FNode node)
	{
		return node != null && node.isOnStage && node.stage != null && Futile.stages.Contains(node.stage);
	}

	// Numbers every node on Futile's stages in draw order (stage order, then depth first) when the
	// tree has changed since the last count
	internal static void RefreshDepths()
	{
		if (_depthVersion == FNode.structureVersion) return;
		int counter = 1;
		for (int i = 0; i < Futile.stages.Count; i++)
		{
			NumberNode(Futile.stages[i], ref counter);
		}
		_depthVersion = FNode.structureVersion;
	}

	private static void NumberNode(FNode node, ref int counter)
	{
		node.depth = counter++;
		node.depthStamp = FNode.structureVersion;
		FContainer container = node as FContainer;
		if (container == null) return;
		List<FNode> children = container.childNodes;
		for (int i = 0; i < children.Count; i++)
		{
			NumberNode(children[i], ref counter);
		}
	}
}
