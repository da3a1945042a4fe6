// Stand-in for Futile (Futile framework): the MonoBehaviour that owns the stages, the screen, the
// atlas and touch managers, and sends the update signals each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Futile : MonoBehaviour
{
	public delegate void FutileUpdateDelegate();

	public static Futile instance = null;
	public static FScreen screen;
	public static FStage stage;
	public static FAtlasManager atlasManager;
	public static FTouchManager touchManager;

	public static float displayScale = 4f;
	public static float displayScaleInverse = 0.25f;

	// Host-facing: the stages in screen order (later ones are drawn on top); read only
	public static List<FStage> stages = new List<FStage>();

	public Camera camera;
	public FutileParams futileParams;

	public event FutileUpdateDelegate SignalPreUpdate;
	public event FutileUpdateDelegate SignalUpdate;
	public event FutileUpdateDelegate SignalLateUpdate;
	public event FutileUpdateDelegate SignalAfterUpdate;

	private readonly List<FDelayedCallback> _delayedCallbacks = new List<FDelayedCallback>();

	static Futile()
	{
		EngineLoop.OnReset += HandleEngineReset;
	}

	private void Awake()
	{
		instance = this;
	}

	public void Init(FutileParams futileParams)
	{
		instance = this;
		this.futileParams = futileParams;
		displayScale = 4f;
		displayScaleInverse = 1f / displayScale;
		screen = new FScreen();
		atlasManager = new FAtlasManager();
		touchManager = new FTouchManager();
		camera = new Camera();
		stages.Clear();
		stage = new FStage("Futile.stage");
		AddStage(stage);
	}

	// Adds at the top; a stage already added moves to the top
	public static void AddStage(FStage stageToAdd)
	{
		if (stageToAdd == null) return;
		stages.Remove(stageToAdd);
		stages.Add(stageToAdd);
		FNode.structureVersion++;
	}

	public static void RemoveStage(FStage stageToRemove)
	{
		if (stages.Remove(stageToRemove)) FNode.structureVersion++;
	}

	// Calls func once delay seconds (of Time.deltaTime) have passed
	public FDelayedCallback StartDelayedCallback(Action func, float delayTime)
	{
		FDelayedCallback callback = new FDelayedCallback(func, delayTime);
		_delayedCallbacks.Add(callback);
		return callback;
	}

	// Nothing to collect: the runtime's GC runs by itself
	public void ForceGarbageCollectionNextUpdate()
	{
	}

	private void Update()
	{
		if (touchManager != null) touchManager.Update();
		if (SignalPreUpdate != null) SignalPreUpdate();
		if (SignalUpdate != null) SignalUpdate();
		UpdateDelayedCallbacks();
	}

	private void LateUpdate()
	{
		if (SignalLateUpdate != null) SignalLateUpdate();
		if (SignalAfterUpdate != null) SignalAfterUpdate();
	}

	private void UpdateDelayedCallbacks()
	{
		FDelayedCallback[] callbacks = _delayedCallbacks.ToArray();
		for (int i = 0; i < callbacks.Length; i++)
		{
			FDelayedCallback callback = callbacks[i];
			callback.timeRemaining -= Time.deltaTime;
			if (callback.timeRemaining <= 0f && _delayedCallbacks.Remove(callback))
			{
				if (callback.func != null) callback.func();
			}
		}
	}

	// Between host boots: everything static goes, so the game can start again in this process
	private static void HandleEngineReset()
	{
		instance = null;
		screen = null;
		stage = null;
		atlasManager = null;
		touchManager = null;
		stages.Clear();
		displayScale = 4f;
		displayScaleInverse = 0.25f;
		FNode.structureVersion++;
	}
}
