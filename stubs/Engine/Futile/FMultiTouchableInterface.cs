// Stand-in for FMultiTouchableInterface (Futile framework): given all touches every frame there are any.
public interface FMultiTouchableInterface
{
	void HandleMultiTouch(FTouch[] touches);
}
