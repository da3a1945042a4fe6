// Stand-in for FTouchSlot (Futile framework): one finger's state for the current frame and the
// touchable that captured it.
public class FTouchSlot
{
	internal int index;
	public FTouch touch;
	public FCapturedTouchableInterface touchable;

	public bool doesHaveTouch;
	public bool didJustBegin;
	public bool didJustMove;
	public bool didJustEnd;
	public bool didJustCancel;
	public bool wasArtificiallyCanceled;

	// Set when the finger lifted or was canceled: the slot empties at the next frame
	internal bool isFinished;

	public FTouchSlot(int index)
	{
		this.index = index;
		this.touch = new FTouch();
		this.touch.slot = this;
	}

	// Takes the touch from its touchable (which gets HandleSingleTouchCanceled) and hides this
	// frame's begin/move/end from the other readers; the finger stays tracked until it lifts
	public void Cancel()
	{
		if (!doesHaveTouch) return;
		FCapturedTouchableInterface oldTouchable = touchable;
		touchable = null;
		wasArtificiallyCanceled = true;
		didJustBegin = false;
		didJustMove = false;
		didJustEnd = false;
		didJustCancel = true;
		FSingleTouchableInterface single = oldTouchable as FSingleTouchableInterface;
		if (single != null) single.HandleSingleTouchCanceled(touch);
	}

	internal void StartFrame()
	{
		didJustBegin = false;
		didJustMove = false;
		didJustEnd = false;
		didJustCancel = false;
		if (isFinished)
		{
			isFinished = false;
			doesHaveTouch = false;
			touchable = null;
		}
	}
}
