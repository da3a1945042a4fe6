/*
 * Base page sized to the section. Subclasses override Show, and Close detaches the page.
 */
using UnityEngine;

public class ExplorePage : FContainer
{
	public float width;
	public float height;

    public ExplorePage()
    {
        width = Config.WIDTH;
        height = Config.SECTION_HEIGHT;
    }
    public virtual void Show(float delay) { }

    public virtual void Close() { RemoveFromContainer(); }

}
