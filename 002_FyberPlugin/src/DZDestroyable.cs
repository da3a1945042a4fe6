/*
 * Something that can take itself down; DZExtensions.destroyWhenComplete calls it on a tween's target.
 */
public interface DZDestroyable
{
	void Destroy();
}
