// Stand-in for FCapturedTouchableInterface (Futile framework): something that can hold a touch.
public interface FCapturedTouchableInterface
{
	int touchPriority { get; }
}
