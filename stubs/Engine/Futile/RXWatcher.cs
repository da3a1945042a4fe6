// Stand-in for RXWatcher (Futile framework): an editor inspector for objects; nothing to show here.
public class RXWatcher
{
	public static void Watch(object target)
	{
	}
}
