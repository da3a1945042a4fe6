// Stand-in for GoKit's AbstractTween (GoKit tweens): the type completion handlers receive.
public abstract class AbstractTween
{
}
