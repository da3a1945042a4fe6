// Stand-in for FSingleTouchableInterface (Futile framework): offered each new touch, topmost first;
// the first that returns true from HandleSingleTouchBegan captures it.
public interface FSingleTouchableInterface : FCapturedTouchableInterface
{
	bool HandleSingleTouchBegan(FTouch touch);

	void HandleSingleTouchMoved(FTouch touch);

	void HandleSingleTouchEnded(FTouch touch);

	void HandleSingleTouchCanceled(FTouch touch);
}
