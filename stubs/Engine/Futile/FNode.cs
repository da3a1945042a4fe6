// Stand-in for FNode (Futile framework): a scene-graph node with position, scale, rotation, alpha,
// visibility, on-stage state, update listeners and touch registration. Nothing is drawn.
using UnityEngine;

public class FNode
{
	protected float _x = 0f;
	protected float _y = 0f;
	protected float _scaleX = 1f;
	protected float _scaleY = 1f;
	protected float _rotation = 0f;
	protected float _alpha = 1f;
	protected bool _isVisible = true;

	protected FContainer _container = null;
	protected FStage _stage = null;
	protected bool _isOnStage = false;

	protected FMatrix _matrix = new FMatrix();
	protected FMatrix _concatenatedMatrix = new FMatrix();
	protected FMatrix _inverseConcatenatedMatrix = new FMatrix();

	// Set by subclasses that redraw when alpha changes; nothing reads it here
	protected bool _isAlphaDirty = false;

	private Futile.FutileUpdateDelegate _preUpdateHandler;
	private Futile.FutileUpdateDelegate _updateHandler;
	private Futile.FutileUpdateDelegate _lateUpdateHandler;
	private Futile.FutileUpdateDelegate _afterUpdateHandler;
	private Futile _subscribedFutile;

	private bool _isSingleTouchable = false;
	private bool _isMultiTouchable = false;

	// Draw order across all stages, refreshed when the tree changes (see touchPriority)
	internal int depth;
	internal int depthStamp = -1;
	internal static int structureVersion = 0;

	public FNode()
	{
	}

	public float x
	{
		get { return _x; }
		set { _x = value; }
	}

	public float y
	{
		get { return _y; }
		set { _y = value; }
	}

	public float scaleX
	{
		get { return _scaleX; }
		set { _scaleX = value; }
	}

	public float scaleY
	{
		get { return _scaleY; }
		set { _scaleY = value; }
	}

	public float scale
	{
		get { return _scaleX; }
		set { _scaleX = value; _scaleY = value; }
	}

	// Degrees, clockwise
	public float rotation
	{
		get { return _rotation; }
		set { _rotation = value; }
	}

	public float alpha
	{
		get { return _alpha; }
		set
		{
			float newAlpha = Mathf.Clamp01(value);
			if (_alpha != newAlpha)
			{
				_alpha = newAlpha;
				_isAlphaDirty = true;
			}
		}
	}

	// Own alpha times every ancestor's
	internal float concatenatedAlpha
	{
		get { return _container == null ? _alpha : _alpha * _container.concatenatedAlpha; }
	}

	public bool isVisible
	{
		get { return _isVisible; }
		set { _isVisible = value; }
	}

	public FContainer container
	{
		get { return _container; }
	}

	public FStage stage
	{
		get { return _stage; }
	}

	public bool isOnStage
	{
		get { return _isOnStage; }
	}

	// Draw order over Futile.stages: later drawn (on top) is higher; 0 when not on a listed stage
	public int touchPriority
	{
		get
		{
			FTouchManager.RefreshDepths();
			return depthStamp == structureVersion ? depth : 0;
		}
	}

	public void SetPosition(float x, float y)
	{
		_x = x;
		_y = y;
	}

	public void SetPosition(Vector2 position)
	{
		_x = position.x;
		_y = position.y;
	}

	public Vector2 GetPosition()
	{
		return new Vector2(_x, _y);
	}

	// ----- transforms -----

	internal FMatrix UpdateMatrices()
	{
		_matrix.SetScaleThenRotate(_x, _y, _scaleX, _scaleY, _rotation);
		if (_container == null)
		{
			_concatenatedMatrix.CopyValues(_matrix);
		}
		else
		{
			_concatenatedMatrix.ConcatAndCopyValues(_container.UpdateMatrices(), _matrix);
		}
		return _concatenatedMatrix;
	}

	internal FMatrix GetLocalMatrix()
	{
		_matrix.SetScaleThenRotate(_x, _y, _scaleX, _scaleY, _rotation);
		return _matrix;
	}

	public Vector2 LocalToGlobal(Vector2 localVector)
	{
		return UpdateMatrices().GetNewTransformedVector(localVector);
	}

	public Vector2 GlobalToLocal(Vector2 globalVector)
	{
		_inverseConcatenatedMatrix.InvertAndCopyValues(UpdateMatrices());
		return _inverseConcatenatedMatrix.GetNewTransformedVector(globalVector);
	}

	public Vector2 LocalToOther(Vector2 localVector, FNode otherNode)
	{
		return otherNode.GlobalToLocal(LocalToGlobal(localVector));
	}

	public Vector2 OtherToLocal(FNode otherNode, Vector2 otherVector)
	{
		return GlobalToLocal(otherNode.LocalToGlobal(otherVector));
	}

	public Vector2 GetLocalTouchPosition(FTouch touch)
	{
		return GlobalToLocal(touch.position);
	}

	// This node's position in the space of one of its ancestors
	public Vector2 GetPositionRelativeToAncestor(FContainer ancestor)
	{
		Vector2 position = new Vector2(_x, _y);
		FContainer node = _container;
		while (node != null && node != ancestor)
		{
			position = node.GetLocalMatrix().GetNewTransformedVector(position);
			node = node.container;
		}
		return position;
	}

	internal bool IsAncestryVisible()
	{
		for (FNode node = this; node != null; node = node._container)
		{
			if (!node._isVisible) return false;
		}
		return true;
	}

	// ----- container and stage -----

	// Also called unqualified inside node sub-classes, where the extension form cannot bind
	public void RemoveFromContainer()
	{
		if (_container != null) _container.RemoveChild(this);
	}

	internal void HandleAddedToContainer(FContainer container)
	{
		if (_container != container)
		{
			if (_container != null) _container.RemoveChild(this);
			_container = container;
		}
	}

	internal void HandleRemovedFromContainer()
	{
		_container = null;
	}

	public virtual void HandleAddedToStage()
	{
		if (_isOnStage) return;
		_isOnStage = true;
		_stage = _container != null ? _container.stage : _stage;
		Subscribe();
		if (_isSingleTouchable && Futile.touchManager != null) Futile.touchManager.AddSingleTouchTarget((FSingleTouchableInterface)this);
		if (_isMultiTouchable && Futile.touchManager != null) Futile.touchManager.AddMultiTouchTarget((FMultiTouchableInterface)this);
	}

	public virtual void HandleRemovedFromStage()
	{
		if (!_isOnStage) return;
		_isOnStage = false;
		_stage = null;
		Unsubscribe();
		if (Futile.touchManager != null)
		{
			if (_isSingleTouchable) Futile.touchManager.RemoveSingleTouchTarget((FSingleTouchableInterface)this);
			if (_isMultiTouchable) Futile.touchManager.RemoveMultiTouchTarget((FMultiTouchableInterface)this);
		}
	}

	// ----- update listeners: called only while on a stage -----

	public void ListenForPreUpdate(Futile.FutileUpdateDelegate handler)
	{
		_preUpdateHandler = handler;
		Resubscribe();
	}

	public void ListenForUpdate(Futile.FutileUpdateDelegate handler)
	{
		_updateHandler = handler;
		Resubscribe();
	}

	public void ListenForLateUpdate(Futile.FutileUpdateDelegate handler)
	{
		_lateUpdateHandler = handler;
		Resubscribe();
	}

	public void ListenForAfterUpdate(Futile.FutileUpdateDelegate handler)
	{
		_afterUpdateHandler = handler;
		Resubscribe();
	}

	public void RemoveListenForPreUpdate()
	{
		_preUpdateHandler = null;
		Resubscribe();
	}

	public void RemoveListenForUpdate()
	{
		_updateHandler = null;
		Resubscribe();
	}

	public void RemoveListenForLateUpdate()
	{
		_lateUpdateHandler = null;
		Resubscribe();
	}

	public void RemoveListenForAfterUpdate()
	{
		_afterUpdateHandler = null;
		Resubscribe();
	}

	private void Resubscribe()
	{
		Unsubscribe();
		if (_isOnStage) Subscribe();
	}

	private void Subscribe()
	{
		Futile futile = Futile.instance;
		if (futile == null || _subscribedFutile != null) return;
		_subscribedFutile = futile;
		if (_preUpdateHandler != null) futile.SignalPreUpdate += DispatchPreUpdate;
		if (_updateHandler != null) futile.SignalUpdate += DispatchUpdate;
		if (_lateUpdateHandler != null) futile.SignalLateUpdate += DispatchLateUpdate;
		if (_afterUpdateHandler != null) futile.SignalAfterUpdate += DispatchAfterUpdate;
	}

	private void Unsubscribe()
	{
		Futile futile = _subscribedFutile;
		if (futile == null) return;
		_subscribedFutile = null;
		futile.SignalPreUpdate -= DispatchPreUpdate;
		futile.SignalUpdate -= DispatchUpdate;
		futile.SignalLateUpdate -= DispatchLateUpdate;
		futile.SignalAfterUpdate -= DispatchAfterUpdate;
	}

	// A node taken off the stage during a signal is skipped even though the signal's list was copied
	private void DispatchPreUpdate()
	{
		if (_isOnStage && _preUpdateHandler != null) _preUpdateHandler();
	}

	private void DispatchUpdate()
	{
		if (_isOnStage && _updateHandler != null) _updateHandler();
	}

	private void DispatchLateUpdate()
	{
		if (_isOnStage && _lateUpdateHandler != null) _lateUpdateHandler();
	}

	private void DispatchAfterUpdate()
	{
		if (_isOnStage && _afterUpdateHandler != null) _afterUpdateHandler();
	}

	// ----- touch registration: active only while on a stage -----

	public void EnableSingleTouch()
	{
		if (_isSingleTouchable) return;
		_isSingleTouchable = true;
		if (_isOnStage && Futile.touchManager != null) Futile.touchManager.AddSingleTouchTarget((FSingleTouchableInterface)this);
	}

	public void DisableSingleTouch()
	{
		if (!_isSingleTouchable) return;
		_isSingleTouchable = false;
		if (Futile.touchManager != null) Futile.touchManager.RemoveSingleTouchTarget((FSingleTouchableInterface)this);
	}

	public void EnableMultiTouch()
	{
		if (_isMultiTouchable) return;
		_isMultiTouchable = true;
		if (_isOnStage && Futile.touchManager != null) Futile.touchManager.AddMultiTouchTarget((FMultiTouchableInterface)this);
	}

	public void DisableMultiTouch()
	{
		if (!_isMultiTouchable) return;
		_isMultiTouchable = false;
		if (Futile.touchManager != null) Futile.touchManager.RemoveMultiTouchTarget((FMultiTouchableInterface)this);
	}
}
